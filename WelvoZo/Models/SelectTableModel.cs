using SyroRex;
using SyroRex.Delegates;
using SyroRex.Models;

namespace WelvoZo.Models
{
    /// <summary>
    /// 选择表时生成树形结构的节点模型
    /// </summary>
    public class SelectTableModel
    {
        /// <summary>
        /// 表的编码
        /// </summary>
        public string Id { get; set; }
        /// <summary>
        /// 表的父编码
        /// </summary>
        public string ParentId { get; set; }
        /// <summary>
        /// 表的名字
        /// </summary>
        public string Title { get; set; }
        /// <summary>
        /// 表在工程中的真实的名字
        /// </summary>
        public string RealTableName { get; set; }
        /// <summary>
        /// 是否是按省指导的
        /// </summary>
        public bool isProvinceStandard { get; set; }
        /// <summary>
        /// 省名
        /// </summary>
        public string ProvinceStandard { get; set; }

        /// <summary>
        /// 获取表的cellbytes
        /// </summary>
        public XFunc<byte[]> GetCellFunc { get; set; }

        /// <summary>
        /// Marks a tree node that only groups other nodes. It does not mean the node has no Id;
        /// grouping nodes are still linked to their children through Id and ParentId.
        /// </summary>
        public bool IsFolder { get; set; }
    }
}
