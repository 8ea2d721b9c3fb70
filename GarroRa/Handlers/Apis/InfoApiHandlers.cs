/*
 * Turns bus commands about infos, folders and packages into HTTP calls on a project API. Every
 * handler but one builds a new token-carrying request from the base class. It joins ProjectApiUrl
 * with a relative path from ApiPaths.Infos, then either sends a GET with ids in the query string
 * or POSTs a DTO from ApiModels.Infos filled from the command. Where the reply carries data, it is
 * written back onto the command, so the caller reads results from the object it dispatched. The
 * handlers keep no state of their own between calls.
 */
using GarroRa.Commands.Apis.Info;
using GarroRa.Models;
using SyroRex.Bus;
using SyroRex.Exceptions;
using SyroRex.Extensions;
using SyroRex.Utils;
using System;
using System.Collections.Generic;

namespace GarroRa.Handlers.Apis
{
    /// <summary>
    /// One class implements ICommandHandler for every command in the info group, and each interface
    /// is met by its own Handle overload below, picked by the command's static type. Adding a
    /// command needs the interface here, a matching overload, a path in ApiPaths.Infos and, when a
    /// body is sent, a DTO in ApiModels.Infos.
    /// </summary>
    class InfoApiHandlers : ApiHandlerBase,
        ICommandHandler<AddInfoCommand>,
        ICommandHandler<AddAttachmentCommand>,
        ICommandHandler<AddFolderCommand>,
        ICommandHandler<GetInfosCommand>,
        ICommandHandler<GetFoldersCommand>,
        ICommandHandler<TrashCommand>,
        ICommandHandler<DeleteFolderCommand>,
        ICommandHandler<UpdateCellCommand>,
        ICommandHandler<UpdateTitleCommand>,
        ICommandHandler<UpdatePrintStateCommand>,
        ICommandHandler<UpdateCellStateCommand>,
        ICommandHandler<UpdateFolderNameCommand>,
        ICommandHandler<RemoveCellCommand>,
        ICommandHandler<AddPackageCommand>,
        ICommandHandler<DeletePackageCommand>,
        ICommandHandler<GetInfoPackagesCommand>,
        ICommandHandler<UpdatePackageNameCommand>,
        ICommandHandler<MoveInfoCommand>,
        ICommandHandler<UpdateFolderSortNosCommand>,
        ICommandHandler<RemovePackageItemCommand>,
        ICommandHandler<AddPackageItemCommand>,
        ICommandHandler<UpdateInfoSortNosCommand>,
        ICommandHandler<UpdateInfoSortNosWbsCommand>,
        ICommandHandler<UpdateInfoSerialNumbersCommand>,
        ICommandHandler<UpdateInfoSerialNumberCommand>,
        ICommandHandler<UpdatePackageItemSortNosCommand>,
        ICommandHandler<UpdatePackageSortNosCommand>,
        ICommandHandler<SaveQueueWorkResultCommand>,
        ICommandHandler<CheckInfoExistsCommand>,
        ICommandHandler<SubmitInfoCommand>,
        ICommandHandler<UpdateTitleBatchCommand>,
        ICommandHandler<BatchUpdateTitleCommand>,
        ICommandHandler<GetInfoStateCommand>
    {
        // Passes the API base URL, token id and default project id to ApiHandlerBase. The body is
        // empty, so values the handlers read, such as ProjectApiUrl, are held by the base class.
        public InfoApiHandlers(string projectApiUrl, string tokenId, long defaultProjectId) : base(projectApiUrl, tokenId, defaultProjectId)
        {

        }

        public void Handle(AddInfoCommand command)
        {
            // A new request is created on each call instead of being kept in a field, so no
            // handler depends on request state left by another.
            var req = CreateApiRequestWithToken();
            // The command's fields are copied one to one into AddInfoModel. FolderId,
            // InfoPackageId and InfoPackageSortNo are nullable in the model, so they can be sent
            // as null.
            var result = req.PostAsJson<ApiModels.Infos.AddInfoModel, ApiModels.Infos.AddResultModel>($"{ProjectApiUrl}{ApiPaths.Infos.AddInfo}", new ApiModels.Infos.AddInfoModel()
            {
                BaoYanCellFilePath = command.BaoYanCellFilePath,
                Title = command.Title,
                FolderId = command.FolderId,
                MbId = command.MbId,
                OfficialMb = command.OfficialMb,
                UnitProjectId = command.UnitProjectId,
                SortNo = command.SortNo,
                SerialNumber = command.SerialNumber,
                TableCellFilePath = command.TableCellFilePath,
                YuanShiCellFilePath = command.YuanShiCellFilePath,
                InfoPackageId = command.InfoPackageId,
                InfoPackageSortNo = command.InfoPackageSortNo,
            });
            // Only selected ids from the reply are copied into ReturnResult: the new info id, the
            // cell file ids and the package item id. The package item id is long?, so it stays
            // null when the reply has none.
            command.ReturnResult = new AddInfoCommand.ResultModel()
            {
                BaoYanCellFileId = result.BaoYanCellFileId,
                Id = result.Id,
                TableCellFileId = result.TableCellFileId,
                YuanShiCellFileId = result.YuanShiCellFileId,
                InfoPackageItemId = result.InfoPackageItemId,
            };
        }

        public void Handle(AddAttachmentCommand command)
        {
            var req = CreateApiRequestWithToken();
            // Uses the PostAsJson overload with one type argument, so no response body is mapped
            // and the command carries nothing back. Type is sent as a plain int.
            req.PostAsJson<ApiModels.Infos.AddAttachmentModel>($"{ProjectApiUrl}{ApiPaths.Infos.AddAttachment}", new ApiModels.Infos.AddAttachmentModel()
            {
                InfoId = command.InfoId,
                FileName = command.FileName,
                FilePath = command.FilePath,
                Title = command.Title,
                Type = command.Type,
            });
        }

        public void Handle(AddFolderCommand command)
        {
            var req = CreateApiRequestWithToken();
            // Folder creation returns only the new id, which the next step places in ReturnId for
            // the caller.
            var result = req.PostAsJson<ApiModels.Infos.AddFolderModel, ApiModels.Infos.AddFolderResultModel>($"{ProjectApiUrl}{ApiPaths.Infos.AddFolder}", new ApiModels.Infos.AddFolderModel()
            {
                Name = command.Name,
                MbNodeId = command.MbNodeId,
                OfficialMb = command.OfficialMb,
                UnitProjectId = command.UnitProjectId,
                SortNo = command.SortNo,
            });
            command.ReturnId = result.Id;
        }

        public void Handle(GetInfosCommand command)
        {
            var req = CreateApiRequestWithToken();
            // The unit project id is the only filter sent, so the reply is the full info list for
            // that unit project.
            var url = $"{ProjectApiUrl}{ApiPaths.Infos.GetInfos}?unitProjectId={command.UnitProjectId}";
            var list = req.Get<List<ApiModels.Infos.GetInfosModel>>(url);
            // Each GetInfosModel becomes the shared InfoModel field by field, including Printed,
            // State and HasAttachment. A field added on the wire has to be added both to
            // GetInfosModel and to this lambda before callers see it.
            command.ReturnInfos = list.Mapping(m => new InfoModel()
            {
                Id = m.Id,
                UnitProjectId = m.UnitProjectId,
                BaoYanCellFileId = m.BaoYanCellFileId,
                FolderId = m.FolderId,
                MbNodeId = m.MbNodeId,
                OfficialMb = m.OfficialMb,
                SortNo = m.SortNo,
                TableCellFileId = m.TableCellFileId,
                Title = m.Title,
                YuanShiCellFileId = m.YuanShiCellFileId,
                HiddenEngineeringCellFileId = m.HiddenEngineeringCellFileId,
                SerialNumber = m.SerialNumber,
                Printed = m.Printed,
                State = m.State,
                HasAttachment = m.HasAttachment,
            });
        }

        public void Handle(GetFoldersCommand command)
        {
            var req = CreateApiRequestWithToken();
            var url = $"{ProjectApiUrl}{ApiPaths.Infos.GetFolders}?unitProjectId={command.UnitProjectId}";
            var list = req.Get<List<ApiModels.Infos.FolderModel>>(url);
            // A null list from the server yields a null ReturnFolders without calling Mapping, so
            // callers can receive null as well as an empty list.
            command.ReturnFolders = list == null ? null : list.Mapping(m => new FolderModel()
            {
                Id = m.Id,
                MbNodeId = m.MbNodeId,
                OfficialMb = m.OfficialMb,
                Name = m.Name,
                SortNo = m.SortNo,
            });
        }

        public void Handle(TrashCommand command)
        {
            var req = CreateApiRequestWithToken();
            // Trash, DeleteFolder and DeletePackage all use this pattern: a GET with the id in the
            // query string and a null second argument. No reply is read.
            req.Get($"{ProjectApiUrl}{ApiPaths.Infos.Trash}?id={command.Id}", null);
        }
        public void Handle(DeleteFolderCommand command)
        {
            var req = CreateApiRequestWithToken();
            req.Get($"{ProjectApiUrl}{ApiPaths.Infos.DeleteFolder}?id={command.Id}", null);
        }

        public void Handle(UpdateCellCommand command)
        {
            var req = CreateApiRequestWithToken();
            // The path and its CellFileType are posted together. The CellFileId in the reply is
            // copied to ReturnCellFileId.
            var result = req.PostAsJson<ApiModels.Infos.UpdateCellModel, ApiModels.Infos.UpdateCellResultModel>($"{ProjectApiUrl}{ApiPaths.Infos.UpdateCell}", new ApiModels.Infos.UpdateCellModel()
            {
                InfoId = command.InfoId,
                CellFilePath = command.CellFilePath,
                CellFileType = command.CellFileType,
            });
            command.ReturnCellFileId = result.CellFileId;
        }

        public void Handle(SaveQueueWorkResultCommand command)
        {
            var req = CreateApiRequestWithToken();
            // The command's names differ from the wire names: Link goes to TableCellLinkContent,
            // BydLink to BaoYanCellLinkContent and YsLink to YuanShiCellLinkContent. Swapping any
            // of them here would send each link under the wrong field.
            req.PostAsJson<ApiModels.Infos.WorkResultModel>($"{ProjectApiUrl}{ApiPaths.Infos.SaveQueueWorkResult}", new ApiModels.Infos.WorkResultModel()
            {
                InfoId = command.InfoId,
                PdfFilePath = command.PdfFilePath,
                TableCellLinkContent = command.Link,
                BaoYanCellLinkContent = command.BydLink,
                YuanShiCellLinkContent = command.YsLink,
            });
        }

        public void Handle(RemoveCellCommand command)
        {
            var req = CreateApiRequestWithToken();
            // Removal sends only the info id and the CellFileType. Unlike UpdateCell, it sends no
            // path and reads no reply.
            req.PostAsJson<ApiModels.Infos.RemoveCellModel>($"{ProjectApiUrl}{ApiPaths.Infos.RemoveCell}", new ApiModels.Infos.RemoveCellModel()
            {
                InfoId = command.InfoId,
                CellFileType = command.CellFileType,
            });
        }

        public void Handle(UpdateTitleCommand command)
        {
            var req = CreateApiRequestWithToken();
            // Renames one info. The two batch handlers below post to different endpoints with
            // different bodies.
            req.PostAsJson<ApiModels.Infos.UpdateTitleModel>($"{ProjectApiUrl}{ApiPaths.Infos.UpdateTitle}", new ApiModels.Infos.UpdateTitleModel()
            {
                Id = command.Id,
                Title = command.Title,
            });
        }

        public void Handle(BatchUpdateTitleCommand command)
        {
            var req = CreateApiRequestWithToken();
            // Each entry of Models gives Key as the info id and Value as the title, and the
            // entries are flattened into one list so that all renames go in a single POST.
            // Example: Models {5: "A", 9: "B"} becomes [{Id 5, Title "A"}, {Id 9, Title "B"}]. An
            // empty Models still posts an empty list. A null Models throws in the foreach before
            // anything is posted.
            List<ApiModels.Infos.UpdateTitleModel> updateTitleModels = new List<ApiModels.Infos.UpdateTitleModel>();
            foreach (var item in command.Models)
            {
                ApiModels.Infos.UpdateTitleModel model = new ApiModels.Infos.UpdateTitleModel();
                model.Id = item.Key;
                model.Title = item.Value;
                updateTitleModels.Add(model);
            }
            req.PostAsJson<ApiModels.Infos.BatchUpdateTitleModel>($"{ProjectApiUrl}{ApiPaths.Infos.UpdateTitles}", new ApiModels.Infos.BatchUpdateTitleModel()
            {
                UpdateTitleList = updateTitleModels,
            });
        }

        public void Handle(UpdateTitleBatchCommand command)
        {
            var req = CreateApiRequestWithToken();
            // Unlike BatchUpdateTitleCommand, this sends no info ids. It sends an MbNodeId and a
            // UnitProjectId with one Title, so the server decides which infos the title applies
            // to.
            req.PostAsJson<ApiModels.Infos.UpdateTitleBatchModel>($"{ProjectApiUrl}{ApiPaths.Infos.UpdateTitleBatch}", new ApiModels.Infos.UpdateTitleBatchModel()
            {
                MbNodeId = command.MbNodeId,
                UnitProjectId = command.UnitProjectId,
                Title = command.Title,
            });
        }

        public void Handle(UpdatePrintStateCommand command)
        {
            var req = CreateApiRequestWithToken();
            // Sets the Printed flag for the info with this Id. No reply is read.
            req.PostAsJson<ApiModels.Infos.UpdatePrintStateModel>($"{ProjectApiUrl}{ApiPaths.Infos.UpdatePrintState}", new ApiModels.Infos.UpdatePrintStateModel()
            {
                Id = command.Id,
                Printed = command.Printed,
            });
        }
        public void Handle(UpdateCellStateCommand command)
        {
            var req = CreateApiRequestWithToken();
            // Sends the new InfoState for one info by Id. Nothing comes back to the command.
            req.PostAsJson<ApiModels.Infos.UpdateCellStateModel>($"{ProjectApiUrl}{ApiPaths.Infos.UpdateCellState}", new ApiModels.Infos.UpdateCellStateModel()
            {
                Id = command.Id,
                State = command.State,
            });
        }
        public void Handle(UpdateFolderNameCommand command)
        {
            var req = CreateApiRequestWithToken();
            // Renames one folder by Id, using the same POST-without-reply pattern as the title and
            // package renames.
            req.PostAsJson<ApiModels.Infos.UpdateFolderNameModel>($"{ProjectApiUrl}{ApiPaths.Infos.UpdateFolderName}", new ApiModels.Infos.UpdateFolderNameModel()
            {
                Id = command.Id,
                Name = command.Name,
            });
        }

        public void Handle(AddPackageCommand command)
        {
            var req = CreateApiRequestWithToken();
            // The package is created together with its initial InfoIds in one call. The new
            // package id is returned in ReturnId.
            var result = req.PostAsJson<ApiModels.Infos.AddPackageModel, ApiModels.Infos.AddPackageResultModel>($"{ProjectApiUrl}{ApiPaths.Infos.AddPackage}", new ApiModels.Infos.AddPackageModel()
            {
                Name = command.Name,
                InfoIds = command.InfoIds,
                TablePackageId = command.TablePackageId,
                UnitProjectId = command.UnitProjectId,
                SortNo = command.SortNo,
            });
            command.ReturnId = result.Id;
        }

        public void Handle(DeletePackageCommand command)
        {
            var req = CreateApiRequestWithToken();
            req.Get($"{ProjectApiUrl}{ApiPaths.Infos.DeletePackage}?id={command.Id}", null);
        }

        public void Handle(GetInfoPackagesCommand command)
        {
            var req = CreateApiRequestWithToken();
            var url = $"{ProjectApiUrl}{ApiPaths.Infos.GetInfoPackages}?unitProjectId={command.UnitProjectId}";
            var list = req.Get<List<ApiModels.Infos.GetInfoPackagesModel>>(url);
            // Packages are mapped with a nested Mapping over Items. Each wire item becomes an
            // InfoPackageModel.ItemModel that keeps its InfoId and SortNo.
            command.ReturnList = list.Mapping(m => new InfoPackageModel()
            {
                Id = m.Id,
                Name = m.Name,
                TablePackageId = m.TablePackageId,
                SortNo = m.SortNo,
                Items = m.Items.Mapping(s => new InfoPackageModel.ItemModel()
                {
                    InfoId = s.InfoId,
                    SortNo = s.SortNo,
                })
            });
        }

        public void Handle(UpdatePackageNameCommand command)
        {
            var req = CreateApiRequestWithToken();
            // Renames one package by Id. No reply is read.
            req.PostAsJson<ApiModels.Infos.UpdatePackageNameModel>($"{ProjectApiUrl}{ApiPaths.Infos.UpdatePackageName}", new ApiModels.Infos.UpdatePackageNameModel()
            {
                Id = command.Id,
                Name = command.Name,
            });
        }

        public void Handle(MoveInfoCommand command)
        {
            var req = CreateApiRequestWithToken();
            // FolderId and NewSortNo go in the same request, so the folder change and the new sort
            // number travel together.
            req.PostAsJson<ApiModels.Infos.MoveInfoModel>($"{ProjectApiUrl}{ApiPaths.Infos.MoveInfo}", new ApiModels.Infos.MoveInfoModel()
            {
                Id = command.Id,
                FolderId = command.FolderId,
                NewSortNo = command.NewSortNo,
            });
        }

        public void Handle(UpdateFolderSortNosCommand command)
        {
            var req = CreateApiRequestWithToken();
            // Folder sort numbers are sent in bulk as a map from folder id to sort number, scoped
            // by UnitProjectId. Because a dictionary has unique keys, each folder appears at most
            // once per request.
            req.PostAsJson<ApiModels.Infos.UpdateFolderSortNosModel>($"{ProjectApiUrl}{ApiPaths.Infos.UpdateFolderSortNos}", new ApiModels.Infos.UpdateFolderSortNosModel()
            {
                FolderIdAndSortNos = command.FolderIdAndSortNos,
                UnitProjectId = command.UnitProjectId,
            });
        }

        public void Handle(RemovePackageItemCommand command)
        {
            var req = CreateApiRequestWithToken();
            // Two ids go in the query string, joined by '&'. The two interpolated strings are
            // concatenated, giving for example info/removePackageItem?packageId=3&infoId=8 after
            // the base URL.
            req.Get($"{ProjectApiUrl}{ApiPaths.Infos.RemovePackageItem}" + $"?packageId={command.PackageId}&infoId={command.InfoId}", null);
        }

        public void Handle(AddPackageItemCommand command)
        {
            var req = CreateApiRequestWithToken();
            // Links an existing info to a package at the given SortNo. The id of the created item
            // comes back in ReturnItemId.
            var result = req.PostAsJson<ApiModels.Infos.AddPackageItemModel, ApiModels.Infos.AddPackageItemResultModel>($"{ProjectApiUrl}{ApiPaths.Infos.AddPackageItem}", new ApiModels.Infos.AddPackageItemModel()
            {
                PackageId = command.PackageId,
                InfoId = command.InfoId,
                SortNo = command.SortNo,
            });
            command.ReturnItemId = result.Id;
        }

        public void Handle(UpdateInfoSortNosCommand command)
        {
            var req = CreateApiRequestWithToken();
            // Sends a map from info id to sort number together with UnitProjectId.
            req.PostAsJson<ApiModels.Infos.UpdateInfoSortNosModel>($"{ProjectApiUrl}{ApiPaths.Infos.UpdateInfoSortNos}", new ApiModels.Infos.UpdateInfoSortNosModel()
            {
                InfoIdAndSortNos = command.InfoIdAndSortNos,
                UnitProjectId = command.UnitProjectId,
            });
        }

        public void Handle(UpdateInfoSortNosWbsCommand command)
        {
            var req = CreateApiRequestWithToken();
            // Reuses UpdateInfoSortNosModel but fills only InfoIdAndSortNos. UnitProjectId is
            // declared long?, so it goes out as null, and the request targets the separate
            // UpdateInfoSortNosWbs path.
            req.PostAsJson<ApiModels.Infos.UpdateInfoSortNosModel>($"{ProjectApiUrl}{ApiPaths.Infos.UpdateInfoSortNosWbs}", new ApiModels.Infos.UpdateInfoSortNosModel()
            {
                InfoIdAndSortNos = command.InfoIdAndSortNos,
            });
        }

        public void Handle(UpdateInfoSerialNumbersCommand command)
        {
            var req = CreateApiRequestWithToken();
            // Serial numbers are sent as a map from info id to an int, scoped by UnitProjectId.
            // Single-entry changes also arrive here through the handler below.
            req.PostAsJson<ApiModels.Infos.UpdateInfoSerialNumbersModel>($"{ProjectApiUrl}{ApiPaths.Infos.UpdateInfoSerialNumbers}", new ApiModels.Infos.UpdateInfoSerialNumbersModel()
            {
                InfoIdAndSerialNumbers = command.InfoIdAndSerialNumbers,
                UnitProjectId = command.UnitProjectId,
            });
        }

        public void Handle(UpdateInfoSerialNumberCommand command)
        {
            // A single serial number change is wrapped in a one-entry dictionary and passed to the
            // batch overload, so both commands share one endpoint and one body shape. Example:
            // InfoId 42 with SerialNumber 7 becomes InfoIdAndSerialNumbers {42: 7}.
            Handle(new UpdateInfoSerialNumbersCommand()
            {
                UnitProjectId = command.UnitProjectId,
                InfoIdAndSerialNumbers = new Dictionary<long, int>() { { command.InfoId, command.SerialNumber } }
            });
        }

        public void Handle(UpdatePackageItemSortNosCommand command)
        {
            var req = CreateApiRequestWithToken();
            // Item sort numbers are scoped by PackageId. The folder, info and package sort updates
            // are scoped by UnitProjectId instead.
            req.PostAsJson<ApiModels.Infos.UpdatePackageItemSortNosModel>($"{ProjectApiUrl}{ApiPaths.Infos.UpdatePackageItemSortNos}", new ApiModels.Infos.UpdatePackageItemSortNosModel()
            {
                ItemIdAndSortNos = command.ItemIdAndSortNos,
                PackageId = command.PackageId,
            });
        }

        public void Handle(UpdatePackageSortNosCommand command)
        {
            var req = CreateApiRequestWithToken();
            // Package order is keyed by package id and scoped by UnitProjectId, following the same
            // dictionary pattern as the other sort updates.
            req.PostAsJson<ApiModels.Infos.UpdatePackageSortNosModel>($"{ProjectApiUrl}{ApiPaths.Infos.UpdatePackageSortNos}", new ApiModels.Infos.UpdatePackageSortNosModel()
            {
                PackageIdAndSortNos = command.PackageIdAndSortNos,
                UnitProjectId = command.UnitProjectId,
            });
        }

        public void Handle(SubmitInfoCommand command)
        {
            var req = CreateApiRequestWithToken();
            // Submits several infos at once as a list of ids under one unit project. Nothing is
            // read back.
            req.PostAsJson<ApiModels.Infos.SubmitInfoModel>($"{ProjectApiUrl}{ApiPaths.Infos.SubmitInfo}", new ApiModels.Infos.SubmitInfoModel()
            {
                InfoIds = command.InfoIds,
                UnitProjectId = command.UnitProjectId,
            });
        }

        public void Handle(CheckInfoExistsCommand command)
        {
            var req = CreateApiRequestWithToken();

            string path = $"{ProjectApiUrl}{ApiPaths.Infos.CheckInfoExists}";
            // This Get overload takes the query parameter name and its value as separate arguments
            // instead of having them built into the URL as the other GETs do. InfoId is turned
            // into text first, and the Exists flag of the reply goes to ReturnExists.
            var result = req.Get<ApiModels.Infos.CheckInfoExistsModel>(path, "infoId", command.InfoId.ToString());
            command.ReturnExists = result.Exists;
        }

        /// <summary>
        /// 获取信息状态
        /// </summary>
        public void Handle(GetInfoStateCommand command)
        {
            // The command object itself is posted as the JSON body and is also the response type.
            // The server therefore receives the command's serializable properties and replies in
            // the same shape.
            var req = CreateApiRequestWithToken();
            string path = $"{ProjectApiUrl}{ApiPaths.Infos.GetPartAndInfos}";
            var result = req.PostAsJson<GetInfoStateCommand, GetInfoStateCommand>(path, command);
            // Only infoIds, documentIds and infoIdsAndStates are copied from the reply onto the
            // original command. Everything else in the deserialized copy is dropped, and the
            // caller keeps the object it dispatched.
            command.infoIds = result.infoIds;
            command.documentIds = result.documentIds;
            command.infoIdsAndStates = result.infoIdsAndStates;
        }

        // Relative endpoint paths under ProjectApiUrl. They are joined by plain interpolation with
        // no separator added, so the base URL must end with whatever separator the server expects.
        // With a base ending in "api/", AddInfo yields "api/info/add".
        class ApiPaths
        {
            public class Infos
            {
                /// <summary>
                /// This is the path that GetInfoStateCommand posts to.
                /// </summary>
                public const string GetPartAndInfos = "info/GetPartAndInfos";
                public const string GetInfos = "info/infos";
                public const string GetFolders = "info/folders";
                public const string UpdateFolderName = "info/updateFolderName";
                public const string AddInfo = "info/add";
                public const string AddAttachment = "info/addAttachment";
                public const string AddFolder = "info/addFolder";
                public const string UpdateTitle = "info/updateTitle";
                /// <summary>
                /// UpdateTitles takes explicit id and title pairs from BatchUpdateTitleCommand.
                /// UpdateTitleBatch below takes a node, a project and one title from
                /// UpdateTitleBatchCommand.
                /// </summary>
                public const string UpdateTitles = "info/updateTitles";
                public const string UpdateTitleBatch = "info/updateTitleBatch";
                public const string UpdatePrintState = "info/updatePrintState";
                public const string UpdateCellState = "info/updateCellState";
                public const string UpdateCell = "info/updateCell";
                public const string RemoveCell = "info/removeCell";
                public const string Trash = "info/trash";
                public const string DeleteFolder = "info/deleteFolder";
                public const string MoveInfo = "info/moveInfo";
                public const string CheckInfoExists = "info/checkInfoExists";
                public const string AddPackage = "info/addPackage";
                public const string DeletePackage = "info/deletePackage";
                public const string GetInfoPackages = "info/infoPackages";
                public const string UpdatePackageName = "info/updatePackageName";
                public const string UpdateFolderSortNos = "info/updateFolderSortNos";
                public const string RemovePackageItem = "info/removePackageItem";
                public const string AddPackageItem = "info/addPackageItem";
                public const string UpdateInfoSortNos = "info/updateInfoSortNos";
                /// <summary>
                /// The path is sent with its case exactly as written here, like every constant in
                /// this class.
                /// </summary>
                public const string UpdateInfoSortNosWbs = "info/UpdateInfoSortNosWbs";
                public const string UpdateInfoSerialNumbers = "info/updateInfoSerialNumbers";
                public const string UpdatePackageItemSortNos = "info/updatePackageItemSortNos";
                public const string UpdatePackageSortNos = "info/updatePackageSortNos";
                public const string SubmitInfo = "info/submit";
                public const string SaveQueueWorkResult = "info/saveQueueWorkResult";
            }
        }

        // Wire-format DTOs serialized to and from JSON by PostAsJson and Get, so their property
        // names and types set the payload shape. They are nested inside the handler class, so
        // ApiModels.Infos.FolderModel is a different type from the unqualified FolderModel built
        // in the GetFolders handler.
        class ApiModels
        {
            public class Infos
            {
                /// <summary>
                /// Reply to AddInfo. Id and TableCellFileId are non-nullable, while the other file
                /// ids and the package item id are long?.
                /// </summary>
                public class AddResultModel
                {
                    public long Id { get; set; }
                    public long TableCellFileId { get; set; }
                    public long? BaoYanCellFileId { get; set; }
                    public long? YuanShiCellFileId { get; set; }
                    public long? HiddenEngineeringCellFileId { get; set; }
                    public long? InfoPackageItemId { get; set; }
                }
                /// <summary>
                /// Request body for AddInfo. The three cell file path strings travel alongside the
                /// ids for folder, package and sort positions.
                /// </summary>
                public class AddInfoModel
                {
                    public bool OfficialMb { get; set; }
                    public long UnitProjectId { get; set; }
                    public long MbId { get; set; }
                    public long? FolderId { get; set; }
                    public string Title { get; set; }
                    public int SortNo { get; set; }
                    public int SerialNumber { get; set; }
                    public string TableCellFilePath { get; set; }
                    public string BaoYanCellFilePath { get; set; }
                    public string YuanShiCellFilePath { get; set; }
                    public long? InfoPackageId { get; set; }
                    public int? InfoPackageSortNo { get; set; }
                }

                public class AddAttachmentModel
                {
                    public long InfoId { get; set; }
                    public string FilePath { get; set; }
                    public string FileName { get; set; }
                    public string Title { get; set; }
                    public int Type { get; set; }
                }

                public class AddFolderModel
                {
                    public bool OfficialMb { get; set; }
                    public long MbNodeId { get; set; }
                    public long UnitProjectId { get; set; }
                    public string Name { get; set; }
                    public int SortNo { get; set; }
                }

                public class AddFolderResultModel
                {
                    public long Id { get; set; }
                }

                public class UpdateCellResultModel
                {
                    public long CellFileId { get; set; }
                }

                /// <summary>
                /// CellFileType uses the InfoCellFileType enum, which RemoveCellModel also uses.
                /// </summary>
                public class UpdateCellModel
                {
                    public long InfoId { get; set; }
                    public string CellFilePath { get; set; }
                    public InfoCellFileType CellFileType { get; set; }
                }

                public class RemoveCellModel
                {
                    public long InfoId { get; set; }
                    public InfoCellFileType CellFileType { get; set; }
                }

                /// <summary>
                /// Body for saveQueueWorkResult. The link content fields are named after the same
                /// three cell kinds as AddInfoModel's file paths, and PdfFilePath travels with
                /// them.
                /// </summary>
                public class WorkResultModel
                {
                    public long InfoId { get; set; }

                    public string TableCellLinkContent { get; set; }
                    public string BaoYanCellLinkContent { get; set; }
                    public string YuanShiCellLinkContent { get; set; }

                    public string PdfFilePath { get; set; }
                }

                /// <summary>
                /// One row of the info list. The GetInfos handler copies every field into InfoModel
                /// one to one.
                /// </summary>
                public class GetInfosModel
                {
                    public long Id { get; set; }
                    public long UnitProjectId { get; set; }
                    public bool OfficialMb { get; set; }
                    public long MbNodeId { get; set; }
                    public long? FolderId { get; set; }
                    public string Title { get; set; }
                    public int SortNo { get; set; }
                    public int SerialNumber { get; set; }
                    public long TableCellFileId { get; set; }
                    public long? BaoYanCellFileId { get; set; }
                    public long? YuanShiCellFileId { get; set; }
                    public long? HiddenEngineeringCellFileId { get; set; }
                    public bool Printed { get; set; }
                    public InfoState State { get; set; }
                    public bool HasAttachment { get; set; }
                }

                /// <summary>
                /// Wire shape for one folder. The GetFolders handler copies each field.
                /// </summary>
                public class FolderModel
                {
                    public long Id { get; set; }
                    public bool OfficialMb { get; set; }
                    public long MbNodeId { get; set; }
                    public string Name { get; set; }
                    public int SortNo { get; set; }
                }

                public class TrashModel
                {
                    public long Id { get; set; }
                }

                public class UpdateTitleModel
                {
                    public long Id { get; set; }
                    public string Title { get; set; }
                }

                /// <summary>
                /// Wrapping the list in an object makes the body a JSON object with an
                /// UpdateTitleList array instead of a bare array.
                /// </summary>
                public class BatchUpdateTitleModel
                {
                    public List<UpdateTitleModel> UpdateTitleList { get; set; }
                }
                public class UpdateTitleBatchModel
                {
                    public long MbNodeId { get; set; }
                    public long UnitProjectId { get; set; }
                    public string Title { get; set; }
                }
                public class UpdatePrintStateModel
                {
                    public long Id { get; set; }
                    public bool Printed { get; set; }
                }

                public class UpdateCellStateModel
                {
                    public long Id { get; set; }
                    public InfoState State { get; set; }
                }

                public class UpdateFolderNameModel
                {
                    public long Id { get; set; }
                    public string Name { get; set; }
                }

                public class CheckInfoExistsModel
                {
                    public bool Exists { get; set; }
                }

                public class AddPackageModel
                {
                    public long UnitProjectId { get; set; }
                    public long TablePackageId { get; set; }
                    public string Name { get; set; }
                    public int SortNo { get; set; }
                    public List<long> InfoIds { get; set; }
                }

                public class AddPackageResultModel
                {
                    public long Id { get; set; }
                }

                public class UpdatePackageNameModel
                {
                    public long Id { get; set; }
                    public string Name { get; set; }
                }

                /// <summary>
                /// A package row with its nested Items, where each inner ItemModel pairs an InfoId
                /// with a SortNo.
                /// </summary>
                public class GetInfoPackagesModel
                {
                    public long Id { get; set; }
                    public long TablePackageId { get; set; }
                    public string Name { get; set; }
                    public int SortNo { get; set; }
                    public List<ItemModel> Items { get; set; }

                    public class ItemModel
                    {
                        public long InfoId { get; set; }
                        public int SortNo { get; set; }
                    }
                }

                /// <summary>
                /// FolderId is long?, so a move can send null for it.
                /// </summary>
                public class MoveInfoModel
                {
                    public long Id { get; set; }
                    public long? FolderId { get; set; }
                    public int NewSortNo { get; set; }
                }

                public class UpdateFolderSortNosModel
                {
                    public long UnitProjectId { get; set; }
                    public Dictionary<long, int> FolderIdAndSortNos { get; set; }
                }

                /// <summary>
                /// UnitProjectId is nullable here, which lets the Wbs handler send this model
                /// without one while the plain sort update sets it.
                /// </summary>
                public class UpdateInfoSortNosModel
                {
                    public long? UnitProjectId { get; set; }
                    public Dictionary<long, int> InfoIdAndSortNos { get; set; }
                }

                public class UpdateInfoSerialNumbersModel
                {
                    public long UnitProjectId { get; set; }
                    public Dictionary<long, int> InfoIdAndSerialNumbers { get; set; }
                }

                public class UpdatePackageItemSortNosModel
                {
                    public long PackageId { get; set; }
                    public Dictionary<long, int> ItemIdAndSortNos { get; set; }
                }

                public class UpdatePackageSortNosModel
                {
                    public long UnitProjectId { get; set; }
                    public Dictionary<long, int> PackageIdAndSortNos { get; set; }
                }

                public class AddPackageItemModel
                {
                    public long PackageId { get; set; }
                    public long InfoId { get; set; }
                    public int SortNo { get; set; }
                }

                public class AddPackageItemResultModel
                {
                    public long Id { get; set; }
                }

                /// <summary>
                /// Body for info/submit: a list of info ids under one unit project.
                /// </summary>
                public class SubmitInfoModel
                {
                    public long UnitProjectId { get; set; }
                    public List<long> InfoIds { get; set; }
                }
            }
        }
    }
}
