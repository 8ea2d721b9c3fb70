namespace GarroRa.Forms.Common.BaoYans
{
    /// <summary>
    /// 报验单工程名称设置（无分部分项名称）：自动填写为 部位 + 后缀
    /// </summary>
    public class WorkNameWithPartWithoutTableNameSettingForm : BaoYanNameSettingFormBase
    {
        public WorkNameWithPartWithoutTableNameSettingForm(string partName, bool autoFill, string autoFillSubffix, string text)
            : base("工程名称设置", partName, autoFill, autoFillSubffix, text)
        {
        }
    }
}
