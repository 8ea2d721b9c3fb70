/*
 * Answers WBS node, part, folder and info queries from in-memory caches, and turns create, update
 * and delete commands into remote API commands sent through the command sender before patching
 * those caches to match. Parts and folders are fetched in one batch on first use or on a forced
 * refresh. They are indexed by id or code and by WBS code, and the info records they carry are
 * merged into one shared info index keyed by info id. Info handlers read that index for file ids,
 * then fetch cell bytes through a chain of fallbacks: the changed-cell store, the local file
 * store, then a download by URL that is saved back locally. Parts and folders each have their own
 * lock object, and the info index is locked on itself while entries are added or removed.
 */
using SyroRex.Bus;
using SyroRex.Delegates;
using GarroRa.Commands2.Wbs1Datas;
using GarroRa.Models;
using GarroRa.Models.Wbs1;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Web;

namespace GarroRa.Handlers2
{
    /// <summary>
    /// Implements one Handle overload per listed command type; the query handlers put their results
    /// into the command's Return fields instead of returning a value, so callers read the result
    /// from the command object after sending it.
    /// </summary>
    class Wbs1DataHandlers : HandlerBase,
        ICommandHandler<GetOrLoadWbsCommand>,
        ICommandHandler<GetOrLoadPartCommand>,
        ICommandHandler<GetOrLoadFolderCommand>,
        ICommandHandler<CreatePartCommand>,
        ICommandHandler<DeletePartCommand>,
        ICommandHandler<DeletePartInfoCommand>,
        ICommandHandler<DeleteFolderInfoCommand>,
        ICommandHandler<UpdatePartCommand>,
        ICommandHandler<CreateInfoCommand>,
        ICommandHandler<CreateFolderInfoCommand>,
        ICommandHandler<GetPartByWbsCommand>,
        ICommandHandler<GetPartIdCommand>,
        ICommandHandler<GetFolderByWbsCommand>,
        ICommandHandler<GetFolderWbsCodeCommand>,

