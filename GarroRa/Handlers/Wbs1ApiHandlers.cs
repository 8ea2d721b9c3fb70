/*
 * Answers the WBS command types listed on the class by calling a remote project HTTP API and
 * writing each reply back onto the command object, where the caller reads it after dispatch. Each
 * handler joins ProjectApiUrl from the base class with a relative path from ApiPaths, builds a
 * fresh request with CreateApiRequestWithToken, and sends either a GET or a JSON POST. The tree
 * and data-set handlers take two steps: they first ask the API for a download URL, then fetch and
 * deserialize the JSON from that URL with a WebClient. UpdatePartSortNos reads the current parts
 * and then calls the UpdatePart handler once for each part it changes. The nested ApiModels and
 * ApiResultModels types shape the request and reply bodies that the handlers send and read.
 */
using SyroRex.Bus;
using SyroRex.Extensions;
using SyroRex.Utils;
using GarroRa.Commands.Apis.Wbs1;
using GarroRa.Models;
using GarroRa.Models.Wbs1;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net;
using Newtonsoft.Json.Linq;

namespace GarroRa.Handlers
{
    /// <summary>
    /// 工序 API 处理器
    /// </summary>
    internal class Wbs1ApiHandlers : ApiHandlerBase,
        ICommandHandler<GetWbsTreeNodesCommand>,
        ICommandHandler<GetWbsMbDataSetCommand>,
        ICommandHandler<GetPartsCommand>,
        ICommandHandler<CreatePartCommand>,
        ICommandHandler<CreatePartInfoCommand>,
        ICommandHandler<CreateFolderInfoCommand>,
        ICommandHandler<DeletePartCommand>,
        ICommandHandler<DeletePartInfoCommand>,
        ICommandHandler<DeleteFolderInfoCommand>,
        ICommandHandler<UpdatePartCommand>,
        ICommandHandler<GetWbsNodeFolderCommand>,
        ICommandHandler<GetWbsNodesFolderWbsCodeCommand>,
        ICommandHandler<GetDefaultLinkSettingCommand>,
        ICommandHandler<GetWbsLinkSettingCommand>,
        ICommandHandler<RemoveWbsLinkSettingCommand>,
        ICommandHandler<GetWbsLinkSettingsCommand>,
        ICommandHandler<SaveWbsLinkSettingCommand>,
        ICommandHandler<GetMbTableAutoSetLinksCommand>,
        ICommandHandler<CreatePackageCommand>,
        ICommandHandler<GetInfoPackageWbsInfosCommand>,
        ICommandHandler<GetInfosByIdCommand>,
        ICommandHandler<GetInfoByIdCommand>,
        ICommandHandler<UpdatePartSortNosCommand>,
        ICommandHandler<GetWbsBoolCommand>,
        ICommandHandler<GetIsSupervisionProjectCommand>,
        ICommandHandler<GetWbsProjectsUserNodeCommand>,
        ICommandHandler<GetWbsInspectionNodesCommand>,
        ICommandHandler<SaveWbsInspectionNodesCommand>
    {
        /// <summary>
        /// Passes the API base URL, token and default project id straight to ApiHandlerBase; this
        /// class declares no fields of its own, so every handler reads ProjectApiUrl and builds its
        /// own request through CreateApiRequestWithToken.
        /// </summary>
        public Wbs1ApiHandlers(string projectApiUrl, string tokenId, long defaultProjectId)
            : base(projectApiUrl, tokenId, defaultProjectId)
        {
        }

        public void Handle(GetWbsTreeNodesCommand command)
        {
            var apiRequest = CreateApiRequestWithToken();
            // Limited chooses which of the two tree-URL endpoints is asked; both are read as the
            // same JsonUrlModel, so the rest of the method is shared.
            var apiPath = command.Limited
                ? ApiPaths.GetLimitedWbsTreeJsonUrl
                : ApiPaths.GetWbsTreeJsonUrl;
            // This first call returns only a download address, not the nodes; the tree itself is
            // fetched in a second, separate request below.
            var result = apiRequest.Get<ApiResultModels.JsonUrlModel>(ProjectApiUrl + apiPath);
            var urlString = result?.Url;
            // A null response and a blank Url both end here, so callers get an exception rather
            // than an empty node list.
            if (string.IsNullOrEmpty(urlString))
            {
                throw new Exception("Failed to get WBS json url");
            }
            string json;
            // A new WebClient is created and disposed on every call and no headers are added to it
            // here; DownloadString throws WebException on a failed download, and that propagates
            // to the caller.
            using (var webClient = new WebClient())
            {
                json = webClient.DownloadString(urlString);
            }
            // If the downloaded text is the JSON literal null, DeserializeObject yields null and
            // ReturnNodes is set to null.
            var nodes = JsonConvert.DeserializeObject<List<WbsNodeModel>>(json);
            command.ReturnNodes = nodes;
        }

        public void Handle(GetWbsMbDataSetCommand command)
        {
            // Follows the same two-step pattern as the tree handler: ask for a URL, then download
            // and deserialize the JSON found there.
            var apiPath = ProjectApiUrl + ApiPaths.GetWbsMbDataJsonUrl;
            var apiRequest = CreateApiRequestWithToken();
            var result = apiRequest.Get<ApiResultModels.JsonUrlModel>(apiPath);
            var dataUrl = result?.Url;
            if (string.IsNullOrEmpty(dataUrl))
            {
                throw new Exception("Failed to get WBS json url");
            }
            // Appends the current tick count as a t parameter so each call produces a different
            // URL. For example, two calls 5 ms apart differ in t by 50,000, since one tick is 100
            // ns. The join uses '&', so dataUrl is expected to carry a query string already.
            string urlString = dataUrl + "&t=" + DateTime.Now.Ticks;
            string json;
            using (var webClient = new WebClient())
            {
                json = webClient.DownloadString(urlString);
            }
            var dataSet = JsonConvert.DeserializeObject<WbsMbDataSetModel>(json);
            command.ReturnData = dataSet;
        }

        public void Handle(GetPartsCommand command)
        {
            var apiPath = ProjectApiUrl + ApiPaths.GetParts;
            var apiRequest = CreateApiRequestWithToken();
            // UpdatePartSortNos issues this same GET to read the current part values before it
            // rewrites them.
            var result = apiRequest.Get<List<PartModel>>(apiPath);

            command.ReturnParts = result;
        }

        public void Handle(CreatePartCommand command)
        {
            var apiPath = ProjectApiUrl + ApiPaths.CreatePart;
            var apiRequest = CreateApiRequestWithToken();
            // Copies the command into the request model field by field. Infos is converted element
            // by element through Mapping, and when command.Infos is null the null-conditional
            // leaves the request's Infos null instead of throwing.
            var requestModel = new ApiModels.CreatePartRequestModel
            {
                SerialNumber = command.SerialNumber,
                WbsCode = command.WbsCode,
                WbsName = command.WbsName,
                ProcessCode = command.ProcessCode,
                ProcessName = command.ProcessName,
                ParentWbsCode = command.ParentWbsCode,
                ParentWbsName = command.ParentWbsName,
                Name = command.Name,
                Pile = command.Pile,
                PilePart = command.PilePart,
                ConstructDate = command.ConstructDate,
                ConstructEndDate = command.ConstructEndDate,
                CheckDate = command.CheckDate,
                Infos = command.Infos?.Mapping(m => new ApiModels.CreatePartRequestModel.CreateInfoModel
                {
                    Title = m.Title,
                    MbNodeId = m.MbNodeId,
                    SortNo = m.SortNo,
                    BaYanDate = m.BaYanDate,
                    BaoYanCellFilePath = m.BaoYanCellFilePath,
                    TableCellFilePath = m.TableCellFilePath,
                    YuanShiCellFilePath = m.YuanShiCellFilePath,
                }),
            };
            // The reply is deserialized as the created PartModel and handed back on ReturnPart.
            var result = apiRequest.PostAsJson<ApiModels.CreatePartRequestModel, PartModel>(apiPath, requestModel);

            command.ReturnPart = result;
        }

        public void Handle(CreatePartInfoCommand command)
        {
            var apiPath = ProjectApiUrl + ApiPaths.CreatePartInfo;
            var apiRequest = CreateApiRequestWithToken();
            // Carries the same info fields as CreatePartRequestModel.CreateInfoModel, plus the
            // PartId of the target part.
            var requestModel = new ApiModels.CreateInfoRequestModel
            {
                PartId = command.PartId,
                MbNodeId = command.MbNodeId,
                Title = command.Title,
                SortNo = command.SortNo,
                BaYanDate = command.BaYanDate,
                BaoYanCellFilePath = command.BaoYanCellFilePath,
                TableCellFilePath = command.TableCellFilePath,
                YuanShiCellFilePath = command.YuanShiCellFilePath
            };

            var result = apiRequest.PostAsJson<ApiModels.CreateInfoRequestModel, InfoModel>(apiPath, requestModel);

            command.ReturnInfo = result;
        }

        public void Handle(CreateFolderInfoCommand command)
        {
            var apiPath = ProjectApiUrl + ApiPaths.CreateFolderInfo;
            var apiRequest = CreateApiRequestWithToken();
            // Differs from CreatePartInfo in keying the new info by WbsNodeId rather than PartId,
            // and it carries no SortNo.
            var requestModel = new ApiModels.CreateFolderInfoRequestModel
            {
                WbsNodeId = command.WbsNodeId,
                MbNodeId = command.MbNodeId,
                Title = command.Title,
                BaYanDate = command.BaYanDate,
                BaoYanCellFilePath = command.BaoYanCellFilePath,
                TableCellFilePath = command.TableCellFilePath,
                YuanShiCellFilePath = command.YuanShiCellFilePath
            };

            var result = apiRequest.PostAsJson<ApiModels.CreateFolderInfoRequestModel, InfoModel>(apiPath, requestModel);
            command.ReturnInfo = result;
        }

        public void Handle(DeletePartCommand command)
        {
            var apiPath = ProjectApiUrl + ApiPaths.DeletePart;
            var apiRequest = CreateApiRequestWithToken();
            // The anonymous object takes its property name from the member, so the body has a
            // single Id property; the return value of PostAsJson is not read.
            apiRequest.PostAsJson(apiPath, new { command.Id });
        }

        public void Handle(DeletePartInfoCommand command)
        {
            var apiPath = ProjectApiUrl + ApiPaths.DeletePartInfo;
            var apiRequest = CreateApiRequestWithToken();
            // The part id and the info id are both sent, in properties named PartId and InfoId.
            apiRequest.PostAsJson(apiPath, new { command.PartId, command.InfoId });
        }

        public void Handle(DeleteFolderInfoCommand command)
        {
            var apiPath = ProjectApiUrl + ApiPaths.DeleteFolderInfo;
            var apiRequest = CreateApiRequestWithToken();
            // The folder info is identified by WbsNodeId, WbsCode and InfoId together, all three
            // in one body.
            apiRequest.PostAsJson(apiPath, new { command.WbsNodeId, command.WbsCode, command.InfoId });
        }

        public void Handle(UpdatePartCommand command)
        {
            var apiPath = ProjectApiUrl + ApiPaths.UpdatePart;
            var apiRequest = CreateApiRequestWithToken();
            // Only these eight fields are sent; WbsCode, the process fields and the parent fields
            // are not part of the update body, so this handler cannot change them.
            apiRequest.PostAsJson(apiPath, new
            {
                command.Id, command.Name, command.SerialNumber, command.Pile, command.PilePart,
                command.ConstructDate, command.ConstructEndDate, command.CheckDate
            });
        }

        public void Handle(UpdatePartSortNosCommand command)
        {
            // Reads the current parts first because UpdatePart sends a whole field set; each
            // change must carry the part's existing values for the fields it keeps.
            var apiPath = ProjectApiUrl + ApiPaths.GetParts;
            var apiRequest = CreateApiRequestWithToken();
            var result = apiRequest.Get<List<PartModel>>(apiPath);
            // Every part is compared with every pair, and a POST is made only on a match. For
            // example, parts 5 and 7 with pairs {5→3, 9→1} lead to one post, for part 5; pair 9 is
            // ignored because no part has that id.
            foreach (var part in result)
            {
                foreach (var keyValuePair in command.PartIdAndSortNos)
                {
                    if (part.Id == keyValuePair.Key)
                    {
                        UpdatePartCommand command1 = new UpdatePartCommand();

                        command1.Id = part.Id;
                        command1.Name = part.Name;
                        // The pair's value becomes the new SerialNumber, so the sort number is
                        // stored there. Name, Pile, PilePart and the three dates are copied
                        // unchanged from the fetched part.
                        command1.SerialNumber = keyValuePair.Value;
                        command1.Pile = part.Pile;
                        command1.PilePart = part.PilePart;
                        command1.ConstructDate = part.ConstructDate;
                        command1.ConstructEndDate = part.ConstructEndDate;
                        command1.CheckDate = part.CheckDate;
                        // Calls the UpdatePartCommand handler directly rather than through the
                        // bus, so each match becomes its own POST; a failure partway leaves the
                        // earlier posts already sent.
                        Handle(command1);
                    }
                }
            }
        }

        public void Handle(GetDefaultLinkSettingCommand command)
        {
            var apiPath = ProjectApiUrl + ApiPaths.GetDefaultLinkSetting;
            var apiRequest = CreateApiRequestWithToken();
            // The default settings are read as a flat string-to-string dictionary.
            var result = apiRequest.Get<Dictionary<string, string>>(apiPath);

            command.ReturnLinkSetting = result;
        }

        public void Handle(GetWbsLinkSettingCommand command)
        {
            var apiPath = ProjectApiUrl + ApiPaths.GetWbsLinkSetting;
            var apiRequest = CreateApiRequestWithToken();
            // No WbsCode or other parameter is added to the path, so this request differs from
            // GetDefaultLinkSetting only in its endpoint.
            var result = apiRequest.Get<Dictionary<string, string>>(apiPath);

            command.ReturnLinkSetting = result;
        }

        public void Handle(RemoveWbsLinkSettingCommand command)
        {
            var apiPath = ProjectApiUrl + ApiPaths.RemoveWbsLinkSetting;
            var apiRequest = CreateApiRequestWithToken();
            apiRequest.PostAsJson(apiPath, new { command.WbsCode });
        }

        public void Handle(GetWbsLinkSettingsCommand command)
        {
            var apiPath = ProjectApiUrl + ApiPaths.GetWbsLinkSettings;
            var apiRequest = CreateApiRequestWithToken();
            // Reads a two-level map: each outer key maps to its own string-to-string map, the same
            // shape GetWbsLinkSetting returns.
            var result = apiRequest.Get<Dictionary<string, Dictionary<string, string>>>(apiPath);
            command.ReturnWbsLinkSettings = result;
        }

        public void Handle(SaveWbsLinkSettingCommand command)
        {
            var apiPath = ProjectApiUrl + ApiPaths.SaveWbsLinkSetting;
            var apiRequest = CreateApiRequestWithToken();
            // Sends WbsCode and LinkSettings together in one body, whereas RemoveWbsLinkSetting
            // sends only the WbsCode.
            apiRequest.PostAsJson(apiPath, new { command.WbsCode, command.LinkSettings });
        }

        public void Handle(GetMbTableAutoSetLinksCommand command)
        {
            // mbNodeId is attached to the relative path with the AddQueryParam extension before
            // the base URL is prepended.
            var apiPath = ProjectApiUrl + ApiPaths.GetMbTableAutoSetLinks.AddQueryParam("mbNodeId", command.MbNodeId);
            var apiRequest = CreateApiRequestWithToken();
            var result = apiRequest.Get<List<AutoSetLinkModel>>(apiPath);
            command.ReturnList = result;
        }

        public void Handle(CreatePackageCommand command)
        {
            var apiPath = ProjectApiUrl + ApiPaths.CreatePackage;
            var apiRequest = CreateApiRequestWithToken();
            var requestModel = new ApiModels.CreatePackageModel
            {
                UnitProjectId = command.UnitProjectId,
                TablePackageId = command.TablePackageId,
                Name = command.Name,
                SortNo = command.SortNo,
                WbsCode = command.WbsCode,
                WbsName = command.WbsName,
                ParentWbsCode = command.ParentWbsCode,
                ParentWbsName = command.ParentWbsName,
                ProcessCode = command.ProcessCode,
                ProcessName = command.ProcessName,
                SerialNumber = command.SerialNumber,
                Infos = command.Infos?.Mapping(m => new ApiModels.CreatePackageModel.InputInfoModel
                {
                    FolderId = m.FolderId,
                    MbNodeId = m.MbNodeId,
                    OfficialMb = m.OfficialMb,
                    Title = m.Title,
                    TableCellFilePath = m.TableCellFilePath,
                    BaoYanCellFilePath = m.BaoYanCellFilePath,
                    YuanShiCellFilePath = m.YuanShiCellFilePath,
                }),
            };
            // The private result model is copied into the command's own ResultModel type, so
            // callers never see this class's ApiResultModels.
            var result = apiRequest.PostAsJson<ApiModels.CreatePackageModel, ApiResultModels.CreatePackageResultModel>(apiPath, requestModel);
            command.ReturnResult = new CreatePackageCommand.ResultModel
            {
                Id = result.Id,
                Infos = result.Infos,
            };
        }

        public void Handle(GetInfoPackageWbsInfosCommand command)
        {
            // unitProjectId travels in the query string, added by AddQueryParam in the same way as
            // in the auto-set-links handler.
            var apiPath = ProjectApiUrl + ApiPaths.GetInfoPackageWbsInfos.AddQueryParam("unitProjectId", command.UnitProjectId);
            var apiRequest = CreateApiRequestWithToken();
            var result = apiRequest.Get<List<InfoPackageWbsModel>>(apiPath);
            command.ReturnList = result;
        }

        public void Handle(GetWbsNodeFolderCommand command)
        {
            var apiPath = ProjectApiUrl + ApiPaths.GetWbsNodesFolder;
            var apiRequest = CreateApiRequestWithToken();
            // Fetches the folder list without parameters; the WbsCode handler below reads the same
            // shape, narrowed by a wbsCode query parameter.
            var result = apiRequest.Get<List<WbsNodeFolder>>(apiPath);
            command.ReturnList = result;
        }

        public void Handle(GetWbsNodesFolderWbsCodeCommand command)
        {
            var apiPath = ProjectApiUrl + ApiPaths.GetWbsNodesFolderWbsCode.AddQueryParam("wbsCode", command.WbsCode);
            var apiRequest = CreateApiRequestWithToken();
            var result = apiRequest.Get<List<WbsNodeFolder>>(apiPath);
            command.ReturnList = result;
        }

        public void Handle(GetInfosByIdCommand command)
        {
            var apiRequest = CreateApiRequestWithToken();
            // The ids go in a JSON body rather than the query string, and the reply is read as a
            // list of InfoModel.
            var info = apiRequest.PostAsJson<GetInfosByIdModel, List<InfoModel>>(ProjectApiUrl + ApiPaths.GetInfosById, new GetInfosByIdModel()
            {
                Ids = command.Ids
            });
            command.ReturnList = info;
        }

        public void Handle(GetInfoByIdCommand command)
        {
            var apiRequest = CreateApiRequestWithToken();
            // The id is converted to text, so 42 becomes "42", and the same one-entry dictionary
            // is passed for both dictionary arguments of Post.
            var parameters = new Dictionary<string, string>()
            {
                {"Id",command.Id.ToString()}
            };
            var info = apiRequest.Post<InfoModel>(ProjectApiUrl + ApiPaths.GetInfoById, parameters, parameters);
            command.Info = info;
        }

        public void Handle(GetWbsBoolCommand command)
        {
            var apiRequest = CreateApiRequestWithToken();
            // An empty GetWbsTool instance is posted, and the same type is used to read the reply,
            // whose IsWbs1 is copied to the command.
            var t = new GetWbsTool();
            var info = apiRequest.PostAsJson<GetWbsTool, GetWbsTool>(ProjectApiUrl + ApiPaths.GetWbs1, t);
            command.IsWbs1 = info.IsWbs1;
        }

        public void Handle(GetWbsProjectsUserNodeCommand command)
        {
            var apiRequest = CreateApiRequestWithToken();
            var info = apiRequest.Get<GetWbsProjectsUserNode>(ProjectApiUrl + ApiPaths.GetWbsProjectsUserNode);
            // The response object is handed back unchanged on returnValue.
            command.returnValue = info;
        }

        public void Handle(GetIsSupervisionProjectCommand command)
        {
            var apiRequest = CreateApiRequestWithToken();
            // The reply is read as a raw JToken so the handler can accept either a bare boolean or
            // an object that wraps one.
            var result = apiRequest.Get<JToken>(ProjectApiUrl + "Wbs1/GetIsSupervisionProject");
            // A null token counts as false.
            if (result == null)
            {
                command.IsSupervisionProject = false;
                return;
            }
            if (result.Type == JTokenType.Boolean)
            {
                command.IsSupervisionProject = result.Value<bool>();
                return;
            }
            // Tries the camelCase property first, then PascalCase. For example,
            // {"isSupervisionProject":true} gives true, {"IsSupervisionProject":false} gives
            // false, and an object with neither property gives false.
            var resultValue = result["isSupervisionProject"] ?? result["IsSupervisionProject"];
            command.IsSupervisionProject = resultValue != null && resultValue.Value<bool>();
        }

        public void Handle(GetWbsInspectionNodesCommand command)
        {
            // Rejects a null or empty RootCode before any request is made.
            if (string.IsNullOrEmpty(command.RootCode))
            {
                throw new ArgumentException("查询抽查节点时必须提供单位工程根节点");
            }

            var apiRequest = CreateApiRequestWithToken();
            // Builds the query by hand with EscapeDataString, so a code like "A 01/2" is sent as
            // A%2001%2F2.
            var url = ProjectApiUrl + ApiPaths.GetWbsInspectionNodes + "?rootWbsCode=" + Uri.EscapeDataString(command.RootCode);
            command.ReturnNodes = apiRequest.Get<List<WbsInspectionNodeModel>>(url);
        }

        public void Handle(SaveWbsInspectionNodesCommand command)
        {
            // A null or empty Nodes list throws before any request, so an empty save is never
            // sent.
            if (command.Nodes == null || command.Nodes.Count == 0)
            {
                throw new ArgumentException("监理抽查节点不能为空");
            }

            var apiRequest = CreateApiRequestWithToken();
            // The nodes are wrapped in an object with a single Nodes property rather than posted
            // as a bare array.
            apiRequest.PostAsJson(ProjectApiUrl + ApiPaths.SaveWbsInspectionNodes, new
            {
                Nodes = command.Nodes
            });
        }

        /// <summary>
        /// 定义 API 路径常量
        /// </summary>
        class ApiPaths
        {
            /// <summary>
            /// The paths carry no leading slash and are joined to ProjectApiUrl by plain
            /// concatenation, so ProjectApiUrl needs its own trailing slash for the URLs to come
            /// out right.
            /// </summary>
            public const string GetWbsTreeJsonUrl = "wbs1/GetWbsTreeJsonUrl";
            public const string GetLimitedWbsTreeJsonUrl = "wbs1/GetLimitedWbsTreeJsonUrl";
            public const string GetParts = "wbs1/GetParts";
            public const string CreatePart = "wbs1/CreatePart";
            public const string CreatePartInfo = "wbs1/CreatePartInfo";
            public const string DeletePart = "wbs1/DeletePart";
            public const string DeletePartInfo = "wbs1/DeletePartInfo";
            public const string UpdatePart = "wbs1/UpdatePart";
            public const string GetDefaultLinkSetting = "wbs1/GetDefaultLinkSetting";
            public const string GetWbsLinkSetting = "wbs1/GetWbsLinkSetting";
            public const string RemoveWbsLinkSetting = "wbs1/RemoveWbsLinkSetting";
            public const string GetWbsLinkSettings = "wbs1/GetWbsLinkSettings";
            public const string SaveWbsLinkSetting = "wbs1/SaveWbsLinkSetting";
            /// <summary>
            /// This endpoint returns a download URL rather than the data itself; the data-set
            /// handler fetches the data in a second step.
            /// </summary>
            public const string GetWbsMbDataJsonUrl = "wbs1/GetWbsMbDataJsonUrl";
            public const string CreatePackage = "wbs1/CreatePackage";
            public const string GetInfoPackageWbsInfos = "wbs1/GetInfoPackageWbsInfos";
            public const string GetMbTableAutoSetLinks = "wbs1/GetMbTableAutoSetLinks";
            public const string GetWbsNodesFolder = "wbs1/GetWbsNodesFolder";
            public const string GetWbsNodesFolderWbsCode = "wbs1/GetWbsNodesFolderWbsCode";
            public const string CreateFolderInfo = "wbs1/CreateFolderInfo";
            public const string DeleteFolderInfo = "wbs1/DeleteFolderInfo";
            /// <summary>
            /// Info lookups sit under the info/ prefix rather than wbs1/.
            /// </summary>
            public const string GetInfosById = "info/GetInfosById";
            public const string GetInfoById = "info/GetInfoById";
            public const string GetWbs1 = "wbs1/GetWbs1";
            public const string GetWbsProjectsUserNode = "wbs1/GetWbsProjectsUserNode";
            public const string GetIsSupervisionProject = "Wbs1/GetIsSupervisionProject";
            public const string GetWbsInspectionNodes = "Wbs1/GetWbsInspectionNodes";
            public const string SaveWbsInspectionNodes = "Wbs1/SaveWbsInspectionNodes";
        }

        /// <summary>
        /// 定义 API 请求模型
        /// </summary>
        class ApiModels
        {
            /// <summary>
            /// 创建工程包的请求模型
            /// </summary>
            public class CreatePartRequestModel
            {
                /// <summary>
                /// SerialNumber is a plain int, so an unset value is sent as 0, while the three
                /// dates are nullable and can stay null.
                /// </summary>
                public int SerialNumber { get; set; }
                public string Name { get; set; }
                public string WbsCode { get; set; }
                public string WbsName { get; set; }
                public string ProcessCode { get; set; }
                public string ProcessName { get; set; }
                public string ParentWbsCode { get; set; }
                public string ParentWbsName { get; set; }
                public string Pile { get; set; }
                public string PilePart { get; set; }
                public DateTime? ConstructDate { get; set; }
                public DateTime? ConstructEndDate { get; set; }
                public DateTime? CheckDate { get; set; }
                /// <summary>
                /// Null when the command has no Infos; otherwise it holds one entry per command
                /// info.
                /// </summary>
                public List<CreateInfoModel> Infos { get; set; }

                /// <summary>
                /// 创建包下的资料的请求模型
                /// </summary>
                public class CreateInfoModel
                {
                    public long MbNodeId { get; set; }
                    public string Title { get; set; }
                    /// <summary>
                    /// SortNo is nullable here but a plain int in CreatePackageModel.
                    /// </summary>
                    public int? SortNo { get; set; }
                    public DateTime? BaYanDate { get; set; }
                    public string TableCellFilePath { get; set; }
                    public string BaoYanCellFilePath { get; set; }
                    public string YuanShiCellFilePath { get; set; }
                }
            }

            /// <summary>
            /// 创建资料的请求模型
            /// </summary>
            public class CreateInfoRequestModel
            {
                public long PartId { get; set; }
                public long MbNodeId { get; set; }
                public string Title { get; set; }
                public int? SortNo { get; set; }
                public DateTime? BaYanDate { get; set; }
                public string TableCellFilePath { get; set; }
                public string BaoYanCellFilePath { get; set; }
                public string YuanShiCellFilePath { get; set; }
            }

            /// <summary>
            /// 创建目录资料的请求模型
            /// </summary>
            public class CreateFolderInfoRequestModel
            {
                public long WbsNodeId { get; set; }
                public long MbNodeId { get; set; }
                public string Title { get; set; }
                public DateTime? BaYanDate { get; set; }
                public string TableCellFilePath { get; set; }
                public string BaoYanCellFilePath { get; set; }
                public string YuanShiCellFilePath { get; set; }
            }

            /// <summary>
            /// 创建包的请求模型
            /// </summary>
            public class CreatePackageModel
            {
                public long UnitProjectId { get; set; }
                public long TablePackageId { get; set; }
                public string Name { get; set; }
                /// <summary>
                /// SortNo and SerialNumber are both plain ints in this model, so neither can be
                /// sent as null.
                /// </summary>
                public int SortNo { get; set; }
                public List<InputInfoModel> Infos { get; set; }
                public string WbsCode { get; set; }
                public string WbsName { get; set; }
                public string ParentWbsCode { get; set; }
                public string ParentWbsName { get; set; }
                public string ProcessCode { get; set; }
                public string ProcessName { get; set; }
                public int SerialNumber { get; set; }

                /// <summary>
                /// 为包添加资料的请求模型
                /// </summary>
                public class InputInfoModel
                {
                    public bool OfficialMb { get; set; }
                    public long MbNodeId { get; set; }
                    public string Title { get; set; }
                    /// <summary>
                    /// FolderId is nullable, unlike MbNodeId, so it may be null in the request.
                    /// </summary>
                    public long? FolderId { get; set; }

                    public string TableCellFilePath { get; set; }

                    public string BaoYanCellFilePath { get; set; }

                    public string YuanShiCellFilePath { get; set; }
                }
            }
        }

        /// <summary>
        /// 定义 API 返回结果模型
        /// </summary>
        class ApiResultModels
        {
            /// <summary>
            /// 创建包的返回结果模型
            /// </summary>
            public class CreatePackageResultModel
            {
                /// <summary>
                /// 包ID
                /// </summary>
                public long Id { get; set; }
                /// <summary>
                /// 包下的资料
                /// </summary>
                public List<InfoModel> Infos { get; set; }
            }

            /// <summary>
            /// Url 返回结果模型
            /// </summary>
            public class JsonUrlModel
            {
                /// <summary>
                /// This is the only field the two download handlers read; a null or empty value
                /// makes them throw before any download.
                /// </summary>
                public string Url { get; set; }
            }
        }
    }
}
