/*
 * Caches, per unit project, the infos, folders, packages, WBS nodes and package Wbs1 records, and
 * answers bus commands from those caches. Each get-or-load handler returns the cached list for a
 * unit project unless MustRefresh is set. Otherwise it fetches the list through an API command and
 * rebuilds both the per-project list and the id-keyed dictionaries. Create and delete handlers
 * call the server first, then patch the same dictionaries, and use save, delete and remove
 * file-data commands to keep local cell-file copies in step. Cell data is looked up in three
 * places in turn: the changed-cells store, the stored-file store, and finally an HTTP download
 * that is then saved locally. Several handlers send command types that this class also handles,
 * such as GetInfoCellDataCommand and CreateInfoCommand.
 */
using BraroRia;
using BraroRia.Commands.Common;
using NortaNia;
using SyroRex;
using SyroRex.Bus;
using SyroRex.Extensions;
using SyroRex.Models;
using GarroRa.Commands.Apis.Common;
using GarroRa.Commands.Apis.Info;
using GarroRa.Commands.Apis.Wbs;
using GarroRa.Commands.Apis.Wbs1;
using GarroRa.Commands.InfoCells;
using GarroRa.Commands.InfoChangedCells;
using GarroRa.Commands2.InfoDatas;
using GarroRa.Events2.InfoDatas;
using GarroRa.Models;
using GarroRa.Models.Wbs;
using GarroRa.Models.Wbs1;
using System;
using System.Collections.Generic;
using System.Net;
using SaveFileDataCommand = GarroRa.Commands.InfoCells.SaveFileDataCommand;

