namespace GarroRa.Forms2.Common
{
    /// <summary>
    /// 可以由外部设置状态的控件，如 Excel 表格控件的只读状态
    /// </summary>
    public interface IControl<T>
    {
        /// <summary>
        /// 设置状态 value，parameter 为附加参数（可为空）
        /// </summary>
        void Control(T value, object parameter);
    }
}
