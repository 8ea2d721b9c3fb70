namespace GarroRa.Models
{
    /// <summary>
    /// 工程功能模块
    /// </summary>
    internal class ProjectModuleModel
    {
        /// <summary>
        /// 工路计算功能
        /// </summary>
        public bool EnableGonLuCompute { get; set; }

        /// <summary>
        /// GPT问答
        /// </summary>
        public bool EnableGpt { get; set; }

        /// <summary>
        /// Used only when EnableGpt is true.
        /// </summary>
        public GptModel Gpt { get; set; }

        /// <summary>
        /// 填报备注功能
        /// </summary>
        public bool EnableRemark { get; set; }

        public class GptModel
        {
            public string Url { get; set; }

            public string Name { get; set; }
        }
    }
}
