namespace GarroRa.Utils
{
    /// <summary>
    /// 资料名称帮助类
    /// </summary>
    class ProjectUtil
    {
        /// <summary>
        /// 由模板标题得到新建资料的名称：标题后加当天日期，如“钢筋原材料(2024-05-06)”
        /// </summary>
        public static string CreateDocumentName(string mbTitle)
        {
            return string.Format("{0}({1:yyyy-MM-dd})", mbTitle, System.DateTime.Now);
        }

        /// <summary>
        /// 报验单在中间区域的标题
        /// </summary>
        public static string CreateBaoYanDanName(string mbTitle)
        {
            return "报验单:" + mbTitle;
        }
    }
}
