namespace NortaNia.Forms
{
    /// <summary>
    /// 表格编辑窗体（事件以 EditFormV3 传出）
    /// </summary>
    public class EditFormV3 : EditFormBase<EditFormV3>
    {
    }
}
