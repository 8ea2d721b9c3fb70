/*
 * Builds the template trees shown by this form and opens the content behind a chosen tree node.
 * Flat lists of official, self-built and BaoYanDan models become nested TreeNodes by matching
 * parent ids, with each node carrying its model in Tag. A shared counter closure throttles
 * progress reports and lets the caller stop a build part way. When a node is chosen,
 * OpenNodeContent picks a path by which root node it is or by the type of its Tag: roots and
 * folders show the cloud page, while table nodes show a loading tab, load their data on a worker
 * thread and then open an Excel form, a quality record form or a one-time table. MbForm_Shown
 * creates the root nodes held in fields, and the binding and opening code rely on those fields.
 */
using Newtonsoft.Json;
using SyroRex.Bus;
using SyroRex.Delegates;
using SyroRex.Extensions;
using SyroRex.Logging;
using SyroRex.Utils;
using SyroRex.WebViews;
using SyroRex.WinForm.UserControls;
using WelvoZo.Commands.CenterForms;
using GarroRa.Commands;
using GarroRa.Commands.Mbs;
using GarroRa.Commands.PageUrls;
using GarroRa.Commands.UnitProjects;
using GarroRa.Commands2.Commons;
using GarroRa.Commands2.Identities;
using GarroRa.Commands2.MbForms;
using GarroRa.Commands2.Mbs;
using GarroRa.Commands2.Projects;
using GarroRa.Events.Mains;
using GarroRa.Events.Mbs;
using GarroRa.Events.UnitProjects;
using GarroRa.Events2.Commons;
using GarroRa.Forms.Common;
using GarroRa.Forms2.Common;
using GarroRa.Models;
using GarroRa.Utils;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Security.Cryptography;
using System.Threading;
using System.Windows.Forms;

