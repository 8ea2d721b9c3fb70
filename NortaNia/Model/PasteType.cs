namespace NortaNia.Model
{
    /// <summary>
    /// 粘贴类型，值为控件 Paste 的 type 参数
    /// </summary>
    public enum PasteType
    {
        /// <summary>
        /// 全部（内容与格式）
        /// </summary>
        All = 0,
    }
}
