namespace GarroRa.Models
{
    /// <summary>
    /// 模板参数信息
    /// </summary>
    public class MbParaInfoModel
    {
        /// <summary>
        /// 表格标题前缀，新建的表格标题为 前缀 + 部位
        /// </summary>
        public string TitlePrefix { get; set; }
    }
}
