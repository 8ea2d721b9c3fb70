using SyroRex.Bus;
using GarroRa.Models;
using System.Collections.Generic;

namespace GarroRa.Commands2.TablePackageDatas
{
    /// <summary>
    /// 创建分部分项表格包。
    /// </summary>
    class CreatePackageCommand : Command
    {
        /// <summary>
        /// 移动到的目标包标识。
        /// 取自“表格包_标识”。
        /// 如果包为系列的顶级包，则为系列的标识。
        /// </summary>
        public long ToPackageId { get; set; }

        /// <summary>
        /// 获取或设置新建的表格包名称。
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 获取或设置新建的表格包排序。
        /// </summary>
        public int SortNo { get; set; }

        /// <summary>
        /// 获取或设置新表格包所属系列标识。
        /// </summary>
        public long SetId { get; set; }

        /// <summary>
        /// 获取或设置目标表格包标识，如果未插入过该表格包则为 null。
        /// </summary>
        public long? TbTablePackageId { get; set; }

        /// <summary>
        /// 获取或设置新建的表格包描述信息。
        /// </summary>
        public string Descript { get; set; }

        /// <summary>
        /// 表格包分部分项的集合。
        /// </summary>
        public List<TablePackageItemModel> Items { get; set; }

        /// <summary>
        /// 返回表格包。
        /// </summary>
        public TablePackageModel ReturnPackage { get; set; }
    }
}