namespace GarroRa.Handlers2
{
    /// <summary>
    /// One instance holds every cache below, so each handler sees what the others stored. The
    /// per-project lists and the id dictionaries hold the same model objects, because loads and
    /// creates put one instance into both. A change made through one, such as a new State or a
    /// replaced cell file id, therefore shows through the other. A unit project key exists in a
    /// per-project dictionary only after its get-or-load handler has run. Until then, create
    /// handlers add new items only to the id dictionaries.
    /// </summary>
    internal class InfoDataHandlers : HandlerBase,
        SyroRex.Bus.ICommandHandler<GarroRa.Commands2.InfoDatas.GetOrLoadInfosCommand>,
        SyroRex.Bus.ICommandHandler<GarroRa.Commands2.InfoDatas.GetOrLoadFoldersCommand>,
        SyroRex.Bus.ICommandHandler<GarroRa.Commands2.InfoDatas.GetOrLoadPackagesCommand>,
        SyroRex.Bus.ICommandHandler<GarroRa.Commands2.InfoDatas.GetOrLoadPackageWbs1InfosCommand>,
        SyroRex.Bus.ICommandHandler<GarroRa.Commands2.InfoDatas.GetInfoCellDataCommand>,
        SyroRex.Bus.ICommandHandler<GarroRa.Commands2.InfoDatas.GetInfoCellDataWithNumberHandleCommand>,
        SyroRex.Bus.ICommandHandler<GarroRa.Commands2.InfoDatas.GetOrLoadWbsCommand>,
        SyroRex.Bus.ICommandHandler<GarroRa.Commands2.InfoDatas.GetInfoCommand>,
        SyroRex.Bus.ICommandHandler<GarroRa.Commands2.InfoDatas.GetInfoExtenCommand>,
        SyroRex.Bus.ICommandHandler<GarroRa.Commands2.InfoDatas.GetInfoCommand2>,
        SyroRex.Bus.ICommandHandler<GarroRa.Commands2.InfoDatas.GetHasUploadToZhanGuiCommand>,
        SyroRex.Bus.ICommandHandler<GarroRa.Commands2.InfoDatas.GetOriginalIdFromCopyInfoCommand>,
        SyroRex.Bus.ICommandHandler<GarroRa.Commands2.InfoDatas.GetBaoyanCellDataCommand>,
        SyroRex.Bus.ICommandHandler<GarroRa.Commands2.InfoDatas.GetExtendTextDataCommand>,
        SyroRex.Bus.ICommandHandler<GarroRa.Commands2.InfoDatas.GetWbsNodeCommand>,
        SyroRex.Bus.ICommandHandler<GarroRa.Commands2.InfoDatas.RemoveInfoCellDataCommand>,
        SyroRex.Bus.ICommandHandler<GarroRa.Commands2.InfoDatas.DeleteInfoCommand>,
        SyroRex.Bus.ICommandHandler<GarroRa.Commands2.InfoDatas.DeleteFolderCommand>,
        SyroRex.Bus.ICommandHandler<GarroRa.Commands2.InfoDatas.DeletePackageCommand>,
        SyroRex.Bus.ICommandHandler<GarroRa.Commands2.InfoDatas.DeleteWbsCommand>,
        SyroRex.Bus.ICommandHandler<GarroRa.Commands2.InfoDatas.CreateInfoCommand>,
        SyroRex.Bus.ICommandHandler<GarroRa.Commands2.InfoDatas.UpdateInfoStateCommand>,
        SyroRex.Bus.ICommandHandler<GarroRa.Commands2.InfoDatas.CreateFolderCommand>,
        SyroRex.Bus.ICommandHandler<GarroRa.Commands2.InfoDatas.CreatePackageCommand>,
        SyroRex.Bus.ICommandHandler<GarroRa.Commands2.InfoDatas.CreateWbs1PackageCommand>,
        SyroRex.Bus.ICommandHandler<GarroRa.Commands2.InfoDatas.UpdateCellCommand>,
        SyroRex.Bus.ICommandHandler<GarroRa.Commands2.InfoDatas.CreateWbsFoldersCommand>,
        SyroRex.Bus.ICommandHandler<GarroRa.Commands2.InfoDatas.CreateWbsFolderCommand>,
        SyroRex.Bus.ICommandHandler<GarroRa.Commands2.InfoDatas.CreateWbsInfoCommand>,
        SyroRex.Bus.ICommandHandler<GarroRa.Commands2.InfoDatas.NewInfoCommand>,
        SyroRex.Bus.ICommandHandler<GarroRa.Commands.UnitProjects.UnitProjectWbsCell.SaveWbsCellNameCommand>
    {
        // Taken once in the constructor; the two properties below depend on it.
        private SyroRex.Ioc.IContainer _container;
        // Resolved from the container on every access rather than stored, so each use asks the
        // container again.
        private SyroRex.Bus.ICommandSender _commandSender => _container.GetObject<SyroRex.Bus.ICommandSender>();
        // Resolved the same way as the sender. It is used only by UpdateInfoStateCommand to
        // announce state changes.
        private SyroRex.Bus.IEventPublisher _eventPublisher => _container.GetObject<SyroRex.Bus.IEventPublisher>();

        /// <summary>
        /// 单位工程ID >> List of 项
        /// </summary>
        private Dictionary<long, List<InfoModel>> _unitProjectInfos = new Dictionary<long, List<InfoModel>>();
        /// <summary>
        /// 单位工程ID >> List of 文件夹
        /// </summary>
        private Dictionary<long, List<FolderModel>> _unitProjectFolders = new Dictionary<long, List<FolderModel>>();
        /// <summary>
        /// 单位工程ID >> List of 包
        /// </summary>
        private Dictionary<long, List<InfoPackageModel>> _unitProjectPackages = new Dictionary<long, List<InfoPackageModel>>();
        /// <summary>
        /// 单位工程ID >> List of Wbs
        /// </summary>
        private Dictionary<long, List<WbsModel>> _unitProjectWbs = new Dictionary<long, List<WbsModel>>();
        /// <summary>
        /// 单位工程ID >> List of 包Wbs1信息
        /// </summary>
        private Dictionary<long, List<InfoPackageWbsModel>> _unitProjectPackageWbs1Infos = new Dictionary<long, List<InfoPackageWbsModel>>();

        /// <summary>
        /// ID >> 项
        /// </summary>
        private Dictionary<long, InfoModel> _infos = new Dictionary<long, InfoModel>();
        /// <summary>
        /// ID >> 文件夹
        /// </summary>
        private Dictionary<long, FolderModel> _folders = new Dictionary<long, FolderModel>();
        /// <summary>
        /// ID >> 包
        /// </summary>
        private Dictionary<long, InfoPackageModel> _packages = new Dictionary<long, InfoPackageModel>();

        /// <summary>
        /// 资料ID >> 单位工程ID
        /// </summary>
        private Dictionary<long, long> _infoUnitProjectMappings = new Dictionary<long, long>();

        /// <summary>
        /// ID >> Wbs
        /// </summary>
        private Dictionary<long, WbsModel> _wbs = new Dictionary<long, WbsModel>();
        /// <summary>
        /// WbsID >> 单位工程
        /// </summary>
        private Dictionary<long, long> _wbsUnitProjectMappings = new Dictionary<long, long>();

        /// <summary>
        /// 包ID >> Wbs信息
        /// </summary>
        private Dictionary<long, InfoPackageWbsModel> _infoPackageWbs1InfoMappings = new Dictionary<long, InfoPackageWbsModel>();

        // Reads the container from the application context at construction, so that context must
        // already hold a container when this handler is created.
        public InfoDataHandlers()
        {
            _container = SyroRex.AppContext.Container;
        }

        /// <summary>
        /// 删除项
        /// </summary>
        /// <param name="unitProjectId">单位工程ID</param>
        /// <param name="infoId">项ID</param>
        /// <param name="doApiDelete">是否需要执行Api删除</param>
        private void DeleteInfo(long unitProjectId, long infoId, bool doApiDelete = true)
        {
            // Looks in the unit project's list first, then in the id cache; when neither holds the
            // info, only the server call below is made.
            InfoModel info = null;
            // The per-project list is searched by id with XFind. The id dictionary is the fallback
            // for infos whose project list was never loaded.
            if (_unitProjectInfos.TryGetValue(unitProjectId, out var projectInfos))
            {
                info = projectInfos.XFind(m => m.Id == infoId);
            }
            if (info == null)
            {
                _infos.TryGetValue(infoId, out info);
            }
            // The server trash request is sent before the cache check, so an info that was never
            // loaded locally is still removed on the server. DeleteWbsCommand passes false here,
            // so in that path only local files and caches are cleared.
            if (doApiDelete)
            {
                _commandSender.Send(new Commands.Apis.Info.TrashCommand
                {
                    Id = infoId
                });
            }
            // With no local model there are no file ids to clean up and nothing to remove from the
            // caches.
            if (info == null)
            {
                return;
            }

            //清除本地单元格数据文件
            _commandSender.Send(new RemoveFileDataCommand
            {
                InfoId = info.Id,
                CellFileType = Models.InfoCellFileType.Table
            });
            // The table file is always cleared in two ways: the changed-cell copy, keyed by info
            // id and cell type, and the stored file, keyed by file id. The YuanShi and BaoYan
            // files below get the same pair of commands, but only when the info has such a file
            // id.
            _commandSender.Send(new DeleteFileDataCommand
            {
                FileId = info.TableCellFileId,
            });
            if (info.YuanShiCellFileId != null)
            {
                _commandSender.Send(new RemoveFileDataCommand
                {
                    InfoId = info.Id,
                    CellFileType = Models.InfoCellFileType.YuanShi
                });
                _commandSender.Send(new DeleteFileDataCommand
                {
                    FileId = info.YuanShiCellFileId.Value,
                });
            }
            if (info.BaoYanCellFileId != null)
            {
                _commandSender.Send(new RemoveFileDataCommand
                {
                    InfoId = info.Id,
                    CellFileType = Models.InfoCellFileType.BaoYan
                });
                _commandSender.Send(new DeleteFileDataCommand
                {
                    FileId = info.BaoYanCellFileId.Value,
                });
            }

            // Removal is by reference. This works because a loaded info is the same object in the
            // project list and in _infos.
            lock (_unitProjectInfos)
            {
                if (_unitProjectInfos.ContainsKey(unitProjectId))
                {
                    _unitProjectInfos[unitProjectId].Remove(info);
                }
            }
            // The id entry is removed last, after every file command has used the model's file
            // ids.
            lock (_infos)
            {
                _infos.Remove(info.Id);
            }
        }

        /// <summary>
        /// 缓存项数据
        /// </summary>
        /// <param name="unitProjectId">单位工程ID</param>
        /// <param name="info"></param>
        /// <param name="tableCellData"></param>
        /// <param name="yuanShiCellData"></param>
        /// <param name="baoYanCellData"></param>
        private void CacheInfoData(long unitProjectId, InfoModel info, byte[] tableCellData, byte[] yuanShiCellData, byte[] baoYanCellData)
        {
            // Appends only when the project's list was already loaded. Otherwise the new info
            // appears in that list on the next load from the server.
            lock (_unitProjectInfos)
            {
                if (_unitProjectInfos.ContainsKey(unitProjectId))
                {
                    _unitProjectInfos[unitProjectId].Add(info);
                }
            }
            lock (_infos)
            {
                // Dictionary.Add throws ArgumentException if the id is already present, so callers
                // must pass a newly created info.
                _infos.Add(info.Id, info);
            }
            // Unlike _infos, the project mapping is upserted, so a repeated id simply points at
            // the latest unit project.
            lock (_infoUnitProjectMappings)
            {
                if (_infoUnitProjectMappings.ContainsKey(info.Id))
                {
                    _infoUnitProjectMappings[info.Id] = unitProjectId;
                }
                else
                {
                    _infoUnitProjectMappings.Add(info.Id, unitProjectId);
                }
            }

            // The table data is saved under the table file id, so the next GetInfoCellDataCommand
            // finds it in the stored-file step and does not download it.
            _commandSender.Send(new SaveFileDataCommand
            {
                FileId = info.TableCellFileId,
                FileData = tableCellData
            });
            // Optional files are saved only when the server returned a file id for them. The
            // matching byte array is passed in by position: table, YuanShi, BaoYan.
            if (info.BaoYanCellFileId != null)
            {
                _commandSender.Send(new SaveFileDataCommand
                {
                    FileId = info.BaoYanCellFileId.Value,
                    FileData = baoYanCellData
                });
            }
            if (info.YuanShiCellFileId != null)
            {
                _commandSender.Send(new SaveFileDataCommand
                {
                    FileId = info.YuanShiCellFileId.Value,
                    FileData = yuanShiCellData
                });
            }
        }

        /// <summary>
        /// 获取或加载项
        /// </summary>
        /// <param name="command"></param>
        public void Handle(GetOrLoadInfosCommand command)
        {
            // Without MustRefresh the cached list instance itself is returned. The caller shares
            // it with the cache and sees later creates and deletes.
            if (!command.MustRefresh)
            {
                if (_unitProjectInfos.ContainsKey(command.UnitProjectId))
                {
                    command.ReturnInfos = _unitProjectInfos[command.UnitProjectId];
                    return;
                }
            }

            // A refresh or a first load asks the server for the full list of the unit project's
            // infos.
            var infos = _commandSender.SendAndGetResult(new GetInfosCommand
            {
                UnitProjectId = command.UnitProjectId,
            }, m => m.ReturnInfos);
            // The list is replaced wholesale. A list instance handed out earlier is no longer
            // updated by later creates and deletes.
            lock (_unitProjectInfos)
            {
                if (_unitProjectInfos.ContainsKey(command.UnitProjectId))
                {
                    _unitProjectInfos[command.UnitProjectId] = infos;
                }
                else
                {
                    _unitProjectInfos.Add(command.UnitProjectId, infos);
                }
            }
            // Each fetched info is upserted into _infos, replacing any older model that has the
            // same id.
            lock (_infos)
            {
                foreach (var info in infos)
                {
                    if (_infos.ContainsKey(info.Id))
                    {
                        _infos[info.Id] = info;
                    }
                    else
                    {
                        _infos.Add(info.Id, info);
                    }
                }
            }
            // Records which unit project each info belongs to. UpdateInfoStateCommand reads this
            // mapping when it builds its event.
            lock (_infoUnitProjectMappings)
            {
                foreach (var info in infos)
                {
                    if (_infoUnitProjectMappings.ContainsKey(info.Id))
                    {
                        _infoUnitProjectMappings[info.Id] = command.UnitProjectId;
                    }
                    else
                    {
                        _infoUnitProjectMappings.Add(info.Id, command.UnitProjectId);
                    }
                }
            }
            command.ReturnInfos = infos;
        }

        /// <summary>
        /// 获取或加载文件夹
        /// </summary>
        /// <param name="command"></param>
        public void Handle(GetOrLoadFoldersCommand command)
        {
            // Same cache-or-fetch rule as for infos. Folders get an id dictionary but no unit
            // project mapping.
            if (!command.MustRefresh)
            {
                if (_unitProjectFolders.ContainsKey(command.UnitProjectId))
                {
                    command.ReturnFolders = _unitProjectFolders[command.UnitProjectId];
                    return;
                }
            }

            var folders = _commandSender.SendAndGetResult(new GetFoldersCommand
            {
                UnitProjectId = command.UnitProjectId,
            }, m => m.ReturnFolders);
            // The previous list for the project is replaced by the fetched one, which is then also
            // returned.
            lock (_unitProjectFolders)
            {
                if (_unitProjectFolders.ContainsKey(command.UnitProjectId))
                {
                    _unitProjectFolders[command.UnitProjectId] = folders;
                }
                else
                {
                    _unitProjectFolders.Add(command.UnitProjectId, folders);
                }
            }
            // Upsert by id, so a refresh overwrites older folder models in _folders.
            lock (_folders)
            {
                foreach (var info in folders)
                {
                    if (_folders.ContainsKey(info.Id))
                    {
                        _folders[info.Id] = info;
                    }
                    else
                    {
                        _folders.Add(info.Id, info);
                    }
                }
            }
            command.ReturnFolders = folders;
        }

        /// <summary>
        /// 获取或加载包
        /// </summary>
        /// <param name="command"></param>
        public void Handle(GetOrLoadPackagesCommand command)
        {
            // Same cache-or-fetch rule. The cached package list is also where CreatePackageCommand
            // and CreateWbs1PackageCommand append new packages.
            if (!command.MustRefresh)
            {
                if (_unitProjectPackages.ContainsKey(command.UnitProjectId))
                {
                    command.ReturnPackages = _unitProjectPackages[command.UnitProjectId];
                    return;
                }
            }

            var packages = _commandSender.SendAndGetResult(new Commands.Apis.Info.GetInfoPackagesCommand
            {
                UnitProjectId = command.UnitProjectId,
            }, m => m.ReturnList);
            // The fetched list replaces the old one. Earlier callers keep the old instance.
            lock (_unitProjectPackages)
            {
                if (_unitProjectPackages.ContainsKey(command.UnitProjectId))
                {
                    _unitProjectPackages[command.UnitProjectId] = packages;
                }
                else
                {
                    _unitProjectPackages.Add(command.UnitProjectId, packages);
                }
            }
            // The id dictionary lets CreateInfoCommand find a package and append an item to it.
            lock (_packages)
            {
                foreach (var info in packages)
                {
                    if (_packages.ContainsKey(info.Id))
                    {
                        _packages[info.Id] = info;
                    }
                    else
                    {
                        _packages.Add(info.Id, info);
                    }
                }
            }
            command.ReturnPackages = packages;
        }

        /// <summary>
        /// 获取或加载单位工程的包的Wbs1分类信息
        /// </summary>
        /// <param name="command"></param>
        public void Handle(GetOrLoadPackageWbs1InfosCommand command)
        {
            // Same cache-or-fetch rule for the Wbs1 records attached to packages.
            if (!command.MustRefresh)
            {
                if (_unitProjectPackageWbs1Infos.ContainsKey(command.UnitProjectId))
                {
                    command.ReturnInfos = _unitProjectPackageWbs1Infos[command.UnitProjectId];
                    return;
                }
            }

            // The records come from the Wbs1 API, one list per unit project.
            var infos = _commandSender.SendAndGetResult(new Commands.Apis.Wbs1.GetInfoPackageWbsInfosCommand
            {
                UnitProjectId = command.UnitProjectId,
            }, m => m.ReturnList);
            lock (_unitProjectPackageWbs1Infos)
            {
                if (_unitProjectPackageWbs1Infos.ContainsKey(command.UnitProjectId))
                {
                    _unitProjectPackageWbs1Infos[command.UnitProjectId] = infos;
                }
                else
                {
                    _unitProjectPackageWbs1Infos.Add(command.UnitProjectId, infos);
                }
            }
            // Keyed by InfoPackageId rather than by record id. If two fetched records share a
            // package id, the later one in the list wins.
            lock (_infoPackageWbs1InfoMappings)
            {
                foreach (var info in infos)
                {
                    if (_infoPackageWbs1InfoMappings.ContainsKey(info.InfoPackageId))
                    {
                        _infoPackageWbs1InfoMappings[info.InfoPackageId] = info;
                    }
                    else
                    {
                        _infoPackageWbs1InfoMappings.Add(info.InfoPackageId, info);
                    }
                }
            }
            command.ReturnInfos = infos;
        }

        /// <summary>
        /// 获取或加载Wbs
        /// </summary>
        /// <param name="command"></param>
        public void Handle(GetOrLoadWbsCommand command)
        {
            // Same cache-or-fetch rule for WBS nodes.
            if (!command.MustRefresh)
            {
                if (_unitProjectWbs.ContainsKey(command.UnitProjectId))
                {
                    command.ReturnList = _unitProjectWbs[command.UnitProjectId];
                    return;
                }
            }

            // The API returns a wrapper object; only its List is cached and returned.
            var list = _commandSender.SendAndGetResult(new GetWbsNodesCommand
            {
                UnitProjectId = command.UnitProjectId,
            }, m => m.ReturnWbsDatas);

            var wbsList = list.List;

            lock (_unitProjectWbs)
            {
                if (_unitProjectWbs.ContainsKey(command.UnitProjectId))
                {
                    _unitProjectWbs[command.UnitProjectId] = wbsList;
                }
                else
                {
                    _unitProjectWbs.Add(command.UnitProjectId, wbsList);
                }
            }
            // Each node is upserted by id, so GetWbsNodeCommand can find any loaded node without
            // knowing its unit project.
            lock (_wbs)
            {
                foreach (var node in wbsList)
                {
                    if (_wbs.ContainsKey(node.Id))
                    {
                        _wbs[node.Id] = node;
                    }
                    else
                    {
                        _wbs.Add(node.Id, node);
                    }
                }
            }
            // Maps each node id to the unit project it was loaded for.
            lock (_wbsUnitProjectMappings)
            {
                foreach (var node in wbsList)
                {
                    if (_wbsUnitProjectMappings.ContainsKey(node.Id))
                    {
                        _wbsUnitProjectMappings[node.Id] = command.UnitProjectId;
                    }
                    else
                    {
                        _wbsUnitProjectMappings.Add(node.Id, command.UnitProjectId);
                    }
                }
            }
            command.ReturnList = wbsList;
        }

        /// <summary>
        /// 获取项单元格数据
        /// </summary>
        /// <param name="command"></param>
        public void Handle(GetInfoCellDataCommand command)
        {
            // The indexer throws KeyNotFoundException when the info is not cached, so the infos
            // must already have been loaded or created.
            var info = _infos[command.InfoId];

            #region 从缓存文件获取
            // First source: the changed-cells store, keyed by info id and cell type. Data found
            // there is returned at once and takes precedence over the stored file.
            var cellData = _commandSender.SendAndGetResult(new GarroRa.Commands.InfoChangedCells.GetFileDataCommand
            {
                InfoId = info.Id,
                CellFileType = command.CellFileType,
            }, m => m.ReturnFileData);
            if (cellData != null)
            {
                command.ReturnCellData = cellData;
                return;
            }
            #endregion

            #region  从数据表文件表获取
            // Picks the file id for the requested type. The three optional types return with
            // ReturnCellData unset when the info has no such file. For example, BaoYan with
            // BaoYanCellFileId null ends here, and no download is attempted.
            long fileId;
            switch (command.CellFileType)
            {
                case InfoCellFileType.Table:
                    fileId = info.TableCellFileId;
                    break;
                case InfoCellFileType.BaoYan:
                    if (info.BaoYanCellFileId == null)
                    {
                        return;
                    }
                    fileId = info.BaoYanCellFileId.Value;
                    break;
                case InfoCellFileType.YuanShi:
                    if (info.YuanShiCellFileId == null)
                    {
                        return;
                    }
                    fileId = info.YuanShiCellFileId.Value;
                    break;
                case InfoCellFileType.HiddenEngineering:
                    if (info.HiddenEngineeringCellFileId == null)
                    {
                        return;
                    }
                    fileId = info.HiddenEngineeringCellFileId.Value;
                    break;

                // Any cell type value not listed above is rejected.
                default:
                    throw new ArgumentOutOfRangeException(nameof(command.CellFileType));
            }
            // Second source: the local stored file, keyed by file id. The save in the last step
            // fills this store.
            cellData = _commandSender.SendAndGetResult(new GarroRa.Commands.InfoCells.GetFileDataCommand
            {
                FileId = fileId
            }, m => m.ReturnFileData);
            if (cellData != null)
            {
                command.ReturnCellData = cellData;
                return;
            }
            #endregion

            #region 从Web服务器获取
            // Third source: the server gives a URL for the file id, and WebClient downloads it. A
            // failed download throws WebException out of this handler.
            var fileUrl = _commandSender.SendAndGetResult(new GetFileUrlCommand
            {
                FileId = fileId
            }, m => m.ReturnFileUrl);
            using (var webclient = new WebClient())
            {
                cellData = webclient.DownloadData(fileUrl);
            }
            if (cellData == null)
            {
                return;
            }
            //保存到本地并返回
            _commandSender.Send(new GarroRa.Commands.InfoCells.SaveFileDataCommand
            {
                FileId = fileId,
                FileData = cellData,
            });
            // After the save above, the next request for the same file is answered by the second
            // source without another download.
            command.ReturnCellData = cellData;
            #endregion
        }

        /// <summary>
        /// 获取项单元格数据并更新序号
        /// </summary>
        /// <param name="command"></param>
        public void Handle(GetInfoCellDataWithNumberHandleCommand command)
        {
            // The raw data is fetched through the bus, so it comes through the same three-source
            // lookup.
            var cellData = _commandSender.SendAndGetResult(new GetInfoCellDataCommand
            {
                InfoId = command.InfoId,
                CellFileType = command.CellFileType,
            }, m => m.ReturnCellData);
            // Null here means the info has no file of that type, and ReturnCellData stays unset.
            if (cellData == null)
            {
                return;
            }

            // The cell comes from a pool and must go back to it. The finally block below releases
            // it whether filling succeeds or throws.
            var cell = cellData.GetCellFromPool();
            try
            {
                // A given SerialNumber is written into the cell. Without one,
                // FillSerialNumberCommand is sent with no number, and its own handler decides what
                // to fill.
                if (command.SerialNumber.HasValue)
                {
                    _commandSender.Send(new FillSerialNumberCommand
                    {
                        Cell = cell,
                        SerialNumber = command.SerialNumber.Value,
                    });
                }
                else
                {
                    _commandSender.Send(new FillSerialNumberCommand
                    {
                        Cell = cell,
                    });
                }

                // The content is read before the cell is released in finally, because a released
                // cell may be reused.
                command.ReturnCellData = cell.GetContent();
            }
            catch
            {
                throw;
            }
            finally
            {
                cell.ReleaseCellToPool();
            }

            return;
        }

        /// <summary>
        /// 获取项
        /// </summary>
        /// <param name="command"></param>
        public void Handle(GetInfoCommand command)
        {
            // Reads the cache only; nothing is loaded. ReturnInfo stays unset when the id is
            // unknown.
            if (_infos.ContainsKey(command.InfoId))
            {
                command.ReturnInfo = _infos[command.InfoId];
            }
        }

        /// <summary>
        /// 获取项详情
        /// </summary>
        /// <param name="command"></param>
        public void Handle(GetInfoExtenCommand command)
        {
            // Returns the same cached model as GetInfoCommand, with the same unset result for
            // unknown ids.
            if (_infos.ContainsKey(command.InfoId))
            {
                command.ReturnInfo = _infos[command.InfoId];
            }
        }

        /// <summary>
        /// 以文字形式的标识获取项
        /// </summary>
        /// <param name="command"></param>
        public void Handle(GetInfoCommand2 command)
        {
            // The id arrives as text. A value that does not parse as a long, such as "abc", leaves
            // ReturnInfo unset, and so does an unknown id.
            if (long.TryParse(command.Id, out var id) && _infos.ContainsKey(id))
            {
                command.ReturnInfo = _infos[id];
            }
        }

        /// <summary>
        /// 获取项的上传（提交）状态
        /// </summary>
        /// <param name="command"></param>
        public void Handle(GetHasUploadToZhanGuiCommand command)
        {
            // The state enum is returned as its int value. For an uncached info, ReturnData is
            // left as it was.
            if (_infos.TryGetValue(command.InfoId, out var info))
            {
                command.ReturnData = (int)info.State;
            }
        }

        /// <summary>
        /// 沿复制来源找到最初的项；来源项未加载时，来源本身即为所知的最初项
        /// </summary>
        /// <param name="command"></param>
        public void Handle(GetOriginalIdFromCopyInfoCommand command)
        {
            // The walk follows SourceInfoId while the current id is cached and has a source. An
            // uncached source ends the walk, and that source id becomes the answer.
            var id = command.CopyInfoId;
            // Guards against cycles. For 5 with source 7, and 7 with source 5, the walk goes 5, 7,
            // 5. The second 5 fails to add, so the result is "5".
            var visited = new HashSet<long>();
            while (id.HasValue && visited.Add(id.Value) && _infos.TryGetValue(id.Value, out var info) && info.SourceInfoId.HasValue)
            {
                id = info.SourceInfoId;
            }
            // For example, if 3 has source 2 and 2 has no source, the result is "2". A null
            // CopyInfoId gives a null string.
            command.ReturnData = id?.ToString();
        }

        /// <summary>
        /// 获取项的报验单单元格数据
        /// </summary>
        /// <param name="command"></param>
        public void Handle(GetBaoyanCellDataCommand command)
        {
            // A shortcut for GetInfoCellDataCommand with the BaoYan type. It stays unset when the
            // info has no BaoYan file.
            command.ReturnCellData = _commandSender.SendAndGetResult(new GetInfoCellDataCommand
            {
                InfoId = command.InfoId,
                CellFileType = InfoCellFileType.BaoYan
            }, m => m.ReturnCellData);
        }

        /// <summary>
        /// 获取项的扩展文字数据
        /// </summary>
        /// <param name="command"></param>
        public void Handle(GetExtendTextDataCommand command)
        {
            // Unknown infos leave ReturnText unset.
            if (!_infos.TryGetValue(command.InfoId, out var info))
            {
                return;
            }
            // Only the BaoYanDate key is handled. Any other extend name leaves ReturnText unset.
            switch (command.ExtendName)
            {
                case ExtendTextKeys.BaoYanDate:
                    // A null BaoYanDate gives null text. Otherwise the text is a 24-hour timestamp
                    // with seconds.
                    command.ReturnText = info.BaoYanDate?.ToString("yyyy-MM-dd HH:mm:ss");
                    break;
            }
        }

        /// <summary>
        /// 获取Wbs节点
        /// </summary>
        /// <param name="command"></param>
        public void Handle(GetWbsNodeCommand command)
        {
            // Reads only nodes already placed in _wbs by a load or a create. ReturnNode stays
            // unset otherwise.
            if (_wbs.ContainsKey(command.NodeId))
            {
                command.ReturnNode = _wbs[command.NodeId];
            }
        }

        /// <summary>
        /// 删除项单元格数据
        /// </summary>
        /// <param name="command"></param>
        public void Handle(RemoveInfoCellDataCommand command)
        {
            // Only the optional cell types can be removed. The Table cell is rejected, because
            // every info keeps a table file.
            if (command.CellFileType != InfoCellFileType.BaoYan
                && command.CellFileType != InfoCellFileType.YuanShi
                && command.CellFileType != InfoCellFileType.HiddenEngineering)
            {
                throw new ArgumentOutOfRangeException("CellFileType");
            }

            //删除服务端文件
            _commandSender.Send(new RemoveCellCommand
            {
                InfoId = command.InfoId,
                CellFileType = command.CellFileType,
            });

            //删除本地数据文件
            _commandSender.Send(new RemoveFileDataCommand
            {
                InfoId = command.InfoId,
                CellFileType = command.CellFileType
            });

            // The server delete and the removal of the changed-cell copy above happen even for an
            // uncached info. The stored file and the model are updated only when the info is
            // cached.
            if (_infos.TryGetValue(command.InfoId, out var info))
            {
                // First deletes the stored file under the old id, while that id is still on the
                // model.
                switch (command.CellFileType)
                {
                    case InfoCellFileType.BaoYan:
                        if (info.BaoYanCellFileId != null)
                        {
                            _commandSender.Send(new DeleteFileDataCommand { FileId = info.BaoYanCellFileId.Value });
                        }
                        break;
                    case InfoCellFileType.YuanShi:
                        if (info.YuanShiCellFileId != null)
                        {
                            _commandSender.Send(new DeleteFileDataCommand { FileId = info.YuanShiCellFileId.Value });
                        }
                        break;
                    case InfoCellFileType.HiddenEngineering:
                        if (info.HiddenEngineeringCellFileId != null)
                        {
                            _commandSender.Send(new DeleteFileDataCommand { FileId = info.HiddenEngineeringCellFileId.Value });
                        }
                        break;

                    default:
                        break;
                }

                // Then clears the id. After this, GetInfoCellDataCommand returns no data for this
                // type instead of downloading.
                switch (command.CellFileType)
                {
                    case InfoCellFileType.BaoYan:
                        info.BaoYanCellFileId = null;
                        break;
                    case InfoCellFileType.YuanShi:
                        info.YuanShiCellFileId = null;
                        break;
                    case InfoCellFileType.HiddenEngineering:
                        info.HiddenEngineeringCellFileId = null;
                        break;

                    // Cannot be reached, because of the type check at the top of the handler.
                    default:
                        throw new InvalidOperationException();
                }
            }

        }

        /// <summary>
        /// 删除项
        /// </summary>
        /// <param name="command"></param>
        public void Handle(DeleteInfoCommand command)
        {
            // Trashes on the server and clears local files and caches, using the shared DeleteInfo
            // path.
            DeleteInfo(command.UnitProjectId, command.InfoId);
        }

        /// <summary>
        /// 删除文件夹
        /// </summary>
        /// <param name="command"></param>
        public void Handle(Commands2.InfoDatas.DeleteFolderCommand command)
        {
            // The indexer throws KeyNotFoundException unless the project's folders were loaded
            // first.
            var folder = _unitProjectFolders[command.UnitProjectId].XFind(m => m.Id == command.FolderId);
            // The server delete comes first. If it throws, the caches are left unchanged.
            _commandSender.Send(new Commands.Apis.Info.DeleteFolderCommand
            {
                Id = folder.Id,
            });

            // Removal from the project list is by reference, which works because the folder came
            // from that list.
            lock(_unitProjectFolders)
            {
                _unitProjectFolders[command.UnitProjectId].Remove(folder);
            }
            lock (_folders)
            {
                _folders.Remove(folder.Id);
            }
        }

        /// <summary>
        /// 删除包
        /// </summary>
        /// <param name="command"></param>
        public void Handle(Commands2.InfoDatas.DeletePackageCommand command)
        {
            // Needs the project's packages to be loaded; the indexer throws otherwise.
            var package = _unitProjectPackages[command.UnitProjectId].XFind(m => m.Id == command.PackageId);
            _commandSender.Send(new Commands.Apis.Info.DeletePackageCommand
            {
                Id = package.Id,
            });

            // The key check here guards only the removal, since the lookup above has already used
            // the same key.
            lock (_unitProjectPackages)
            {
                if (_unitProjectPackages.ContainsKey(command.UnitProjectId))
                {
                    _unitProjectPackages[command.UnitProjectId].Remove(package);
                }
            }
            lock (_packages)
            {
                _packages.Remove(package.Id);
            }
        }

        /// <summary>
        /// 创建项
        /// </summary>
        /// <param name="command"></param>
        public void Handle(CreateInfoCommand command)
        {
            // For each cell, a path supplied by the caller is passed on as is. Otherwise the data
            // is uploaded and the returned path is used.
            string tableCellFldPath;
            string baoYanCellFilePath;
            string yuanShiCellFilePath;
            if (!string.IsNullOrEmpty(command.TableCellFilePath))
            {
                tableCellFldPath = command.TableCellFilePath;
            }
            else
            {
                // The table cell has no null check, so a command without a table path must carry
                // table data.
                tableCellFldPath = UploadData(command.TableCellData);
            }
            if (!string.IsNullOrEmpty(command.BaoYanCellFilePath))
            {
                baoYanCellFilePath = command.BaoYanCellFilePath;
            }
            else
            {
                // Optional cells with neither a path nor data are sent as null, and the server
                // returns no file id for them.
                baoYanCellFilePath = command.BaoYanCellData != null ? UploadData(command.BaoYanCellData) : null;
            }
            if (!string.IsNullOrEmpty(command.YuanShiCellFilePath))
            {
                yuanShiCellFilePath = command.YuanShiCellFilePath;
            }
            else
            {
                yuanShiCellFilePath = command.YuanShiCellData != null ? UploadData(command.YuanShiCellData) : null;
            }

            // The server creates the info and returns its id and the file ids of the cells it
            // stored.
            var result = _commandSender.SendAndGetResult(new Commands.Apis.Info.AddInfoCommand
            {
                OfficialMb = command.MbNode.OfficialMb,
                MbId = command.MbNode.Id,
                FolderId = command.FolderId,
                SortNo = command.SortNo,
                SerialNumber = command.SerialNumber,
                Title = command.Title,
                TableCellFilePath = tableCellFldPath,
                BaoYanCellFilePath = baoYanCellFilePath,
                YuanShiCellFilePath = yuanShiCellFilePath,
                UnitProjectId = command.UnitProjectId,

                InfoPackageId = command.InfoPackageId,
                InfoPackageSortNo = command.InfoPackageSortNo,
            }, m => m.ReturnResult);


            // The local model is built from the command plus the returned ids. Every new info
            // starts in the Draft state.
            var info = new InfoModel
            {
                Id = result.Id,
                UnitProjectId = command.UnitProjectId,
                FolderId = command.FolderId,
                Title = command.Title,
                MbNodeId = command.MbNode.Id,
                OfficialMb = command.MbNode.OfficialMb,
                SortNo = command.SortNo,
                SerialNumber = command.SerialNumber,
                TableCellFileId = result.TableCellFileId,
                BaoYanCellFileId = result.BaoYanCellFileId,
                YuanShiCellFileId = result.YuanShiCellFileId,
                State = InfoState.Draft,
            };
            // Links the new info to its package only when that package is cached. A null
            // InfoPackageSortNo becomes sort number 0.
            if (command.InfoPackageId != null)
            {
                if(_packages.ContainsKey(command.InfoPackageId.Value))
                {
                    lock(_packages)
                    {
                        var package = _packages[command.InfoPackageId.Value];
                        // A package loaded without items gets an empty list before the first item
                        // is added.
                        if(package.Items == null)
                        {
                            package.Items = new List<InfoPackageModel.ItemModel>();
                        }
                        package.Items.Add(new InfoPackageModel.ItemModel
                        {
                            InfoId = info.Id,
                            MbNodeId = info.MbNodeId,
                            SortNo = command.InfoPackageSortNo.GetValueOrDefault(),
                        });
                    }
                }
            }
            // Registers the info in the caches and saves the command's byte arrays under the new
            // file ids.
            CacheInfoData(command.UnitProjectId, info, command.TableCellData, command.YuanShiCellData, command.BaoYanCellData);
            command.ReturnInfo = info;
        }

        /// <summary>
        /// 更新项状态
        /// </summary>
        /// <param name="command"></param>
        public void Handle(UpdateInfoStateCommand command)
        {
            // Only cached infos are updated; unknown ids are ignored silently.
            if (_infos.TryGetValue(command.InfoId, out var info))
            {
                // An unchanged state publishes no event.
                if (info.State == command.State)
                {
                    return;
                }

                info.State = command.State;

                // An unmapped info yields 0 from TryGetValue.
                _infoUnitProjectMappings.TryGetValue(info.Id, out var unitProjectId);

                // The event carries the new state and the local time. Zero or a negative project
                // id, as for an unmapped info, is sent as a null UnitProjectId.
                _eventPublisher.Publish(new UpdateInfoStateEvent
                {
                    DateTime = DateTime.Now,
                    InfoId = info.Id,
                    State = command.State,
                    UnitProjectId = unitProjectId <= 0 ? (long?)null : unitProjectId,
                });

            }
        }

        /// <summary>
        /// 创建文件夹
        /// </summary>
        /// <param name="command"></param>
        public void Handle(CreateFolderCommand command)
        {
            // The server assigns the folder id. The local model is then built from the command.
            var id = _commandSender.SendAndGetResult(new Commands.Apis.Info.AddFolderCommand
            {
                OfficialMb = command.MbNode.OfficialMb,
                MbNodeId = command.MbNode.Id,
                SortNo = command.SortNo,
                UnitProjectId = command.UnitProjectId,
                Name = command.Name,
            }, m => m.ReturnId);

            var folder = new FolderModel
            {
                Id = id,
                Name = command.Name,
                OfficialMb = command.MbNode.OfficialMb,
                MbNodeId = command.MbNode.Id,
                SortNo = command.SortNo
            };

            // Appends only to a loaded project list. Otherwise the folder arrives with the next
            // load.
            lock (_unitProjectFolders)
            {
                if (_unitProjectFolders.ContainsKey(command.UnitProjectId))
                {
                    _unitProjectFolders[command.UnitProjectId].Add(folder);
                }
            }
            lock (_folders)
            {
                // Add throws ArgumentException if the id is already cached.
                _folders.Add(folder.Id, folder);
            }

            command.ReturnFolder = folder;
        }

        /// <summary>
        /// 创建包
        /// </summary>
        /// <param name="command"></param>
        public void Handle(Commands2.InfoDatas.CreatePackageCommand command)
        {
            // The server creates the package with its info ids and returns only the new package
            // id.
            var id = _commandSender.SendAndGetResult(new Commands.Apis.Info.AddPackageCommand
            {
                UnitProjectId = command.UnitProjectId,
                TablePackageId = command.TablePackageId,
                Name = command.Name,
                SortNo = command.SortNo,
                InfoIds = command.InfoIds,
            }, m => m.ReturnId);

            // Each call of the mapping lambda takes the next number, starting at 1. Three info ids
            // get sort numbers 1, 2 and 3 in the order the lambda is called.
            int sortNo = 1;

            var package = new InfoPackageModel
            {
                Id = id,
                Name = command.Name,
                SortNo = command.SortNo,
                TablePackageId = command.TablePackageId,
                Items = command.InfoIds.Mapping(m => new InfoPackageModel.ItemModel
                {
                    InfoId = m,
                    SortNo = sortNo++,
                }),
            };

            // Same rule as for folders: only a loaded project list gets the new package.
            lock (_unitProjectPackages)
            {
                if (_unitProjectPackages.ContainsKey(command.UnitProjectId))
                {
                    _unitProjectPackages[command.UnitProjectId].Add(package);
                }
            }
            lock (_packages)
            {
                _packages.Add(package.Id, package);
            }

            command.ReturnPackage = package;
        }

        /// <summary>
        /// 创建Wbs1包
        /// </summary>
        /// <param name="command"></param>
        public void Handle(CreateWbs1PackageCommand command)
        {
            // One request carries the package, its WBS and process codes, and every info to create
            // inside it.
            var input = new Commands.Apis.Wbs1.CreatePackageCommand
            {
                UnitProjectId = command.UnitProjectId,
                TablePackageId = command.TablePackageId,
                Name = command.Name,
                SortNo = command.SortNo,

                Infos = new List<Commands.Apis.Wbs1.CreatePackageCommand.InputInfoModel>(),

                WbsCode = command.WbsCode,
                WbsName = command.WbsName,
                ParentWbsCode = command.ParentWbsCode,
                ParentWbsName = command.ParentWbsName,
                ProcessCode = command.ProcessCode,
                ProcessName = command.ProcessName,
                SerialNumber = command.SerialNumber,
            };
            // Each info's cells are uploaded first, and input.Infos keeps the order of
            // command.Infos. A null or empty Infos list sends a package with no infos.
            if (command.Infos?.Count > 0)
            {
                foreach (var info in command.Infos)
                {
                    var tableCellFilePath = UploadData(info.TableCellData);
                    var baoYanCellFilePath = info.BaoYanCellData != null ? UploadData(info.BaoYanCellData) : null;
                    var yuanShiCellFilePath = info.YuanShiCellData != null ? UploadData(info.YuanShiCellData) : null;

                    input.Infos.Add(new Commands.Apis.Wbs1.CreatePackageCommand.InputInfoModel
                    {
                        BaoYanCellFilePath = baoYanCellFilePath,
                        TableCellFilePath = tableCellFilePath,
                        YuanShiCellFilePath = yuanShiCellFilePath,
                        Title = info.Title,
                        FolderId = info.FolderId,
                        MbNodeId = info.MbNodeId,
                        OfficialMb = info.OfficialMb,
                    });
                }
            }

            // The server returns the package id and the created infos.
            var result = _commandSender.SendAndGetResult(input, m => m.ReturnResult);

            // The returned infos are paired with the command infos by position, so their counts
            // must match. A mismatch throws before anything is cached.
            if (result.Infos?.Count > 0)
            {
                if (command.Infos.Count != result.Infos.Count)
                {
                    throw new InvalidOperationException("创建的信息数量与返回的信息数量不一致");
                }
                for (int i = 0; i < result.Infos.Count; i++)
                {
                    var info = result.Infos[i];
                    var cmdInfo = command.Infos[i];

                    // The byte arrays of the command info at the same index are saved under the
                    // file ids the server gave that info.
                    CacheInfoData(command.UnitProjectId, info, cmdInfo.TableCellData, cmdInfo.YuanShiCellData, cmdInfo.BaoYanCellData);
                }
            }


            // Item sort numbers restart at 1 and follow the order of the returned infos.
            int sortNo = 1;

            var package = new InfoPackageModel
            {
                Id = result.Id,
                Name = command.Name,
                SortNo = command.SortNo,
                TablePackageId = command.TablePackageId,
                Items = result.Infos.Mapping(m => new InfoPackageModel.ItemModel
                {
                    InfoId = m.Id,
                    SortNo = sortNo++,
                }),
            };

            // The Wbs1 record is built locally from the command, keyed by the new package id.
            var packageWbsInfo = new InfoPackageWbsModel
            {
                InfoPackageId = package.Id,
                WbsCode = command.WbsCode,
                WbsName = command.WbsName,
                ParentWbsCode = command.ParentWbsCode,
                ParentWbsName = command.ParentWbsName,
                ProcessCode = command.ProcessCode,
                ProcessName = command.ProcessName,
                SerialNumber = command.SerialNumber
            };

            // Only loaded project lists get the package and its Wbs1 record. The id dictionaries
            // always get them.
            lock (_unitProjectPackages)
            {
                if (_unitProjectPackages.ContainsKey(command.UnitProjectId))
                {
                    _unitProjectPackages[command.UnitProjectId].Add(package);
                }
            }
            lock (_unitProjectPackageWbs1Infos)
            {
                if (_unitProjectPackageWbs1Infos.ContainsKey(command.UnitProjectId))
                {
                    _unitProjectPackageWbs1Infos[command.UnitProjectId].Add(packageWbsInfo);
                }
            }
            lock (_packages)
            {
                _packages.Add(package.Id, package);
            }
            lock (_infoPackageWbs1InfoMappings)
            {
                // Add throws ArgumentException if a record for this package id is already cached.
                _infoPackageWbs1InfoMappings.Add(packageWbsInfo.InfoPackageId, packageWbsInfo);
            }
            command.ReturnPackage = package;
        }

        /// <summary>
        /// 替换单元格数据
        /// </summary>
        /// <param name="command"></param>
        public void Handle(Commands2.InfoDatas.UpdateCellCommand command)
        {
            // Uploads the new content first. The server then attaches it to the info's cell and
            // returns the file id.
            var cellFilePath = UploadData(command.CellData);
            var fileId = _commandSender.SendAndGetResult(new Commands.Apis.Info.UpdateCellCommand
            {
                CellFileType = command.CellFileType,
                InfoId = command.InfoId,
                CellFilePath = cellFilePath
            }, m => m.ReturnCellFileId);

            // Saves the content under the returned id, so the next read is served locally without
            // a download.
            _commandSender.Send(new SaveFileDataCommand
            {
                FileId = fileId,
                FileData = command.CellData,
            });

            // Only a cached model gets its file id swapped. For an uncached info, only the server
            // and the local file are updated.
            if (_infos.TryGetValue(command.InfoId, out var info))
            {
                // The old id is read before the new one is written, so the stored file that was
                // replaced can be deleted afterwards.
                long? oldFileId;
                switch (command.CellFileType)
                {
                    case InfoCellFileType.Table:
                        oldFileId = info.TableCellFileId;
                        info.TableCellFileId = fileId;
                        break;
                    case InfoCellFileType.YuanShi:
                        oldFileId = info.YuanShiCellFileId;
                        info.YuanShiCellFileId = fileId;
                        break;
                    case InfoCellFileType.BaoYan:
                        oldFileId = info.BaoYanCellFileId;
                        info.BaoYanCellFileId = fileId;
                        break;
                    case InfoCellFileType.HiddenEngineering:
                        oldFileId = info.HiddenEngineeringCellFileId;
                        info.HiddenEngineeringCellFileId = fileId;
                        break;
                    default:
                        throw new ArgumentOutOfRangeException(nameof(command.CellFileType));
                }
                // The old file is deleted only when the id really changed. For example, old 100
                // and new 205 deletes 100, while old 100 and new 100 keeps it.
                if (oldFileId != null && oldFileId != fileId)
                {
                    _commandSender.Send(new DeleteFileDataCommand()
                    {
                        FileId = oldFileId.Value,
                    });
                }
            }
        }

        /// <summary>
        /// 删除Wbs节点
        /// </summary>
        /// <param name="command"></param>
        public void Handle(DeleteWbsCommand command)
        {
            // Needs the project's WBS nodes to be loaded, because the indexer throws otherwise.
            var node = _unitProjectWbs[command.UnitProjectId].XFind(m => m.Id == command.WbsNodeId);

            // The server delete is sent for this single node id.
            _commandSender.Send(new DeleteNodesCommand
            {
                UnitProjectId = command.UnitProjectId,
                Ids = new List<long> { node.Id },
            });

            lock (_unitProjectWbs)
            {
                _unitProjectWbs[command.UnitProjectId].Remove(node);
            }
            lock (_wbs)
            {
                _wbs.Remove(node.Id);
            }


            // A node linked to an info also has that info cleared locally. False skips the
            // separate server trash request.
            if (node.InfoId != null)
            {
                DeleteInfo(command.UnitProjectId, node.InfoId.Value, false);
            }
        }

        /// <summary>
        /// 创建Wbs文件夹
        /// </summary>
        /// <param name="command"></param>
        public void Handle(CreateWbsFoldersCommand command)
        {
            // The server creates one folder node per name under the parent node.
            var list = _commandSender.SendAndGetResult(new AddFolderNodesCommand
            {
                ParentNodeId = command.ParentNodeId,
                Names = command.Names,
                UnitProjectId = command.UnitProjectId,
            }, m => m.ReturnNodes);

            // Nodes are appended only when the project's node list was loaded.
            lock (_unitProjectWbs)
            {
                if (_unitProjectWbs.ContainsKey(command.UnitProjectId))
                {
                    foreach (var node in list)
                    {
                        _unitProjectWbs[command.UnitProjectId].Add(node);
                    }
                }
            }
            lock (_wbs)
            {
                foreach (var node in list)
                {
                    // Add throws ArgumentException on an id that is already cached.
                    _wbs.Add(node.Id, node);
                }
            }
            lock (_wbsUnitProjectMappings)
            {
                foreach (var node in list)
                {
                    // Maps each new node to the project, like a load does.
                    _wbsUnitProjectMappings.Add(node.Id, command.UnitProjectId);
                }
            }

            command.ReturnList = list;
        }

        /// <summary>
        /// 创建Wbs文件夹
        /// </summary>
        /// <param name="command"></param>
        public void Handle(CreateWbsFolderCommand command)
        {
            // An empty or null name is rejected before any server call.
            if (string.IsNullOrEmpty(command.Name))
            {
                throw new ArgumentException(nameof(command.Name));
            }

            // Reuses the plural handler through the bus with a one-name list and takes its first
            // node.
            command.ReturnNode = _commandSender.SendAndGetResult(new CreateWbsFoldersCommand
            {
                Names = new List<string> { command.Name },
                ParentNodeId = command.ParentNodeId,
                UnitProjectId = command.UnitProjectId
            }, m => m.ReturnList)
               .FirstOrDefault();
        }

        /// <summary>
        /// 创建Wbs资料
        /// </summary>
        /// <param name="command"></param>
        public void Handle(CreateWbsInfoCommand command)
        {
            // The table cell is always uploaded; optional cells are uploaded only when their data
            // is present.
            var tableCellFilePath = UploadData(command.TableCellData);
            var baoYanCellFilePath = command.BaoYanCellData != null ? UploadData(command.BaoYanCellData) : null;
            var yuanShiCellFilePath = command.YuanShiCellData != null ? UploadData(command.YuanShiCellData) : null;

            // A single request creates a WBS node and its info together under the parent node.
            var result = _commandSender.SendAndGetResult(new Commands.Apis.Wbs.AddWbsInfoCommand
            {
                NodeId = command.ParentWbsNodeId,
                UnitProjectId = command.UnitProjectId,
                Info = new Commands.Apis.Wbs.AddWbsInfoCommand.InfoModel
                {
                    OfficialMb = command.OfficialMb,
                    MbNodeId = command.MbNodeId,
                    SortNo = command.SortNo,
                    SerialNumber = command.SerialNumber,
                    Title = command.Title,
                    TableCellFilePath = tableCellFilePath,
                    BaoYanCellFilePath = baoYanCellFilePath,
                    YuanShiCellFilePath = yuanShiCellFilePath,
                }
            }, m => m.ReturnResult);


            var wbsNode = result.Node;
            var info = result.Info;

            // The node goes into the WBS caches in the same way as folder nodes.
            lock (_unitProjectWbs)
            {
                if (_unitProjectWbs.ContainsKey(command.UnitProjectId))
                {
                    _unitProjectWbs[command.UnitProjectId].Add(wbsNode);
                }
            }
            lock (_wbs)
            {
                _wbs.Add(wbsNode.Id, wbsNode);
            }
            lock (_wbsUnitProjectMappings)
            {
                _wbsUnitProjectMappings.Add(wbsNode.Id, command.UnitProjectId);
            }

            // The info is cached and its cell data saved, just as for CreateInfoCommand.
            CacheInfoData(command.UnitProjectId, info, command.TableCellData, command.YuanShiCellData, command.BaoYanCellData);
            command.ReturnWbs = wbsNode;
        }

        /// <summary>
        /// 按表格包项在当前单位工程中新建一条记录（不在文件夹中）：数据取模板表格，表号、排序接在同模板记录之后
        /// </summary>
        /// <param name="command"></param>
        public void Handle(NewInfoCommand command)
        {
            // The target unit project is whichever one is current at the time, not one named by
            // the command.
            var unitProject = _commandSender.SendAndGetResult(new Commands2.Projects.GetCurrentUnitProjectCommand(), m => m.ReturnUnitProject);
            var item = command.TablePackageItem;
            // Resolves the template node from the table package item. Its Id and OfficialMb
            // identify records made from it.
            var mbNode = _commandSender.SendAndGetResult(new Commands2.Mbs.GetUniteMbNodeCommand { MbNodeId = item.MbNodeId, OfficialMb = item.OfficialMb }, m => m.ReturnInfo);
            // Loads the project's infos through the cache-or-fetch handler, so only the first call
            // goes to the server.
            var infos = _commandSender.SendAndGetResult(new GetOrLoadInfosCommand { UnitProjectId = unitProject.Id }, m => m.ReturnInfos);
            // Only top-level records (FolderId null) made from the same template count toward the
            // next numbers.
            var sameInfos = infos.XFindAll(m => m.MbNodeId == mbNode.Id && m.OfficialMb == mbNode.OfficialMb && m.FolderId == null);
            // The template's cell content becomes the new table. A null result falls back to a
            // blank cell.
            var cellData = _commandSender.SendAndGetResult(new Commands2.Mbs.GetMbNodeCellDataCommand { MbNodeId = item.MbNodeId, OfficialMb = item.OfficialMb }, m => m.ReturnCellData);
            // SortNo and SerialNumber are each the maximum over the matching records plus one. For
            // example, sort numbers 3 and 5 give 6.
            command.ReturnNewInfo = _commandSender.SendAndGetResult(new CreateInfoCommand
            {
                MbNode = mbNode,
                Title = command.Name,
                SortNo = SyroRex.Utils.CollectionUtils.Max(sameInfos, m => m.SortNo) + 1,
                SerialNumber = SyroRex.Utils.CollectionUtils.Max(sameInfos, m => m.SerialNumber) + 1,
                TableCellData = cellData ?? CellUtils.GetBlankCellContent(),
                UnitProjectId = unitProject.Id,
            }, m => m.ReturnInfo);
        }

        /// <summary>
        /// 把名称（部位）写入各新建记录的表格并保存
        /// </summary>
        /// <param name="command"></param>
        public void Handle(Commands.UnitProjects.UnitProjectWbsCell.SaveWbsCellNameCommand command)
        {
            // Each entry pairs a newly created info with the name to write into its table.
            foreach (var saveInfo in command.SaveInfos)
            {
                // The table content is read through the three-source lookup and loaded into a
                // pooled cell.
                var cell = _commandSender.SendAndGetResult(new GetInfoCellDataCommand { InfoId = saveInfo.Info.Id, CellFileType = InfoCellFileType.Table }, m => m.ReturnCellData).GetCellFromPool();
                try
                {
                    // The name is written into the cell. UpdateCellCommand then uploads the new
                    // content and replaces the info's table file id.
                    _commandSender.Send(new FillPartNameCommand { Cell = cell, PartName = saveInfo.CellName });
                    _commandSender.Send(new Commands2.InfoDatas.UpdateCellCommand { InfoId = saveInfo.Info.Id, CellFileType = InfoCellFileType.Table, CellData = cell.GetContent() });
                }
                finally
                {
                    // Returns the cell to the pool even when filling or uploading throws.
                    cell.ReleaseCellToPool();
                }
            }
        }
    }
}
