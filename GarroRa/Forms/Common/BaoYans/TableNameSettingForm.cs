namespace GarroRa.Forms.Common.BaoYans
{
    /// <summary>
    /// 报验单表名称设置：自动填写为 分部分项名称 + 后缀
    /// </summary>
    public class TableNameSettingForm : BaoYanNameSettingFormBase
    {
        public TableNameSettingForm(string fbfxName, bool autoFill, string autoFillSubffix, string text)
            : base("表名称设置", fbfxName, autoFill, autoFillSubffix, text)
        {
        }
    }
}
