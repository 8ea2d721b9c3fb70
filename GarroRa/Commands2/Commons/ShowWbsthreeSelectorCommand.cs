using SyroRex.Bus;
using SyroRex.Delegates;
using GarroRa.Models;
using GarroRa.Models.Wbs;
using GarroRa.Models.Wbs1;
using System;
using System.Collections.Generic;

namespace GarroRa.Commands2.Commons
{
    /// <summary>
    /// 显示WBS选择窗口
    /// </summary>
    internal class ShowWbsthreeSelectorCommand : Command
    {
        #region 参数
        /// <summary>
        /// 标题
        /// </summary>
        public string FormTitle { get; set; }

        /// <summary>
        /// 是否是单选模式
        /// </summary>
        public bool SingleMode { get; set; }

        /// <summary>
        /// 选中的节点Id
        /// </summary>
        public List<long> CheckedWbsNodeIds { get; set; }
        /// <summary>
        /// checkedWbsIds
        /// </summary>
        public List<string> WbsIds { get; set; }
        /// <summary>
        /// InfoIds
        /// </summary>
        public List<long> InfoIds { get; set; }

        /// <summary>
        /// 程序代码
        /// </summary>
        public string Code { get; set; }

        /// <summary>
        /// 工程资料确认签收单
        /// </summary>
        public string Signature { get; set; }
        /// <summary>
        /// 外观得分评定
        /// </summary>
        public string AppearanceDefectScore { get; set; }="0.0";
        /// <summary>
        /// 资料得分评定
        /// </summary>
        public string DataDeductionScore { get; set; }="0.0";
        /// <summary>
        /// 外观质量要求
        /// </summary>
        public string AppearanceQuality { get; set; } = "外观完好无缺陷";
        /// <summary>
        /// 资料评定意见
        /// </summary>
        public string EvaluationData { get; set; } = "资料齐全完整";
        /// <summary>
        /// 质量评定意见
        /// </summary>
        public string QualityLevel { get; set; } = "合格";
        /// <summary>
        /// 验收包评定意见
        /// </summary>
        public string EvaluationOpinion { get; set; } = "符合设计及规范要求";

        /// <summary>
        /// 节点提交事件
        /// </summary>
        public Action<WbsFolderInfoSelectResult> NodesSubmitAction { get; set; }

        #endregion

        #region 返回值

        /// <summary>
        /// 返回交互器
        /// </summary>
        public Interactor ReturnInteractor { get; set; }

        /// <summary>
        /// 交互器
        /// </summary>
        public class Interactor
        {
            /// <summary>
            /// 关闭窗口方法
            /// </summary>
            public XAction CloseAction { get; set; }
        }

        #endregion
    }
}
