using System;

namespace GarroRa.Models
{
    /// <summary>
    /// 资料的一条版本历史
    /// </summary>
    public class InfoVersionHistoryModel
    {
        public long Id { get; set; }

        /// <summary>
        /// 资料ID
        /// </summary>
        public long InfoId { get; set; }

        /// <summary>
        /// 该版本的表格文档ID，恢复版本时按它恢复
        /// </summary>
        public long? CellFileId { get; set; }

        /// <summary>
        /// 版本号
        /// </summary>
        public int Version { get; set; }

        /// <summary>
        /// 编辑用户ID
        /// </summary>
        public long UserId { get; set; }

        /// <summary>
        /// 编辑用户昵称
        /// </summary>
        public string NickName { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime CreatedTime { get; set; }
    }
}
