using System.Collections.Generic;

namespace GarroRa.Models.Wbs1
{
    /// <summary>
    /// wbs节点报检信息选择结果
    /// </summary>
    public class WbsFolderInfoSelectResult
    {
        /// <summary>
        /// 选择结果
        /// </summary>
        public List<InfoModel> SelectedInfos { get; set; }

        /// <summary>
        /// 外观工程缺陷扣分
        /// </summary>
        public string AppearanceDefectScore { get; set; }

        /// <summary>
        /// 资料扣分
        /// </summary>
        public string DataDeductionScore { get; set; }

        /// <summary>
        /// 外观质量评定
        /// </summary>
        public string AppearanceQuality { get; set; }

        /// <summary>
        /// 资料评定
        /// </summary>
        public string EvaluationData { get; set; }

        /// <summary>
        /// 质量等级
        /// </summary>
        public string QualityLevel { get; set; }

        /// <summary>
        /// 评定意见
        /// </summary>
        public string EvaluationOpinion { get; set; }
        /// <summary>
        /// 签名
        /// </summary>
        public string Signature { get; set; }
    }
}
