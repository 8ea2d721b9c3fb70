namespace GarroRa.Models.ServerCommands
{
    /// <summary>
    /// Command names from the server; the string values are the wire format, so do not rename them.
    /// </summary>
    internal class CommandCodes
    {
        /// <summary>
        /// 弹出网页窗口
        /// </summary>
        public const string PopUpWindows = "PopUpWindows";

        /// <summary>
        /// 登录过期
        /// </summary>
        public const string BeLogout = "BeLogout";

        /// <summary>
        /// 升级数据
        /// </summary>
        public const string UpdateDb = "UpdateDb";

        /// <summary>
        /// 升级提交中待审查数量
        /// </summary>
        public const string UpdateSubmitingPendingAmount = "UpdateSubmitingPendingAmount";

        /// <summary>
        /// 退出登录
        /// </summary>
        public const string Logout = "Logout";

        /// <summary>
        /// 打开网页
        /// </summary>
        public const string OpenUrl = "OpenUrl";

        /// <summary>
        /// 显示切换工程界面栏
        /// </summary>
        public const string ShowSwitchProject = "ShowSwitchProject";

        /// <summary>
        /// 切换工程
        /// </summary>
        public const string SwitchProject = "SwitchProject";

        /// <summary>
        /// 显示切换子工程
        /// </summary>
        public const string ShowSwitchUnitProject = "ShowSwitchUnitProject";

        /// <summary>
        /// 切换子工程
        /// </summary>
        public const string SwitchUnitProject = "SwitchUnitProject";

        /// <summary>
        /// 应用程序设置
        /// </summary>
        public const string AppSetting = "AppSetting";

        /// <summary>
        /// 查询
        /// </summary>
        public const string ShowSearch = "ShowSearch";

        /// <summary>
        /// 原始表制作
        /// </summary>
        public const string BuildYuanShiTable = "BuildYuanShiTable";

        /// <summary>
        /// 报验单制作
        /// </summary>
        public const string BuildBaoYanDan = "BuildBaoYanDan";

        /// <summary>
        /// 集料配合比计算
        /// </summary>
        public const string BuildCollection = "BuildCollection";

        /// <summary>
        /// 随机数
        /// </summary>
        public const string BuildRandom = "BuildRandom";

        /// <summary>
        /// 批定查询
        /// </summary>
        public const string PingDing = "PingDing";

        /// <summary>
        /// 截图
        /// </summary>
        public const string Screenshot = "Screenshot";

        /// <summary>
        /// 特殊字符
        /// </summary>
        public const string ShowSpecialChar = "ShowSpecialChar";

        /// <summary>
        /// 批量打印
        /// </summary>
        public const string Print = "Print";

        /// <summary>
        /// 打印预览
        /// </summary>
        public const string PrintPreview = "PrintPreview";

        /// <summary>
        /// 导出档案
        /// </summary>
        public const string ExportArchive = "ExportArchive";

        /// <summary>
        /// 台账
        /// </summary>
        public const string TableLedger = "TableLedger";

        /// <summary>
        /// 视频教程
        /// </summary>
        public const string VideoTutorial = "VideoTutorial";

        /// <summary>
        /// 自定义填报范本报验单管理
        /// </summary>
        public const string SelfBaoYanDanManage = "SelfBaoYanTableManage";

        /// <summary>
        /// 自定义填报范本表格管理
        /// </summary>
        public const string SelfTableManage = "SelfTableManage";

        /// <summary>
        /// 刷新数据
        /// </summary>
        public const string ReloadDatas = "ReloadDatas";

        /// <summary>
        /// 建筑工程设置
        /// </summary>
        public const string CellSettingOfJian = "CellSettingOfJian";

        /// <summary>
        /// 公路工程设置
        /// </summary>
        public const string CellSettingOfGDJian = "CellSettingOfGDJian";

        /// <summary>
        /// 通风工程设置
        /// </summary>
        public const string CellSettingOfTongFengJian = "CellSettingOfTongFengJian";

        /// <summary>
        /// 工路工程报告档设置
        /// </summary>
        public const string CellSettingOfGongLuBaoGaoDang = "CellSettingOfGongLuBaoGaoDang";

        /// <summary>
        /// 工路工程平定表设置
        /// </summary>
        public const string CellSettingOfGongLuPingDingBiao = "CellSettingOfGongLuPingDingBiao";

        /// <summary>
        /// 随机数设置
        /// </summary>
        public const string CellSettingOfRandom = "CellSettingOfRandom";

        /// <summary>
        /// 批量随机数设置
        /// </summary>
        public const string CellSettingOfMultipleRandom = "CellSettingOfMultipleRandom";

        /// <summary>
        /// 平均合格率设置
        /// </summary>
        public const string CellSettingOfAveragePassRate = "CellSettingOfAveragePassRate";

       

        /// <summary>
        /// 协议面板
        /// </summary>
        public const string CellAdvancePanel = "CellAdvancePanel";

        /// <summary>
        /// 子工程的关联接口表简单设置
        /// </summary>
        public const string UnitProjectLinksSimpleSetting = "UnitProjectLinksSimpleSetting";

        /// <summary>
        /// 子工程的关联接口表设置
        /// </summary>
        public const string UnitProjectLinksSetting = "UnitProjectLinksSetting";

        /// <summary>
        /// 更新站点状态
        /// </summary>
        public const string UpdateStationState = "UpdateStationState";

        /// <summary>
        /// 刷新
        /// </summary>
        public const string Refresh = "Refresh";

        /// <summary>
        /// 搜索
        /// </summary>
        public const string Search = "Search";
    }
}
