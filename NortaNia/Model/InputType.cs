namespace NortaNia.Model
{
    /// <summary>
    /// 输入类型，值为控件 GetCellInput/SetCellInput 的参数
    /// </summary>
    public enum InputType
    {
        /// <summary>
        /// 普通输入
        /// </summary>
        Normal = 0,

        /// <summary>
        /// 只读（链接单元格）
        /// </summary>
        Readonly = 1,

        /// <summary>
        /// 图片
        /// </summary>
        Image = 2,

        /// <summary>
        /// 附件
        /// </summary>
        Attachment = 3,
    }
}
