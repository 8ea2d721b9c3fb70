/*
 * Describes one right-side tab with a type, key, name and URL, plus flags that reload its page
 * when the template node, info node or unit project changes. The four constants are fixed key
 * strings to compare against Key.
 */
namespace GarroRa.Models
{
    public class RightTabModel
    {
        /// <summary>
        /// Comparing Key to these with == or string.Equals is case-sensitive by default.
        /// </summary>
        public const string AiKey = "Ai";
        public const string SpecificationKey = "Specification";
        public const string InfoSubmitionsKey = "InfoSubmitions";
        public const string RemarkKey = "Remark";

        public RightTabType TabType { get; set; }
        public string Key { get; set; }
        public string Name { get; set; }
        public string Url { get; set; }

        //根据前端配置的事件自动刷新当前页面
        public bool PageRefreshOnMbNodeChanged { get; set; }
        public bool PageRefreshOnInfoNodeChanged { get; set; }
        public bool PageRefreshOnUnitProjectChanged { get; set; }
    }

}
