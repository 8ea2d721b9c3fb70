/*
 * Carries the client's state for an opened project session: software name, token and login user,
 * project identity with province and professions, unit projects with a default one, station state,
 * cell control registration, feature switches, server URL bases, heartbeat interval, toolbar,
 * right tabs, side panel sizes and user settings. The nested types group unit-project rights,
 * registration values, login user details and station package flags. Every member is a plain
 * settable property with no checks, so consumers must handle nulls such as a missing
 * DefaultUnitProject or an unset UnitProjects list.
 */
using GarroRa.Utils;
using System;
using System.Collections.Generic;

namespace GarroRa.Models
{
    public class OpenProjectModel
    {
        /// <summary>
        /// 当前软件名字
        /// </summary>
        public string SoftName { get; set; }
        public string Token { get; set; }
        /// <summary>
        /// 当前登录用户信息
        /// </summary>
        public LoginUserInfoModel LoginUserInfo { get; set; }

        public bool RememberAccount { get; set; }

        public long ProjectId { get; set; }

        public string ProjectName { get; set; }

        /// <summary>
        /// Uses Province and Profession from GarroRa.Utils, whereas MbModel uses the WithAll
        /// variants.
        /// </summary>
        public Province Province { get; set; }

        public List<Profession> Professions { get; set; }

        public int TrialTimes { get; set; }

        public bool IsManager { get; set; }

        /// <summary>
        /// Inside this class UnitProjectModel names the nested type below, not
        /// GarroRa.Models.UnitProjectModel, which has only Id and Name.
        /// </summary>
        public List<UnitProjectModel> UnitProjects { get; set; }

        /// <summary>
        /// DefaultUnitProject is a separate reference; nothing here ties it to an entry of
        /// UnitProjects.
        /// </summary>
        public UnitProjectModel DefaultUnitProject { get; set; }

        /// <summary>
        /// 站点状态信息
        /// </summary>
        public StationStateModel StationState { get; set; }

        /// <summary>
        /// 表格控件注册信息
        /// </summary>
        public CellRegistrationCodeModel CellRegistrationCode { get; set; }

        /// <summary>
        /// 当前客户端的产品购买链接，试用版使用
        /// </summary>
        public string ClientBuyUrl { get; set; }

        /// <summary>
        /// 当前工程是否是工程范本。如果是则工程关键词[CCPProjectName]按工程范本关键词进行处理
        /// </summary>
        public bool IsTemplate { get; set; }

        /// <summary>
        /// 表格AI问答功能开启状态
        /// </summary>
        public bool CellAiAskEnabled { get; set; }

        /// <summary>
        /// 表格AI问答右键菜单文本
        /// </summary>
        public string CellAiAskMenuTextFormat { get; set; }

        /// <summary>
        /// wbs功能是否启用
        /// </summary>
        public bool WbsEnabled { get; set; }

        /// <summary>
        /// 1.0wbs功能是否启用
        /// </summary>
        public bool Wbs1Enabled { get; set; }

        /// <summary>
        /// 电子签章功能是否启用
        /// </summary>
        public bool SignV1Enabled { get; set; }

        /// <summary>
        /// 报验单提交
        /// </summary>
        public bool InfoSubmitEnabled { get; set; }

        /// <summary>
        /// 当前客户端对应的服务端Project接口域名
        /// </summary>
        public string ClientProjectApiUrlBase { get; set; }

        /// <summary>
        /// 当前客户端对应的服务端Project页面域名
        /// </summary>
        public string ClientProjectPageUrlBase { get; set; }

        /// <summary>
        /// 当前客户端对应的服务端页面域名
        /// </summary>
        public string ClientPageUrlBase { get; set; }

        /// <summary>
        /// 心跳包间隔（秒）
        /// </summary>
        public int HeartbeatInterval { get; set; }

        public string SwitchUrl { get; set; }

        /// <summary>
        /// 表格设置功能是否可用
        /// </summary>
        public bool CellSettingEnabled { get; set; }

        /// <summary>
        /// 结构化导出功能是否可用
        /// </summary>
        public bool StructedExportEnabled { get; set; }
        /// <summary>
        /// Holds the toolbar menus with their commands, plus an optional default font size and
        /// height.
        /// </summary>
        public ToolModel Tool { get; set; }

        /// <summary>
        /// RightTabModel defines key constants such as AiKey and RemarkKey to identify these tabs.
        /// </summary>
        public List<RightTabModel> RightTabs { get; set; }

        /// <summary>
        /// Both side sizes use SideSizeModel, whose WidthPercentage runs on an 80 to 300 scale.
        /// </summary>
        public SideSizeModel LeftSideSize { get; set; }

        public SideSizeModel RightSideSize { get; set; }

        public bool Debug { get; set; }

        /// <summary>
        /// Reading a missing key through the indexer throws KeyNotFoundException, so TryGetValue
        /// suits optional settings; the dictionary itself is null until assigned.
        /// </summary>
        public Dictionary<string, string> UserAppSettings { get; set; }

        public class UnitProjectModel
        {
            public long Id { get; set; }

            public string Name { get; set; }

            /// <summary>
            /// Same pair as UnitProjectPermissionModel, where ReadOnly is derived as !AllowEdit.
            /// </summary>
            public bool AllowEdit { get; set; }

            public bool AllowDesign { get; set; }
        }

        public class CellRegistrationCodeModel
        {
            public string UserName { get; set; }

            public string Password { get; set; }

            public string ProductId { get; set; }
        }
        /// <summary>
        /// UserId is int here, while PermissionModel.UserId and UserProjectBgd.UserId are long, so
        /// moving a value from them into this type needs a cast.
        /// </summary>
        public class LoginUserInfoModel
        {
            public int UserId { get; set; }

            public string Name { get; set; }

            public string Avatar { get; set; }
        }

        /// <summary>
        /// ExpiredDateTime is a non-nullable DateTime, so an unset value reads as DateTime.MinValue
        /// rather than null.
        /// </summary>
        public class StationStateModel
        {

            /// <summary>
            /// 允许导出Excel
            /// </summary>
            public bool AllowExportExcel { get; set; }
            /// <summary>
            /// 本地包
            /// </summary>
            public bool IsLocalPackage { get; set; }

            /// <summary>
            /// 试用版
            /// </summary>
            public bool IsTrialPackage { get; set; }

            /// <summary>
            /// 企业版
            /// </summary>
            public bool IsEnterprisePackage { get; set; }

            /// <summary>
            /// 过期时间
            /// </summary>
            public DateTime ExpiredDateTime { get; set; }
        }
    }
}
