using SyroRex.Bus;
using GarroRa.Models;
using System.Collections.Generic;

namespace GarroRa.Commands2.InfoDatas
{
    /// <summary>
    /// 创建信息数据包。
    /// </summary>
    class CreatePackageCommand : Command
    {
        /// <summary>
        /// 所属单位工程标识。
        /// </summary>
        public long UnitProjectId { get; set; }

        /// <summary>
        /// 分部分项表格包标识。
        /// </summary>
        public long TablePackageId { get; set; }

        /// <summary>
        /// 名称。
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 排序号。
        /// </summary>
        public int SortNo { get; set; }

        /// <summary>
        /// 限定范围的信息项标识号集合。
        /// </summary>
        public List<long> InfoIds { get; set; }

        /// <summary>
        /// 返回包。
        /// </summary>
        public InfoPackageModel ReturnPackage { get; set; }
    }
}
