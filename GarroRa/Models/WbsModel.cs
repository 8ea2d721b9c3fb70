/*
 * Plain data for one node in a folder-and-file tree, with each node pointing up to its parent
 * through ParentId.
 */
namespace GarroRa.Models
{
    public class WbsModel
    {
        public long Id { get; set; }

        public int SortNo { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// Nullable, so a node can exist with no InfoId set.
        /// </summary>
        public long? InfoId { get; set; }

        /// <summary>
        ///   <para>true:文件夹</para>
        ///   <para>false:文件</para>
        /// </summary>
        public bool IsFolder { get; set; }

        /// <summary>
        /// 上一级
        /// </summary>
        public long? ParentId { get; set; }
    }
}
