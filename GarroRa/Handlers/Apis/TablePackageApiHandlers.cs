/*
 * Turns table-package and set commands from the command bus into HTTP calls against a project API,
 * and copies any server response back onto the command's Return properties. Most handlers get a
 * request from CreateApiRequestWithToken, fill a private request model from ApiModels with the
 * command's fields, and post it as JSON or issue a GET to ProjectApiUrl plus a relative path from
 * ApiPaths. Two handlers take other routes: GetTablePackageSetDataCommand downloads a JSON file
 * straight from a URL with WebClient, and GetOtherProjectTablePackageSetCommand builds its address
 * from GetProjectApiBase for another project. The class declares no fields of its own, so handlers
 * share only what the constructor hands to the base, and they can be called in any order.
 */
using System;
using System.Net;
using System.Text;
using System.Collections.Generic;

using Newtonsoft.Json;

using SyroRex.Bus;
using SyroRex.Utils;
using SyroRex.Delegates;
using SyroRex.Extensions;

using GarroRa.Models;
using GarroRa.Commands.Apis;
using GarroRa.Commands.Apis.OtherProjects;
using GarroRa.Commands.Apis.TablePackages;


namespace GarroRa.Handlers.Apis
{
    /// <summary>
    /// One class registers as the handler for every command listed, and the nested classes
    /// ApiModels and ApiPaths are private to it, so request shapes and endpoint paths can only be
    /// changed here.
    /// </summary>
    internal class TablePackageApiHandlers : ApiHandlerBase,
        ICommandHandler<CreateTablePackageCommand>,
        ICommandHandler<CreateTablePackagesCommand>,
        ICommandHandler<BatchAddTablePackageCommand>,
        ICommandHandler<DeleteTablePackageCommand>,
        ICommandHandler<UpdateTablePackageNameCommand>,
        ICommandHandler<UpdateTablePackageSortNosCommand>,
        ICommandHandler<UpdateTablePackageParentCommand>,
        ICommandHandler<UpdateBaoYanDateCommand>,
        ICommandHandler<GetTablePackageSetsCommand>,
        ICommandHandler<GetTablePackageSetDataCommand>,
        ICommandHandler<CreateSetCommand>,
        ICommandHandler<UpdateSetCommand>,
        ICommandHandler<UpdateSetSortNosCommand>,
        ICommandHandler<DeleteSetCommand>,
        ICommandHandler<SetBatchPlannedCompletionDateCommand>,
        ICommandHandler<GetPlannedCompletionDateCommand>,
        ICommandHandler<UpdatePlannedCompletionDateCommand>,
        ICommandHandler<GetOtherProjectTablePackageSetCommand>
    {
        /// <summary>
        /// The API URL, token id and default project id are only forwarded to ApiHandlerBase, which
        /// supplies ProjectApiUrl, CreateApiRequestWithToken and GetProjectApiBase to the handlers
        /// below.
        /// </summary>
        public TablePackageApiHandlers(string projectApiUrl, string tokenId, long defaultProjectId)
            : base(projectApiUrl, tokenId, defaultProjectId)
        {
        }

        #region UpdateBaoYanDateCommand
        /// <summary>
        /// The response body is not read, so the command gets no result back; a null BaoYanDate is
        /// passed through unchanged because the model's date is nullable.
        /// </summary>
        public void Handle(UpdateBaoYanDateCommand command)
        {
            ApiRequest request = CreateApiRequestWithToken();

            request.PostAsJson<ApiModels.TablePackages.UpdateBaoYanDateModel>(ProjectApiUrl + ApiPaths.TablePackages.UpdateBaoYanDate, new ApiModels.TablePackages.UpdateBaoYanDateModel()
            {
                InfoId = command.InfoId,
                BaoYanDate = command.BaoYanDate,
            });
        }
        #endregion

        #region CreateTablePackageCommand
        /// <summary>
        /// Creates one package and writes the new id from AddResultModel into command.ReturnId, so
        /// callers must read ReturnId only after dispatch has returned.
        /// </summary>
        public void Handle(CreateTablePackageCommand command)
        {
            ApiRequest request = CreateApiRequestWithToken();

            // ParentId and TBTablePackageId are nullable in AddModel, so null values on the
            // command are sent as null rather than being replaced with zero.
            var result = request.PostAsJson<ApiModels.TablePackages.AddModel, ApiModels.TablePackages.AddResultModel>(ProjectApiUrl + ApiPaths.TablePackages.Add, new ApiModels.TablePackages.AddModel()
            {
                TBTablePackageId = command.TBTablePackageId,

                Descript = command.Descript,
                Name = command.Name,

                Items = command.Items.Mapping(m => new ApiModels.TablePackages.AddModel.ItemModel()
                {
                    MbFolderName = m.MbFolderName,
                    MbNodeId = m.MbNodeId,
                    OfficialMb = m.OfficialMb,
                }),

                ParentId = command.ParentId,
                SortNo = command.SortNo,
            });

            command.ReturnId = result.Id;
        }
        #endregion

        #region CreateTablePackagesCommand
        /// <summary>
        /// Creates several packages under one parent and set in a single call; the server's id list
        /// goes to ReturnIds, so callers needing the id of each package rely on the server
        /// returning ids in the same order as Packages.
        /// </summary>
        public void Handle(CreateTablePackagesCommand command)
        {
            ApiRequest request = CreateApiRequestWithToken();

            string requestAddress = ProjectApiUrl + ApiPaths.TablePackages.AddList;

            var result = request.PostAsJson<ApiModels.TablePackages.AddListModel, ApiModels.TablePackages.AddListResultModel>(requestAddress, new ApiModels.TablePackages.AddListModel()
            {
                ParentId = command.ParentId,
                SetId = command.SetId,

                Packages = command.Packages.Mapping(m => new ApiModels.TablePackages.AddListModel.PackageModel()
                {
                    Name = m.Name,
                    Descript = m.Descript,
                    SortNo = m.SortNo,
                    TbTablePackageId = m.TbTablePackageId,

                    Items = m.Items?.Mapping(m2 => new ApiModels.TablePackages.AddListModel.ItemModel()
                    {
                        OfficialMb = m2.OfficialMb,
                        MbNodeId = m2.MbNodeId,
                        MbFolderName = m2.MbFolderName,
                    })
                })
            });

            command.ReturnIds = result.Ids;
        }
        #endregion

        #region BatchAddTablePackageCommand
        /// <summary>
        /// Sends a whole package tree in one request, converting the command's nested PackageModel
        /// tree into the API's BatchAddModel tree of the same shape, then posts it without reading
        /// a result.
        /// </summary>
        public void Handle(BatchAddTablePackageCommand command)
        {
            ApiRequest request = CreateApiRequestWithToken();

            ApiModels.TablePackages.BatchAddModel model = new ApiModels.TablePackages.BatchAddModel()
            {
                Packages = new List<ApiModels.TablePackages.BatchAddModel.PackageModel>(),
            };

            // The delegate is declared and set to null before the lambda is assigned so the lambda
            // body can call itself for child packages; C# will not let a lambda refer to a local
            // in the statement that first declares it. From its use below, the first type argument
            // of XFunc is the return type and the second is the argument.
            XFunc<ApiModels.TablePackages.BatchAddModel.PackageModel, BatchAddTablePackageCommand.PackageModel> itemMappingFunc = null;

            itemMappingFunc = (item) =>
            {
                ApiModels.TablePackages.BatchAddModel.PackageModel package = new ApiModels.TablePackages.BatchAddModel.PackageModel()
                {
                    Descript = item.Descript,
                    Name = item.Name,
                    TBTablePackageId = item.TBTablePackageId,
                    Items = item.Items.Mapping(m => new ApiModels.TablePackages.BatchAddModel.ItemModel()
                    {
                        MbFolderName = m.MbFolderName,
                        MbNodeId = m.MbNodeId,
                        OfficialMb = m.OfficialMb,
                    })
                };

                // ChildPackages?.Count yields null for a null list, and null > 0 is false, so both
                // a null and an empty child list leave package.ChildPackages unset (null) instead
                // of sending an empty list.
                if(item.ChildPackages?.Count > 0)
                {
                    package.ChildPackages = new List<ApiModels.TablePackages.BatchAddModel.PackageModel>();
                    // Each child is mapped by the same delegate, so depth is kept: a package with
                    // two children, one of which has one child, becomes four PackageModel objects
                    // nested three levels deep.
                    foreach(BatchAddTablePackageCommand.PackageModel childPackage in item.ChildPackages)
                    {
                        package.ChildPackages.Add(itemMappingFunc(childPackage));
                    }
                }

                return package;
            };

            // Top-level packages are added in command order; BatchAddModel carries no SortNo, so
            // list order is the only ordering information sent.
            foreach (BatchAddTablePackageCommand.PackageModel item in command.Packages)
            {
                model.Packages.Add(itemMappingFunc(item));
            }

            request.PostAsJson<ApiModels.TablePackages.BatchAddModel>(ProjectApiUrl + ApiPaths.TablePackages.BatchAdd, model);
        }
        #endregion

        #region DeleteTablePackageCommand
        /// <summary>
        /// Deletes by id only; the response is ignored, so a failure reported in the body is not
        /// surfaced here.
        /// </summary>
        public void Handle(DeleteTablePackageCommand command)
        {
            ApiRequest request = CreateApiRequestWithToken();

            request.PostAsJson<ApiModels.TablePackages.DeleteModel>(ProjectApiUrl + ApiPaths.TablePackages.Delete, new ApiModels.TablePackages.DeleteModel()
            {
                Id = command.Id
            });
        }
        #endregion

        #region GetTablePackageSetsCommand
        /// <summary>
        /// GET with no query parameters; the deserialized list is assigned to ReturnList as
        /// returned, including null if the request yields null.
        /// </summary>
        public void Handle(GetTablePackageSetsCommand command)
        {
            ApiRequest request = CreateApiRequestWithToken();

            string requestAddress = ProjectApiUrl + ApiPaths.TablePackages.GetSets;

            List<TablePackageSetModel> returnList = request.Get<List<TablePackageSetModel>>(requestAddress);

            command.ReturnList = returnList;
        }
        #endregion

        #region GetTablePackageSetDataCommand
        /// <summary>
        /// Downloads set data from a full URL held on the command rather than from ProjectApiUrl,
        /// and no request from CreateApiRequestWithToken is used, so no token is attached by this
        /// code.
        /// </summary>
        public void Handle(GetTablePackageSetDataCommand command)
        {
            // The using block disposes the WebClient after the single download; DownloadData
            // throws WebException on a failed HTTP request, and that exception propagates to the
            // caller.
            using(WebClient wc = new WebClient())
            {
                byte[] buf = wc.DownloadData(command.PackageDataFileUrl);
                // The downloaded bytes are decoded as UTF-8 before being passed to Json.NET, so
                // the file is expected in that encoding.
                string packagesJson = Encoding.UTF8.GetString(buf);

                TablePackageSetDataModel returnData = JsonConvert.DeserializeObject<TablePackageSetDataModel>(packagesJson ?? string.Empty);

                command.ReturnData = returnData;
            }
        }
        #endregion

        #region UpdateTablePackageNameCommand
        public void Handle(UpdateTablePackageNameCommand command)
        {
            ApiRequest request = CreateApiRequestWithToken();

            // Renames one package by id; the new name is sent as given, without any trimming or
            // empty check here.
            request.PostAsJson<ApiModels.TablePackages.UpdateNameModel>(ProjectApiUrl + ApiPaths.TablePackages.UpdateName, new ApiModels.TablePackages.UpdateNameModel()
            {
                Id = command.Id,
                Name = command.Name
            });
        }
        #endregion

        #region UpdateTablePackageSortNosCommand
        public void Handle(UpdateTablePackageSortNosCommand command)
        {
            ApiRequest request = CreateApiRequestWithToken();

            // The whole id-to-sort-number dictionary is sent in one request, e.g. {5: 1, 9: 2}
            // asks for package 5 at position 1 and package 9 at position 2.
            request.PostAsJson<ApiModels.TablePackages.UpdateSortNosModel>(ProjectApiUrl + ApiPaths.TablePackages.UpdateSortNos, new ApiModels.TablePackages.UpdateSortNosModel()
            {
                IdAndSortNos = command.IdAndSortNos
            });
        }
        #endregion

        #region UpdateTablePackageParentCommand
        public void Handle(UpdateTablePackageParentCommand command)
        {
            ApiRequest request = CreateApiRequestWithToken();

            // Moves package Id under ToParentId and gives it SortNo in its new place, all in one
            // request.
            request.PostAsJson<ApiModels.TablePackages.UpdateParentModel>(ProjectApiUrl + ApiPaths.TablePackages.UpdateParent, new ApiModels.TablePackages.UpdateParentModel()
            {
                Id = command.Id,
                ToParentId = command.ToParentId,
                SortNo = command.SortNo,
            });
        }
        #endregion

        #region SetBatchPlannedCompletionDateCommand
        public void Handle(SetBatchPlannedCompletionDateCommand command)
        {
            ApiRequest request = CreateApiRequestWithToken();

            // Only handler in this file that reads a status body; it expects StatusModel back from
            // the batch date endpoint.
            var statusModel = request.PostAsJson<ApiModels.TablePackages.SetBatchPlannedCompletionDateModel, ApiModels.StatusModel>(ProjectApiUrl + ApiPaths.TablePackages.SetBatchPlannedCompletionDate, new ApiModels.TablePackages.SetBatchPlannedCompletionDateModel()
            {
                Ids = command.Ids,
                PlannedCompletionDate = command.PlanDate
            });

            // statusModel?.Code is null when the response or its Code is null, so only an explicit
            // Code of 0 throws: {"Code":0,"Message":"x"} raises BizException("x"), while a null
            // response, a missing Code or Code 1 all return normally.
            if (statusModel?.Code == ApiModels.StatusModel.FAILED)
                throw new SyroRex.Exceptions.BizException(statusModel.Message);
        }
        #endregion

        #region CreateSetCommand
        public void Handle(CreateSetCommand command)
        {
            ApiRequest request = CreateApiRequestWithToken();

            // Unlike the other update calls, the server's copy of the new set, including fields it
            // assigned, is deserialized and returned on ReturnSet.
            TablePackageSetModel returnSet = request.PostAsJson<ApiModels.TablePackages.CreateSetModel, TablePackageSetModel>(ProjectApiUrl + ApiPaths.TablePackages.CreateSet, new ApiModels.TablePackages.CreateSetModel()
            {
                Name = command.Name,
                SortNo = command.SortNo
            });

            command.ReturnSet = returnSet;
        }
        #endregion

        #region UpdateSetCommand
        public void Handle(UpdateSetCommand command)
        {
            ApiRequest request = CreateApiRequestWithToken();

            // Only the set's name is sent; its sort number is changed separately through
            // UpdateSetSortNosCommand.
            request.PostAsJson<ApiModels.TablePackages.UpdateSetModel>(ProjectApiUrl + ApiPaths.TablePackages.UpdateSet, new ApiModels.TablePackages.UpdateSetModel()
            {
                Id = command.Id,
                Name = command.Name
            });
        }
        #endregion

        #region UpdateSetSortNosCommand
        public void Handle(UpdateSetSortNosCommand command)
        {
            ApiRequest request = CreateApiRequestWithToken();

            // Same dictionary shape as UpdateTablePackageSortNosCommand, but the ids here are set
            // ids.
            request.PostAsJson<ApiModels.TablePackages.UpdateSetSortNosModel>(ProjectApiUrl + ApiPaths.TablePackages.UpdateSetSortNos, new ApiModels.TablePackages.UpdateSetSortNosModel()
            {
                IdAndSortNos = command.IdAndSortNos
            });
        }
        #endregion

        #region DeleteSetCommand
        public void Handle(DeleteSetCommand command)
        {
            ApiRequest request = CreateApiRequestWithToken();

            // Deletes a set by id and ignores the response body.
            request.PostAsJson<ApiModels.TablePackages.DeleteSetModel>(ProjectApiUrl + ApiPaths.TablePackages.DeleteSet, new ApiModels.TablePackages.DeleteSetModel()
            {
                Id = command.Id
            });
        }
        #endregion

        #region GetPlannedCompletionDateCommand
        public void Handle(GetPlannedCompletionDateCommand command)
        {
            ApiRequest request = CreateApiRequestWithToken();

            // The id is interpolated straight into the query string; a long needs no escaping,
            // e.g. id 42 gives "...getPlannedCompletionDate?infoPackageId=42".
            string requestAddress = $"{ProjectApiUrl}{ApiPaths.TablePackages.GetPlannedCompletionDate}?infoPackageId={command.InfoPackageId}";
            var model = request.Get<ApiModels.TablePackages.PlannedCompletionDateDisplayModel>(requestAddress);
            // The display model's date is not nullable, so a date missing from the response
            // deserializes to DateTime.MinValue; in that case ReturnPlannedCompletionDate is left
            // holding whatever value the command already had.
            if (model.PlannedCompletionDate != DateTime.MinValue)
                command.ReturnPlannedCompletionDate = model.PlannedCompletionDate;
        }
        #endregion

        #region UpdatePlannedCompletionDateCommand
        public void Handle(UpdatePlannedCompletionDateCommand command)
        {
            ApiRequest request = CreateApiRequestWithToken();

            // The nullable date is sent as given, so a null value goes out as null.
            request.PostAsJson<ApiModels.TablePackages.UpdatePlannedCompletionDateModel>(ProjectApiUrl + ApiPaths.TablePackages.UpdatePlannedCompletionDate, new ApiModels.TablePackages.UpdatePlannedCompletionDateModel()
            {
                InfoPackageId = command.InfoPackageId,
                PlannedCompletionDate = command.PlannedCompletionDate
            });
        }
        #endregion

        #region GetOtherProjectTablePackageSetCommand
        /// <summary>
        /// Reads one set from another project: the base address comes from
        /// GetProjectApiBase(command.ProjectId) instead of ProjectApiUrl, while the request object
        /// is still the one CreateApiRequestWithToken returns here.
        /// </summary>
        public void Handle(GetOtherProjectTablePackageSetCommand command)
        {
            ApiRequest request = CreateApiRequestWithToken();

            string requestAddressBase = GetProjectApiBase(command.ProjectId);

            // AddQueryParam attaches the set id as an "id" query parameter to the GetSet path; the
            // interpolated string is just that constant.
            string requestAddress = requestAddressBase + $"{ApiPaths.TablePackages.GetSet}".AddQueryParam("id", command.SetId);
            var returnSet = request.Get<TablePackageSetModel>(requestAddress);

            command.ReturnSet = returnSet;
        }
        #endregion

        /// <summary>
        /// Request and response bodies for the endpoints below; handlers only set or read these
        /// properties, so renaming one changes the JSON exchanged with the server.
        /// </summary>
        class ApiModels
        {
            /// <summary>
            /// Code is nullable so that a body without a code can be told apart from the failure
            /// value 0.
            /// </summary>
            public class StatusModel
            {
                public const int SUCCESSED = 1;
                public const int FAILED = 0;

                public int? Code { get; set; }
                public string Message { get; set; }
            }

            public class TablePackages
            {
                /// <summary>
                /// Body for creating one package: ParentId is nullable here, while the AddList
                /// model below needs a non-null ParentId and a SetId.
                /// </summary>
                public class AddModel
                {
                    public long? TBTablePackageId { get; set; }
                    public long? ParentId { get; set; }
                    public string Name { get; set; }
                    public string Descript { get; set; }
                    public int SortNo { get; set; }

                    public List<ItemModel> Items { get; set; }

                    public class ItemModel
                    {
                        public bool OfficialMb { get; set; }
                        public long MbNodeId { get; set; }
                        public string MbFolderName { get; set; }
                    }
                }

                /// <summary>
                /// InfoId identifies the target of the BaoYan date update; the date is nullable, so
                /// null can be sent.
                /// </summary>
                public class UpdateBaoYanDateModel
                {
                    public long InfoId { get; set; }
                    public DateTime? BaoYanDate { get; set; }
                }

                public class AddResultModel
                {
                    public long Id { get; set; }
                }

                /// <summary>
                /// Recursive shape: each PackageModel may hold ChildPackages of the same type,
                /// which lets a whole tree go in one body; no sort number is part of it.
                /// </summary>
                public class BatchAddModel
                {
                    public List<PackageModel> Packages { get;           set; }

                    public class ItemModel
                    {
                        public bool OfficialMb { get; set; }
                        public long MbNodeId { get; set;}
                        public string MbFolderName { get; set; }
                    }

                    public class PackageModel
                    {
                        public string Name { get; set; }
                        public string Descript { get; set; }
                        public long? TBTablePackageId { get; set; }
                        public List<ItemModel> Items { get; set; }

                        public List<PackageModel> ChildPackages { get; set; }
                    }
                }

                /// <summary>
                /// Batch body for one parent and one set; each package carries its own SortNo and
                /// optional Items.
                /// </summary>
                public class AddListModel
                {
                    public long SetId { get; set; }
                    public long ParentId { get; set; }
                    public List<PackageModel> Packages { get; set; }

                    public class ItemModel
                    {
                        public bool OfficialMb { get; set; }
                        public long MbNodeId { get; set; }
                        public string MbFolderName { get; set; }
                    }

                    public class PackageModel
                    {
                        public string Name { get; set; }
                        public string Descript { get; set; }
                        public int SortNo { get; set; }
                        /// <summary>
                        /// Spelled TbTablePackageId here but TBTablePackageId in AddModel and
                        /// BatchAddModel, so the JSON property names differ between these
                        /// endpoints.
                        /// </summary>
                        public long? TbTablePackageId { get; set; }

                        public List<ItemModel> Items { get; set; }
                    }
                }

                /// <summary>
                /// Ids of the packages created by AddList, copied unchanged to
                /// CreateTablePackagesCommand.ReturnIds.
                /// </summary>
                public class AddListResultModel
                {
                    public List<long> Ids { get; set; }
                }

                public class DeleteModel
                {
                    public long Id { get; set; }
                }

                public class UpdateNameModel
                {
                    public long Id { get; set; }
                    public string Name { get; set; }
                }

                /// <summary>
                /// Keys are package ids and values are their new sort numbers; a Dictionary cannot
                /// hold the same id twice.
                /// </summary>
                public class UpdateSortNosModel
                {
                    public Dictionary<long, int> IdAndSortNos { get; set; }
                }

                public class UpdateParentModel
                {
                    public long Id { get; set; }
                    public long ToParentId { get; set; }

                    public int SortNo { get; set; }
                }

                public class UpdatePlannedCompletionDateModel
                {
                    public long InfoPackageId { get; set; }
                    public DateTime? PlannedCompletionDate { get; set; }
                }

                /// <summary>
                /// Non-nullable date so that a missing value arrives as DateTime.MinValue, the
                /// sentinel the GetPlannedCompletionDate handler checks for.
                /// </summary>
                public class PlannedCompletionDateDisplayModel
                {
                    public DateTime PlannedCompletionDate { get; set; }
                }

                /// <summary>
                /// One planned date applied to every id in Ids; a null date is sent as null.
                /// </summary>
                public class SetBatchPlannedCompletionDateModel
                {
                    public List<long> Ids { get; set; }
                    public DateTime? PlannedCompletionDate { get; set; }
                }

                public class CreateSetModel
                {
                    public string Name { get; set; }
                    public int SortNo { get; set; }
                }

                public class UpdateSetModel
                {
                    public long Id { get; set; }
                    public string Name { get; set; }
                }

                public class DeleteSetModel
                {
                    public long Id { get; set; }
                }

                public class UpdateSetSortNosModel
                {
                    public Dictionary<long, int> IdAndSortNos { get; set; }
                }
            }
        }

        /// <summary>
        /// Paths relative to the project API base; handlers join them to ProjectApiUrl or to
        /// GetProjectApiBase by plain concatenation, so the base must end with the separator, and
        /// the mixed casing is sent exactly as written.
        /// </summary>
        class ApiPaths
        {
            public class TablePackages
            {
                public const string Add = "tablePackage/add";
                public const string BatchAdd = "tablePackage/batchAdd";
                public const string AddList = "tablePackage/AddList";
                public const string Delete = "tablePackage/delete";
                public const string GetSets = "tablePackage/GetSets";
                public const string GetSet = "tablePackage/GetSet";
                public const string UpdateName = "tablePackage/updateName";
                public const string UpdateSortNos = "tablePackage/updateSortNos";
                public const string UpdateParent = "tablePackage/UpdateParent";
                public const string UpdateBaoYanDate = "tablePackage/updateBaoYanDate";
                public const string GetPlannedCompletionDate = "tablePackage/getPlannedCompletionDate";
                public const string UpdatePlannedCompletionDate = "tablePackage/updatePlannedCompletionDate";
                public const string SetBatchPlannedCompletionDate = "tablePackage/setBatchPlannedCompletionDate";
                public const string CreateSet = "tablePackage/CreateSet";
                public const string UpdateSet = "tablePackage/UpdateSet";
                public const string DeleteSet = "tablePackage/DeleteSet";
                public const string UpdateSetSortNos = "tablePackage/UpdateSetSortNos";

            }
        }
    }
}
