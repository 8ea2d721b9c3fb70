namespace GarroRa.Forms.Common.BaoYans
{
    /// <summary>
    /// 报验单工程名称设置（无部位）：自动填写为 分部分项名称 + 后缀
    /// </summary>
    public class WorkNameSettingForm : BaoYanNameSettingFormBase
    {
        public WorkNameSettingForm(string fbfxName, bool autoFill, string autoFillSubffix, string text)
            : base("工程名称设置", fbfxName, autoFill, autoFillSubffix, text)
        {
        }
    }
}
