using SyroRex.Bus;
using SyroRex.Delegates;
using GarroRa.Models;
using GarroRa.Models.Wbs;
using System;
using System.Collections.Generic;

namespace GarroRa.Commands2.Commons
{
    /// <summary>
    /// 显示WBS选择窗口
    /// </summary>
    internal class ShowWbsSelectorCommand : Command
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
        /// 可见的节点Id
        /// </summary>
        public long? EnsureVisibleWbsNodeId { get; set; }

        /// <summary>
        /// 节点提交事件
        /// </summary>
        public Action<List<WbsModel>> NodesSubmitAction { get; set; }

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
