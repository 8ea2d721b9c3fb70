using SyroRex.Bus;
using GarroRa.Models;

namespace GarroRa.Commands2.TablePackageDatas
{
    /// <summary>
    /// 删除分部分项表格包。
    /// </summary>
    class DeletePackageCommand : Command
    {
        /// <summary>
        /// 表格包标识。
        /// 取自“表格包_标识”。
        /// </summary>
        public long Id { get; set; }
        /// <summary>
        /// 表格包系列标识。
        /// 取自“表格包_包系列_标识”。
        /// </summary>
        public long SetId { get; set; }
    }
}
