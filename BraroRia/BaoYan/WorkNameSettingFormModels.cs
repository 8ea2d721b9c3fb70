/*
 * Enums that name how work-name data was filled, including never set, and which field combinations
 * each settings form variant offers.
 */
namespace BraroRia.BaoYan
{
    public enum BydDataSettingsFillModeType
    {
        NeverSet, 
        AutoFill, 
        ManualInput
    }

    public enum WorkNameSettingFormType
    {
        WorkNameSettingsWithAllForm,
        WorkNameSettingsWithPartNameAndAdditionalContentForm,
        WorkNameSettingsWithTableNameAndAdditionalContentForm
    }

    public enum TableNameSettingFormType
    {
        TableNameSettingsWithTableNameAndAdditionalContentForm
    }
}
