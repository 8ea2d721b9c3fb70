using SyroRex.Bus;
using GarroRa.Models;
using System.Collections.Generic;

namespace GarroRa.Commands2.TablePackageDatas
{
    /// <summary>
    /// 创建分部分项表格包（批量）。
    /// </summary>
    class CreatePackagesCommand : Command
    {
        /// <summary>
        /// 表格包系列标识。
        /// 取自“表格包_包系列_标识”。
        /// </summary>
        public long SetId { get; set; }

        /// <summary>
        /// 移动到的目标包标识。
        /// 取自“表格包_标识”。
        /// 如果包为系列的顶级包，则为系列的标识。
        /// </summary>
        public long ToPackageId { get; set; }

        /// <summary>
        /// 表格包的集合。
        /// </summary>
        public List<PackageModel> Packages { get; set; }

        /// <summary>
        /// 返回表格包的集合。
        /// </summary>
        public List<TablePackageModel> ReturnPackages { get; set; }

        /// <summary>
        /// 表格包。
        /// </summary>
        public class PackageModel
        {
            /// <summary>
            /// 名称。
            /// </summary>
            public string Name { get; set; }

            /// <summary>
            /// 描述。
            /// </summary>
            public string Descript { get; set; }

            /// <summary>
            /// 排序号。
            /// </summary>
            public int SortNo { get; set; }

            /// <summary>
            /// 表格包的实际包标识。
            /// </summary>
            public long? TbTablePackageId { get; set; }

            /// <summary>
            /// 分部分项的集合。
            /// </summary>
            public List<TablePackageItemModel> Items { get; set; }

        }
    }
}
