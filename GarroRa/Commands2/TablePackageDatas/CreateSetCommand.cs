using SyroRex.Bus;
using GarroRa.Models;

namespace GarroRa.Commands2.TablePackageDatas
{
    /// <summary>
    /// 创建分部分项表格包系列。
    /// </summary>
    class CreateSetCommand : Command
    {
        /// <summary>
        /// 获取或设置新建系列的名称。
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 获取或设置新建系列的排序。
        /// </summary>
        public int SortNo { get; set; }

        /// <summary>
        /// 返回新建的系列。
        /// </summary>
        public TablePackageSetModel ReturnSet { get; set; }
    }
}