        ICommandHandler<GarroRa.Commands2.InfoDatas.RemoveInfoCellDataCommand>,
        ICommandHandler<GarroRa.Commands2.InfoDatas.GetInfoCellDataCommand>,
        ICommandHandler<GarroRa.Commands2.InfoDatas.GetFolderInfoCellDataCommand>,
        ICommandHandler<GarroRa.Commands2.InfoDatas.UpdateCellCommand>,
        ICommandHandler<GarroRa.Commands2.InfoDatas.GetInfoCommand>,
        ICommandHandler<GarroRa.Commands2.InfoDatas.GetInfoExtenCommand>,
        ICommandHandler<GarroRa.Commands2.InfoDatas.GetFolderInfoExtenCommand>,
        ICommandHandler<GarroRa.Commands2.InfoDatas.GetInfoCellDataWithNumberHandleCommand>,
        ICommandHandler<GarroRa.Commands2.InfoDatas.UpdateInfoStateCommand>,
        ICommandHandler<GarroRa.Commands2.InfoDatas.GetInfoCellDataExtendCommand>,
        ICommandHandler<GarroRa.Commands2.InfoDatas.GetPdfContentCommand>,
        ICommandHandler<SetInfoDictCommand>
    {
        // Set once in the constructor from the application context; the command sender and event
        // publisher properties below resolve their services from it on each access.
        private SyroRex.Ioc.IContainer _container;

        // Guards the write of _wbsNodes; the list is replaced whole on refresh and is not edited
        // in place by this class.
        object _wbsNodesLocker = new object();
        // Stays null until the first GetOrLoadWbsCommand; null is what makes that handler fetch
        // from the API.
        List<WbsNodeModel> _wbsNodes;

        // Shared info index for part infos and folder infos alike, filled by both loaders, by the
        // create handlers and by SetInfoDict. Every merge keeps the first object seen for an id
        // and ignores later ones, so a reload does not replace an InfoModel that is already
        // cached. The dictionary object itself serves as its lock.
        private Dictionary<long, InfoModel> _infosDict = new Dictionary<long, InfoModel>();

        #region 部位相关
        // Null means parts were never loaded; LoadPartsIfNot and GetOrLoadPartCommand use that as
        // the "not loaded" flag, and CreatePart skips its cache update while it is null.
        private List<PartModel> _parts;
        private object _partsLocker = new object();
        // Parts by part id, built from the same list as _parts.
        private Dictionary<long, PartModel> _partsDict;
        // Parts grouped by WbsCode; several parts can share one code, so each code maps to a list.
        private Dictionary<string, List<PartModel>> _wbsParts;

        // Loads parts on first use only; once _parts is set this does nothing, and later changes
        // come either through the create, update and delete handlers or through a forced refresh
        // that calls LoadParts directly.
        void LoadPartsIfNot()
        {
            if (_parts != null)
                return;

            LoadParts();
        }

        // Builds all three part indexes and the info list in local variables first, then swaps
        // them in together under _partsLocker. Readers that take the lock see either the complete
        // old set or the complete new set, not a half-built one.
        private void LoadParts()
        {
            // A null reply from the API becomes an empty list, so after any successful call _parts
            // is non-null and counts as loaded even with zero parts.
            var parts = _commandSender.SendAndGetResult<List<PartModel>, Commands.Apis.Wbs1.GetPartsCommand>(new Commands.Apis.Wbs1.GetPartsCommand(), m => m.ReturnParts) ?? new List<Models.Wbs1.PartModel>();

            var dict = new Dictionary<long, PartModel>();
            Dictionary<long, InfoModel> infos = new Dictionary<long, InfoModel>();
            var wbsPartDict = new Dictionary<string, List<PartModel>>();
            foreach (var item in parts)
            {
                // Dictionary.Add throws ArgumentException on a repeated part id, which ends the
                // load before any cache field has been assigned.
                dict.Add(item.Id, item);

                // Creates the group list the first time a WBS code is seen; later parts with that
                // code join the same list.
                if (!wbsPartDict.ContainsKey(item.WbsCode))
                    wbsPartDict.Add(item.WbsCode, new List<PartModel>());
                wbsPartDict[item.WbsCode].Add(item);

                if (item.Infos != null)
                {
                    foreach (var item1 in item.Infos)
                    {
                        // Info ids have to be unique across all parts in one load, since Add
                        // throws on a repeat; as with parts, that happens before the caches are
                        // touched.
                        infos.Add(item1.Id, item1);
                    }
                }
            }

            // _partsLocker is taken first and _infosDict inside it; CreatePart and CreateInfo nest
            // them in the same order.
            lock (_partsLocker)
            {
                _parts = parts;
                _partsDict = dict;

                // Merges without overwriting: an id already cached keeps its existing InfoModel
                // object, and only new ids are added from this load.
                lock (_infosDict)
                foreach (var item in infos)
                {
                    if (!_infosDict.ContainsKey(item.Key))
                    {
                        _infosDict.Add(item.Key, item.Value);
                    }
                }

                _wbsParts = wbsPartDict;
            }
        }

        #endregion

        #region 文件夹

        // Null means folders were never loaded; LoadFolderIfNot and GetOrLoadFolderCommand use it
        // as the "not loaded" flag.
        private List<GarroRa.Models.Wbs1.WbsNodeFolder> _folders;


        private object _folderLocker = new object();
        // Folders keyed by their WBS code, so codes have to be unique within one load; the Add in
        // LoadWbsNodeFolder throws on a repeat.
        private Dictionary<string, WbsNodeFolder> _folderDict;
        // Grouped by WbsCode like the parts; because _folderDict already requires unique codes,
        // each list holds one folder right after a load.
        private Dictionary<string, List<WbsNodeFolder>> _wbsFolders;

        // Loads folders on first use only; a forced reload goes through GetOrLoadFolderCommand,
        // which calls LoadWbsNodeFolder directly.
        void LoadFolderIfNot()
        {
            if (_folders != null)
                return;

            LoadWbsNodeFolder();
        }

        // Same pattern as LoadParts: build the folder indexes and the info list locally, then
        // publish them together under _folderLocker and merge infos under _infosDict.
        private void LoadWbsNodeFolder()
        {
            // A null reply becomes an empty list, so an empty result still marks folders as
            // loaded.
            var folders = _commandSender.SendAndGetResult<List<WbsNodeFolder>, Commands.Apis.Wbs1.GetWbsNodeFolderCommand>(new Commands.Apis.Wbs1.GetWbsNodeFolderCommand(), m => m.ReturnList) ?? new List<WbsNodeFolder>();

            var folderDict = new Dictionary<string, WbsNodeFolder>();
            Dictionary<long, InfoModel> infos = new Dictionary<long, InfoModel>();
            var wbsFolderDict = new Dictionary<string, List<WbsNodeFolder>>();

            foreach (var item in folders)
            {
                // Throws ArgumentException if two folders share a WBS code, ending the load before
                // any cache field changes.
                folderDict.Add(item.WbsCode, item);

                if (!wbsFolderDict.ContainsKey(item.WbsCode))
                {
                    wbsFolderDict.Add(item.WbsCode, new List<WbsNodeFolder>());
                }
                wbsFolderDict[item.WbsCode].Add(item);

                if (item.Infos != null)
                {
                    foreach (var item1 in item.Infos)
                    {
                        // Info ids must not repeat across folders in one load; a repeat throws
                        // here.
                        infos.Add(item1.Id, item1);
                    }
                }
            }

            // Lock order is _folderLocker then _infosDict, the same nesting CreateFolderInfo uses.
            lock (_folderLocker)
            {
                _folders = folders;
                _folderDict = folderDict;

                _wbsFolders = wbsFolderDict;
                lock (_infosDict)
                foreach (var item in infos)
                {
                    InfoModel dictInfo = item.Value ?? new InfoModel();
                    if (!_infosDict.ContainsKey(item.Key))
                    {
                        _infosDict.Add(item.Key, dictInfo);
                    }
                }
            }
        }

        #endregion

        // Looked up from the container on every use rather than stored, so the handlers get
        // whatever the container returns when the command runs.
        private ICommandSender _commandSender => _container.GetObject<ICommandSender>();
        private IEventPublisher _eventPublisher => _container.GetObject<IEventPublisher>();

        public long ProjectId;
        long _projectId;

        // The container comes from SyroRex.AppContext at construction, while the sender and
        // publisher are resolved lazily; they only need to be registered by the time a command is
        // handled.
        public Wbs1DataHandlers(long projectId)
        {

            // The project id is kept in both the private field and the public ProjectId field.
            _projectId = projectId;

            _container = SyroRex.AppContext.Container;
            
            this.ProjectId = projectId;
        }

        // Returns the cached node list unless MustRefresh is set or nothing is cached yet; a
        // refresh replaces the cache even when the API gives nothing back, because a null reply
        // becomes an empty list.
        public void Handle(GetOrLoadWbsCommand command)
        {
            if (command.MustRefresh == false)
            {
                if (_wbsNodes != null)
                {
                    command.ReturnList = _wbsNodes;
                    return;
                }
            }

            // 只需要显示部位节点，这样更快一点
            var nodes = _commandSender.SendAndGetResult<List<WbsNodeModel>, Commands.Apis.Wbs1.GetWbsTreeNodesCommand>(new Commands.Apis.Wbs1.GetWbsTreeNodesCommand { Limited = true }, m => m.ReturnNodes) ?? new List<Models.Wbs1.WbsNodeModel>();

            // Only the assignment is locked; the list object itself is handed out to callers and
            // shared with them.
            lock (_wbsNodesLocker)
            {
                _wbsNodes = nodes;
            }

            // The caller gets the same list object that was just cached.
            command.ReturnList = nodes;
        }



        // Same cache-or-refresh rule as the WBS handler; a refresh rebuilds all three part indexes
        // and merges their infos through LoadParts.
        public void Handle(GetOrLoadPartCommand command)
        {
            if (command.MustRefresh == false)
            {
                if (_parts != null)
                {
                    command.ReturnList = _parts;
                    return;
                }
            }

            // Reloads even when parts are already cached, because either MustRefresh is set or
            // _parts is still null.
            LoadParts();

            // Read after LoadParts has assigned it, so this is the fresh list, or an empty one if
            // the API returned null.
            command.ReturnList = _parts;
        }

        // Cache-or-refresh for folders, following the same rule as parts.
        public void Handle(GetOrLoadFolderCommand command)
        {
            if (command.MustRefresh == false)
            {
                if (_folders != null)
                {
                    command.ReturnList = _folders;
                    return;
                }
            }

            LoadWbsNodeFolder();
            command.ReturnList = _folders;
        }

        // Copies the local command into the API's create command, uploads each info's cell data
        // first so that the API receives file paths instead of bytes, then adds the returned part
        // to the caches if parts are loaded.
        public void Handle(CreatePartCommand command)
        {
            var cm = new Commands.Apis.Wbs1.CreatePartCommand
            {
                SerialNumber = command.SerialNumber,
                WbsCode = command.WbsCode,
                WbsName = command.WbsName,
                ParentWbsName = command.ParentWbsName,
                ParentWbsCode = command.ParentWbsCode,
                ProcessCode = command.ProcessCode,
                ProcessName = command.ProcessName,
                Name = command.Name,
                Pile = command.Pile,
                PilePart = command.PilePart,
                ConstructDate = command.ConstructDate,
                ConstructEndDate = command.ConstructEndDate,
                CheckDate = command.CheckDate,

                Infos = new List<Commands.Apis.Wbs1.CreatePartCommand.CreateInfoModel>(),
            };

            // The null-conditional test skips the loop for a null or empty Infos list, and the API
            // then gets an empty Infos list.
            if (command.Infos?.Count > 0)
            {
                foreach (var item in command.Infos)
                {
                    // The table cell data is uploaded every time; the BaoYan and YuanShi data are
                    // uploaded only when present and are otherwise sent as null paths.
                    var tableCellFilePath = UploadData(item.TableCellData);
                    string baoYanCellFilePath = item.BaoYanCellData != null ? UploadData(item.BaoYanCellData) : null;
                    string yuanShiCellFilePath = item.YuanShiCellData != null ? UploadData(item.YuanShiCellData) : null;
                    cm.Infos.Add(new Commands.Apis.Wbs1.CreatePartCommand.CreateInfoModel
                    {
                        TableCellFilePath = tableCellFilePath,
                        BaoYanCellFilePath = baoYanCellFilePath,
                        YuanShiCellFilePath = yuanShiCellFilePath,
                        BaYanDate = item.BaYanDate,
                        MbNodeId = item.MbNodeId,
                        Title = item.Title,
                        SortNo = item.SortNo
                    });
                }
            }

            // The API call runs before any lock is taken; if it throws, no cache has been changed
            // yet.
            var wbsNodePart = _commandSender.SendAndGetResult<PartModel, Commands.Apis.Wbs1.CreatePartCommand>(cm, m => m.ReturnPart);

            lock (_partsLocker)
            {
                // While parts are not loaded the caches are left alone, and the new part only
                // shows up locally once a load fills _parts.
                if (_parts != null)
                {
                    _parts.Add(wbsNodePart);
                    // A new WBS code gets its own group list, the same rule LoadParts uses.
                    if (!_wbsParts.ContainsKey(wbsNodePart.WbsCode))
                        _wbsParts.Add(wbsNodePart.WbsCode, new List<PartModel>());
                    _wbsParts[wbsNodePart.WbsCode].Add(wbsNodePart);

                    _partsDict.Add(wbsNodePart.Id, wbsNodePart);

                    if (wbsNodePart.Infos != null)
                    {
                        // Infos that come back with the new part are merged into the shared index,
                        // keeping any existing entry with the same id.
                        lock (_infosDict)
                        foreach (var item in wbsNodePart.Infos)
                        {
                            if (!_infosDict.ContainsKey(item.Id))
                            {
                                _infosDict.Add(item.Id, item);
                            }
                        }
                    }
                }
            }

            command.ReturnPart = wbsNodePart;
        }

        // Sends the remote delete first and then removes the part from all three indexes; if the
        // send throws, the caches still hold the part.
        public void Handle(DeletePartCommand command)
        {
            _commandSender.Send(new GarroRa.Commands.Apis.Wbs1.DeletePartCommand
            {
                Id = command.Id
            });


            lock (_partsLocker)
            {
                if (_parts != null)
                {
                    PartModel part;
                    // A part id that is not cached is a no-op locally, even though the remote
                    // delete has already been sent.
                    if (_partsDict.TryGetValue(command.Id, out part))
                    {
                        // Removes the part object from its WBS group by reference; a group that
                        // ends up empty stays in _wbsParts as an empty list.
                        if (_wbsParts.ContainsKey(part.WbsCode))
                            _wbsParts[part.WbsCode].Remove(part);

                        _parts.Remove(part);
                        _partsDict.Remove(command.Id);
                    }
                }
            }
        }

        // Removes the info from the part's Infos list and from the shared index, but only when it
        // is found inside that cached part; otherwise only the remote delete takes effect.
        public void Handle(DeletePartInfoCommand command)
        {
            _commandSender.Send(new GarroRa.Commands.Apis.Wbs1.DeletePartInfoCommand
            {
                PartId = command.PartId,
                InfoId = command.InfoId
            });

            lock (_partsLocker)
            {
                PartModel part;
                if (_partsDict.TryGetValue(command.PartId, out part))
                {
                    if (part.Infos != null)
                    {
                        // Finds the info by id, then Remove drops that exact object from the
                        // part's list.
                        var info = part.Infos.Find(m => m.Id == command.InfoId);
                        if (info != null)
                        {
                            part.Infos.Remove(info);
                            lock (_infosDict)
                            _infosDict.Remove(command.InfoId);
                        }
                    }
                }
            }
        }

        // The API receives the WBS code with every "PD" occurrence removed, while the local folder
        // lookup below uses the code unchanged; for example "PD0102" is sent as "0102" but looked
        // up as "PD0102".
        public void Handle(DeleteFolderInfoCommand command)
        {
            var cm = new Commands.Apis.Wbs1.DeleteFolderInfoCommand
            {
                WbsNodeId = command.WbsNodeId,
                WbsCode = command.WbsCode.Replace("PD", ""),
                InfoId = command.InfoId
            };
            _commandSender.Send(cm);

            lock (_folderLocker)
            {
                WbsNodeFolder folder;
                // As with parts, the local cleanup happens only if the folder is cached and
                // actually holds an info with that id.
                if (_folderDict.TryGetValue(command.WbsCode, out folder))
                {
                    if (folder.Infos != null)
                    {
                        var info = folder.Infos.Find(m => m.Id == command.InfoId);
                        if (info != null)
                        {
                            folder.Infos.Remove(info);
                            lock (_infosDict)
                            _infosDict.Remove(command.InfoId);
                        }
                    }
                }
            }
        }


        // Sends the seven editable fields to the API and copies the same seven onto the cached
        // part. WbsCode and the process fields are not touched, so the part stays in the same
        // _wbsParts group.
        public void Handle(UpdatePartCommand command)
        {
            _commandSender.Send(new GarroRa.Commands.Apis.Wbs1.UpdatePartCommand
            {
                Id = command.Id,
                Name = command.Name,
                SerialNumber = command.SerialNumber,
                Pile = command.Pile,
                PilePart = command.PilePart,
                ConstructDate = command.ConstructDate,
                ConstructEndDate = command.ConstructEndDate,
                CheckDate = command.CheckDate
            });


            lock (_partsLocker)
            {
                PartModel part;
                // Changes the cached PartModel in place, so any list already handed out by
                // GetOrLoadPartCommand or GetPartByWbsCommand shows the new values too.
                if (_partsDict.TryGetValue(command.Id, out part))
                {
                    part.Name = command.Name;
                    part.SerialNumber = command.SerialNumber;
                    part.Pile = command.Pile;
                    part.PilePart = command.PilePart;
                    part.ConstructDate = command.ConstructDate;
                    part.ConstructEndDate = command.ConstructEndDate;
                    part.CheckDate = command.CheckDate;
                }
            }
        }

        public void Handle(CreateInfoCommand command)
        {
            PartModel part;
            // The part must already be cached; the check runs before any upload, so an unknown
            // part fails with a BizException before anything is uploaded or created.
            if (_partsDict.TryGetValue(command.PartId, out part) == false || part == null)
            {
                throw new SyroRex.Exceptions.BizException("该工序节点未加载");
            }


            // The table data is uploaded every time, and the two optional cells only when they
            // have data, matching CreatePart.
            var tableCellFilePath = UploadData(command.Info.TableCellData);
            string baoYanCellFilePath = command.Info.BaoYanCellData != null ? UploadData(command.Info.BaoYanCellData) : null;
            string yuanShiCellFilePath = command.Info.YuanShiCellData != null ? UploadData(command.Info.YuanShiCellData) : null;

            // The API returns the created InfoModel, which is then attached to the cached part and
            // indexed by its id.
            var info = _commandSender.SendAndGetResult<GarroRa.Models.InfoModel, GarroRa.Commands.Apis.Wbs1.CreatePartInfoCommand>(new GarroRa.Commands.Apis.Wbs1.CreatePartInfoCommand
            {
                PartId = command.PartId,
                TableCellFilePath = tableCellFilePath,
                BaoYanCellFilePath = baoYanCellFilePath,
                YuanShiCellFilePath = yuanShiCellFilePath,
                BaYanDate = command.Info.BaYanDate,
                MbNodeId = command.Info.MbNodeId,
                Title = command.Info.Title,
                SortNo = command.Info.SortNo
            }, m => m.ReturnInfo);


            lock (_partsLocker)
            {
                // A part loaded without infos has a null list, so one is created before the new
                // info is appended.
                if (part.Infos == null)
                {
                    part.Infos = new List<Models.InfoModel>();
                }
                part.Infos.Add(info);

                lock (_infosDict)
                if (!_infosDict.ContainsKey(info.Id))
                {
                    _infosDict.Add(info.Id, info);
                }
            }

            command.ReturnInfo = info;
        }

        // Creates an info under a folder. It follows the same upload-then-create steps as
        // CreateInfoCommand, but identifies the API target by WbsNodeId and sends no SortNo.
        public void Handle(CreateFolderInfoCommand command)
        {
            WbsNodeFolder folder;
            // 如果节点不存在，则不更新数据
            if (!_folderDict.TryGetValue(command.WbsCode.ToString(), out folder) || folder == null)
            {
                throw new SyroRex.Exceptions.BizException("该节点未加载");
            }


            // Runs after the folder check, so an unloaded folder causes no upload.
            var tableCellFilePath = UploadData(command.Info.TableCellData);
            string baoYanCellFilePath = command.Info.BaoYanCellData != null ? UploadData(command.Info.BaoYanCellData) : null;
            string yuanShiCellFilePath = command.Info.YuanShiCellData != null ? UploadData(command.Info.YuanShiCellData) : null;

            var info = _commandSender.SendAndGetResult<GarroRa.Models.InfoModel, GarroRa.Commands.Apis.Wbs1.CreateFolderInfoCommand>(new GarroRa.Commands.Apis.Wbs1.CreateFolderInfoCommand
            {
                WbsNodeId = command.WbsNodeId,
                TableCellFilePath = tableCellFilePath,
                BaoYanCellFilePath = baoYanCellFilePath,
                YuanShiCellFilePath = yuanShiCellFilePath,
                BaYanDate = command.Info.BaYanDate,
                MbNodeId = command.Info.MbNodeId,
                Title = command.Info.Title
            }, m => m.ReturnInfo);


            // The new info is appended to the cached folder object under the folder lock and
            // indexed under the nested info lock.
            lock (_folderLocker)
            {
                if (folder.Infos == null)
                {
                    folder.Infos = new List<Models.InfoModel>();
                }
                folder.Infos.Add(info);

                lock (_infosDict)
                if (!_infosDict.ContainsKey(info.Id))
                {
                    _infosDict.Add(info.Id, info);
                }
            }

            command.ReturnInfo = info;
        }

        // Returns the cached group list itself, or null when no part has that code. The caller
        // shares the list with the cache, so changes made by the caller show up in it.
        public void Handle(GetPartByWbsCommand command)
        {
            // Loads parts first if they were never loaded; otherwise it reads whatever is cached
            // without refreshing.
            LoadPartsIfNot();

            List<PartModel> parts;
            _wbsParts.TryGetValue(command.WbsCode, out parts);
            command.ReturnParts = parts;
        }

        public void Handle(GetPartIdCommand command)
        {
            LoadPartsIfNot();

            PartModel part;
            // The lookup is by part id in _partsDict. A miss returns an empty PartModel rather
            // than null.
            var result = new PartModel();
            // A null PartId becomes 0 through GetValueOrDefault, so it matches only a part whose
            // id is 0.
            if (_partsDict.TryGetValue(command.PartId.GetValueOrDefault(), out part) && part != null)
            {
                result = part;
            }
            command.ReturnPart = result;
        }

        // Unlike the other folder queries, this one asks the API on every call and neither reads
        // nor updates the folder caches.
        public void Handle(GetFolderByWbsCommand command)
        {
            var folders = _commandSender.SendAndGetResult<List<WbsNodeFolder>, Commands.Apis.Wbs1.GetWbsNodesFolderWbsCodeCommand>(new Commands.Apis.Wbs1.GetWbsNodesFolderWbsCodeCommand() { WbsCode = command.WbsCode }, m => m.ReturnList) ?? new List<Models.Wbs1.WbsNodeFolder>();

            command.ReturnFolders = folders;
        }

        // Returns the cached folder for a WBS code; an unknown code yields a new empty
        // WbsNodeFolder rather than null.
        public void Handle(GetFolderWbsCodeCommand command)
        {
            LoadFolderIfNot();

            List<WbsNodeFolder> folder;
            // The result is left null for an unknown code, which keeps the empty default below.
            _wbsFolders.TryGetValue(command.WbsCode, out folder);
            var folders = new WbsNodeFolder();
            if (folder != null)
            {
                // Picks the first folder in the group whose code matches; after a load, the group
                // holds the folder with that code.
                folders = folder.Find(m => m.WbsCode == command.WbsCode);
            }

            command.ReturnFolder = folders;
        }

        #region info


        // Uses the indexer, which throws KeyNotFoundException for an id that was never cached. The
        // fetch runs for the Table type; any other type leaves ReturnCellData unset.
        public void Handle(GarroRa.Commands2.InfoDatas.GetInfoCellDataCommand command)
        {
            var info = _infosDict[command.InfoId];

            if (command.CellFileType == Models.InfoCellFileType.Table)
            {
                // First source: the changed-cell store, looked up by info id and cell type.
                var cellData = _commandSender.SendAndGetResult<byte[], Commands.InfoChangedCells.GetFileDataCommand>(new Commands.InfoChangedCells.GetFileDataCommand
                {
                    InfoId = info.Id,
                    CellFileType = command.CellFileType
                }, m => m.ReturnFileData);

                if (cellData != null)
                {
                    command.ReturnCellData = cellData;
                }
                else
                {
                    // Maps the cell type to a stored file id; an unset optional id ends the call
                    // with no data, and an unknown type throws.
                    long cellFileId;
                    switch (command.CellFileType)
                    {
                        case Models.InfoCellFileType.Table:
                            cellFileId = info.TableCellFileId;
                            break;
                        case Models.InfoCellFileType.BaoYan:
                            if (info.BaoYanCellFileId.HasValue == false)
                                return;
                            cellFileId = info.BaoYanCellFileId.Value;
                            break;
                        case Models.InfoCellFileType.YuanShi:
                            if (info.YuanShiCellFileId.HasValue == false)
                                return;
                            cellFileId = info.YuanShiCellFileId.Value;
                            break;
                        default:
                            throw new ArgumentOutOfRangeException("CellFileType");
                    }

                    // Second source: the local file store, looked up by file id.
                    cellData = _commandSender.SendAndGetResult<byte[], Commands.InfoCells.GetFileDataCommand>(new Commands.InfoCells.GetFileDataCommand
                    {
                        FileId = cellFileId,
                    }, m => m.ReturnFileData);

                    if (cellData != null)
                    {
                        command.ReturnCellData = cellData;
                    }
                    else
                    {
                        // Last source: the API supplies a URL for the file id and WebClient
                        // downloads it. DownloadData throws on a network or HTTP error, and the
                        // exception reaches the sender.
                        var url = _commandSender.SendAndGetResult<string, Commands.Apis.Common.GetFileUrlCommand>(new Commands.Apis.Common.GetFileUrlCommand { FileId = cellFileId }, m => m.ReturnFileUrl);
                        using (var client = new System.Net.WebClient())
                        {
                            cellData = client.DownloadData(url);
                        }

                        if (cellData == null)
                            return;

                        // The downloaded bytes are saved locally under the same file id, so the
                        // next request for this file is answered by the local store without
                        // another download.
                        _commandSender.Send(new GarroRa.Commands.InfoCells.SaveFileDataCommand
                        {
                            FileId = cellFileId,
                            FileData = cellData
                        });

                        command.ReturnCellData = cellData;
                    }
                }
            }
        }

        // Same three-stage fetch as GetInfoCellDataCommand, but the InfoModel comes with the
        // command instead of from _infosDict, so it also works for infos that were never cached;
        // command.info has to be non-null when the type is Table.
        public void Handle(GarroRa.Commands2.InfoDatas.GetInfoCellDataExtendCommand command)
        {
            InfoModel info = command.info;
            if (command.CellFileType == Models.InfoCellFileType.Table)
            {
                var cellData = _commandSender.SendAndGetResult<byte[], Commands.InfoChangedCells.GetFileDataCommand>(new Commands.InfoChangedCells.GetFileDataCommand
                {
                    InfoId = info.Id,
                    CellFileType = command.CellFileType
                }, m => m.ReturnFileData);

                if (cellData != null)
                {
                    command.ReturnCellData = cellData;
                }
                else
                {
                    long cellFileId;
                    switch (command.CellFileType)
                    {
                        case Models.InfoCellFileType.Table:
                            cellFileId = info.TableCellFileId;
                            break;
                        case Models.InfoCellFileType.BaoYan:
                            if (info.BaoYanCellFileId.HasValue == false)
                                return;
                            cellFileId = info.BaoYanCellFileId.Value;
                            break;
                        case Models.InfoCellFileType.YuanShi:
                            if (info.YuanShiCellFileId.HasValue == false)
                                return;
                            cellFileId = info.YuanShiCellFileId.Value;
                            break;
                        default:
                            throw new ArgumentOutOfRangeException("CellFileType");
                    }

                    cellData = _commandSender.SendAndGetResult<byte[], Commands.InfoCells.GetFileDataCommand>(new Commands.InfoCells.GetFileDataCommand
                    {
                        FileId = cellFileId,
                    }, m => m.ReturnFileData);

                    if (cellData != null)
                    {
                        command.ReturnCellData = cellData;
                    }
                    else
                    {
                        var url = _commandSender.SendAndGetResult<string, Commands.Apis.Common.GetFileUrlCommand>(new Commands.Apis.Common.GetFileUrlCommand { FileId = cellFileId }, m => m.ReturnFileUrl);
                        using (var client = new System.Net.WebClient())
                        {
                            cellData = client.DownloadData(url);
                        }

                        if (cellData == null)
                            return;

                        _commandSender.Send(new GarroRa.Commands.InfoCells.SaveFileDataCommand
                        {
                            FileId = cellFileId,
                            FileData = cellData
                        });

                        command.ReturnCellData = cellData;
                    }
                }
            }
        }

        // Same fetch chain as GetInfoCellDataCommand, with the info read from _infosDict, which
        // holds folder and part infos together.
        public void Handle(GarroRa.Commands2.InfoDatas.GetFolderInfoCellDataCommand command)
        {
            var info = _infosDict[command.InfoId];

            if (command.CellFileType == Models.InfoCellFileType.Table)
            {
                var cellData = _commandSender.SendAndGetResult<byte[], Commands.InfoChangedCells.GetFileDataCommand>(new Commands.InfoChangedCells.GetFileDataCommand
                {
                    InfoId = info.Id,
                    CellFileType = command.CellFileType
                }, m => m.ReturnFileData);

                if (cellData != null)
                {
                    command.ReturnCellData = cellData;
                }
                else
                {
                    long cellFileId;
                    switch (command.CellFileType)
                    {
                        case Models.InfoCellFileType.Table:
                            cellFileId = info.TableCellFileId;
                            break;
                        case Models.InfoCellFileType.BaoYan:
                            if (info.BaoYanCellFileId.HasValue == false)
                                return;
                            cellFileId = info.BaoYanCellFileId.Value;
                            break;
                        case Models.InfoCellFileType.YuanShi:
                            if (info.YuanShiCellFileId.HasValue == false)
                                return;
                            cellFileId = info.YuanShiCellFileId.Value;
                            break;
                        default:
                            throw new ArgumentOutOfRangeException("CellFileType");
                    }

                    cellData = _commandSender.SendAndGetResult<byte[], Commands.InfoCells.GetFileDataCommand>(new Commands.InfoCells.GetFileDataCommand
                    {
                        FileId = cellFileId,
                    }, m => m.ReturnFileData);

                    if (cellData != null)
                    {
                        command.ReturnCellData = cellData;
                    }
                    else
                    {
                        var url = _commandSender.SendAndGetResult<string, Commands.Apis.Common.GetFileUrlCommand>(new Commands.Apis.Common.GetFileUrlCommand { FileId = cellFileId }, m => m.ReturnFileUrl);
                        using (var client = new System.Net.WebClient())
                        {
                            cellData = client.DownloadData(url);
                        }

                        if (cellData == null)
                            return;

                        _commandSender.Send(new GarroRa.Commands.InfoCells.SaveFileDataCommand
                        {
                            FileId = cellFileId,
                            FileData = cellData
                        });

                        command.ReturnCellData = cellData;
                    }
                }
            }
        }


        // Uploads the new bytes, has the API record them and return the new cell file id, stores
        // the bytes locally under that id, then points the cached info at the new id and deletes
        // the old local data.
        public void Handle(GarroRa.Commands2.InfoDatas.UpdateCellCommand command)
        {
            var filePath = UploadData(command.CellData);

            long id = _commandSender.SendAndGetResult<long, Commands.Apis.Info.UpdateCellCommand>(new GarroRa.Commands.Apis.Info.UpdateCellCommand
            {
                CellFileType = command.CellFileType,
                InfoId = command.InfoId,
                CellFilePath = filePath
            }, m => m.ReturnCellFileId);

            // Saved before the cached info is changed, so the local store already holds the data
            // for the id the info is about to reference.
            _commandSender.Send(new GarroRa.Commands.InfoCells.SaveFileDataCommand
            {
                FileId = id,
                FileData = command.CellData
            });

            if (_infosDict == null)
                return;

            InfoModel info;
            // For an info that is not cached, the remote update and local save still happen, and
            // no cached info is touched.
            if (!_infosDict.TryGetValue(command.InfoId, out info))
                return;

            long? oldValue;

            // This switch also accepts HiddenEngineering, which the fetch handlers do not map.
            switch (command.CellFileType)
            {
                // 主表
                case Models.InfoCellFileType.Table:
                    oldValue = info.TableCellFileId;
                    info.TableCellFileId = id;
                    break;

                case Models.InfoCellFileType.YuanShi:
                    oldValue = info.YuanShiCellFileId;
                    info.YuanShiCellFileId = id;
                    break;

                case Models.InfoCellFileType.BaoYan:
                    oldValue = info.BaoYanCellFileId;
                    info.BaoYanCellFileId = id;
                    break;

                case Models.InfoCellFileType.HiddenEngineering:
                    oldValue = info.HiddenEngineeringCellFileId;
                    info.HiddenEngineeringCellFileId = id;
                    break;

                default:
                    throw new ArgumentOutOfRangeException("CellFileType");
            }

            // The old local data is deleted only when there was an old id that differs from the
            // new one; for example old id 41 and new id 57 deletes 41, while a reply that returns
            // 41 again keeps it.
            if (oldValue.HasValue && oldValue != id)
            {
                _commandSender.Send(new GarroRa.Commands.InfoCells.DeleteFileDataCommand
                {
                    FileId = oldValue.Value
                });
            }
        }

        public void Handle(GarroRa.Commands2.InfoDatas.RemoveInfoCellDataCommand command)
        {
            // Only the three optional cell types can be removed; Table is rejected here, before
            // anything is sent.
            if (command.CellFileType != Models.InfoCellFileType.BaoYan && command.CellFileType != Models.InfoCellFileType.YuanShi && command.CellFileType != Models.InfoCellFileType.HiddenEngineering)
            {
                throw new ArgumentOutOfRangeException("CellFileType");
            }

            // Clears the cell through the API and drops the changed-cell copy; both sends happen
            // even when the info is not cached.
            _commandSender.Send(new GarroRa.Commands.Apis.Info.RemoveCellCommand
            {
                InfoId = command.InfoId,
                CellFileType = command.CellFileType
            });
            _commandSender.Send(new GarroRa.Commands.InfoChangedCells.RemoveFileDataCommand
            {
                InfoId = command.InfoId,
                CellFileType = command.CellFileType
            });

            if (_infosDict == null)
                return;

            InfoModel info;
            if (!_infosDict.TryGetValue(command.InfoId, out info))
                return;

            // Deletes the local file data for the current id, if one is set, before the id is
            // cleared below.
            switch (command.CellFileType)
            {
                case Models.InfoCellFileType.BaoYan:
                    if (info.BaoYanCellFileId.HasValue)
                    {
                        _commandSender.Send(new GarroRa.Commands.InfoCells.DeleteFileDataCommand
                        {
                            FileId = info.BaoYanCellFileId.Value
                        });
                    }
                    break;

                case Models.InfoCellFileType.YuanShi:
                    if (info.YuanShiCellFileId.HasValue)
                    {
                        _commandSender.Send(new GarroRa.Commands.InfoCells.DeleteFileDataCommand
                        {
                            FileId = info.YuanShiCellFileId.Value
                        });
                    }
                    break;

                case Models.InfoCellFileType.HiddenEngineering:
                    if (info.HiddenEngineeringCellFileId.HasValue)
                    {
                        _commandSender.Send(new GarroRa.Commands.InfoCells.DeleteFileDataCommand
                        {
                            FileId = info.HiddenEngineeringCellFileId.Value
                        });
                    }
                    break;
            }

            // The guard at the top limits the type to these three cases, and each clears the
            // matching id on the cached info.
            switch (command.CellFileType)
            {
                case Models.InfoCellFileType.BaoYan:
                    info.BaoYanCellFileId = null;
                    break;

                case Models.InfoCellFileType.YuanShi:
                    info.YuanShiCellFileId = null;
                    break;

                case Models.InfoCellFileType.HiddenEngineering:
                    info.HiddenEngineeringCellFileId = null;
                    break;
                default:
                    throw new InvalidOperationException();
            }
        }

        // Leaves ReturnInfo unset when the id is not cached; there is no API fallback.
        public void Handle(GarroRa.Commands2.InfoDatas.GetInfoCommand command)
        {
            InfoModel info;
            if (_infosDict.TryGetValue(command.InfoId, out info))
            {
                command.ReturnInfo = info;
            }
        }
        // When BaoYanDate is missing, fills it and the construction dates from the cached part
        // whose Infos list contains this info; otherwise it returns the info unchanged.
        public void Handle(GarroRa.Commands2.InfoDatas.GetInfoExtenCommand command)
        {
            InfoModel info;
            if (_infosDict.TryGetValue(command.InfoId, out info))
            {
                if (info.BaoYanDate == null)
                {
                    // Searches every cached part's Infos list; _parts may be null if parts were
                    // never loaded, and then no dates are filled.
                    PartModel model = this._parts?.Find(m => m.Infos != null && m.Infos.Contains(info));
                    if (model != null)
                    {
                        // Writes onto the cached InfoModel, so later lookups skip this search
                        // unless the copied CheckDate was itself null.
                        info.BaoYanDate = model.CheckDate;
                        info.ConstructionStartDate = model.ConstructDate;
                        info.ConstructionEndDate = model.ConstructEndDate;
                    }
                }
                command.ReturnInfo = info;
            }
        }

        // Folder infos get no date fill-in; the cached info is returned as it is.
        public void Handle(GarroRa.Commands2.InfoDatas.GetFolderInfoExtenCommand command)
        {
            InfoModel info;
            if (_infosDict.TryGetValue(command.InfoId, out info))
            {
                command.ReturnInfo = info;
            }
        }

        // Gets the cell bytes by sending GetInfoCellDataCommand through the bus, loads them into a
        // pooled cell, has FillSerialNumberCommand write the serial number into it, and returns
        // the cell's content as bytes.
        public void Handle(GarroRa.Commands2.InfoDatas.GetInfoCellDataWithNumberHandleCommand command)
        {
            InfoModel info;
            // The cache lookup only gates the work; an uncached id returns with nothing set.
            if (_infosDict.TryGetValue(command.InfoId, out info))
            {
                var bytes = _commandSender.SendAndGetResult<byte[], Commands2.InfoDatas.GetInfoCellDataCommand>(new Commands2.InfoDatas.GetInfoCellDataCommand
                {
                    InfoId = command.InfoId,
                    CellFileType = command.CellFileType
                }, m => m.ReturnCellData);

                // No bytes, for example for a non-Table type that the fetch handler leaves empty,
                // means no result.
                if (bytes == null)
                    return;

                var cell = NortaNia.CellUtils.GetCellFromPool(bytes);

                // The cell comes from a pool, so it is released in finally even if filling or
                // GetContent throws.
                try
                {
                    // A null SerialNumber is passed on as null instead of skipping the fill, so
                    // FillSerialNumberCommand runs in both cases.
                    if (command.SerialNumber != null)
                        _commandSender.Send(new BraroRia.Commands.Common.FillSerialNumberCommand
                        {
                            Cell = cell,
                            SerialNumber = command.SerialNumber.Value
                        });
                    else
                        _commandSender.Send(new BraroRia.Commands.Common.FillSerialNumberCommand
                        {
                            Cell = cell,
                            SerialNumber = null
                        });

                    command.ReturnCellData = NortaNia.CellUtils.GetContent(cell);
                }
                finally
                {
                    NortaNia.CellUtils.ReleaseCellToPool(cell);
                }
            }
        }

        // Downloads the PDF from the given path; an empty path returns at once, and any download
        // error is caught and ignored, leaving ReturnPdfContent unset.
        public void Handle(GarroRa.Commands2.InfoDatas.GetPdfContentCommand command)
        {
            string pdfResultPath = command.PdfResultPath;
            if (string.IsNullOrEmpty(pdfResultPath)) { return; }
            using (System.Net.WebClient client = new System.Net.WebClient())
            {
                try
                {
                    command.ReturnPdfContent = client.DownloadData(pdfResultPath);
                }
                catch (Exception)
                { }
            }
        }

        // Changes only the cached state and publishes UpdateInfoStateEvent; nothing is sent to the
        // API. An uncached id or an unchanged state publishes no event.
        public void Handle(GarroRa.Commands2.InfoDatas.UpdateInfoStateCommand command)
        {
            InfoModel info;
            if (_infosDict.TryGetValue(command.InfoId, out info))
            {
                if (info.State == command.State)
                    return;

                info.State = command.State;

                // The event carries local time from DateTime.Now along with the info id and the
                // new state.
                _eventPublisher.Publish(new GarroRa.Events2.InfoDatas.UpdateInfoStateEvent
                {
                    DateTime = DateTime.Now,
                    InfoId = info.Id,
                    State = command.State
                });
            }
        }

        #endregion


        // Merges the given infos into the shared index, keeping any entry already present for an
        // id; a null list throws when the loop starts.
        public void Handle(SetInfoDictCommand command)
        {
            List<InfoModel> infos = command.infos;
            lock (_infosDict)
            foreach (InfoModel model in infos)
            {
                if (!this._infosDict.ContainsKey(model.Id))
                {
                    this._infosDict.Add(model.Id, model);
                }
            }
            // No list is returned; returnInfos is set to null.
            command.returnInfos = null;
        }

        // Same keep-existing merge as SetInfoDictCommand, callable directly; SetinfoDict calls it
        // once per fetched batch.
        public void SetinfoDic(List<InfoModel> infos)
        {
            lock (_infosDict)
            foreach(var info in infos)
            {
                if (!this._infosDict.ContainsKey(info.Id))
                {
                    this._infosDict.Add(info.Id, info);
                }
            }
        }

        // Reads info ids, one per line, from 1.txt in the application base directory, fetches them
        // from the API in batches of 100 and merges every returned list into the index. A missing
        // file does nothing, and a line that is not a valid long makes long.Parse throw.
        public void SetinfoDict()
        {
            string fileName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "1.txt");

            string[] lineArray=null;

            if (File.Exists(fileName))
            {
                lineArray= File.ReadAllLines(fileName);

                // Collects the fetched batch lists so that merging can wait until every request
                // has finished.
                NPOI.Util.Collections.HashSet<List<InfoModel>> infolists = new NPOI.Util.Collections.HashSet<List<InfoModel>>();

                List<long> idList = new List<long>();

                var count = 0;

                foreach (var fileLine in lineArray)
                {
                    idList.Add(long.Parse(fileLine));
                    count++;
                    // Sends a batch after every hundredth line; for example, 250 lines give
                    // batches of 100 and 100, and the leftover 50 are sent by the check after the
                    // loop.
                    if (count%100==0&&idList.Count>0)
                    {
                        var infolist = _commandSender.SendAndGetResult<List<InfoModel>, Commands.Apis.Wbs1.GetInfosByIdCommand>(new Commands.Apis.Wbs1.GetInfosByIdCommand { Ids = idList }, m => m.ReturnList);
                        infolists.Add(infolist);
                        idList.Clear();
                    }
                }
                // Sends the final partial batch, if any ids are left over after the loop.
                if (idList.Count>0)
                {
                    var infolist = _commandSender.SendAndGetResult<List<InfoModel>, Commands.Apis.Wbs1.GetInfosByIdCommand>(new Commands.Apis.Wbs1.GetInfosByIdCommand { Ids = idList }, m => m.ReturnList);
                    infolists.Add(infolist);
                    idList.Clear();
                }

                // Merging starts only after all batches are fetched, so an API failure partway
                // through leaves the index unchanged.
                foreach (var infos in infolists)
                {
                    this.SetinfoDic(infos);
                }            
            }         
        }
    }
}
