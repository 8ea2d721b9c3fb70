/*
 * Holds the relative routes that ApiHandlers appends to a base URL, grouped into nested classes of
 * string constants. Each handler picks one constant and prefixes it with ProjectApiUrl,
 * GetProjectApiBase(projectId) or a command's ApiUrl, adding any query string. Routes have no
 * leading slash, so the base supplies the separator, and each is sent with its casing exactly as
 * written.
 */
namespace GarroRa.Handlers
{
    internal partial class ApiHandlers
    {
        /// <summary>
        /// Private nesting makes these constants visible only inside ApiHandlers.
        /// </summary>
        private class ApiPaths
        {
            /// <summary>
            /// Besides common/ routes this group holds mb/, info/, inforeport/, Sjbconfig/,
            /// infoversionhistory/, FolderUnitProperty/ and MeasuredProject/ routes and
            /// Project/GetDirectory, so the group name does not tell the route prefix.
            /// </summary>
            public class Commons
            {
                public const string Logout= "common/logout";
                public const string SaveLinkSettings = "common/saveLinkSettings";
                public const string GetLinkSettings = "common/getLinkSettings";
                public const string GetTempFileUploadInfo = "common/getTempFileUploadInfo";
                public const string GetFileUrl = "common/getFileUrl";
                /// <summary>
                /// Casing differs between neighbouring routes, for example common/GetFileInfo next
                /// to common/getFileUrl; each string is used exactly as written.
                /// </summary>
                public const string GetFileInfo = "common/GetFileInfo";
                public const string SaveUserAppSettings = "common/saveUserAppSettings";
                /// <summary>
                /// Report2Command posts to this route and reads back a list of client commands.
                /// </summary>
                public const string Report2Url= "common/report2";
                public const string GetLoginLog = "common/getLoginLog";
                public const string DeleteLoginLog = "common/deleteLoginLog";
                public const string GetProjectOpenData = "common/GetProjectOpenData";
                public const string GetOfficialTbPackageNodes = "common/GetOfficialTbPackageNodes";
                public const string GetProjectMatchOfficialTbPackageSets = "common/GetProjectMatchOfficialTbPackageSets";

                /// <summary>
                /// The mb/ routes serve the node and Mb lookups used by the GetNode, BatchGetNodes,
                /// GetNextLevelNodes, GetProjectMbs, GetMbByNodeId and GetMb handlers.
                /// </summary>
                public const string GetMbCellFileUrl = "mb/getCellFileUrl";
                public const string GetXmlTemplate = "mb/getXmlTemplate";
                public const string GetNode = "mb/getNode";
                public const string BatchGetNodes = "mb/BatchGetNodes";
                public const string GetNextLevelNodes = "mb/GetNextLevelNodes";
                public const string GetProjectMbs = "mb/getProjectMbs";
                /// <summary>
                /// The constant name and the route differ: GetMbByNodeId resolves to mb/getMbInfo.
                /// </summary>
                public const string GetMbByNodeId = "mb/getMbInfo";
                public const string GetMb = "mb/getMb";
                /// <summary>
                /// 将备用表样节点批量添加到项目下
                /// </summary>
                public const string GetNodeList = "common/GetBaoYanDanMb";
                /// <summary>
                /// 保存投资概算毛坯房文字简介
                /// </summary>
                public const string SaveUserProject = "common/SaveUserProjectBgd";
                /// <summary>
                /// 获取投资概算毛坯房文字简介
                /// </summary>
                public const string GetUserProject = "common/GetUserProjectBgd";
                /// <summary>
                /// 获取空间
                /// </summary>
                public const string GetDirctory ="Project/GetDirectory";
                /// <summary>
                /// 协审单批量删除接口
                /// </summary>
                public const string DoDelFileApply = "info/DoDelFileApply";
                /// <summary>
                /// The inforeport routes are joined to the default project's base from
                /// GetProjectApiBase, not to ProjectApiUrl.
                /// </summary>
                public const string GetInfoReport = "inforeport/GetInfoReport";
                public const string AddInfoReport = "inforeport/AddInfoReport";
                public const string UpdateInfoReport= "inforeport/UpdateInfoReport";
                public const string AddBranchInfoReport = "inforeport/AddBranchInfoReport";
                public const string UpdateBranchInfoReport = "inforeport/UpdateBranchInfoReport";
                /// <summary>
                /// Info version routes; before posting to them the handlers force command.ProjectId
                /// to the default project.
                /// </summary>
                public const string GetInfoVersionById = "info/GetInfoVersionById";
                public const string AddInfoVersion ="info/AddInfoVersion";
                public const string UpdateInfoVersion = "info/UpdateInfoVersion";
                public const string UpdateInfoVersionUser = "info/UpdateInfoVersionUser";
                /// <summary>
                /// The Sjbconfig routes are joined to ProjectApiUrl, while the info, inforeport and
                /// other routes around them use GetProjectApiBase(_defaultProjectId).
                /// </summary>
                public const string GetSjbconfig = "Sjbconfig/GetSjbconfig";
                public const string UpdateSjbconfig = "Sjbconfig/UpdateSjbconfig";
                public const string GetInfoVersionHistory = "infoversionhistory/GetInfoVersionHistory";
                public const string UpdateInfoVersionHistoryRestore = "infoversionhistory/UpdateInfoVersionHistoryRestore";
                public const string GetFolderUnitPropertyById = "FolderUnitProperty/GetFolderUnitPropertyById";
                public const string AddFolderUnitProperty = "FolderUnitProperty/AddFolderUnitProperty";
                public const string UpdateFolderUnitProperty = "FolderUnitProperty/UpdateFolderUnitProperty";
                public const string AddBatchMeasuredProject = "MeasuredProject/AddBatchMeasuredProject";
                public const string GetMeasuredProject = "MeasuredProject/GetMeasuredProject";
                public const string AddMeasuredProject = "MeasuredProject/AddMeasuredProject";
                public const string DeleteMeasuredProject = "MeasuredProject/DeleteMeasuredProject";
            }

