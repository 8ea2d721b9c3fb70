using SyroRex.Bus;
using GarroRa.Models;

namespace GarroRa.Commands2.InfoDatas
{
    /// <summary>
    /// 按模板参数新建一条记录
    /// </summary>
    class NewInfoCommand : Command
    {
        public MbParaInfoModel MbParaInfo { get; set; }

        /// <summary>
        /// 记录所属的表格包项
        /// </summary>
        public TablePackageItemModel TablePackageItem { get; set; }

        /// <summary>
        /// 记录标题
        /// </summary>
        public string Name { get; set; }

        public InfoModel ReturnNewInfo { get; set; }
    }
}
