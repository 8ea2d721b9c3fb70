/*
 * Opens tree nodes of the WBS form into the center area. A node tagged with an InfoModel, under a
 * PartModel or WbsNodeFolder parent, has its cell data fetched on a worker thread and is then
 * shown through OpenInfoCommand back on the UI thread; the tab gets a save action only when
 * AcquireEditLock granted editing. Edit locking is tracked in the form fields _infoId_Edit,
 * _CellFileId_Edit, _version and _versionnew, which AcquireEditLock fills before content opens and
 * ReleaseCurrentEditLock clears. Lazy loading of part and folder children under WBS nodes, a unit
 * project setting dialog, a submit popup and print callbacks complete this part of the class.
 */
using Newtonsoft.Json;
using NPOI.HSSF.UserModel;
using NPOI.HSSF.Util;
using NPOI.SS.UserModel;
using NPOI.SS.Util;
using NPOI.XSSF.UserModel;
using NPOI.XWPF.UserModel;
using SyroRex;
using SyroRex.Bus;
using SyroRex.Delegates;
using SyroRex.Extensions;
using SyroRex.WinForm;
using NortaNia;
using WelvoZo.Commands.CenterForms;
using GarroRa.Commands.Apis.Info;
using GarroRa.Commands.Apis.InfoVersions;
using GarroRa.Commands.Apis.Wbs1;
using GarroRa.Commands.AppSettings;
using GarroRa.Commands.PageUrls;
using GarroRa.Commands2.Commons;
using GarroRa.Commands2.InfoDatas;
using GarroRa.Commands2.Wbs1Datas;
using GarroRa.Events2.InfoDatas;
using GarroRa.Forms.Common;
using GarroRa.Forms2.Common;
using GarroRa.Models;
using GarroRa.Models.Wbs1;
using GarroRa.Utils;
using NLog;
using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace GarroRa.FormWbs1
{
    public partial class WbsForm : Form,
        ICommandHandler<RefreshCommand>,
        ICommandHandler<SearchCommand>,
        ICommandHandler<PrintCommand>,
        ICommandHandler<GetQrCodeContentCommand>,
        ICommandHandler<ShowWbstwoSelectorCommand>,
        ICommandHandler<ShowWbsthreeSelectorCommand>,
        ICommandHandler<ExportSummaryCommand>,
        ICommandHandler<ExportCommand>,
        ICommandHandler<OpenUnitProjectInfoCommand>,
        IEventHandler<UpdateInfoStateEvent>
    {
        /// <summary>
        /// Shows a selected placeholder tab hosting a LoadingForm, with an empty Id, while
        /// OpenNodeContent fetches data on a worker thread; the real tab is opened later through
        /// the same OpenInfoCommand route.
        /// </summary>
        private void ShowCenterLoading()
        {
            _commandSender.Send(new OpenInfoCommand()
            {
                Infos = new List<OpenInfoCommand.InfoModel>()
                {
                    new OpenInfoCommand.FormInfoMode()
                    {
                         Id=string.Empty,
                          Selected=true,
                           Title="加载中...",
                            FormControl=new LoadingForm()
                    }
                }
            });
        }

        /// <summary>
        /// True for Submitting, Submitted and SigntrueCompleted; every other InfoState gives false.
        /// </summary>
        private bool IsSubmit(InfoState state)
        {
            if (state == InfoState.Submitting || state == InfoState.Submitted || state == InfoState.SigntrueCompleted)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Fetches the raw bytes of one file type of an info through GetInfoCellDataCommand. The
        /// three handled cases differ only in the CellFileType they pass. Any other cellType leaves
        /// data null, and null is returned, which OpenNodeContent treats as "nothing to show" and
        /// falls back to the center page.
        /// </summary>
        private byte[] RefreshBeforeOpenNode(InfoModel currentNode, InfoCellFileType cellType)
        {
            byte[] data = null;

            switch (cellType)
            {
                case InfoCellFileType.BaoYan:
                    {
                        data = _commandSender.SendAndGetResult(new GetInfoCellDataCommand()
                        {
                            InfoId = currentNode.Id,
                            CellFileType = InfoCellFileType.BaoYan
                        }, m => m.ReturnCellData);
                    }
                    break;
                case InfoCellFileType.Table:
                    {
                        data = _commandSender.SendAndGetResult(new GetInfoCellDataCommand()
                        {
                            InfoId = currentNode.Id,
                            CellFileType = InfoCellFileType.Table
                        }, m => m.ReturnCellData);
                    }
                    break;
                case InfoCellFileType.YuanShi:
                    {
                        data = _commandSender.SendAndGetResult(new GetInfoCellDataCommand()
                        {
                            InfoId = currentNode.Id,
                            CellFileType = InfoCellFileType.YuanShi
                        }, m => m.ReturnCellData);
                    }
                    break;
            }

            if (data == null)
            {
                return null;
            }
            return data;
        }
        /// <summary>
        /// Variant used for infos under a WbsNodeFolder: Table data comes from
        /// GetFolderInfoCellDataCommand, while BaoYan and YuanShi still use the per-info
        /// GetInfoCellDataCommand. Unlike RefreshBeforeOpenNode, the fetched bytes are loaded into
        /// a pooled cell and passed through FillSerialNumberCommand before being returned.
        /// </summary>
        private byte[] RefreshBeforeOpenNodetwo(InfoModel currentNode, InfoCellFileType cellType)
        {
            byte[] data = null;

            switch (cellType)
            {
                case InfoCellFileType.BaoYan:
                    {
                        data = _commandSender.SendAndGetResult(new GetInfoCellDataCommand()
                        {
                            InfoId = currentNode.Id,
                            CellFileType = InfoCellFileType.BaoYan
                        }, m => m.ReturnCellData);
                    }
                    break;
                case InfoCellFileType.Table:
                    {
                        data = _commandSender.SendAndGetResult(new GetFolderInfoCellDataCommand()
                        {
                            InfoId = currentNode.Id,
                            CellFileType = InfoCellFileType.Table
                        }, m => m.ReturnCellData);
                    }
                    break;
                case InfoCellFileType.YuanShi:
                    {
                        data = _commandSender.SendAndGetResult(new GetInfoCellDataCommand()
                        {
                            InfoId = currentNode.Id,
                            CellFileType = InfoCellFileType.YuanShi
                        }, m => m.ReturnCellData);
                    }
                    break;

            }

            // With no data nothing is loaded into a cell, so no pooled cell is taken and none
            // needs returning.
            if (data == null)
            {
                return null;
            }
            // The cell is taken from a pool and must be given back with ReleaseCellToPool once its
            // content has been read out again.
            AxCELL50LibU.AxCell Cell = data.GetCellFromPool();
            GetSettingsCommand.Setting setting = _commandSender.SendAndGetResult(new GetSettingsCommand(), m => m.ReturnSetting);
            // FillSerialNumberCommand runs in both branches; the AutoFillTableNumber setting only
            // decides whether it gets the node's SerialNumber or null.
            if (setting.AutoFillTableNumber)
            {
                _commandSender.Send(new BraroRia.Commands.Common.FillSerialNumberCommand()
                {
                    Cell = Cell,
                    SerialNumber = currentNode.SerialNumber
                });
            }
            else
            {
                _commandSender.Send(new BraroRia.Commands.Common.FillSerialNumberCommand()
                {
                    Cell = Cell,
                    SerialNumber = null
                });
            }
            // Content is read while the cell is still held, so the returned bytes reflect whatever
            // FillSerialNumberCommand wrote into the cell.
            byte[] TableData = Cell.GetContent();
            Cell.ReleaseCellToPool();
            return TableData;
        }

        /// <summary>
        /// Returns PDF bytes for an info, using a cache file at data/PdfResult/{Id}.pdf under the
        /// startup path. With no readable cache it downloads through GetPdfContentCommand and
        /// writes the download into the cache. With a cached copy it still downloads and compares
        /// lengths only; on a mismatch the cache file is overwritten with the download, while the
        /// bytes returned are those read from disk. Example: cache 1000 bytes, server 1200 bytes,
        /// so the file is rewritten with 1200 bytes and 1000 bytes are returned.
        /// </summary>
        private byte[] RefreshBeforeOpenNodePdf(InfoModel currentNode)
        {
            byte[] TableData = null;
            string fileName = Path.Combine(Application.StartupPath, Path.Combine("data", Path.Combine("PdfResult", string.Format("{0}.pdf", currentNode.Id))));
            if (File.Exists(fileName))
            {
                // A failed read is ignored and leaves TableData null, so control falls into the
                // download branch below.
                try
                {
                    TableData = File.ReadAllBytes(fileName);
                }
                catch (Exception ex)
                {

                }
            }
            if (TableData == null)
            {
                //获取网络版本
                TableData = _commandSender.SendAndGetResult(new GetPdfContentCommand()
                {
                    InfoId = currentNode.Id,
                    PdfResultPath = currentNode.PdfResult
                }, m => m.ReturnPdfContent);
                //写到本地
                if (TableData != null && !string.IsNullOrEmpty(fileName))
                {
                    // Cache write failures are ignored; the downloaded bytes are still returned.
                    try
                    {
                        var path = Path.GetDirectoryName(fileName);
                        if (!Directory.Exists(path))
                            Directory.CreateDirectory(path);
                        File.WriteAllBytes(fileName, TableData);
                    }
                    catch (Exception ex)
                    {

                    }
                }
            }
            else
            {
                //和网络进行比较
                var TableData2 = _commandSender.SendAndGetResult(new GetPdfContentCommand()
                {
                    InfoId = currentNode.Id,
                    PdfResultPath = currentNode.PdfResult
                }, m => m.ReturnPdfContent);
                // A null download or one of equal length leaves the cached file as it is.
                if (TableData2 != null && TableData2.Length != TableData.Length)
                {
                    //重新下载数据
                    if (!string.IsNullOrEmpty(fileName))
                    {
                        try
                        {
                            var path = Path.GetDirectoryName(fileName);
                            if (!Directory.Exists(path))
                                Directory.CreateDirectory(path);
                            File.WriteAllBytes(fileName, TableData2);
                        }
                        catch (Exception ex)
                        {

                        }
                    }
                }
            }
            return TableData == null ? null : TableData;
        }

        /// <summary>
        /// Gives up the edit lock held by this form. When _infoId_Edit is nonzero it sends
        /// UpdateInfoVersionCommand with the held info, cell file and version and TypeId 1, then
        /// zeroes all four tracking fields; with nothing held it does nothing.
        /// </summary>
        private void ReleaseCurrentEditLock()
        {

            if (_infoId_Edit != 0)
            {
                //解除当前表格编辑锁定
                try
                {
                    _commandSender.Send(new UpdateInfoVersionCommand()
                    {
                        InfoId = _infoId_Edit,
                        CellFileId = _CellFileId_Edit,
                        Version = _version,
                        TypeId = 1
                    });

                }
                catch (Exception)
                {


                }
                // The reset sits outside the try, so a failed send still clears local state and
                // the next call will not send a release for the same info again.
                _infoId_Edit = 0;
                _CellFileId_Edit = 0;
                _version = 0;
                _versionnew = 0;
            }
        }
        /// <summary>
        /// Decides whether the logged-in user may edit an info's table, and records that info in
        /// the lock fields. It first reloads the info to get its current TableCellFileId, then
        /// reads the version record for that cell file. Only when another user's record has IsEdit
        /// set does it return false, after showing a toast; otherwise the record is updated or
        /// created and its version becomes the held _version.
        /// </summary>
        private bool AcquireEditLock(InfoModel info)
        {
            //下载最新锁定信息
            InfoModel info2 = _commandSender.SendAndGetResult(new GetInfoByIdCommand()
            {
                Id = info.Id
            }, m => m.Info);

            if (info2 != null)
            {
                // The local InfoModel is updated in place, so the version lookup below and a later
                // save both use the server's current cell file id.
                if (info2.TableCellFileId != info.TableCellFileId)
                {
                    info.TableCellFileId = info2.TableCellFileId;
                }

            }


            bool IsEdit = true;
            InfoVersionModel infov = _commandSender.SendAndGetResult(new GetInfoVersionCommand()
            {
                InfoId = info.Id,
                CellFileId = info.TableCellFileId
            }, m => m.ReturnInfoVersion);




            if (infov != null && infov.IsEdit == true)
            {
                // Another user is editing: editing is refused and a 3-second error toast names
                // that user.
                if (_loginUserId != infov.UserId)
                {
                    IsEdit = false;
                    _commandSender.Send(new ShowNotifyCommand()
                    {
                        Content = infov.NickName + "正在编辑,您只能查看",
                        DurationSecond = 3,
                        IconType = SyroRex.WinForm.Forms.ToastNotifications.IconType.Error
                    });
                }
                else if (_version != 0 && infov.Version != _version)
                {
                    // Same user, but the server version differs from the held one: only an
                    // information toast is shown, and _versionnew stays 0 so the held _version is
                    // kept below.
                    _commandSender.Send(new ShowNotifyCommand()
                    {
                        Content = "表格最新版本号：" + infov.Version.ToString() + "，您当前是的版本为：" + _version.ToString(),
                        DurationSecond = 3,
                        IconType = SyroRex.WinForm.Forms.ToastNotifications.IconType.Information
                    });
                }
                else if (_version == 0)
                {
                    // Same user with no held version: the server version is adopted and becomes
                    // _version at the end.
                    _versionnew = infov.Version;
                }

            }
            else if (infov != null && infov.IsEdit == false)
            {
                //把自己的信息插入进去

                int typeid = _loginUserId == infov.UserId ? 2 : 0;

                // A record exists but is not in edit: it is updated with its own version and
                // TypeId 2 when its UserId is the logged-in user, 0 otherwise; the version it
                // returns becomes the held one.
                InfoVersionModel infoVersionmodel2 = _commandSender.SendAndGetResult(new UpdateInfoVersionCommand()
                {
                    InfoId = info.Id,
                    CellFileId = info.TableCellFileId,
                    Version = infov.Version,
                    TypeId = typeid
                }, m => m.ReturnInfoVersion);
                _versionnew = infoVersionmodel2.Version;

            }
            else if (infov == null)
            {

                // No record yet for this cell file: one is created and its version taken.
                InfoVersionModel infoVersionmodel = _commandSender.SendAndGetResult(new AddInfoVersionCommand()
                {
                    InfoId = info.Id,
                    CellFileId = info.TableCellFileId
                }, m => m.ReturnInfoVersion);
                _versionnew = infoVersionmodel.Version;
            }


            // Switching to another info releases the old lock first. ReleaseCurrentEditLock zeroes
            // _versionnew, so the value just obtained is saved before the call and restored after
            // it.
            if (_infoId_Edit != 0 && _infoId_Edit != info.Id)
            {
                //解除当前表格编辑锁定
                var versionnew = _versionnew;
                ReleaseCurrentEditLock();
                _versionnew = versionnew;
            }
            // The lock fields point at this info even when IsEdit is false, so a later
            // ReleaseCurrentEditLock sends an update for it too.
            _infoId_Edit = info.Id;
            _CellFileId_Edit = info.TableCellFileId;
            // Example: _versionnew 7 makes _version 7 and resets _versionnew to 0; when
            // _versionnew is 0 the held _version is left unchanged.
            if (_versionnew != 0)
            {
                _version = _versionnew;
                _versionnew = 0;
            }
            return IsEdit;
        }


        /// <summary>
        /// Opens a tree node's content. Nodes not tagged with an InfoModel show the center page,
        /// release any held lock and refresh version users. InfoModel nodes show a loading tab,
        /// take the lock on the calling thread, fetch data on a worker, then open the cell tab
        /// through Invoke. With a parent of any other type the loading tab stays shown. Exceptions
        /// on the calling thread are swallowed.
        /// </summary>
        private void OpenNodeContent(TreeNode node, InfoCellFileType defaultShowTable = InfoCellFileType.Table)
        {
            try
            {
                if (node == null)
                {
                    return;
                }


                //非报验单和表格
                if (!(node.Tag is InfoModel))
                {
                    ShowCenterPage();
                    ReleaseCurrentEditLock();
                    _commandSender.Send(new UpdateInfoVersionUserCommand());
                    return;
                }

                InfoModel info = node.Tag as InfoModel;
                // cellType is captured by the closures below, so the fetch and a later save use
                // the same file type.
                InfoCellFileType cellType = defaultShowTable;
                //优先使用默认

                ShowCenterLoading();
                // An InfoModel node is expected to have a parent; the parent's tag picks the fetch
                // method and the title prefix.
                if (node.Parent.Tag is PartModel)
                {

                    PartModel part = node.Parent.Tag as PartModel;
                    // The lock is decided before the worker starts, so InfoIsEdit is fixed by the
                    // time the tab is built.
                    bool InfoIsEdit = AcquireEditLock(info);
                    ThreadUtils.QueueUserWorkItem(() =>
                    {
                        byte[] data = RefreshBeforeOpenNode(info, cellType);
                        // Controls are touched only through Invoke because this code runs on the
                        // worker thread.
                        this.Invoke(new XAction(() =>
                        {
                            // Null data means nothing was fetched, so the loading tab gives way to
                            // the center page.
                            if (data == null)
                            {
                                ShowCenterPage();
                                return;
                            }
                            //打开表格
                            _commandSender.Send(new OpenInfoCommand()
                            {
                                Infos = new List<OpenInfoCommand.InfoModel>()
                                {
                                    new OpenInfoCommand.CellInfoModel()
                                    {
                                        // The tab Id is the info Id as a string; the save closure,
                                        // set only when the lock was granted, saves the cell's
                                        // current content with the captured info and cellType.
                                        Id=info.Id.ToString(),
                                        Title=part.Name + " " + info.Title,
                                        Selected=true,
                                        CellContent=data,
                                        SaveAction=InfoIsEdit ? cell => SaveCellFile(info, cellType, CellUtils.GetContent(cell)) : (Action<AxCELL50LibU.AxCell>)null,
                                    }
                                }
                            });

                            //重新刷新版本信息
                            _commandSender.Send(new UpdateInfoVersionUserCommand());
                        }));
                    }, (e) =>
                    {
                        // Error callback of the worker: any failure during the fetch returns to
                        // the center page on the UI thread.
                        this.Invoke(new XAction(() =>
                        {
                            ShowCenterPage();
                        }));
                    });
                }
                else if (node.Parent.Tag is WbsNodeFolder)
                {
                    var folder = node.Parent.Tag as WbsNodeFolder;
                    var folderwbsnode = node.Parent.Parent.Tag as WbsNodeModel;
                    // Same lock, worker and Invoke sequence as the part branch, but the fetch uses
                    // RefreshBeforeOpenNodetwo and the title uses the folder name.
                    bool InfoIsEdit = AcquireEditLock(info);

                    ThreadUtils.QueueUserWorkItem(() =>
                    {

                        byte[] data = RefreshBeforeOpenNodetwo(info, cellType);

                        this.Invoke(new XAction(() =>
                        {
                            if (data == null)
                            {
                                ShowCenterPage();
                                return;
                            }
                            //打开表格
                            _commandSender.Send(new OpenInfoCommand()
                            {
                                Infos = new List<OpenInfoCommand.InfoModel>()
                                {
                                    new OpenInfoCommand.CellInfoModel()
                                    {
                                        Id=info.Id.ToString(),
                                        Title=folder.Name + " " + info.Title,
                                        Selected=true,
                                        CellContent=data,
                                        SaveAction=InfoIsEdit ? cell => SaveCellFile(info, cellType, CellUtils.GetContent(cell)) : (Action<AxCELL50LibU.AxCell>)null,
                                    }
                                }
                            });


                            //重新刷新版本信息
                            _commandSender.Send(new UpdateInfoVersionUserCommand());

                        }));
                    }, (e) =>
                    {
                        this.Invoke(new XAction(() =>
                        {
                            ShowCenterPage();
                        }));
                    });
                }




            }
            catch (Exception ex)
            {


            }
        }
        /// <summary>
        /// 树中滚动更新数据后再次打开
        /// </summary>
        /// <param name="node"></param>
        /// <param name="defaultShowTable"></param>
        private void ReOpenNodeContent(TreeNode node, InfoCellFileType defaultShowTable = InfoCellFileType.Table)
        {
            // Reopening runs the full lock and fetch sequence again, exactly as a first open.
            OpenNodeContent(node, defaultShowTable);
        }
        /// <summary>
        /// Gets a submit page URL for the given infos and opens it in a centered, resizable popup
        /// sized 98 by 90 as percentages (IsPercenty). The title depends on sign, while WindowsKey
        /// is the same for both kinds of submit.
        /// </summary>
        private void InfosSubmit(List<InfoModel> infos, bool sign)
        {
            string url = _commandSender.SendAndGetResult(new GetInfoSubmitPageCommand()
            {
                InfoIds = infos.Mapping(m => m.Id),
                Sign = sign
            }, m => m.ReturnUrl);

            _commandSender.Send(new ShowPopUpWindowsCommand()
            {
                Url = url,
                Width = 98,
                Height = 90,
                IsPercenty = true,
                Position = ShowPopUpWindowsCommand.PositionType.Center,
                Resizeable = true,
                Title = sign ? "提交签章" : "提交文件",
                WindowsKey = "submitinfos"
            });
        }

        /// <summary>
        /// Lazily adds part nodes under WBS nodes. Each WBS code is marked loaded before its fetch,
        /// so it is fetched at most once, even when the fetch returns no parts. Parts are sorted by
        /// SerialNumber, parts whose Id already appears as a child are skipped, and each inserted
        /// part node gets one child per info. Tree changes run inside Invoke so the tree is touched
        /// on the UI thread.
        /// </summary>
        private void LoadNodesPart(List<TreeNode> nodes)
        {
            foreach (var node in nodes)
            {
                if (!(node.Tag is WbsNodeModel))
                {
                    continue;
                }
                WbsNodeModel wbs = node.Tag as WbsNodeModel;
                //判断之前是否加载过
                if (CheckWbsPartHadLoaded(wbs.Code))
                {
                    continue;
                }
                AppendPartLoadedWbsCodes(wbs.Code);
                var parts = _commandSender.SendAndGetResult(new GetPartByWbsCommand()
                {
                    WbsCode = wbs.Code
                }, m => m.ReturnParts)?.OrderByAsc(m => m.SerialNumber);
                if (parts?.Count > 0)
                {
                    this.Invoke(() =>
                    {
                        // startNodeIndex advances only for inserted parts, so new parts go to the
                        // front in sorted order. Example: children [B, X] and parts A, B, C give
                        // [A, C, B, X].
                        int startNodeIndex = 0;
                        foreach (var part in parts)
                        {

                            bool IsHd = false;
                            foreach (TreeNode nodet in node.Nodes)
                            {
                                if (nodet.Tag is PartModel)
                                {
                                    PartModel partmol = nodet.Tag as PartModel;
                                    if (partmol.Id == part.Id)
                                    {
                                        IsHd = true;
                                        break;
                                    }
                                }
                            }
                            if (IsHd)
                            {

                                continue;
                            }
                            //创建节点
                            TreeNode partNode = CreatePartNode(part);
                            //插入节点
                            node.Nodes.Insert(startNodeIndex, partNode);
                            startNodeIndex++;
                            //缓存已经加载的顶级节点
                            AppendHadPartWbsCodes(part);
                            //创建报验单节点
                            foreach (var info in part.Infos)
                            {
                                TreeNode infoNode = CreateInfoNode(info);
                                partNode.Nodes.Add(infoNode);
                            }

                        }
                    });
                }
            }
        }

        /// <summary>
        /// Same lazy pattern for folders, sorted by SortNo and matched against existing children by
        /// WbsCode.
        /// </summary>
        private void LoadNodesFolder(List<TreeNode> nodes)
        {
            foreach (var node in nodes)
            {
                if (!(node.Tag is WbsNodeModel))
                {
                    continue;
                }
                WbsNodeModel wbs = node.Tag as WbsNodeModel;
                //判断之前是否加载过
                //判断结构类型不需要判断
                if (wbs.Code.Contains("PD"))
                {
                    if (CheckWbsFolderHadLoaded(wbs.Code))
                    {
                        continue;
                    }
                }
                // The value recorded is the code with "PD" prepended, for every code passed,
                // whether or not it was checked above.
                AppendFolderLoadedWbsCodes("PD" + wbs.Code);
                var folders = _commandSender.SendAndGetResult(new GetFolderByWbsCommand()
                {
                    WbsCode = wbs.Code
                }, m => m.ReturnFolders)?.OrderByAsc(m => m.SortNo); ;
                if (folders?.Count > 0)
                {
                    this.Invoke(() =>
                    {
                        int startNodeIndex = 0;
                        foreach (var folder in folders)
                        {
                            bool IsHd = false;
                            foreach (TreeNode nodet in node.Nodes)
                            {
                                if (nodet.Tag is WbsNodeFolder)
                                {
                                    WbsNodeFolder partmol = nodet.Tag as WbsNodeFolder;
                                    if (partmol.WbsCode == folder.WbsCode)
                                    {
                                        IsHd = true;
                                        break;
                                    }
                                }
                            }
                            if (IsHd)
                            {

                                continue;
                            }
                            //创建节点

                            TreeNode folderNode = CreateFolderNode(folder);
                            //插入节点
                            node.Nodes.Insert(startNodeIndex, folderNode);
                            startNodeIndex++;
                            //缓存已经加载的顶级节点
                            AppendHadFolderWbsCodes(folder);
                            //创建报验单节点
                            foreach (var info in folder.Infos)
                            {
                                TreeNode infoNode = CreateInfoNode(info);
                                folderNode.Nodes.Add(infoNode);
                            }
                        }
                    });
                }
            }
        }

        /// <summary>
        /// Opens the unit project setting dialog for a WBS node. A code already in
        /// _wbsUnitProjectSettings uses that entry, or a new empty dictionary when the entry is
        /// null. Otherwise the nearest non-empty ancestor's settings are used, then
        /// _defaultSettings, then an empty dictionary, copied into a new dictionary, and the dialog
        /// gets the add title.
        /// </summary>
        private void OpenUnitProjectSetting(TreeNode node)
        {
            var wbs = node.Tag as WbsNodeModel;

            Dictionary<string, string> settings;
            string formTitle;
            if (_wbsUnitProjectSettings.TryGetValue(wbs.Code, out settings))
            {
                //当前WBS编辑过
                if (settings == null)
                {
                    settings = new Dictionary<string, string>();
                }
                formTitle = "设置工程概况";
            }
            else
            {
                //获取最近的一个非空上层
                settings = GetNearUnitProjectSetting(node.Parent);
                //回退默认
                if (settings == null)
                {
                    settings = _defaultSettings ?? new Dictionary<string, string>();
                }
                //创建一个新的字段，与上一个脱离引用关系
                settings = new Dictionary<string, string>(settings);

                formTitle = "添加工程概况";
            }



            // The dialog's load callback reads initial values for each key through this access
            // object for the node's code.
            var unitProjectSettingAccess = CreateUnitProjectSettingAccess(wbs.Code);

            ProjectSettingDialog dialogForm = null;
            // The save callback writes each returned pair into _wbsUnitProjectSettings[wbs.Code],
            // whose indexer throws KeyNotFoundException unless that code has an entry by the time
            // it runs; it then refreshes cover data and shows a notice. The last argument builds a
            // second dialog with the flag false and the same callbacks, reassigns dialogForm and
            // shows it modally.
            dialogForm = new ProjectSettingDialog(ProjectSettingDialog.TableType.GongLu,
                formTitle, true,
                 (key) =>
                 {
                     //加载默认数据
                     return unitProjectSettingAccess.GetItem(key);
                 },
                 (form, data) =>
                 {
                     //获取文件数据
                     foreach (var kv in data)
                     {
                         _wbsUnitProjectSettings[wbs.Code][kv.Key] = kv.Value;
                     }

                     //更新封面数据
                     //弹框刷新封面数据
                     _commandSender.Send(new Commands.UnitProjects.RefreshDataCommand());
                     //显示保存成功
                     _commandSender.Send(new ShowNotifyCommand()
                     {
                         Content = "保存成功"
                     });
                 }, true,
                () =>
                {
                    dialogForm = new ProjectSettingDialog(ProjectSettingDialog.TableType.GongLu,
                     formTitle, false,
                     (key) =>
                     {
                         //加载默认数据
                         return unitProjectSettingAccess.GetItem(key);
                     },
                     (form, data) =>
                     {
                         //获取文件数据
                         foreach (var kv in data)
                         {
                             _wbsUnitProjectSettings[wbs.Code][kv.Key] = kv.Value;
                         }

                         //更新封面数据
                         //弹框刷新封面数据
                         _commandSender.Send(new Commands.UnitProjects.RefreshDataCommand());
                         //显示保存成功
                         _commandSender.Send(new ShowNotifyCommand()
                         {
                             Content = "保存成功"
                         });
                     });

                    dialogForm.StartPosition = FormStartPosition.CenterScreen;

                    dialogForm.ShowDialog(this);
                });

            // Shown modally over this form, centered on the screen.
            dialogForm.StartPosition = FormStartPosition.CenterScreen;

            dialogForm.ShowDialog(this);
        }

        /// <summary>
        /// Returns a callback that marks an info printed at most once per InfoModel. The first call
        /// sets Printed locally and then sends UpdatePrintStateCommand on a worker thread; later
        /// calls return at once. Setting the flag before queuing keeps repeated calls from sending
        /// again.
        /// </summary>
        private SyroRex.Delegates.XAction CreateInfoPrintedAction(InfoModel info)
        {
            return () =>
            {
                if (info.Printed)
                {
                    return;
                }
                info.Printed = true;
                ThreadUtils.QueueUserWorkItem(() =>
                {
                    _commandSender.Send(new UpdatePrintStateCommand()
                    {
                        Id = info.Id,
                        Printed = true
                    });
                });
            };
        }

        private XFunc<string> CreateInfoPrintQrCodeFunc(InfoModel info)
        {
            // Settings are read when the function is made, not when it runs, so a setting changed
            // later does not affect a function already made.
            var setting = _commandSender.SendAndGetResult(new GetSettingsCommand(), m => m.ReturnSetting);
            return () =>
            {
                if (setting.AutoAddQrCodeToPrint)
                {
                    // Example: project 12 and info 345 give "12|345"; with AutoAddQrCodeToPrint
                    // off the function returns null.
                    return string.Format("{0}|{1}", _projectId, info.Id);
                }
                else
                {
                    return null;
                }
            };
        }
    }
}
