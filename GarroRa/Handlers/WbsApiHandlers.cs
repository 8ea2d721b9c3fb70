/*
 * Sends WBS tree commands to a remote project API over HTTP. Each Handle method gets a fresh
 * token-bearing request from the base class and copies the command's fields into one of the nested
 * request models. It then calls GET or JSON POST on ProjectApiUrl joined with a path from
 * ApiPaths. When an endpoint returns data, the handler writes it onto a Return property of the
 * same command, so callers read results from the object they dispatched. The handlers share only
 * the URL, token and project id given to the constructor, and their order of calls does not
 * matter.
 */
using System;
using System.Collections.Generic;
using SyroRex.Bus;
using GarroRa.Commands.Apis.Wbs;
using SyroRex.Utils;

namespace GarroRa.Handlers
{
    /// <summary>
    /// Each ICommandHandler interface listed here matches one Handle overload below, chosen by the
    /// command's type.
    /// </summary>
    class WbsApiHandlers : ApiHandlerBase,
        ICommandHandler<GetWbsNodesCommand>,
        ICommandHandler<DeleteNodesCommand>,
        ICommandHandler<AddInfoNodesCommand>,
        ICommandHandler<AddWbsInfoCommand>,
        ICommandHandler<GetWbsVersionCommand>,
        ICommandHandler<AddFolderNodesCommand>,
        ICommandHandler<UpdateNodeNameCommand>,
        ICommandHandler<UpdateSortNosCommand>,
        ICommandHandler<UpdateParentCommand>
    {
        #region api路径
        /// <summary>
        /// These are relative endpoint paths, appended right after ProjectApiUrl with no separator.
        /// The base URL must therefore end in a slash: a base ending in api/ plus wbs/getList gives
        /// api/wbs/getList.
        /// </summary>
        private class ApiPaths
        {
            internal class Wbs
            {
                public const string GetList = "wbs/getList";

                public const string GetVersion = "wbs/getVersion";

                public const string DeleteNodes = "wbs/deleteNodes";

                public const string AddInfoNodes = "wbs/addInfoNodes";

                public const string AddWbsInfo = "wbs/addInfo";

                public const string UpdateSortNos = "wbs/updateSortNos";

                /// <summary>
                /// The path text is sent to the server exactly as written, so it must match the
                /// server route letter for letter.
                /// </summary>
                public const string AddFodlerNodes = "wbs/addFodlerNodes";

                public const string UpdateNodeName = "wbs/updateNodeName";

                public const string UpdateNodeParent = "wbs/updateNodeParent";
            }
        }
        #endregion

        /// <summary>
        /// These are request and response bodies as serialized to and from JSON. The handlers copy
        /// between them and the command types field by field.
        /// </summary>
        private class ApiModels
        {
            internal class Wbs
            {
                /// <summary>
                /// The getList and getVersion calls both deserialize into this model; getVersion
                /// reads only Version from it.
                /// </summary>
                internal class WbsDataModel
                {
                    public long Version { get; set; }
                    public List<Models.Wbs.WbsModel> List { get; set; }
                }

                internal class DeleteNodesModel
                {
                    public long UnitProjectId { get; set; }

                    public List<long> Ids { get; set; }
                }

                internal class AddInfoNodesModel
                {
                    public long UnitProjectId { get; set; }

                    public long? ParentId { get; set; }

                    public List<long> InfoIds { get; set; }

                    public Dictionary<long, GarroRa.Models.MbNodeType> NodeTypes { get; set; }
                }

                /// <summary>
                /// This is the body for wbs/addInfo: the target node id, which is nullable and sent
                /// as is, plus a flat copy of the info fields.
                /// </summary>
                internal class AddWbsInfoModel
                {
                    public long UnitProjectId { get; set; }

                    public long? NodeId { get; set; }

                    public InfoModel Info { get; set; }

                    public class InfoModel
                    {
                        public bool OfficialMb { get; set; }

                        public long MbNodeId { get; set; }

			            public string Title { get; set; }

			            public int SortNo { get; set; }

			            public int SerialNumber { get; set; }

			            public string TableCellFilePath { get; set; }

			            public string BaoYanCellFilePath { get; set; }

			            public string YuanShiCellFilePath { get; set; }
                    }
                }

                /// <summary>
                /// This holds the info record and node returned by wbs/addInfo, which are passed
                /// unchanged into the command's result.
                /// </summary>
                internal class AddWbsInfoResultModel
                {
                    public GarroRa.Models.InfoModel Info { get; set; }

                    public GarroRa.Models.Wbs.WbsModel Node { get; set; }
                }

                internal class AddFodlerNodesModel
                {
                    public long UnitProjectId { get; set; }

                    public long? ParentId { get; set; }

                    public List<string> Names { get; set; }
                }

                internal class UpdateNodeNameModel
                {
                    public long UnitProjectId { get; set; }

                    public long Id { get; set; }

                    public string Name { get; set; }
                }

                internal class UpdateSortNosModel
                {
                    public long UnitProjectId { get; set; }

                    /// <summary>
                    /// Maps each node id to the sort number it should get. For example, {5: 1, 9:
                    /// 2} asks for node 5 to get SortNo 1 and node 9 to get SortNo 2.
                    /// </summary>
                    public Dictionary<long, int> IdAndSortNos { get; set; }
                }

                /// <summary>
                /// This is the body for wbs/updateNodeParent: the node ids and a nullable target
                /// parent id, passed as is.
                /// </summary>
                internal class UpdateNodesGradeModel
                {
                    public long UnitProjectId { get; set; }

                    public long? ToParentId { get; set; }

                    public List<long> Ids { get; set; }
                }

                internal class NodeModel
                {
                    public long Id { get; set; }

                    public long? ParentId { get; set; }

                    public bool IsFolder { get; set; }

                    public string Name { get; set; }

                    public long? InfoId { get; set; }

                    public int SortNo { get; set; }

                    public GarroRa.Models.MbNodeType NodeType { get; set; }
                }
            }
        }

        /// <summary>
        /// The constructor only forwards its settings to ApiHandlerBase; the ProjectApiUrl used by
        /// every handler comes from there.
        /// </summary>
        public WbsApiHandlers(string projectApiUrl, string tokenId, long defaultProjectId)
            : base(projectApiUrl, tokenId, defaultProjectId)
        {
        }

        /// <summary>
        /// Reads the node list and its version number for one unit project. Both are copied into
        /// the command's own WbsDataModel instead of exposing the API model type.
        /// </summary>
        public void Handle(GetWbsNodesCommand command)
        {
            var request = CreateApiRequestWithToken();
            // UnitProjectId is a long, so the query value is plain digits and needs no escaping.
            var url = $"{this.ProjectApiUrl}{ApiPaths.Wbs.GetList}?unitProjectId={command.UnitProjectId}";
            var result = request.Get<ApiModels.Wbs.WbsDataModel>(url);

            command.ReturnWbsDatas = new GetWbsNodesCommand.WbsDataModel()
                {
                    Version = result.Version,
                    List = result.List
                };
        }

        /// <summary>
        /// Uses the same response model as getList but keeps only Version; any List the server
        /// sends is ignored here.
        /// </summary>
        public void Handle(GetWbsVersionCommand command)
        {
            var request = CreateApiRequestWithToken();
            var url = $"{this.ProjectApiUrl}{ApiPaths.Wbs.GetVersion}?unitProjectId={command.UnitProjectId}";
            var result = request.Get<ApiModels.Wbs.WbsDataModel>(url);

            command.ReturnVersion = result.Version;
        }

        /// <summary>
        /// Posts the ids to delete and reads no response body, so the command gets no return value.
        /// </summary>
        public void Handle(DeleteNodesCommand command)
        {
            var request = CreateApiRequestWithToken();
            
            request.PostAsJson<ApiModels.Wbs.DeleteNodesModel>($"{this.ProjectApiUrl}{ApiPaths.Wbs.DeleteNodes}", new ApiModels.Wbs.DeleteNodesModel()
            {
                Ids = command.Ids,
                UnitProjectId = command.UnitProjectId
            });
        }

        /// <summary>
        /// ParentId is copied as is, null included. The node list the server returns is stored
        /// unchanged on ReturnNodes.
        /// </summary>
        public void Handle(AddInfoNodesCommand command)
        {
            var request = CreateApiRequestWithToken();
            var list = request.PostAsJson<ApiModels.Wbs.AddInfoNodesModel, List<GarroRa.Models.Wbs.WbsModel>>($"{this.ProjectApiUrl}{ApiPaths.Wbs.AddInfoNodes}", new ApiModels.Wbs.AddInfoNodesModel()
            {
                InfoIds = command.InfoIds,
                ParentId = command.ParentId,
                UnitProjectId = command.UnitProjectId
            });

            command.ReturnNodes = list;
        }

        /// <summary>
        /// command.Info must not be null, because all eight of its fields are read while the
        /// request body is built.
        /// </summary>
        public void Handle(AddWbsInfoCommand command)
        {
            var request = CreateApiRequestWithToken();
            var result = request.PostAsJson<ApiModels.Wbs.AddWbsInfoModel, ApiModels.Wbs.AddWbsInfoResultModel>($"{this.ProjectApiUrl}{ApiPaths.Wbs.AddWbsInfo}", new ApiModels.Wbs.AddWbsInfoModel()
                {
                    UnitProjectId = command.UnitProjectId,
                    NodeId = command.NodeId,
                    Info = new ApiModels.Wbs.AddWbsInfoModel.InfoModel()
                    {
                        TableCellFilePath = command.Info.TableCellFilePath,
                        BaoYanCellFilePath = command.Info.BaoYanCellFilePath,
                        YuanShiCellFilePath = command.Info.YuanShiCellFilePath,
                        OfficialMb = command.Info.OfficialMb,
                        MbNodeId = command.Info.MbNodeId,
                        Title = command.Info.Title,
                        SortNo = command.Info.SortNo,
                        SerialNumber = command.Info.SerialNumber
                    }
                });

            // The result is rebuilt from the API model so that callers only see
            // AddWbsInfoCommand.ResultModel.
            command.ReturnResult = new AddWbsInfoCommand.ResultModel()
            {
                Info = result.Info,
                Node = result.Node
            };
        }

        /// <summary>
        /// The command's ParentNodeId maps to the body's ParentId. The node list the server returns
        /// goes to ReturnNodes unchanged.
        /// </summary>
        public void Handle(AddFolderNodesCommand command)
        {
            var request = CreateApiRequestWithToken();
            var list = request.PostAsJson<ApiModels.Wbs.AddFodlerNodesModel, List<Models.Wbs.WbsModel>>($"{this.ProjectApiUrl}{ApiPaths.Wbs.AddFodlerNodes}", new ApiModels.Wbs.AddFodlerNodesModel()
                {
                    Names = command.Names,
                    ParentId = command.ParentNodeId,
                    UnitProjectId = command.UnitProjectId
                });

            command.ReturnNodes = list;
        }

        /// <summary>
        /// Sends the node id and its new name; nothing is read back.
        /// </summary>
        public void Handle(UpdateNodeNameCommand command)
        {
            var request = CreateApiRequestWithToken();
            
            request.PostAsJson<ApiModels.Wbs.UpdateNodeNameModel>($"{this.ProjectApiUrl}{ApiPaths.Wbs.UpdateNodeName}", new ApiModels.Wbs.UpdateNodeNameModel()
                {
                    Id = command.Id,
                    Name = command.Name,
                    UnitProjectId = command.UnitProjectId
                });
        }

        /// <summary>
        /// The command's dictionary is placed into the body by reference, not copied, and no
        /// response is read.
        /// </summary>
        public void Handle(UpdateSortNosCommand command)
        {
            var request = CreateApiRequestWithToken();

            request.PostAsJson<ApiModels.Wbs.UpdateSortNosModel>($"{this.ProjectApiUrl}{ApiPaths.Wbs.UpdateSortNos}", new ApiModels.Wbs.UpdateSortNosModel()
                {
                    IdAndSortNos = command.IdAndSortNos,
                    UnitProjectId = command.UnitProjectId
                });
        }

        /// <summary>
        /// Unlike the other update calls, this one reads a response: a map from node id to sort
        /// number, which is stored on ReturnNewSortNos.
        /// </summary>
        public void Handle(UpdateParentCommand command)
        {
            var request = CreateApiRequestWithToken();
            var newSortNos = request.PostAsJson<ApiModels.Wbs.UpdateNodesGradeModel, Dictionary<long, int>>(
                $"{this.ProjectApiUrl}{ApiPaths.Wbs.UpdateNodeParent}", new ApiModels.Wbs.UpdateNodesGradeModel()
                {
                    Ids = command.Ids,
                    ToParentId = command.ToParentId,
                    UnitProjectId = command.UnitProjectId
                });

            command.ReturnNewSortNos = newSortNos;
        }
    }
}
