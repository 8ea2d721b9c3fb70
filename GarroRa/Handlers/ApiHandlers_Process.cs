/*
 * Turns each command into one HTTP call to the project API and stores what comes back on the
 * command's Return properties. Every handler first obtains a request from
 * CreateApiRequestWithToken, then joins a base URL with a relative route from ApiPaths:
 * ProjectApiUrl for the current project, GetProjectApiBase(projectId) for another or the default
 * project, and in three handlers the command's own ApiUrl. Request bodies are ApiModels types, the
 * command itself or a form dictionary, and replies are mapped back into GarroRa.Models or command
 * types. State kept between calls is the default project id, used to overwrite command ProjectId
 * fields, and a cached archive category list.
 */
using SyroRex;
using SyroRex.Bus;
using SyroRex.Delegates;
using SyroRex.Exceptions;
using SyroRex.Extensions;
using SyroRex.Logging;
using SyroRex.Utils;
using GarroRa.Commands;
using GarroRa.Commands.Apis.Common;
using GarroRa.Commands.Apis.Mb;
using GarroRa.Commands.Apis.SelfMbs;
using GarroRa.Models;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Web;
using GarroRa.Commands.Apis.BaoYanDanMbs;
using GarroRa.Commands.Apis.Signature;
using GarroRa.Commands.Apis.SpaceSelfExample;
using GarroRa.Commands.Apis.InfoSubmition;
using GarroRa.Commands.Apis.Axis;
using System.Windows.Forms.VisualStyles;
using GarroRa.Commands.Apis.OtherProjects;
using GarroRa.Commands.Apis.InfoReport;
using GarroRa.Commands.Apis.InfoVersions;
using GarroRa.Commands.Apis.Sjbconfig;
using GarroRa.Commands.Apis.InfoVersionHistory;
using GarroRa.Commands.Apis.FolderUnit;
using GarroRa.Commands.Apis.MeasuredProjects;

