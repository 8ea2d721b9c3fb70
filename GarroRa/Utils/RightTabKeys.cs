namespace GarroRa.Utils
{
    /// <summary>
    /// Keys that identify the tabs in the right-hand panel.
    /// </summary>
    class RightTabKeys
    {
        /// <summary>
        /// AI
        /// </summary>
        public const string AiKey = "Ai";
        /// <summary>
        /// 规范
        /// </summary>
        public const string SpecificationKey = "Specification";
        /// <summary>
        /// 资料提交
        /// </summary>
        public const string InfoSubmitionsKey = "InfoSubmitions";
        /// <summary>
        /// 备注
        /// </summary>
        public const string RemarkKey = "Remark";
        /// <summary>
        /// 资料附件
        /// </summary>
        public const string InfoAttachments = "InfoAttachments";
        /// <summary>
        /// 填表示例
        /// </summary>
        public const string ExampleKey = "Example";
        /// <summary>
        /// 模版树
        /// </summary>
        public const string MbTreeKey = "MbTree";
    }
}
