namespace GarroRa.Forms.Common.BaoYans
{
    /// <summary>
    /// 报验单工程名称设置：自动填写为 部位 + 分部分项名称 + 后缀
    /// </summary>
    public class WorkNameWithPartSettingForm : BaoYanNameSettingFormBase
    {
        public WorkNameWithPartSettingForm(string partName, string fbfxName, bool autoFill, string autoFillSubffix, string text)
            : base("工程名称设置", partName + fbfxName, autoFill, autoFillSubffix, text)
        {
        }
    }
}
