namespace GarroRa.Models.Wbs1
{
    /// <summary>
    /// Flattened row tying an information package to its wbs node, parent node and process, ordered
    /// by SerialNumber.
    /// </summary>
    class InfoPackageWbsModel
    {
        /// <summary>
        /// 信息包标识
        /// </summary>
        public long InfoPackageId { get; set; }
        /// <summary>
        /// wbs编码
        /// </summary>
        public string WbsCode { get; set; }
        /// <summary>
        /// wbs节名称
        /// </summary>
        public string WbsName { get; set; }
        /// <summary>
        /// 父级wbs编码
        /// </summary>
        public string ParentWbsCode { get; set; }
        /// <summary>
        /// 父级wbs名称
        /// </summary>
        public string ParentWbsName { get; set; }
        /// <summary>
        /// 过程编码
        /// </summary>
        public string ProcessCode { get; set; }
        /// <summary>
        /// 过程名称
        /// </summary>
        public string ProcessName { get; set; }
        /// <summary>
        /// 排序号
        /// </summary>
        public int SerialNumber { get; set; }
    }
}