            /// <summary>
            /// selfmb routes; GetNodes and GetNode are also used under another project's base.
            /// </summary>
            public class SelfMb
            {
                public const string AddNode = "selfmb/AddNode";
                public const string DeleteNode = "selfmb/DeleteNode";
                public const string GetNodes = "selfmb/GetNodes";
                public const string GetNode = "selfmb/GetNode";
                public const string UpdateNodeCell = "selfmb/UpdateNodeCell";
                public const string UpdateNodeInfo = "selfmb/UpdateNodeInfo";
                public const string UpdateNodeSort = "selfmb/UpdateNodeSort";
                public const string UpdateNodeParent = "selfmb/UpdateNodeParent";
            }
            /// <summary>
            /// BaoYanDan routes; GetBaoYanDanList is also used under another project's base.
            /// </summary>
            public class BaoYanDan
            {
                public const string AddBaoYanDan = "BaoYanDan/AddBaoYanDan";
                public const string DeleteBaoYanDan = "BaoYanDan/DeleteBaoYanDan";
                public const string GetBaoYanDanList = "BaoYanDan/GetBaoYanDanList";
                
                public const string UpdateBaoYanDanCell = "BaoYanDan/UpdateBaoYanDanCell";
                public const string UpdateBaoYanDanInfo = "BaoYanDan/UpdateBaoYanDanInfo";
                public const string UpdateBaoYanDanSort = "BaoYanDan/UpdateBaoYanDanSort";
                /// <summary>
                /// The route name differs from the constant: the BaoYanDan move request goes to
                /// BaoYanDan/UpdateNodeParent.
                /// </summary>
                public const string UpdateBaoYanDanParent = "BaoYanDan/UpdateNodeParent";
            }
            /// <summary>
            /// Axis routes: GetAxes and DeleteAxis take their values in the query, AddAxis and
            /// UpdateAxisItems in a body.
            /// </summary>
            public class Axis
            {
                public const string AddAxis = "Axis/AddAxis";
                public const string GetAxes = "Axis/GetAxes";
                public const string DeleteAxis = "Axis/DeleteAxis";
                public const string UpdateAxisItems = "Axis/UpdateAxisItems";
            }
            /// <summary>
            /// Signature routes; the three read routes take query values, while setSignSetting and
            /// submitSignFlow take bodies and reply with a status model.
            /// </summary>
            public class Signature
            {
                public const string GetCompanys = "signature/getCompanys";
                public const string GetSignSetting = "signature/getSignSetting";
                public const string SetSignSetting = "signature/setSignSetting";
                public const string GetSubmittableStatus = "signature/getSubmittableStatus";
                public const string SubmitSignFlow = "signature/submitSignFlow";
            }

            /// <summary>
            /// Its reply is cached by the GetArchiveCategoriesCommand handler for the life of the
            /// handler instance.
            /// </summary>
            public class InfoSubmitions
            {
                public const string GetArchiveCategories = "InfoSubmition/GetArchiveCategories";
            }

            /// <summary>
            /// Space self example routes: list by nodeId in the query, add by body, delete by id in
            /// the query.
            /// </summary>
            public class SpaceSelfExample
            {
                public const string GetSpaceSelfExampleList = "SpaceSelfExample/GetSpaceSelfExampleList";
                public const string AddSpaceSelfExample = "SpaceSelfExample/AddSpaceSelfExample";
                public const string DeleteSpaceSelfExample = "SpaceSelfExample/DeleteSpaceSelfExample";
            }
        }
    }
}
