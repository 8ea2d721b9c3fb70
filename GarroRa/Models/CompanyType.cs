using System.ComponentModel;

namespace GarroRa.Models
{
    /// <summary>
    /// 单位类型
    /// </summary>
    public enum CompanyType
    {
        /// <summary>
        /// 其它
        /// </summary>
        [Description("其它")]
        Other = 0,
        /// <summary>
        /// 施工单位
        /// </summary>
        [Description("施工单位")]
        BuildUnit = 1,
        /// <summary>
        /// 建设单位
        /// </summary>
        [Description("建设单位")]
        ConstructionUnit = 2,
        /// <summary>
        /// 监理单位
        /// </summary>
        [Description("监理单位")]
        SupervisionUnit = 3,
        /// <summary>
        /// 勘察单位
        /// </summary>
        [Description("勘察单位")]
        SurveyUnit = 4,
        /// <summary>
        /// 设计单位
        /// </summary>
        [Description("设计单位")]
        DesignUnit = 5,
        /// <summary>
        /// 机械安装单位
        /// </summary>
        [Description("机械安装单位")]
        MechanicalInstallationUnit = 13,
        /// <summary>
        /// 机械租赁单位
        /// </summary>
        [Description("机械租赁单位")]
        MachineryLeasingUnit = 14,
        /// <summary>
        /// 其他单位
        /// </summary>
        [Description("其他单位")]
        OtherUnits = 15,
        /// <summary>
        /// 监测单位
        /// </summary>
        [Description("监测单位")]
        MonitoringUnit = 16,
        /// <summary>
        /// 分包单位
        /// </summary>
        [Description("分包单位")]
        Subcontractor = 17,
        /// <summary>
        /// 总承包单位
        /// </summary>
        [Description("总承包单位")]
        GeneralContractor = 18,
        /// <summary>
        /// 代建单位
        /// </summary>
        [Description("代建单位")]
        AgentConstructionUnit = 19,
    }
}
