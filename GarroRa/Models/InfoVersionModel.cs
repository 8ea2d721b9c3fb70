namespace GarroRa.Models
{
    /// <summary>
    /// 资料的版本与编辑锁定信息
    /// </summary>
    public class InfoVersionModel
    {
        /// <summary>
        /// 是否有人正在编辑(锁定)
        /// </summary>
        public bool IsEdit { get; set; }

        /// <summary>
        /// 锁定(最近编辑)的用户ID
        /// </summary>
        public long UserId { get; set; }

        /// <summary>
        /// 锁定(最近编辑)的用户昵称
        /// </summary>
        public string NickName { get; set; }

        /// <summary>
        /// 版本号
        /// </summary>
        public int Version { get; set; }

        /// <summary>
        /// 当前表格文档ID
        /// </summary>
        public long? CellFileId { get; set; }
    }
}
