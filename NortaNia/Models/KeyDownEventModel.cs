namespace NortaNia.Models
{
    /// <summary>
    /// 单元格按键事件数据（键码与控制键）
    /// </summary>
    public class KeyDownEventModel
    {
        public int KeyCode { get; set; }

        public CtrlKeyType CtrlKey { get; set; }

        /// <summary>
        /// 控制键，值与控件 KeyDown 事件的 shift 参数一致
        /// </summary>
        public enum CtrlKeyType
        {
        }
    }
}
