namespace GarroRa.Models.Wbs1
{
    /// <summary>
    /// 获取项目前用户节点
    /// </summary>
    public class GetWbsProjectsUserNode
    {
        /// <summary>
        /// 标识
        /// </summary>
        public long Id { get; set; }
        /// <summary>
        /// 项目标识
        /// </summary>
        public long ProjectId { get; set; }
        /// <summary>
        /// 用户标识
        /// </summary>
        public long UserId { get; set; }
        /// <summary>
        /// 节点标识
        /// </summary>
        public string NodeIds { get; set; }
        
        /// <summary>
        /// 是否允许编辑
        /// </summary>
        public string IsOpenInfo { get; set; } = "0"; 
    }
}
