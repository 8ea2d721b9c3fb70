namespace GarroRa.Models
{
    /// <summary>
    /// 打开信息项时用到的项目配置
    /// </summary>
    public class UniteProjectConfigModel
    {
        /// <summary>
        /// 项目的批复表（表格ID），没有时为null
        /// </summary>
        public long? PiFaiTableId { get; set; }
    }
}
