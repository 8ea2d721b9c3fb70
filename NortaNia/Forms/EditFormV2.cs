namespace NortaNia.Forms
{
    /// <summary>
    /// 表格编辑窗体（事件以 EditFormV2 传出）
    /// </summary>
    public class EditFormV2 : EditFormBase<EditFormV2>
    {
    }
}
