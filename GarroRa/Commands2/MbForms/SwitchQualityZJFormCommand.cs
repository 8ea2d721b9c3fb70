using SyroRex.Bus;
using GarroRa.Models;

namespace GarroRa.Commands2.MbForms
{
    /// <summary>
    /// 切换到质量验收记录（自建 Excel 表格）填写窗体
    /// </summary>
    internal class SwitchQualityZJFormCommand : Command
    {
        /// <summary>
        /// 记录的写入数据
        /// </summary>
        public RecordWriteModel RecordWriteModel { get; set; }
        /// <summary>
        /// 模板名称
        /// </summary>
        public string MbName { get; set; }
        /// <summary>
        /// 记录标题
        /// </summary>
        public string RecordTitle { get; set; }
        /// <summary>
        /// 记录类型，如“验收记录”
        /// </summary>
        public string RecordType { get; set; }
    }
}