namespace GarroRa.Handlers
{
    internal partial class ApiHandlers : ApiHandlerBase,
        ICommandHandler<LogoutCommand>,
        ICommandHandler<SaveLinkSettingsCommand>,
        ICommandHandler<GetLinkSettingsCommand>,
        ICommandHandler<GetTempFileUploadInfoCommand>,
        ICommandHandler<GetFileUrlCommand>,
        ICommandHandler<Report2Command>,
        ICommandHandler<DeleteLoginLogCommand>,
        ICommandHandler<SaveUserAppSettingsCommand>,
        ICommandHandler<GetProjectMbsCommand>,
        ICommandHandler<GetNodeCommand>,
        ICommandHandler<BatchGetNodesCommand>,
        ICommandHandler<GetNextLevelNodesCommand>,
        ICommandHandler<GetMbCellFileUrlCommand>,
        ICommandHandler<GetXmlTemplateCommand>,
        ICommandHandler<GetNodeListCommand>,
        ICommandHandler<UserProjectCommand>,
        ICommandHandler<GetUserProjectCommand>,
        ICommandHandler<AddNodeCommand>,
        ICommandHandler<DeleteNodeCommand>,
        ICommandHandler<GetNodesCommand>,
        ICommandHandler<GetSelfNodeCommand>,
        ICommandHandler<UpdateNodeCellCommand>,
        ICommandHandler<UpdateNodeInfoCommand>,
        ICommandHandler<UpdateNodeSortCommand>,
        ICommandHandler<UpdateNodeParentCommand>,
        ICommandHandler<GetBaoYanDanListCommand>,
        ICommandHandler<AddBaoYanDanCommand>,
        ICommandHandler<UpdateBaoYanDanCellCommand>,
        ICommandHandler<UpdateBaoYanDanSortCommand>,
        ICommandHandler<UpdateBaoYanDanParentCommand>,
        ICommandHandler<UpdateBaoYanDanInfoCommand>,
        ICommandHandler<DeleteBaoYanDanCommand>,
        ICommandHandler<GetAxesCommand>,
        ICommandHandler<AddAxisCommand>,
        ICommandHandler<DeleteAxisCommand>,
        ICommandHandler<UpdateAxisItemsCommand>,
        ICommandHandler<GetCompanysCommand>,
        ICommandHandler<GetSignSettingCommand>,
        ICommandHandler<GetArchiveCategoriesCommand>,
        ICommandHandler<SetSignSettingCommand>,
        ICommandHandler<GetSubmittableStatusCommand>,
        ICommandHandler<SubmitSignCommand>,
        ICommandHandler<GetMbByNodeIdCommand>,
        ICommandHandler<GetMbCommand>,
        ICommandHandler<GetSpaceSelfExampleListCommand>,
        ICommandHandler<AddSpaceSelfExampleCommand>,
        ICommandHandler<DeleteSpaceSelfExampleCommand>,
        ICommandHandler<GetOtherProjectBaoYanDanNodesCommand>,
        ICommandHandler<GetProjectOpenDataCommand>,
        ICommandHandler<GetTbPackageCommand>,
        ICommandHandler<GetProjectMatchOfficialTbPackageSetsCommand>,
        ICommandHandler<GetOtherProjectFileInfoCommand>,
        ICommandHandler<GetOtherProjectSelfMbNodeCommand>,
        ICommandHandler<GetOtherProjectSelfMbNodesCommand>,
        ICommandHandler<GetDirctoryCommand>,
        ICommandHandler<DelFileApplyCommand>,
        ICommandHandler<GetInfoReportCommand>,
        ICommandHandler<AddInfoReportCommand>,
        ICommandHandler<UpdateInfoReportCommand>,
        ICommandHandler<AddBranchInfoReportCommand>,
        ICommandHandler<UpdateBranchInfoReportCommand>,
        ICommandHandler<GetInfoVersionCommand>,
        ICommandHandler<AddInfoVersionCommand>,
        ICommandHandler<UpdateInfoVersionCommand>,
        ICommandHandler<UpdateInfoVersionUserCommand>,
        ICommandHandler<GetSjbconfigCommand>,
        ICommandHandler<UpdateSjbconfigCommand>,
        ICommandHandler<GetInfoVersionHistoryCommand>,
        ICommandHandler<UpdateInfoVersionHistoryRestoreCommand>,
        ICommandHandler<GetFolderUnitPropertyCommand>,
        ICommandHandler<AddFolderUnitPropertyCommand>,
        ICommandHandler<UpdateFolderUnitPropertyCommand>,
        ICommandHandler<GetMeasuredProjectCommand>,
        ICommandHandler<AddMeasuredProjectCommand>,
        ICommandHandler<AddBatchMeasuredProjectCommand>,
        ICommandHandler<DeleteMeasuredProjectCommand>
    {
        // Reads the logger from LogFactory.Create on every access instead of keeping one in a
        // field.
        private ILog _log
        {
            get { return LogFactory.Create<ApiHandlers>(); }
        }

        // Filled by the first GetArchiveCategoriesCommand and returned to every later one; nothing
        // in this class resets it, so it lasts as long as this handler instance.
        private List<ArchiveCategoryModel> _archiveCategories = null;
        // Project id given at construction; many handlers below write it into command.ProjectId
        // and pass it to GetProjectApiBase, so in those handlers a ProjectId set by the caller is
        // replaced.
        private long _defaultProjectId = 0L;

        // The default project id goes both to the base constructor and into _defaultProjectId for
        // the handlers below.
        public ApiHandlers(string projectApiUrl, string tokenId, long defaultProjectId) : base(projectApiUrl, tokenId, defaultProjectId)
        {
            _defaultProjectId = defaultProjectId;
        }

        // Routes have no leading slash and are appended with no separator, so ProjectApiUrl has to
        // end in one: a base ending in / plus common/logout yields base/common/logout. The reply
        // is not read.
        public void Handle(LogoutCommand command)
        {
            var request = CreateApiRequestWithToken();
            request.Get($"{ProjectApiUrl}{ApiPaths.Commons.Logout}");
        }

        // Sends the command's unit project id and settings map; nothing is read back.
        public void Handle(SaveLinkSettingsCommand command)
        {
            var request = CreateApiRequestWithToken();
            request.PostAsJson($"{ProjectApiUrl}{ApiPaths.Commons.SaveLinkSettings}", new ApiModels.Commons.SaveLinkSettingsModel
            {
                UnitProjectId = command.UnitProjectId,
                LinkAndSettings = command.LinkAndSettings
            });
        }

        public void Handle(GetLinkSettingsCommand command)
        {
            var request = CreateApiRequestWithToken();
            // The unit project id goes in the query string; the reply is read as a
            // string-to-string dictionary and stored on ReturnLinkAndSettings as returned.
            var url = $"{ProjectApiUrl}{ApiPaths.Commons.GetLinkSettings}?unitProjectId={command.UnitProjectId}";
            command.ReturnLinkAndSettings = request.Get<Dictionary<string, string>>(url);
        }

        public void Handle(DeleteLoginLogCommand command)
        {
            var request = CreateApiRequestWithToken();
            request.Get($"{ProjectApiUrl}{ApiPaths.Commons.DeleteLoginLog}");
        }

        // Posts the settings dictionary wrapped in SaveUserAppSettingsModel; no reply is read.
        public void Handle(SaveUserAppSettingsCommand command)
        {
            var request = CreateApiRequestWithToken();
            request.PostAsJson($"{ProjectApiUrl}{ApiPaths.Commons.SaveUserAppSettings}", new ApiModels.Commons.SaveUserAppSettingsModel
            {
                Settings = command.Settings
            });
        }

        public void Handle(GetTempFileUploadInfoCommand command)
        {
            var request = CreateApiRequestWithToken();
            // FileName is URL-encoded as UTF-8 so spaces, & and non-ASCII characters cannot split
            // the query: a b&c.txt becomes a+b%26c.txt. FileLength is appended unencoded.
            var url = $"{ProjectApiUrl}{ApiPaths.Commons.GetTempFileUploadInfo}?fileName={HttpUtility.UrlEncode(command.FileName, Encoding.UTF8)}&fileLength={command.FileLength}";
            var result = request.Get<ApiModels.Commons.GetTempFileUploadInfoModel>(url);
            // Copies the four upload values into the command's own result type, so callers never
            // see ApiModels types.
            command.ReturnResult = new GetTempFileUploadInfoCommand.ResultModel
            {
                Authorization = result.Authorization,
                PutUrl = result.PutUrl,
                FilePath = result.FilePath,
                FileUrl = result.FileUrl,
            };
        }

        public void Handle(GetFileUrlCommand command)
        {
            var request = CreateApiRequestWithToken();
            var url = $"{ProjectApiUrl}{ApiPaths.Commons.GetFileUrl}?fileId={command.FileId}";
            var fileUrl= request.Get<string>(url);
            command.ReturnFileUrl = fileUrl;
        }

        public void Handle(Report2Command command)
        {
            var request = CreateApiRequestWithToken();
            // Posts the client's request index, data version and heartbeat interval and reads the
            // reply as a list of ClientCommand.
            var commandInfos= request.PostAsJson<ApiModels.Commons.Report2Model, List<ApiModels.Commons.ClientCommand>>($"{ProjectApiUrl}{ApiPaths.Commons.Report2Url}", new ApiModels.Commons.Report2Model
            {
                DbDataVersion = command.DbDataVersion,
                RequestIndex = command.RequestIndex,
                HeartbeatInterval = command.HeartbeatInterval,
            });
            // With a null reply ReturnCommandInfos keeps whatever it held; otherwise each item
            // becomes a GarroRa.Models.ClientCommand with the same code and parameter.
            if (commandInfos != null)
            {
                command.ReturnCommandInfos = commandInfos?.Mapping(m => new GarroRa.Models.ClientCommand
                {
                    CommandCode = m.CommandCode,
                    CommandParameter = m.CommandParameter,
                });
            }
        }

        public void Handle(GetMbCellFileUrlCommand command)
        {
            var request = CreateApiRequestWithToken();
            // Looks up a cell file URL by cellInfoId; the reply is a plain string.
            var url = $"{ProjectApiUrl}{ApiPaths.Commons.GetMbCellFileUrl}?cellInfoId={command.CellInfoId}";
            var cellFileUrl = request.Get<string>(url);
            command.ReturnCellFileUrl = cellFileUrl;
        }

        public void Handle(GetXmlTemplateCommand command)
        {
            var request = CreateApiRequestWithToken();
            // The template is fetched by xmlTemplateId and returned as a string.
            var url = $"{ProjectApiUrl}{ApiPaths.Commons.GetXmlTemplate}?xmlTemplateId={command.TemplateId}";
            var template = request.Get<string>(url);
            command.ReturnTemplate = template;
        }

        public void Handle(GetNodeCommand command)
        {
            var request = CreateApiRequestWithToken();
            // The reply is read straight into the shared MbNodeModel with no intermediate
            // ApiModels step.
            command.ReturnNode = request.Get<MbNodeModel>($"{ProjectApiUrl}{ApiPaths.Commons.GetNode}" + $"?nodeId={command.Id}");
        }

        public void Handle(BatchGetNodesCommand command)
        {
            // command.NodeIds?.Count is null when the list is null, and null > 0 is false, so both
            // a null list and an empty one (Count 0) reach the exception; only a list with at
            // least one id is sent.
            if (!(command.NodeIds?.Count > 0))
            {
                throw new System.ArgumentNullException(nameof(command.NodeIds));
            }

            var request = CreateApiRequestWithToken();
            // Ids go in a POST body rather than the query string, and the reply list is stored
            // unchanged.
            var nodes = request.PostAsJson<ApiModels.Mbs.BatchGetNodeModel, List<MbNodeModel>>($"{ProjectApiUrl}{ApiPaths.Commons.BatchGetNodes}", new ApiModels.Mbs.BatchGetNodeModel
            {
                NodeIds = command.NodeIds,
            });

            command.ReturnNodes = nodes;
        }

        public void Handle(GetNextLevelNodesCommand command)
        {
            var request = CreateApiRequestWithToken();
            // Reads the node list the GetNextLevelNodes route returns for the given nodeId.
            command.ReturnNodes = request.Get<List<MbNodeModel>>($"{ProjectApiUrl}{ApiPaths.Commons.GetNextLevelNodes}" + $"?nodeId={command.NodeId}");
        }

        public void Handle(GetProjectMbsCommand command)
        {
            var request = CreateApiRequestWithToken();
            // No id is sent; the project comes only from ProjectApiUrl.
            var url = $"{ProjectApiUrl}{ApiPaths.Commons.GetProjectMbs}";
            command.ReturnMbs = request.Get<List<MbModel>>(url);
        }

        public void Handle(GetMbByNodeIdCommand command)
        {
            var request = CreateApiRequestWithToken();
            // The GetMbByNodeId constant resolves to mb/getMbInfo and takes mbNodeId in the query.
            command.ReturnMbInfo = request.Get<MbModel>($"{ProjectApiUrl}{ApiPaths.Commons.GetMbByNodeId}" + $"?mbNodeId={command.MbNodeId}");
        }

        public void Handle(GetMbCommand command)
        {
            var request = CreateApiRequestWithToken();
            command.ReturnMbInfo = request.Get<MbModel>($"{ProjectApiUrl}{ApiPaths.Commons.GetMb}" + $"?id={command.MbId}");
        }

        public void Handle(AddNodeCommand command)
        {
            var request = CreateApiRequestWithToken();
            // NodeType is sent as its int value; the other fields pass through unchanged.
            var result = request.PostAsJson<ApiModels.SelfMbs.AddNodeModel, ApiModels.SelfMbs.AddNodeResultModel>($"{ProjectApiUrl}{ApiPaths.SelfMb.AddNode}",
                new ApiModels.SelfMbs.AddNodeModel
                {
                    Title = command.Title,
                    TableName = command.TableName,
                    TableNumber = command.TableNumber,
                    NodeType =(int) command.NodeType,
                    ParentNodeId = command.ParentNodeId,
                    SortNo = command.SortNo,
                    CellFilePath = command.CellFilePath,
                });
            // A null reply gives no id for the new node, so the handler stops with BizException
            // instead of storing an empty result.
            if (result == null)
            {
                throw new BizException("新增节点返回数据为空");
            }

            command.ReturnResult = new GarroRa.Commands.Apis.SelfMbs.AddNodeCommand.ResultModel
            {
                Id = result.Id,
                CellFileId = result.CellFileId,
            };
        }

        public void Handle(DeleteNodeCommand command)
        {
            var request = CreateApiRequestWithToken();
            // Deletion is a GET with the id in the query; the reply is not read.
            request.Get($"{ProjectApiUrl}{ApiPaths.SelfMb.DeleteNode}"+ $"?id={command.NodeId}");
        }

        public void Handle(GetNodesCommand command)
        {
            var request = CreateApiRequestWithToken();
            var nodes = request.Get<List<ApiModels.SelfMbs.NodeModel>>($"{ProjectApiUrl}{ApiPaths.SelfMb.GetNodes}");
            // The null-conditional leaves ReturnNodes null when the reply is null; otherwise each
            // item is mapped with NodeType cast back to MbNodeType, which does not check the int
            // against defined members.
            command.ReturnNodes = nodes?.Mapping(m => new SelfMbNodeModel
            {
                Id = m.Id,
                CellFileId = m.CellFileId,
                NodeType = (MbNodeType)m.NodeType,
                ParentNodeId = m.ParentNodeId,
                SortNo = m.SortNo,
                TableName = m.TableName,
                TableNumber = m.TableNumber,
                Title = m.Title,
            });
        }

        public void Handle(GetSelfNodeCommand command)
        {
            var request = CreateApiRequestWithToken();
            var node = request.Get<ApiModels.SelfMbs.NodeModel>($"{ProjectApiUrl}{ApiPaths.SelfMb.GetNode}" + $"?id={command.Id}");
            // When the reply is null, ReturnNode is left as it was rather than set.
            if (node != null)
            {
                command.ReturnNode = new SelfMbNodeModel
                {
                    Id = node.Id,
                    CellFileId = node.CellFileId,
                    NodeType = (MbNodeType)node.NodeType,
                    ParentNodeId = node.ParentNodeId,
                    SortNo = node.SortNo,
                    TableName = node.TableName,
                    TableNumber = node.TableNumber,
                    Title = node.Title,
                };
            }
        }

        public void Handle(UpdateNodeCellCommand command)
        {
            var request = CreateApiRequestWithToken();
            var result = request.PostAsJson<ApiModels.SelfMbs.UpdateNodeCellModel, ApiModels.SelfMbs.UpdateNodeCellResultModel>($"{ProjectApiUrl}{ApiPaths.SelfMb.UpdateNodeCell}",
                 new ApiModels.SelfMbs.UpdateNodeCellModel 
                 {
                     Id = command.Id,
                     CellFilePath = command.CellFilePath,
                 });
            // A null reply throws; otherwise the non-nullable CellFileId is copied to
            // ReturnCellFileId.
            if (result == null)
            {
                throw new BizException("更新表格返回数据为空");
            }

            command.ReturnCellFileId = result.CellFileId;
        }

        public void Handle(UpdateNodeInfoCommand command)
        {
            var request = CreateApiRequestWithToken();
            // Edits title, table fields and type; NodeType is cast to int as in AddNode, and the
            // reply is not read.
            request.PostAsJson($"{ProjectApiUrl}{ApiPaths.SelfMb.UpdateNodeInfo}", 
                new ApiModels.SelfMbs.UpdateNodeInfoModel 
                {
                    Id = command.Id,
                    Title = command.Title,
                    TableName = command.TableName,
                    TableNumber = command.TableNumber,
                    NodeType = (int)command.NodeType,
                });
        }

        public void Handle(UpdateNodeSortCommand command)
        {
            var request = CreateApiRequestWithToken();
            // The command's id-to-sort map is sent as the body by reference.
            request.PostAsJson($"{ProjectApiUrl}{ApiPaths.SelfMb.UpdateNodeSort}", 
                new ApiModels.SelfMbs.UpdateNodeSortModel 
                {
                    IdAndSortNos = command.IdAndSortNos,
                });
        }

        public void Handle(UpdateNodeParentCommand command)
        {
            var request = CreateApiRequestWithToken();
            // Moves a node: NodeId, the new ToParentId and SortNo travel in one body; the reply is
            // not read.
            request.PostAsJson($"{ProjectApiUrl}{ApiPaths.SelfMb.UpdateNodeParent}",
                new ApiModels.SelfMbs.UpdateNodeParentModel
                {
                    NodeId = command.NodeId,
                    SortNo = command.SortNo,
                    ToParentId = command.ToParentId,
                });
        }

        public void Handle(GetCompanysCommand command)
        {
            var request = CreateApiRequestWithToken();
            var url = $"{ProjectApiUrl}{ApiPaths.Signature.GetCompanys}?projectId={command.ProjectId}";
            var compaies = request.Get<List<ApiModels.Signature.GetCompanysModel>>(url);
            // CompanyType passes through without a cast because both sides use the same enum.
            command.ReturnCompanys = compaies.Mapping(m => new CompanyModel 
            {
                Id = m.Id,
                CompanyType = m.CompanyType,
                CompanyName = m.CompanyName,
            });
        }

        public void Handle(GetSignSettingCommand command)
        {
            var request = CreateApiRequestWithToken();
            var url = $"{ProjectApiUrl}{ApiPaths.Signature.GetSignSetting}?infoId={command.InfoId}";
            var setting= request.Get<ApiModels.Signature.GetSignSettingModel>(url);
            // Rebuilds the reply into SignSettingModel's nested types: the archive category field
            // by field and each sign list item as CompanyId and SignOrder.
            command.ReturnSignSetting = new SignSettingModel
            {
                ArchiveCategory = new SignSettingModel.ArchiveCategoryModel
                {
                    Code = setting.ArchiveCategory.Code,
                    Name = setting.ArchiveCategory.Name,
                    Path = setting.ArchiveCategory.Path,
                },
                SignList = setting.SignList.Mapping(m => new SignSettingModel.SignFlowItemModel
                {
                    CompanyId = m.CompanyId,
                    SignOrder = m.SignOrder,
                })
            };
        }

        public void Handle(GetArchiveCategoriesCommand command)
        {
            // The first call fetches and stores the list; a null reply becomes an empty list, so
            // the cache counts as filled and later calls do not ask the server again.
            if (_archiveCategories== null)
            {
                var request = CreateApiRequestWithToken();
                var url = ProjectApiUrl + ApiPaths.InfoSubmitions.GetArchiveCategories;
                _archiveCategories = request.Get<List<ArchiveCategoryModel>>(url)??new List<ArchiveCategoryModel>();
            }
            // The cached list itself is handed out, so every caller gets the same List instance
            // and a change made through one command is seen by the next.
            command.ReturnArchiveCategories = _archiveCategories;
        }

        public void Handle(SetSignSettingCommand command)
        {
            var request = CreateApiRequestWithToken();
            // Flattens SignSetting.ArchiveCategory into ACCode, ACName and ACPath and maps the
            // sign list onto the request's own item type; the URL is built with + rather than
            // interpolation, to the same effect.
            var status= request.PostAsJson<ApiModels.Signature.SetSignSettingModel, ApiModels.StatusModel>(ProjectApiUrl + ApiPaths.Signature.SetSignSetting, new ApiModels.Signature.SetSignSettingModel
            {
                InfoId = command.InfoId,
                ACCode = command.SignSetting.ArchiveCategory.Code,
                ACName = command.SignSetting.ArchiveCategory.Name,
                ACPath = command.SignSetting.ArchiveCategory.Path,
                SignList = command.SignSetting.SignList.Mapping(m => new ApiModels.Signature.SetSignSettingModel.SignFlowItemModel 
                {
                    CompanyId = m.CompanyId,
                    SignOrder =m.SignOrder
                })
            });
            // A fresh SetSignSettingCommand.StatusModel is created and given the reply's Code and
            // Message.
            command.ReturnStatus = new SetSignSettingCommand.StatusModel();
            command.ReturnStatus.Code = status.Code;
            command.ReturnStatus.Message = status.Message;
        }

        public void Handle(GetSubmittableStatusCommand command)
        {
            var request = CreateApiRequestWithToken();
            // Both unitProjectId and mbNodeId go in the query; only the Submittable flag is
            // returned.
            var url = $"{ProjectApiUrl}{ApiPaths.Signature.GetSubmittableStatus}?unitProjectId={command.UnitProjectId}&mbNodeId={command.MbNodeId}";
            var status = request.Get<ApiModels.Signature.GetSubmittableStatusModel>(url);
            command.ReturnSubmittable = status.Submittable;
        }

        public void Handle(SubmitSignCommand command)
        {
            var request = CreateApiRequestWithToken();
            // Posts the info id, the IsSubmitFlow flag and the three document strings as given.
            var status = request.PostAsJson<ApiModels.Signature.SubmitSignFlowModel, ApiModels.StatusModel>(ProjectApiUrl + ApiPaths.Signature.SubmitSignFlow, new ApiModels.Signature.SubmitSignFlowModel
            {
                InfoId = command.InfoId,
                IsSubmitFlow=command.IsSubmitFlow,
                Xml=command.Xml,
                Json=command.Json,
                TbXml=command.TbXml
            });
            // The reply status is copied into a new SubmitSignCommand.StatusModel the same way as
            // for SetSignSettingCommand.
            command.ReturnStatus = new SubmitSignCommand.StatusModel();
            command.ReturnStatus.Code = status.Code;
            command.ReturnStatus.Message = status.Message;
        }

        public void Handle(AddBaoYanDanCommand command)
        {
            var request = CreateApiRequestWithToken();
            // Type is cast to int for the body; ParentId may be null.
            var result = request.PostAsJson<ApiModels.BaoYanDans.AddBaoYanDanModel, ApiModels.BaoYanDans.AddBaoYanDanResultModel>($"{ProjectApiUrl}{ApiPaths.BaoYanDan.AddBaoYanDan}",
                new ApiModels.BaoYanDans.AddBaoYanDanModel
                {
                    Title = command.Title,
                    SortNo = command.SortNo,
                    CellFilePath = command.CellFilePath,
                    Type = (int)command.Type,
                    ParentId = command.ParentId,
                });
            // Same check as AddNode: with no reply there is no new id, so BizException is thrown.
            if (result == null)
            {
                throw new BizException("新增节点返回数据为空");
            }

            command.ReturnResult = new GarroRa.Commands.Apis.BaoYanDanMbs.AddBaoYanDanCommand.ResultModel
            {
                Id = result.Id,
                CellFileId = result.CellFileId
            };
        }

        public void Handle(DeleteBaoYanDanCommand command)
        {
            var request = CreateApiRequestWithToken();
            // Deletion by id in the query of a GET; nothing is read back.
            request.Get($"{ProjectApiUrl}{ApiPaths.BaoYanDan.DeleteBaoYanDan}" + $"?id={command.BaoYanDanId}");
        }

        public void Handle(GetBaoYanDanListCommand command)
        {
            var request = CreateApiRequestWithToken();
            var baoYanDanList= request.Get<List<ApiModels.BaoYanDans.BaoYanDanModel>>($"{ProjectApiUrl}{ApiPaths.BaoYanDan.GetBaoYanDanList}");
            // Maps each list item to GarroRa.Models.BaoYanDanModel, casting Type to BaoYanDanType;
            // a null reply leaves ReturnBaoYanDanList null.
            command.ReturnBaoYanDanList = baoYanDanList?.Mapping(m => new GarroRa.Models.BaoYanDanModel
            {
                CellCloudFileId = m.CellCloudFileId,
                Id = m.Id,
                ParentId = m.ParentId,
                SortNo = m.SortNo,
                Title = m.Title,
                Type =(BaoYanDanType) m.Type,
            });
        }

        public void Handle(UpdateBaoYanDanCellCommand command)
        {
            var request = CreateApiRequestWithToken();
            // The command's BaoYanDanId and CellCloudFilePath fill the body's Id and CellFilePath.
            var result = request.PostAsJson<ApiModels.BaoYanDans.UpdateBaoYanDanCellModel, ApiModels.BaoYanDans.UpdateBaoYanCellResultModel>($"{ProjectApiUrl}{ApiPaths.BaoYanDan.UpdateBaoYanDanCell}",
                new ApiModels.BaoYanDans.UpdateBaoYanDanCellModel
                {
                    Id = command.BaoYanDanId,
                    CellFilePath = command.CellCloudFilePath,
                });
            // A null reply throws; otherwise the new CellFileId goes to ReturnCellCloudFileId.
            if (result == null)
            {
                throw new BizException("更新表格返回数据为空");
            }

            command.ReturnCellCloudFileId = result.CellFileId;
        }

        public void Handle(UpdateBaoYanDanInfoCommand command)
        {
            var request = CreateApiRequestWithToken();
            // Only Id and Title are sent through this route.
            request.PostAsJson($"{ProjectApiUrl}{ApiPaths.BaoYanDan.UpdateBaoYanDanInfo}",
                new ApiModels.BaoYanDans.UpdateBaoYanDanInfoModel
                {
                    Id=command.BaoYanDanId,
                    Title=command.Title
                });
        }

        public void Handle(UpdateBaoYanDanSortCommand command)
        {
            var request = CreateApiRequestWithToken();
            // Sends the command's id-to-sort map unchanged.
            request.PostAsJson($"{ProjectApiUrl}{ApiPaths.BaoYanDan.UpdateBaoYanDanSort}",
                new ApiModels.BaoYanDans.UpdateBaoYanDanSortModel 
                {
                    BaoYanDanIdAndSortNos = command.BaoYanDanIdAndSortNos,
                });
        }

        public void Handle(UpdateBaoYanDanParentCommand command)
        {
            var request = CreateApiRequestWithToken();
            // The UpdateBaoYanDanParent constant resolves to the BaoYanDan/UpdateNodeParent route.
            request.PostAsJson($"{ProjectApiUrl}{ApiPaths.BaoYanDan.UpdateBaoYanDanParent}",
                new ApiModels.BaoYanDans.UpdateBaoYanDanParentModel 
                {
                    NodeId = command.NodeId,
                    ToParentId= command.ToParentId,
                    SortNo = command.SortNo,
                });
        }


        public void Handle(GetOtherProjectBaoYanDanNodesCommand command)
        {
            var request = CreateApiRequestWithToken();
            // Same list route as GetBaoYanDanListCommand, but under the base for
            // command.ProjectId, so another project's list comes back in the same model shape.
            var projectApiBase= GetProjectApiBase(command.ProjectId);
            var url = projectApiBase+  ApiPaths.BaoYanDan.GetBaoYanDanList;
            var baoYanDanList = request.Get<List<ApiModels.BaoYanDans.BaoYanDanModel>>(url);
            command.ReturnNodes = baoYanDanList?.Mapping(m => new GarroRa.Models.BaoYanDanModel
            {
                Id = m.Id,
                CellCloudFileId = m.CellCloudFileId,
                Type = (BaoYanDanType)m.Type,
                ParentId=m.ParentId,
                SortNo = m.SortNo,
                Title = m.Title,
            });
        }

        public void Handle(GetAxesCommand command)
        {
            var request = CreateApiRequestWithToken();
            // Axes for a unit project; AxisItems is handed over as the same list, not copied.
            var axes= request.Get<List<ApiModels.Axis.AxisModel>>($"{ProjectApiUrl}{ApiPaths.Axis.GetAxes}"+ $"?unitProjectId={command.UnitProjectId}");
            command.ReturnAxisModelList = axes?.Mapping(m => new GarroRa.Models.AxisModel 
            {
                Id = m.Id,
                Name = m.Name,
                AxisItems = m.AxisItems,
            });
        }

        public void Handle(AddAxisCommand command)
        {
            var request = CreateApiRequestWithToken();
            var result = request.PostAsJson<ApiModels.Axis.AddAxisModel, ApiModels.Axis.AddAxisResultModel>($"{ProjectApiUrl}{ApiPaths.Axis.AddAxis}",
                new ApiModels.Axis.AddAxisModel
                {
                    Name = command.AxisName,
                    UnitProjectId = command.UnitProjectId,
                });
            // Throws when there is no reply, since there is no AxisId to return.
            if (result == null)
            {
                throw new BizException("新增轴线返回数据为空");
            }

            command.ReturnId = result.AxisId;
        }

        public void Handle(DeleteAxisCommand command)
        {
            var request = CreateApiRequestWithToken();
            request.Get($"{ProjectApiUrl}{ApiPaths.Axis.DeleteAxis}"+$"?axisId={command.AxisId}");
        }

        public void Handle(UpdateAxisItemsCommand command)
        {
            var request = CreateApiRequestWithToken();
            // Item names and axis id travel in one body; the reply is not read.
            request.PostAsJson($"{ProjectApiUrl}{ApiPaths.Axis.UpdateAxisItems}",
                new ApiModels.Axis.UpdateAxisItemsModel 
                {
                    AxisItemNames =command.AxisItemNames,
                    AxisId = command.AxisId,
                });
        }

        public void Handle(GetSpaceSelfExampleListCommand command)
        {
            var request = CreateApiRequestWithToken();
            // The query parameter is named nodeId but is filled from MbNodeId.
            command.ReturnExamples= request.Get<List<SpaceSelfExampleModel>>($"{ProjectApiUrl}{ApiPaths.SpaceSelfExample.GetSpaceSelfExampleList}"+$"?nodeId={command.MbNodeId}");
        }

        public void Handle(AddSpaceSelfExampleCommand command)
        {
            var request = CreateApiRequestWithToken();
            // The reply is read straight into SpaceSelfExampleModel and returned as the new
            // example.
            command.ReturnExample = request.PostAsJson<ApiModels.SpaceSelfExample.AddSpaceSelfExampleModel, SpaceSelfExampleModel>($"{ProjectApiUrl}{ApiPaths.SpaceSelfExample.AddSpaceSelfExample}"
                , new ApiModels.SpaceSelfExample.AddSpaceSelfExampleModel 
                {
                    InfoId= command.InfoId,
                });
        }

        public void Handle(DeleteSpaceSelfExampleCommand command)
        {
            var request = CreateApiRequestWithToken();
            request.Get($"{ProjectApiUrl}{ApiPaths.SpaceSelfExample.DeleteSpaceSelfExample}"+ $"?id={command.ExampleId}");
        }

        public void Handle(GetProjectOpenDataCommand command)
        {
            var request = CreateApiRequestWithToken();
            
            // Open data of command.ProjectId, read from that project's API base.
            var model = request.Get<OpenProjectModel>(this.GetProjectApiBase(command.ProjectId) + ApiPaths.Commons.GetProjectOpenData);
            command.ReturnData = model;
        }

        public void Handle(GetTbPackageCommand command)
        {
            var request = CreateApiRequestWithToken();
            // AddQueryParam runs on the route constant before the + does, because member access
            // binds tighter than +, so the query is built on the relative path and only then
            // prefixed with ProjectApiUrl.
            var url = this.ProjectApiUrl + ApiPaths.Commons.GetOfficialTbPackageNodes
                .AddQueryParam("packageId", command.PackageId);
            
            var nodes = request.Get<List<OfficialTbPackageNodeModel>>(url);
            command.ReturnList = nodes;
        }

        public void Handle(GetProjectMatchOfficialTbPackageSetsCommand command)
        {
            var request = CreateApiRequestWithToken();
            // Uses the base for command.ProjectId; this route takes no query string.
            var url = GetProjectApiBase(command.ProjectId) + ApiPaths.Commons.GetProjectMatchOfficialTbPackageSets;

            var nodes = request.Get<List<GetProjectMatchOfficialTbPackageSetsCommand.TbPackageSetModel>>(url);
            command.ReturnList = nodes;
        }

        public void Handle(GetOtherProjectSelfMbNodesCommand command)
        {
            var request = CreateApiRequestWithToken();
            var projectApiBase = GetProjectApiBase(command.ProjectId);
            // Same selfmb GetNodes route and mapping as GetNodesCommand, but against another
            // project's base.
            var url = projectApiBase + ApiPaths.SelfMb.GetNodes;
            var nodes = request.Get<List<ApiModels.SelfMbs.NodeModel>>(url);
            command.ReturnNodes = nodes?.Mapping(m => new SelfMbNodeModel
            {
                Id = m.Id,
                CellFileId = m.CellFileId,
                NodeType = (MbNodeType)m.NodeType,
                ParentNodeId = m.ParentNodeId,
                SortNo = m.SortNo,
                TableName = m.TableName,
                TableNumber = m.TableNumber,
                Title = m.Title,
            });
        }

        public void Handle(GetOtherProjectFileInfoCommand command)
        {
            var request = CreateApiRequestWithToken();
            var projectApiBase = GetProjectApiBase(command.ProjectId);
            // fileId is attached to the relative route before the base is prefixed, as in
            // GetTbPackageCommand.
            var url = projectApiBase + ApiPaths.Commons.GetFileInfo
                .AddQueryParam("fileId", command.FileId);

            var cloudFileInfo = request.Get<CloudFileInfoModel>(url);
            command.ReturnFileInfo = cloudFileInfo;
        }

        public void Handle(GetOtherProjectSelfMbNodeCommand command)
        {
            var request = CreateApiRequestWithToken();
            var projectApiBase = GetProjectApiBase(command.ProjectId);
            // Reads another project's single node; a null reply leaves ReturnNode unchanged, as in
            // GetSelfNodeCommand.
            var node = request.Get<ApiModels.SelfMbs.NodeModel>(projectApiBase + ApiPaths.SelfMb.GetNode 
                + $"?id={command.NodeId}");
            if (node != null)
            {
                command.ReturnNode = new SelfMbNodeModel
                {
                    Id = node.Id,
                    CellFileId = node.CellFileId,
                    NodeType = (MbNodeType)node.NodeType,
                    ParentNodeId = node.ParentNodeId,
                    SortNo = node.SortNo,
                    TableName = node.TableName,
                    TableNumber = node.TableNumber,
                    Title = node.Title,
                };
            }
        }

        /// <summary>
        /// 批量添加模板接口
        /// </summary>
        public void Handle(GetNodeListCommand command)
        {
            var request = CreateApiRequestWithToken();
            // Uses command.ApiUrl as the base instead of ProjectApiUrl and posts the whole command
            // as the body; the GetNodeList constant resolves to common/GetBaoYanDanMb.
            command.ReturnNode = request.PostAsJson<GetNodeListCommand, List<NodeModel>>(command.ApiUrl + ApiPaths.Commons.GetNodeList, command);
        }

        /// <summary>
        /// 保存投资概算毛坯房文字简介
        /// </summary>
        public void Handle(UserProjectCommand command)
        {
            var request = CreateApiRequestWithToken();
            // ProjectId is overwritten with the default project before the command becomes the
            // request body, so a value set by the caller is never sent; moving this line after the
            // POST would send the caller's value.
            command.ProjectId = _defaultProjectId;
            command.ReturnSuccess = request.PostAsJson<UserProjectCommand, UserProjectBgd>(command.ApiUrl + ApiPaths.Commons.SaveUserProject, command);
        }

        /// <summary>
        /// 获取投资概算毛坯房文字简介
        /// </summary>
        public void Handle(GetUserProjectCommand command)
        {
            var request = CreateApiRequestWithToken();
            // Same overwrite before posting, and again the base is command.ApiUrl rather than
            // ProjectApiUrl.
            command.ProjectId = _defaultProjectId;
            command.returnUserProject = request.PostAsJson<GetUserProjectCommand, UserProjectBgd>(command.ApiUrl + ApiPaths.Commons.GetUserProject, command);
        }

        public void Handle(GetDirctoryCommand command)
        {
            var request = CreateApiRequestWithToken();
            // ProjectId has to be set before GetProjectApiBase reads it on the next line, so the
            // base always belongs to the default project.
            command.ProjectId = _defaultProjectId;
            var api = GetProjectApiBase(command.ProjectId) + ApiPaths.Commons.GetDirctory;
            // The reply is read as another GetDirctoryCommand, and only its GetDirectoryUrl is
            // copied back onto the caller's command.
            GetDirctoryCommand returnModel= request.PostAsJson<GetDirctoryCommand, GetDirctoryCommand>(api, command);
            command.GetDirectoryUrl = returnModel.GetDirectoryUrl;
        }

        /// <summary>
        /// 协审单批量删除文件
        /// </summary>
        public void Handle(DelFileApplyCommand command)
        {
            var request = CreateApiRequestWithToken();
            // The base comes from the default project rather than ProjectApiUrl; the command is
            // the body and the reply is not read.
            var api = GetProjectApiBase(_defaultProjectId) + ApiPaths.Commons.DoDelFileApply;
            request.PostAsJson<DelFileApplyCommand>(api, command);
            
        }

        /// <summary>
        /// 获取整改单/批复单
        /// </summary>
        public void Handle(GetInfoReportCommand command)
        {
            var request = CreateApiRequestWithToken();
            var api = GetProjectApiBase(_defaultProjectId) + ApiPaths.Commons.GetInfoReport;
            // Posts the whole command and stores the reply list unchanged.
            var infoReports = request.PostAsJson<GetInfoReportCommand, List<InfoReportModel>>(api, command);
            command.ReturnInfoReports = infoReports;
        }

        /// <summary>
        /// 添加整改单/批复单
        /// </summary>
        public void Handle(AddInfoReportCommand command)
        {
            var request = CreateApiRequestWithToken();
            var api = GetProjectApiBase(_defaultProjectId) + ApiPaths.Commons.AddInfoReport;
            // The whole command is the body; nothing is read back.
            request.PostAsJson<AddInfoReportCommand>(api, command);

        }

        /// <summary>
        /// 编辑整改单/批复单
        /// </summary>
        public void Handle(UpdateInfoReportCommand command)
        {
            var request = CreateApiRequestWithToken();
            var api = GetProjectApiBase(_defaultProjectId) + ApiPaths.Commons.UpdateInfoReport;
            // Same pattern as AddInfoReportCommand, posted to the update route.
            request.PostAsJson<UpdateInfoReportCommand>(api, command);

        }

        /// <summary>
        /// 批量添加整改单/批复单
        /// </summary>
        public void Handle(AddBranchInfoReportCommand command)
        {
            var request = CreateApiRequestWithToken();
            var api = GetProjectApiBase(_defaultProjectId) + ApiPaths.Commons.AddBranchInfoReport;
            // Only command.InfoReportList is sent, as a bare list, not the command around it.
            request.PostAsJson<List<InfoReportModel>>(api, command.InfoReportList);

        }

        /// <summary>
        /// 批量编辑整改单/批复单
        /// </summary>
        public void Handle(UpdateBranchInfoReportCommand command)
        {
            var request = CreateApiRequestWithToken();
            var api = GetProjectApiBase(_defaultProjectId) + ApiPaths.Commons.UpdateBranchInfoReport;
            // Same bare-list body as AddBranchInfoReportCommand, posted to the update route.
            request.PostAsJson<List<InfoReportModel>>(api, command.InfoReportList);

        }

        /// <summary>
        /// 获取版本信息
        /// </summary>
        public void Handle(GetInfoVersionCommand command)
        {
            var request = CreateApiRequestWithToken();
            var api = GetProjectApiBase(_defaultProjectId) + ApiPaths.Commons.GetInfoVersionById;
            // The URL is built before ProjectId is set, which works because the base already uses
            // _defaultProjectId directly; the assignment only has to come before the POST.
            command.ProjectId = _defaultProjectId;
            var infoversion = request.PostAsJson<GetInfoVersionCommand, InfoVersionModel>(api, command);
            command.ReturnInfoVersion = infoversion;
        }

        /// <summary>
        /// 添加版本信息
        /// </summary>
        public void Handle(AddInfoVersionCommand command)
        {
            var request = CreateApiRequestWithToken();
            var api = GetProjectApiBase(_defaultProjectId) + ApiPaths.Commons.AddInfoVersion;
            command.ProjectId = _defaultProjectId;
            // As in GetInfoVersionCommand, ProjectId is forced to the default before posting and
            // the reply is returned as InfoVersionModel.
            var returnModel = request.PostAsJson<AddInfoVersionCommand, InfoVersionModel>(api, command);
            command.ReturnInfoVersion = returnModel;
        }

        /// <summary>
        /// 编辑版本信息
        /// </summary>
        public void Handle(UpdateInfoVersionCommand command)
        {
            var request = CreateApiRequestWithToken();
            var api = GetProjectApiBase(_defaultProjectId) + ApiPaths.Commons.UpdateInfoVersion;
            command.ProjectId = _defaultProjectId;
            // Same forced ProjectId and InfoVersionModel reply as the add handler, on the update
            // route.
            var returnModel = request.PostAsJson<UpdateInfoVersionCommand, InfoVersionModel>(api, command);
            command.ReturnInfoVersion = returnModel;
        }

        /// <summary>
        /// 更新用户身份
        /// </summary>
        public void Handle(UpdateInfoVersionUserCommand command)
        {
            var request = CreateApiRequestWithToken();

            var api = GetProjectApiBase(_defaultProjectId) + ApiPaths.Commons.UpdateInfoVersionUser;
            // Sends a form dictionary through Post rather than PostAsJson; the same dictionary is
            // passed as both Post arguments after the URL, and no field of the command is sent.
            var formData = new Dictionary<string, string>();
            formData.Add("projectId", _defaultProjectId.ToString());
            request.Post(api, formData, formData);
        }

        /// <summary>
        /// 获取投资概算书配置
        /// </summary>
        public void Handle(GetSjbconfigCommand command)
        {
            var request = CreateApiRequestWithToken();
            // Uses ProjectApiUrl rather than GetProjectApiBase, unlike the info and report
            // handlers around it.
            var api = ProjectApiUrl + ApiPaths.Commons.GetSjbconfig;
            var reusltmodel = request.PostAsJson<GetSjbconfigCommand, SjbconfigModel>(api, command);
            command.returnModel = reusltmodel;
        }

        /// <summary>
        /// 修改投资概算书配置
        /// </summary>
        public void Handle(UpdateSjbconfigCommand command)
        {
            var request = CreateApiRequestWithToken();
            var api = ProjectApiUrl + ApiPaths.Commons.UpdateSjbconfig;
            // Posts the whole command to the update route on ProjectApiUrl; nothing is read back.
            request.PostAsJson<UpdateSjbconfigCommand>(api, command);
        }

        /// <summary>
        /// 版本历史
        /// </summary>
        public void Handle(GetInfoVersionHistoryCommand command)
        {
            var request = CreateApiRequestWithToken();
            var api = GetProjectApiBase(_defaultProjectId) + ApiPaths.Commons.GetInfoVersionHistory;
            // ProjectId is forced to the default; the reply list of InfoVersionHistoryModel is
            // stored unchanged.
            command.ProjectId = _defaultProjectId;
            var infoVersionHistorys = request.PostAsJson<GetInfoVersionHistoryCommand, List<InfoVersionHistoryModel>>(api, command);
            command.ReturnInfoVersionHistorys = infoVersionHistorys;
        }

        /// <summary>
        /// 版本恢复
        /// </summary>
        public void Handle(UpdateInfoVersionHistoryRestoreCommand command)
        {
            var request = CreateApiRequestWithToken();
            var api = GetProjectApiBase(_defaultProjectId) + ApiPaths.Commons.UpdateInfoVersionHistoryRestore;
            command.ProjectId = _defaultProjectId;
            // The form carries projectId and CellFileId, with key casing as written and values
            // turned to text with ToString; command.ProjectId is also set, but only the form is
            // sent, passed as both Post arguments.
            var formData = new Dictionary<string, string>();
            formData.Add("projectId", _defaultProjectId.ToString());
            formData.Add("CellFileId", command.CellFileId.ToString());
            request.Post(api, formData, formData);
        }

        /// <summary>
        /// 详细单价中一些配置属性
        /// </summary>
        public void Handle(GetFolderUnitPropertyCommand command)
        {
            var request = CreateApiRequestWithToken();

            var api = GetProjectApiBase(_defaultProjectId) + ApiPaths.Commons.GetFolderUnitPropertyById;
            // Posts the command and stores the reply as FolderUnitPropertyModel.
            var returnModel = request.PostAsJson<GetFolderUnitPropertyCommand, FolderUnitPropertyModel>(api, command);
            command.ReturnFolderUnitPropertyModel = returnModel;
        }

        /// <summary>
        /// 新增一些配置属性
        /// </summary>
        public void Handle(AddFolderUnitPropertyCommand command)
        {
            var request = CreateApiRequestWithToken();

            var api = GetProjectApiBase(_defaultProjectId) + ApiPaths.Commons.AddFolderUnitProperty;
            var returnModel = request.PostAsJson<AddFolderUnitPropertyCommand, AddFolderUnitPropertyCommand.ResultModel>(api, command);
        }

        /// <summary>
        /// 编辑一些配置属性
        /// </summary>
        public void Handle(UpdateFolderUnitPropertyCommand command)
        {
            var request = CreateApiRequestWithToken();

            var api = GetProjectApiBase(_defaultProjectId) + ApiPaths.Commons.UpdateFolderUnitProperty;
            var returnModel = request.PostAsJson<UpdateFolderUnitPropertyCommand, FolderUnitPropertyModel>(api, command);
        }

        /// <summary>
        /// 批量设置计量计价
        /// </summary>
        public void Handle(AddBatchMeasuredProjectCommand command)
        {
            var request = CreateApiRequestWithToken();

            var api = GetProjectApiBase(_defaultProjectId) + ApiPaths.Commons.AddBatchMeasuredProject;
            // The whole command is the body; nothing is read back.
            request.PostAsJson<AddBatchMeasuredProjectCommand>(api, command);
        }

        /// <summary>
        /// 获取计量计价
        /// </summary>
        public void Handle(GetMeasuredProjectCommand command)
        {
            var request = CreateApiRequestWithToken();

            var api = GetProjectApiBase(_defaultProjectId) + ApiPaths.Commons.GetMeasuredProject;
            // The reply is read as TotalMeasuredProject and stored on ReturnModel.
            var returnModel = request.PostAsJson<GetMeasuredProjectCommand, TotalMeasuredProject>(api, command);
            command.ReturnModel = returnModel;
        }

        /// <summary>
        /// 新增计量计价备忘记录
        /// </summary>
        public void Handle(AddMeasuredProjectCommand command)
        {
            var request = CreateApiRequestWithToken();

            var api = GetProjectApiBase(_defaultProjectId) + ApiPaths.Commons.AddMeasuredProject;
            var returnModel = request.PostAsJson<AddMeasuredProjectCommand, AddMeasuredProjectCommand.ResultModel>(api, command);
        }

        /// <summary>
        /// 删除计量计价备忘记录
        /// </summary>
        public void Handle(DeleteMeasuredProjectCommand command)
        {
            var request = CreateApiRequestWithToken();

            var api = GetProjectApiBase(_defaultProjectId) + ApiPaths.Commons.DeleteMeasuredProject;
            // This deletion goes through a POST with the command as body, unlike the GET-based
            // deletes earlier in the class.
            request.PostAsJson<DeleteMeasuredProjectCommand>(api, command);
        }
    }
}