namespace GarroRa.Forms
{
    public partial class MbForm : Form,
        SyroRex.Bus.ICommandHandler<ShowMbSelectCommand>,
        SyroRex.Bus.ICommandHandler<GetChildMbsCommand>,
        SyroRex.Bus.ICommandHandler<GetOpendMbsCommand>,
        SyroRex.Bus.ICommandHandler<GetOpenedMbNodesCommand>,
        SyroRex.Bus.ICommandHandler<GetOpenedSelfMbNodesCommand>,
        SyroRex.Bus.ICommandHandler<GetMbIdsCommand>,
        SyroRex.Bus.ICommandHandler<GarroRa.Commands.Mbs.RefreshDataCommand>,
        SyroRex.Bus.ICommandHandler<ReloadSelfMbCommand>,
        SyroRex.Bus.ICommandHandler<ReloadSelfBaoYanDanCommand>,
        SyroRex.Bus.ICommandHandler<GetMbHasTableCommand>,
        SyroRex.Bus.ICommandHandler<LocateMbNodeCommand>,
        SyroRex.Bus.ICommandHandler<SearchMbCommand>,
        SyroRex.Bus.ICommandHandler<StartAddingMbCommand>,
        SyroRex.Bus.ICommandHandler<ShowMbNodeCommand>,
        SyroRex.Bus.IEventHandler<ChangeMbUsedCountEvent>,  //手册模板使用情况变更了
        SyroRex.Bus.IEventHandler<RefreshDataEvent>,
        SyroRex.Bus.IEventHandler<OpenUnitProjectEvent>,
        SyroRex.Bus.IEventHandler<OpenSearchFormEvent>
    {
        /// <summary>
        /// Builds the tree node for one self-built template node, with the model in Tag and a Name
        /// from GetSelfMbNodeTreeNodeName keyed by its id. Only in HadTable fill mode does the
        /// caption include a usage count, fetched with one command per node. A title "Wall" used 3
        /// times reads "Wall(3)", and a count of 0 or less leaves the plain title.
        /// </summary>
        private TreeNode MappingSelfNodeTreeNode(SelfMbNodeModel mbNode)
        {
            var node = new TreeNode();
            if (_fillType == FillType.HadTable)
            {
                var useCount = _commandSender.SendAndGetResult<int, GetMbUsedCountCommand>(new GetMbUsedCountCommand { MbNodeId = mbNode.Id }, m => m.ReturnCount);
                if (useCount > 0)
                {
                    node.Text = mbNode.Title + string.Format("({0})", useCount);
                }
                else
                {
                    node.Text = mbNode.Title;
                }
            }
            else
            {
                node.Text = mbNode.Title;
            }
            node.Name = GetSelfMbNodeTreeNodeName(mbNode.Id);
            node.Tag = mbNode;

            // Folders share the folder icon. Every other type uses an image key of "Self" plus the
            // enum name, so an Excel node looks up "SelfExcel" in the image list.
            if (mbNode.NodeType == MbNodeType.Folder)
            {
                node.ImageKey = FolderImageKey;
                node.SelectedImageKey = FolderImageKey;
            }
            else
            {
                node.ImageKey = "Self" + mbNode.NodeType.ToString();
                node.SelectedImageKey = "Self" + mbNode.NodeType.ToString();
            }

            return node;
        }

        /// <summary>
        /// Builds the tree node for one BaoYanDan model: Tag holds the model, Name is derived from
        /// its id and the caption is the plain title with no usage count. Only the BaoYanDan type
        /// gets the "Selfshi" icon; every other type is drawn as a folder.
        /// </summary>
        private TreeNode MappingBaoYanDanNodeTreeNode(BaoYanDanModel mbNode)
        {
            var node = new TreeNode();
            node.Name = GetBaoYanDanMbNodeTreeNodeName(mbNode.Id);
            node.Tag = mbNode;
            node.Text = mbNode.Title;
            if (mbNode.Type == BaoYanDanType.BaoYanDan)
            {
                node.ImageKey = "Selfshi";
                node.SelectedImageKey = "Selfshi";
            }
            else
            {
                node.ImageKey = FolderImageKey;
                node.SelectedImageKey = FolderImageKey;
            }

            return node;
        }

        /// <summary>
        /// Makes a caption node that joins the display texts of a province and a profession. It
        /// gets the same Name and icon as the node from CreateOfficialNode, so a lookup by
        /// OfficialTreeNodeId can match either one.
        /// </summary>
        private TreeNode CreateMbTypeNode(ProvinceWithAll province, ProfessionWithAll profession)
        {
            var mbTypeNode = new TreeNode();
            mbTypeNode.Text = province.GetDisplay() + profession.GetDisplay();
            mbTypeNode.Name = OfficialTreeNodeId;
            mbTypeNode.ImageKey = "Mb";
            mbTypeNode.SelectedImageKey = "Mb";

            return mbTypeNode;
        }

        /// <summary>
        /// Root nodes differ only in caption and Name constant, and all use the "Mb" image key.
        /// This one is captioned "official templates" and is created twice by MbForm_Shown, once
        /// for each tree view, because a TreeNode instance can belong to only one tree.
        /// </summary>
        private TreeNode CreateOfficialNode()
        {
            var mbTypeNode = new TreeNode();
            mbTypeNode.Text = "官方模板";
            mbTypeNode.Name = OfficialTreeNodeId;
            mbTypeNode.ImageKey = "Mb";
            mbTypeNode.SelectedImageKey = "Mb";

            return mbTypeNode;
        }

        /// <summary>
        /// Root for self-built template tables. Like the official root, it is created once for each
        /// tree view.
        /// </summary>
        private TreeNode CreateSelfRootNode()
        {
            var mbTypeNode = new TreeNode();
            mbTypeNode.Text = "自建模板表格";
            mbTypeNode.Name = SelfRootTreeNodeId;
            mbTypeNode.ImageKey = "Mb";
            mbTypeNode.SelectedImageKey = "Mb";

            return mbTypeNode;
        }

        /// <summary>
        /// Root for self-built BaoYanDan templates. BindBaoYanDanMbTreeView adds its top-level
        /// nodes directly to the field that holds this node.
        /// </summary>
        private TreeNode CreateBaoYanDanMbRootNode()
        {
            var mbTypeNode = new TreeNode();
            mbTypeNode.Text = "自建模板报验单";
            mbTypeNode.Name = BaoYanDanMbRootTreeNodeId;
            mbTypeNode.ImageKey = "Mb";
            mbTypeNode.SelectedImageKey = "Mb";

            return mbTypeNode;
        }

        /// <summary>
        /// Root for self-built original-record templates, keyed by OriginalRecordMbRootTreeNodeId.
        /// </summary>
        private TreeNode CreateOriginalRecordMbRootNode()
        {
            var theNode = new TreeNode();
            theNode.Text = "自建模板原始记录";
            theNode.Name = OriginalRecordMbRootTreeNodeId;
            theNode.ImageKey = "Mb";
            theNode.SelectedImageKey = "Mb";

            return theNode;
        }

        /// <summary>
        /// 绑定模板树
        /// </summary>
        private bool BindMbChildTreeViewAndContinue(TreeNode parentNode, List<MbNodeModel> infos, XFunc<bool> addOneReportAndCheckContinume)
        {
            // The parent's Tag must hold an MbNodeModel, or the cast throws. The callers pass
            // nodes made by MappingNodeTreeNode, which meet this.
            var parentNodeTag = (MbNodeModel)parentNode.Tag;
            // Children are the models whose ParentNodeId equals the parent's Id, ordered by SortNo
            // and then by Id for ties. The whole list is scanned again at every node, so building
            // n nodes takes about n squared comparisons.
            var childMbInfos = infos.FindAll(m => m.ParentNodeId == parentNodeTag.Id).OrderBy(m => m.SortNo, m => m.Id);
            foreach (var mb in childMbInfos)
            {
                var tn = MappingNodeTreeNode(mb);
                // Child nodes are added through Invoke so the change runs on the control's UI
                // thread. The top-level loop in BindMbTreeView adds its nodes directly.
                this.Invoke(() =>
                {
                    parentNode.Nodes.Add(tn);
                });

                // The counter is bumped after each node is added and before its children are
                // built. A false answer returns false up through every level, so no further nodes
                // are added anywhere.
                if (addOneReportAndCheckContinume() == false)
                {
                    return false;
                }
                // The walk is depth first: this child's whole subtree is built before its next
                // sibling.
                var isContinue = BindMbChildTreeViewAndContinue(tn, infos, addOneReportAndCheckContinume);
                if (!isContinue)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Builds the official tree under mbTreeNode from a flat list. Roots are the models with a
        /// null ParentNodeId, and only models reachable from a root through parent ids end up in
        /// the tree. An empty list adds nothing and never calls the callback.
        /// </summary>
        private void BindMbTreeView(TreeNode mbTreeNode, List<MbNodeModel> infos, XFunc<bool, int, int> progressReportAndCheckContinue)
        {

            var addAmount = 0;
            var total = infos.Count;
            // Reports come about once per hundredth of the list. With 250 models this value is 2,
            // so reports come at 2, 4, 6 and so on. With fewer than 100 models it is 0, the
            // throttle test always fails and every node reports.
            var percentOneAmount = total / 100;
            int lastReportIndex = 0;
            // The closure shares addAmount and lastReportIndex with the recursive child binders,
            // so one count spans the whole tree. It also reports when the count reaches total,
            // because addAmount < total fails there. This variant passes the added count first and
            // the total second, and a false return stops the build.
            XFunc<bool> addOneReportAndCheckContinume = () =>
            {
                addAmount++;
                if (addAmount < total && addAmount - lastReportIndex < percentOneAmount)
                {
                    return true;
                }
                else
                {
                    lastReportIndex = addAmount;
                    return progressReportAndCheckContinue(addAmount, total);
                }
            };

            // Roots are sorted by SortNo and then by Id, the same order used for children.
            var rootMbInfos = infos.FindAll(m => m.ParentNodeId == null).OrderBy(m => m.SortNo, m => m.Id);
            foreach (var mb in rootMbInfos)
            {
                var tn = MappingNodeTreeNode(mb);
                mbTreeNode.Nodes.Add(tn);

                if (addOneReportAndCheckContinume() == false)
                {
                    return;
                }
                var isContinue = BindMbChildTreeViewAndContinue(tn, infos, addOneReportAndCheckContinume);
                if (!isContinue)
                {
                    return;
                }
            }
        }

        /// <summary>
        /// 绑定自建模板树
        /// </summary>
        private bool BindSelfMbChildTreeViewAndContinue(TreeNode parentNode, List<SelfMbNodeModel> infos, XFunc<bool> addOneReportAndCheckContinume)
        {
            // Uses the same depth-first walk as BindMbChildTreeViewAndContinue, but over
            // SelfMbNodeModel tags. Nodes come from MappingSelfNodeTreeNode, which sends one
            // usage-count command per node in HadTable mode, so a large tree sends many commands.
            var parentNodeTag = (SelfMbNodeModel)parentNode.Tag;
            var childMbInfos = infos.FindAll(m => m.ParentNodeId == parentNodeTag.Id)
                                    .OrderBy(m => m.SortNo, m => m.Id);
            foreach (var mb in childMbInfos)
            {
                var tn = MappingSelfNodeTreeNode(mb);
                this.Invoke(() =>
                {
                    parentNode.Nodes.Add(tn);
                });
                if (addOneReportAndCheckContinume() == false)
                {
                    return false;
                }
                var isContinue = BindSelfMbChildTreeViewAndContinue(tn, infos, addOneReportAndCheckContinume);
                if (!isContinue)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// BaoYanDan variant of the same walk. Children are matched on ParentId instead of
        /// ParentNodeId, nodes come from MappingBaoYanDanNodeTreeNode, and a false from the counter
        /// stops the whole build.
        /// </summary>
        private bool BindBaoYanDanMbChildTreeViewAndContinue(TreeNode parentNode, List<BaoYanDanModel> infos, XFunc<bool> addOneReportAndCheckContinue)
        {
            var parentNodeTag = (BaoYanDanModel)parentNode.Tag;
            var childBaoYanDanInfos = infos.FindAll(m => m.ParentId == parentNodeTag.Id).OrderBy(m => m.SortNo, m => m.Id);
            foreach (var node in childBaoYanDanInfos)
            {
                var tn = MappingBaoYanDanNodeTreeNode(node);
                this.Invoke(() =>
                {
                    parentNode.Nodes.Add(tn);
                });
                if (addOneReportAndCheckContinue() == false)
                {
                    return false;
                }
                var isContinue = BindBaoYanDanMbChildTreeViewAndContinue(tn, infos, addOneReportAndCheckContinue);
                if (!isContinue)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Builds the self-built tree under selfRootTreeNode with the same throttled counter as
        /// BindMbTreeView. Roots are the models with a null ParentNodeId, and an empty list leaves
        /// the root without children.
        /// </summary>
        private void BindSelfMbTreeView(TreeNode selfRootTreeNode, List<SelfMbNodeModel> infos, XFunc<bool, int, int> progressReportAndCheckContinue, string type = null)
        {
            // type, when given, is the image key of the root node.
            if (type != null)
            {
                selfRootTreeNode.ImageKey = type;
                selfRootTreeNode.SelectedImageKey = type;
            }
            var addAmount = 0;
            var total = infos.Count;
            var percentOneAmount = total / 100;
            int lastReportIndex = 0;
            XFunc<bool> addOneReportAndCheckContinume = () =>
            {
                addAmount++;
                if (addAmount < total && addAmount - lastReportIndex < percentOneAmount)
                {
                    return true;
                }
                else
                {
                    lastReportIndex = addAmount;
                    // A null callback counts as continue, so this tree can be bound with no
                    // progress reporting. Unlike BindMbTreeView, the callback receives the total
                    // first and the added count second.
                    return progressReportAndCheckContinue == null || progressReportAndCheckContinue(total, addAmount);
                }
            };

            var RootMbInfos = infos.FindAll(m => m.ParentNodeId == null).OrderBy(m => m.SortNo, m => m.Id);

            foreach (var mb in RootMbInfos)
            {
                var tn = MappingSelfNodeTreeNode(mb);
                selfRootTreeNode.Nodes.Add(tn);

                if (addOneReportAndCheckContinume() == false)
                {
                    return;
                }
                var isContinue = BindSelfMbChildTreeViewAndContinue(tn, infos, addOneReportAndCheckContinume);
                if (!isContinue)
                {
                    return;
                }
            }
        }

        /// <summary>
        /// Builds the BaoYanDan tree. It always adds to the _baoYanDanMbRootTreeNode field rather
        /// than a passed node, so MbForm_Shown must have set that field first. Roots are the models
        /// with a null ParentId.
        /// </summary>
        private void BindBaoYanDanMbTreeView(List<BaoYanDanModel> infos, XFunc<bool, int, int> progressReportAndCheckContinue)
        {
            var addAmount = 0;
            var total = infos.Count;
            var percentOneAmount = total / 100;
            int lastReportIndex = 0;
            XFunc<bool> addOneReportAndCheckContinue = () =>
            {
                addAmount++;
                if (addAmount < total && addAmount - lastReportIndex < percentOneAmount)
                {
                    return true;
                }
                else
                {
                    lastReportIndex = addAmount;
                    // There is no null check here, so a callback must be given. It receives the
                    // total first and the added count second.
                    return progressReportAndCheckContinue(total, addAmount);
                }
            };

            var rootBaoYanDanInfos = infos.FindAll(m => m.ParentId == null).OrderBy(m => m.SortNo, m => m.Id);
            foreach (var node in rootBaoYanDanInfos)
            {
                var tn = MappingBaoYanDanNodeTreeNode(node);
                _baoYanDanMbRootTreeNode.Nodes.Add(tn);
                if (addOneReportAndCheckContinue() == false)
                {
                    return;
                }

                var isContinue = BindBaoYanDanMbChildTreeViewAndContinue(tn, infos, addOneReportAndCheckContinue);
                if (!isContinue)
                {
                    return;
                }
            }
        }


        /// <summary>
        /// Fetches the stored cell bytes for a cell info id with GetMbCellDataCommand and returns
        /// the handler's result unchanged.
        /// </summary>
        private byte[] GetCellData(long cellInfoId)
        {
            var cellData = _commandSender.SendAndGetResult<byte[], GetMbCellDataCommand>(
                new GetMbCellDataCommand { CellInfoId = cellInfoId },
                m => m.ReturnCellData);
            return cellData;
        }

        /// <summary>
        /// 切换到云上资料页面
        /// </summary>
        private void ShowCenterPage()
        {
            // Asks for the cloud page URL, then opens it as a page tab. The tab's script object is
            // built from the command sender, the event publisher and this form.
            var url = _commandSender.SendAndGetResult<string, GetCenterPageCommand>(new GetCenterPageCommand(), m => m.ReturnUrl);

            _commandSender.Send<OpenInfoCommand>(new OpenInfoCommand
            {
                Infos = new List<OpenInfoCommand.InfoModel>
                {
                    new OpenInfoCommand.PageInfoModel
                    {
                        Title = "云上资料",
                        Url = url,
                        WebBrowserScriptObject = new Utils.CommonWebBrowserScriptObject(_commandSender, _eventPublisher, this),
                        WebViewFactory = _webViewFactory
                    }
                }
            });

            // Both events carry the current time and are published after the open request.
            // ShowTableEvent is also published by CloseCenter and by the Excel-opening paths.
            this._eventPublisher.Publish(new ShowTableEvent { DateTime = DateTime.Now });
            this._eventPublisher.Publish(new ChangeMbNodeEvent { DateTime = DateTime.Now });
        }

        /// <summary>
        /// Opens a selected placeholder tab captioned "loading..." with a new LoadingForm and an
        /// empty Id. The table paths in OpenNodeContent show it right away, and the real form later
        /// opens in its own tab under a new GUID.
        /// </summary>
        private void ShowCenterLoading()
        {
            _commandSender.Send<OpenInfoCommand>(new OpenInfoCommand
            {
                Infos = new List<OpenInfoCommand.InfoModel>
                {
                    new OpenInfoCommand.FormInfoMode
                    {
                        Id = string.Empty,
                        Selected = true,
                        Title = "加载中...",
                        FormControl = new LoadingForm()
                    }
                }
            });
        }

        /// <summary>
        /// Closes the center content, then publishes the same ShowTableEvent that the opening paths
        /// send.
        /// </summary>
        private void CloseCenter()
        {
            this._commandSender.Send<CloseInfoCommand>(new CloseInfoCommand());
            this._eventPublisher.Publish(new ShowTableEvent { DateTime = DateTime.Now });
        }

        /// <summary>
        /// 打开某节点具体内容
        /// </summary>
        /// <param name="node"></param>
        private void OpenNodeContent(TreeNode node)
        {
            // Built now but run only later, through readonlyAction2 or OpenOnlyOnceTableCommand.
            // It sends the node's MbNodeModel Id when the Tag is one, and null otherwise.
            var readonlyAction = new XAction(() =>
            {
                _commandSender.Send(new ShowProjectSettingFormCommand { IsNullProject = false });
                this._commandSender.Send(new ShowMbInfoPanelCommand { ShowMb = true, MbNodeId = (node.Tag as GarroRa.Models.MbNodeModel)?.Id });
            });
            // Permission is read once on the calling thread and captured by the worker closures
            // below.
            var permission = _commandSender.SendAndGetResult<PermissionModel, GetPermissionCommand>(new GetPermissionCommand(), m => m.ReturnPermission);


            // Root nodes are matched by reference first, then the Tag type. The first matching
            // branch wins, so the order of these branches decides which path a node takes. Every
            // root node and every MbModel tag just shows the cloud page.
            if (node == _officeRootTreeNode)
            {
                ShowCenterPage();
            }
            else if (node == _selfRootTreeNode)
            {
                ShowCenterPage();
            }
            else if (node == _baoYanDanMbRootTreeNode)
            {
                ShowCenterPage();
            }
            else if (node.Tag is MbModel)
            {
                ShowCenterPage();
            }
            else if (node.Tag is SelfMbNodeModel)
            {
                var mbNode = (SelfMbNodeModel)node.Tag;
                var uniteMbNode = UniteMbNodeModel.FromSelfMbNode(mbNode);
                if (mbNode.NodeType == MbNodeType.Folder)
                {
                    ShowCenterPage();
                }
                else
                {
                    // The loading tab appears at once. The permission check and the data loading
                    // run on a worker thread.
                    ShowCenterLoading();

                    GarroRa.Utils.ThreadUtils.QueueUserWorkItem(_ =>
                    {
                        // A node is visible if it is flagged visible, if the current user created
                        // it, or if the user is a station manager. For example, a hidden template
                        // made by another user opens only for a station manager.
                        var visible = mbNode.Visible || mbNode.CreateUserId == permission.UserId || permission.IsStationManager;
                        if (!visible)
                        {
                            // The reset and the warning ("no permission to view this table") run
                            // on the UI thread through Invoke. The return inside the lambda only
                            // leaves the lambda; the return after Invoke ends the work item so
                            // nothing opens.
                            this.Invoke(() =>
                            {
                                this._commandSender.Send(new ShowTableCommand());
                                this._eventPublisher.Publish(new ChangeMbNodeEvent { DateTime = DateTime.Now });
                                MessageBox.Show(
                                    "无权限查看此表格",
                                    "提示",
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Warning);
                                return;
                            });
                            return;
                        }

                        // Excel nodes open as an Excel form; any other node type opens its
                        // cell content read-only through ShowMbNode.
                        switch (uniteMbNode.NodeType)
                        {
                            case MbNodeType.Excel:
                                {
                                    // In HadTable mode the template data is written to an xlsx
                                    // file in the temp folder, named from the title. The same data
                                    // is then passed to the record form switched in below.
                                    if (this._fillType == FillType.HadTable)
                                    {
                                        var excelFileName = Utils.ExcelUtils.GetExcelFileName(uniteMbNode.Title);
                                        var outputFile = SyroRex.Utils.PathUtils.GetTempPath(excelFileName);
                                        XlsxUtils.WriteXlsxFile(uniteMbNode.ExcelOutputData, _commandSender, outputFile);

                                        //自建模板全部改为验收记录，验收方式 y
                                        RecordWriteModel recordWriteModel = new RecordWriteModel()
                                        {
                                            ExcelOutputData = uniteMbNode.ExcelOutputData,
                                        };
                                        this._commandSender.Send(new SwitchQualityZJFormCommand
                                        {
                                            RecordWriteModel = recordWriteModel,
                                            MbName = uniteMbNode.Title,
                                            RecordTitle = ProjectUtil.CreateDocumentName(uniteMbNode.Title),
                                            RecordType = "验收记录"
                                        });
                                        break;
                                    }
                                    else
                                    {
                                        // A new GUID identifies the form. It is stored in the
                                        // thread's context data under CenterForms_CenterFormId
                                        // before CreateExcelForm runs, and it is reused as the tab
                                        // Id. The parent view id is read from the same context.
                                        var centerFormId = Guid.NewGuid().ToString();
                                        var parentViewId = (string)Thread.CurrentThread.GetContextData("CenterForms_ParentViewId");
                                        Thread.CurrentThread.SetContextData("CenterForms_CenterFormId", centerFormId);
                                        var excelFormControl = GarroRa.Forms2.Common.ExcelFormCreator.CreateExcelForm(parentViewId, uniteMbNode.ExcelOutputData);
                                        // Read-only mode runs readonlyAction, then passes true to
                                        // the Excel control through IControl<bool>. The cast
                                        // throws if the created control does not implement that
                                        // interface.
                                        var readonlyAction2 = new XAction(() =>
                                        {
                                            readonlyAction();
                                            ((IControl<bool>)excelFormControl).Control(true, null);
                                        });
                                        var excelForm = new GarroRa.Forms2.Common.ExcelForm(uniteMbNode.Title, excelFormControl, _commandSender, _eventPublisher, _log, readonlyAction2);

                                        this._eventPublisher.Publish(new ShowTableEvent { DateTime = DateTime.Now });

                                        _commandSender.Send<OpenInfoCommand>(new OpenInfoCommand
                                        {
                                            Infos = new List<OpenInfoCommand.InfoModel>
                                        {
                                            new OpenInfoCommand.FormInfoMode
                                            {
                                                Id = centerFormId,
                                                Selected = true,
                                                Title = mbNode.Title,
                                                IgnoreCahced = true,
                                                FormControl = excelForm
                                            }
                                        }
                                        });
                                    }
                                }
                                break;
                            default:
                                // Every non-Excel type goes to ShowMbNode, still on the worker
                                // thread.
                                ShowMbNode(node, uniteMbNode);
                                break;
                        }
                    });
                }
            }
            else if (node.Tag is BaoYanDanModel)
            {
                var mbNode = (BaoYanDanModel)node.Tag;
                if (mbNode.Type == BaoYanDanType.Folder)
                {
                    ShowCenterPage();
                }
                else
                {
                    // As for self-built tables, the loading tab comes first and the data is
                    // fetched on a worker thread.
                    ShowCenterLoading();
                    GarroRa.Utils.ThreadUtils.QueueUserWorkItem(_ =>
                    {
                        byte[] cellData;
                        // If a check table exists for this BaoYanDan id, its own saved cell data
                        // is loaded. Otherwise the cells are built from the model itself through
                        // GetCheckCellDataByMbCommand.
                        var exits = _commandSender.SendAndGetResult<bool, GarroRa.Commands.Check.GetCheckTableCommand>(
                            new GarroRa.Commands.Check.GetCheckTableCommand
                            {
                                BaoYanDanId = mbNode.Id
                            },
                            m => m.IsExit
                            );
                        if (exits)
                        {
                            cellData = _commandSender.SendAndGetResult<byte[], GarroRa.Commands.Check.GetCheckCellDataCommand>(
                            new GarroRa.Commands.Check.GetCheckCellDataCommand
                            {
                                BaoYanDanId = mbNode.Id
                            },
                            m => m.ReturnCheckCellData);
                            // Null saved data is reported on the UI thread as a table data error,
                            // with a prompt to check the file, and nothing opens. Data from the
                            // model-based path gets no such check.
                            if (cellData == null)
                            {
                                this.Invoke(() =>
                                {
                                    this._commandSender.Send(new ShowTableCommand());
                                    this._eventPublisher.Publish(new ChangeMbNodeEvent { DateTime = DateTime.Now });
                                    MessageBox.Show(
                                        "表格数据错误，请检查文件",
                                        "提示",
                                        MessageBoxButtons.OK,
                                        MessageBoxIcon.Warning);
                                    return;
                                });
                                return;
                            }
                        }
                        else
                        {
                            cellData = _commandSender.SendAndGetResult<byte[], GarroRa.Commands.Check.GetCheckCellDataByMbCommand>(
                            new GarroRa.Commands.Check.GetCheckCellDataByMbCommand
                            {
                                BaoYanDan = mbNode
                            },
                            m => m.ReturnCheckCellData);
                        }

                        // From here the path matches the Excel branch for self-built nodes, except
                        // that the tab title comes from ProjectUtil.CreateBaoYanDanName.
                        var centerFormId = Guid.NewGuid().ToString();
                        var parentViewId = (string)Thread.CurrentThread.GetContextData("CenterForms_ParentViewId");
                        Thread.CurrentThread.SetContextData("CenterForms_CenterFormId", centerFormId);
                        var excelFormControl = GarroRa.Forms2.Common.ExcelFormCreator.CreateExcelForm(parentViewId, cellData);
                        var readonlyAction2 = new XAction(() =>
                        {
                            readonlyAction();
                            ((IControl<bool>)excelFormControl).Control(true, null);
                        });
                        var excelForm = new GarroRa.Forms2.Common.ExcelForm(mbNode.Title, excelFormControl, _commandSender, _eventPublisher, _log, readonlyAction2);

                        this._eventPublisher.Publish(new ShowTableEvent { DateTime = DateTime.Now });

                        _commandSender.Send<OpenInfoCommand>(new OpenInfoCommand
                        {
                            Infos = new List<OpenInfoCommand.InfoModel>
                            {
                                new OpenInfoCommand.FormInfoMode
                                {
                                    Id = centerFormId,
                                    Selected = true,
                                    Title = ProjectUtil.CreateBaoYanDanName(mbNode.Title),
                                    IgnoreCahced=true,
                                    FormControl=excelForm
                                }
                            }
                        });

                    });
                }
            }
            else if (node.Tag is MbNodeModel)
            {
                var mbNode = (MbNodeModel)node.Tag;
                var uniteMbNode = UniteMbNodeModel.FromOfficialMbNode(mbNode);
                // An official node without a CellInfoId has no table to show, so it gets the cloud
                // page just like a folder.
                if (mbNode.NodeType == MbNodeType.Folder || mbNode.CellInfoId == null)
                {
                    ShowCenterPage();
                }
                else
                {
                    ShowCenterLoading();
                    GarroRa.Utils.ThreadUtils.QueueUserWorkItem(_ =>
                    {
                        switch (uniteMbNode.NodeType)
                        {
                            case MbNodeType.Excel:
                                {
                                    // Same as the self-built Excel path, except that MbName is the
                                    // node's Name rather than its title.
                                    if (this._fillType == FillType.HadTable)
                                    {
                                        var excelFileName = Utils.ExcelUtils.GetExcelFileName(uniteMbNode.Title);
                                        var outputFile = SyroRex.Utils.PathUtils.GetTempPath(excelFileName);
                                        XlsxUtils.WriteXlsxFile(uniteMbNode.ExcelOutputData, _commandSender, outputFile);

                                        //自建模板全部改为验收记录，验收方式 y
                                        RecordWriteModel recordWriteModel = new RecordWriteModel()
                                        {
                                            ExcelOutputData = uniteMbNode.ExcelOutputData,
                                        };
                                        this._commandSender.Send(new SwitchQualityZJFormCommand
                                        {
                                            RecordWriteModel = recordWriteModel,
                                            MbName = mbNode.Name,
                                            RecordTitle = ProjectUtil.CreateDocumentName(uniteMbNode.Title),
                                            RecordType = "验收记录"
                                        });
                                    }
                                    else
                                    {
                                        var centerFormId = Guid.NewGuid().ToString();
                                        var parentViewId = (string)Thread.CurrentThread.GetContextData("CenterForms_ParentViewId");
                                        Thread.CurrentThread.SetContextData("CenterForms_CenterFormId", centerFormId);
                                        var excelFormControl = GarroRa.Forms2.Common.ExcelFormCreator.CreateExcelForm(parentViewId, uniteMbNode.ExcelOutputData);
                                        var readonlyAction2 = new XAction(() =>
                                        {
                                            readonlyAction();
                                            ((IControl<bool>)excelFormControl).Control(true, null);
                                        });
                                        var excelForm = new GarroRa.Forms2.Common.ExcelForm(uniteMbNode.Title, excelFormControl, _commandSender, _eventPublisher, _log, readonlyAction2);
                                        this._eventPublisher.Publish(new ShowTableEvent { DateTime = DateTime.Now });
                                        _commandSender.Send<OpenInfoCommand>(new OpenInfoCommand
                                        {
                                            Infos = new List<OpenInfoCommand.InfoModel>
                                            {
                                                new OpenInfoCommand.FormInfoMode
                                                {
                                                    Id = centerFormId,
                                                    Selected = true,
                                                    Title = uniteMbNode.Title,
                                                    IgnoreCahced=true,
                                                    FormControl=excelForm
                                                }
                                            }
                                        });
                                    }
                                }
                                break;
                            default:
                                // Other types open through OpenOnlyOnceTableCommand, which is
                                // handed readonlyAction together with the combined node model and
                                // title.
                                this._commandSender.Send<OpenOnlyOnceTableCommand>(new OpenOnlyOnceTableCommand
                                {
                                    UniteMbNode = uniteMbNode,
                                    Title = uniteMbNode.Title,
                                    ReadonlyAction = readonlyAction
                                });
                                break;
                        }
                    });
                }
            }
        }

        /// <summary>
        /// 根据树节点，得到第一个表类型的树节点
        /// </summary>
        /// <param name="treeNode"></param>
        private TreeNode GetFirstMbTable(TreeNode treeNode)
        {
            // Follows the first child at each level and returns the first leaf, without checking
            // the node's type. For root → A → A1, where A1 has no children, it returns A1; a
            // childless node returns itself.
            if (treeNode.Nodes.Count > 0)
            {
                return GetFirstMbTable(treeNode.Nodes[0]);
            }
            else
            {
                return treeNode;
            }
        }

        private void OpenSearchForm()
        {
            // A modeless dialog that was closed is disposed, so a new one is made in that case.
            // Otherwise the existing dialog is hidden and shown again with this form as owner,
            // which brings it back without creating a second instance.
            if (_searchForm == null || _searchForm.IsDisposed)
            {
                this._searchForm = new GarroRa.Forms.Common.SearchMbDialog(this._commandSender, this._eventPublisher, this._logFactory);
                this._searchForm.StartPosition = FormStartPosition.CenterScreen;
                this._searchForm.Show(this);
            }
            else
            {
                this._searchForm.Hide();
                this._searchForm.Show(this);
            }
        }

        #region events

        /// <summary>
        /// 表单显示，初始化
        /// </summary>
        private void MbForm_Shown(object sender, EventArgs e)
        {
            this.MbTreeView.Dock = DockStyle.Fill;
            this.MBForHasTableTreeView.Dock = DockStyle.Fill;
            // The unit project id stays null when no current unit project is returned.
            _unitProjectId = this._commandSender.SendAndGetResult<UnitProjectModel, GetCurrentUnitProjectCommand>(new GetCurrentUnitProjectCommand(), m => m.ReturnUnitProject)?.Id;
            var permission = _commandSender.SendAndGetResult<PermissionModel, GetPermissionCommand>(new GetPermissionCommand(), m => m.ReturnPermission);

            // Each tree view gets its own official and self root instances, because one TreeNode
            // cannot be in two trees. The BaoYanDan root is added only to MbTreeView.
            this._officeRootTreeNode = this.CreateOfficialNode();
            this._selfRootTreeNode = this.CreateSelfRootNode();
            this._baoYanDanMbRootTreeNode = this.CreateBaoYanDanMbRootNode();
            this._originalRecordMbRootTreeNode = this.CreateOriginalRecordMbRootNode();
            this._officeHasTableRootTreeNode = this.CreateOfficialNode();
            this._selfHasTableRootTreeNode = this.CreateSelfRootNode();
            this.MbTreeView.Nodes.Add(this._officeRootTreeNode);
            this.MbTreeView.Nodes.Add(this._selfRootTreeNode);
            this.MbTreeView.Nodes.Add(this._baoYanDanMbRootTreeNode);
            this.MBForHasTableTreeView.Nodes.Add(_officeHasTableRootTreeNode);
            this.MBForHasTableTreeView.Nodes.Add(_selfHasTableRootTreeNode);

            // The callback given to ReloadMbs returns at once when the official root already has
            // children. Otherwise, and only for managers, it runs the template selection through
            // ThreadUtils.Execute.
            this.ReloadMbs(() =>
            {
                if (this._officeRootTreeNode.Nodes?.Count > 0)
                {
                    return;
                }
                GarroRa.Utils.ThreadUtils.Execute(this, _log, this._commandSender, () =>
                {
                    if (permission.IsManager)
                    {
                        // This form handles ShowMbSelectCommand itself, here with IsNullProject
                        // true. The official root is checked again afterwards, so the steps below
                        // run only if the selection filled it.
                        this._commandSender.Send(new ShowMbSelectCommand { IsNullProject = true });
                        if (this._officeRootTreeNode.Nodes?.Count > 0)
                        {
                            this._commandSender.Send<ShowProjectSettingFormCommand>(new ShowProjectSettingFormCommand { IsNullProject = true });
                            // The first leaf under the first root, the official root, is expanded
                            // and made current, with the root scrolled into view.
                            var firstTableNode = this.GetFirstMbTable(this.MbTreeView.Nodes[0]);
                            //10-24【工程资料--分部分项--表格】列表中没有加上目录展开前的小图标
                            firstTableNode.Expand();
                            //分部分项列表中，刚打开软件未显示云上资料前，【验收批内容目录】【检验批工程量统计表】展开前四个标题未置顶，改为置顶（试验报告部分的长期矩形打开软件时未置顶，其余正常，统一改为所有首个表格置顶）
                            this.MbTreeView.Nodes[0].EnsureVisible();
                            MbTreeView.SetCurrentNode(firstTableNode, false);
                        }
                    }
                });
            });
        }

        /// <summary>
        /// Handles a change of the tree's current node. A null node is ignored; otherwise the
        /// current node is set only when it differs, the node's content opens, and focus returns to
        /// the tree if it was lost.
        /// </summary>
        private void MBTreeView_TreeNodeChanged(TreeNode node, EventArgs args)
        {
            if (node == null)
            {
                return;
            }
            if (this.MbTreeView.CurrentNode != node) this.MbTreeView.SetCurrentNode(node, false);
            OpenNodeContent(node);
            if (!this.MbTreeView.Focused)
            {
                this.MbTreeView.Focus();
            }
        }

        private void MBTreeView_Enter(object sender, EventArgs e)
        {
        }
        #endregion
    }
}
