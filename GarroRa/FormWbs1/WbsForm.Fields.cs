/*
 * Partial WinForms form that shows a WBS tree whose nodes carry WbsNodeModel, WbsNodeFolder or
 * InfoModel objects in their Tag. It answers bus commands and the info-state event, and its
 * context-menu handlers act on the current or selected tree nodes. Data goes through
 * _commandSender: cell files are read as bytes with GetInfoCellDataCommand and written back with
 * SaveFileDataCommand. Work run on worker threads reaches the tree through this.Invoke. The fields
 * hold loading flags, per-WBS-code bookkeeping lists and queued per-node text, title and
 * sort-number changes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Threading;
using AxCELL50LibU;
using Newtonsoft.Json;
using SyroRex;
using AppContext = SyroRex.AppContext;
using SyroRex.Bus;
using SyroRex.Delegates;
using SyroRex.Exceptions;
using SyroRex.Ioc;
using SyroRex.Logging;
using SyroRex.Utils;
using SyroRex.WinForm.Forms;
using SyroRex.WinForm.Forms.ToastNotifications;
using SyroRex.WinForm.UserControls;
using SyroRex.Extensions;
using WelvoZo.Commands.CenterForms;
using WelvoZo.Forms.Common;
using GarroRa.Commands;
using GarroRa.Commands.InfoChangedCells;
using GarroRa.Commands2.Commons;
using GarroRa.Commands2.InfoDatas;
using GarroRa.Commands2.Mbs;
using GarroRa.Commands2.Wbs1Datas;
using GarroRa.Events;
using GarroRa.Events2.Commons;
using GarroRa.Events2.InfoDatas;
using GarroRa.FormWbs1.Common;
using GarroRa.Models;
using GarroRa.Models.Wbs1;
using GarroRa.Forms.Common;

namespace GarroRa.FormWbs1 {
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
        IEventHandler<UpdateInfoStateEvent> {

        #region 状态变量定义
        /// <summary>
        /// Node-processing state machine value; it starts Idle, and the pending node and timer work
        /// alongside it.
        /// </summary>
        private NodeProcessState _currentState = NodeProcessState.Idle;
        private TreeNode _pendingNode = null;
        private System.Windows.Forms.Timer _stateTimer = null;
        private bool _wbsLoading = false;
        private bool _wbsLoaded = false;
        private int _defaultExpandLevel = 1;

        /// <summary>
        /// Info ids whose nodes ApplyInfoNodeFont draws in bold; ids not in the set have any
        /// explicit bold font taken off.
        /// </summary>
        private ISet<long> _replacedInfoIds = new HashSet<long>();
        private Dictionary<string, Dictionary<string, string>> _wbsUnitProjectSettings = new Dictionary<string, Dictionary<string, string>>();
        /// <summary>
        /// WbsChannelTableOpen_Click walks these codes in ascending order and keeps only those that
        /// start with the current WBS node's code.
        /// </summary>
        private List<string> _hadPartWbsCodes = new List<string>();
        private List<string> _partLoadedWbsCodes = new List<string>();
        private List<string> _hadFolderWbsCodes = new List<string>();        // 有目录的WBS编码
        private List<string> _folderLoadedWbsCodes = new List<string>();     // 目录已加载的WBS编码
        /// <summary>
        /// Ids of nodes whose content has been opened; the text keeps them so node content changes
        /// can be checked.
        /// </summary>
        private List<string> _openedNodeIds = new List<string>();  //已经打开的节点ID，用于检查节点内容变更
        private int _version = 0;
        private int _versionnew = 0;
        private long _infoId_Edit = 0;
        private long _CellFileId_Edit = 0;

        private readonly object processObj_lok = new object();

        #endregion
        /// <summary>
        /// Queued text, title and sort-number changes keyed by TreeNode. Because they are
        /// dictionaries, each node has at most one pending value of each kind.
        /// </summary>
        private Dictionary<TreeNode, string> _pendingNodeUpdates = new Dictionary<TreeNode, string>();
        private Dictionary<TreeNode, string> _pendingTitleUpdates = new Dictionary<TreeNode, string>();
        private Dictionary<TreeNode, int> _pendingSortNoUpdates = new Dictionary<TreeNode, int>();
        private readonly object _updateLock = new object();

        private System.ComponentModel.IContainer components = null;

        #region Winform Designer
        /// <summary>
        /// The container, flags and ids are stored before InitializeComponent builds the controls.
        /// </summary>
        public WbsForm(long projectId, bool infoSubmitEnabled, bool cellAiAskEnabled, string cellAiAskMenuTextFormat, long loginUserId) {
            _container = AppContext.Container;
            _infoSubmitEnabled = infoSubmitEnabled;
            _cellAiAskEnabled = cellAiAskEnabled;
            _cellAiAskMenuTextFormat = cellAiAskMenuTextFormat;
            _projectId = projectId;
            _loginUserId = loginUserId;
            InitializeComponent();
        }
        #endregion

        #region ICommandHandler<ExportCommand>

        /// <summary>
        /// The dialog receives a delegate rather than a node list, so GetExportNodes runs when the
        /// dialog asks for nodes. The using block disposes the dialog once the modal call returns.
        /// </summary>
        void ICommandHandler<ExportCommand>.Handle(ExportCommand command) {
            using(var dialog = new ExportDialog(_commandSender, _eventPublisher, _logFactory, () => GetExportNodes(), true)) {
                dialog.StartPosition = FormStartPosition.CenterScreen;
                dialog.ShowDialog(this);
            }
        }
        #endregion

        #region ICommandHandler<SearchCommand>

        /// <summary>
        /// Search commands only open the search panel; the command's contents are not read.
        /// </summary>
        void ICommandHandler<SearchCommand>.Handle(SearchCommand command) {
            ShowSearch(true);
        }
        #endregion

        #region IEventHandler<UpdateInfoStateEvent>

        /// <summary>
        /// The node id is derived from the info id and looked up through the whole tree
        /// recursively; an info that is not in the tree is ignored. The new state is written into
        /// the InfoModel in the node's Tag. Table content is reopened only when that node is
        /// current, so the displayed cell reflects the new state.
        /// </summary>
        void IEventHandler<UpdateInfoStateEvent>.Handle(UpdateInfoStateEvent @event) {
            var nodeId = GetInfoNodeId(@event.InfoId);
            TreeNode[] nodes = WbsTreeView.Nodes.Find(nodeId, true);
            var node = nodes?.FirstOrDefault();
            if(node == null) {
                return;
            }

            var info = (InfoModel)node.Tag;
            info.State = @event.State;
            if(node == WbsTreeView.CurrentNode) {
                ReOpenNodeContent(node, Models.InfoCellFileType.Table);
            }
        }
        #endregion

        /// <summary>
        /// Synchronous round trip over the command bus; the bytes come from the command's
        /// ReturnCellData after it is handled.
        /// </summary>
        private byte[] GetFileData(long infoId, Models.InfoCellFileType cellFileType) {
            return _commandSender.SendAndGetResult<byte[], GetInfoCellDataCommand>(
                    new GetInfoCellDataCommand {
                        InfoId = infoId,
                        CellFileType = cellFileType
                    },
                    m => m.ReturnCellData);
        }

        /// <summary>
        /// Table, BaoYan and YuanShi saves all funnel into SaveCellFile and differ only in the file
        /// type sent.
        /// </summary>
        private void SaveTableCell(Models.InfoModel info, byte[] cellData) {
            SaveCellFile(info, Models.InfoCellFileType.Table, cellData);
        }

        private void SaveBaoYanCell(Models.InfoModel info, byte[] cellData) {
            SaveCellFile(info, Models.InfoCellFileType.BaoYan, cellData);
        }

        private void SaveYuanShiCell(Models.InfoModel info, byte[] cellData) {
            SaveCellFile(info, Models.InfoCellFileType.YuanShi, cellData);
        }

        /// <summary>
        /// Send does not return a result, so nothing here confirms the save.
        /// </summary>
        private void SaveCellFile(Models.InfoModel info, Models.InfoCellFileType cellFileType, byte[] cellData) {
            _commandSender.Send<SaveFileDataCommand>(
                new SaveFileDataCommand {
                    InfoId = info.Id,
                    CellFileType = cellFileType,
                    FileData = cellData
                });
        }

        /// <summary>
        /// Visits every sheet of the cell control and returns how many cells changed, not how many
        /// occurrences were replaced. In exact mode a cell must equal keywords and its whole text
        /// is swapped. Otherwise every occurrence inside the text is replaced, so "AxA" with
        /// keywords "A" and replacement "B" becomes "BxB" and adds 1 to the count.
        /// </summary>
        private int ReplaceCellText(AxCell cell, string keywords, string replaceText, bool isExactMatch) {
            var findCount = 0;

            //遍历每一个Sheet
            var totalSheets = cell.GetTotalSheets();
            for(var sheets = 0; sheets < totalSheets; sheets++) {
                var sheetCols = cell.GetCols(sheets);
                var sheetRows = cell.GetRows(sheets);

                //遍历每一行
                for(var rows = 0; rows < sheetCols; rows++) {
                    //遍历每一列
                    for(var cols = 0; cols < sheetRows; cols++) {
                        var cellText = cell.GetCellString(rows, cols, sheets);
                        // Blank or whitespace-only cells are skipped before any comparison.
                        if(cellText.IsNullOrWhiteSpace()) {
                            continue;
                        }

                        //是否精确匹配
                        if(isExactMatch) {
                            //是否相等
                            if(cellText == keywords) {
                                cell.SetCellString(rows, cols, sheets, replaceText);
                                findCount++;
                            }
                        } else {
                            //是否包含
                            if(cellText.IndexOf(keywords) > -1) {
                                cell.SetCellString(rows, cols, sheets, cellText.Replace(keywords, replaceText));
                                findCount++;
                            }
                        }
                    }
                }
            }

            return findCount;
        }

        /// <summary>
        /// A null info is treated as an empty title. The callback runs only on a match, and it
        /// receives the title with every occurrence replaced, so "Wall A" with keywords "A" and
        /// replacement "B" gives "Wall B" in contains mode.
        /// </summary>
        private void ReplaceInfoTitle(GarroRa.Models.InfoModel info, string keywords, bool isExactMatch, string replaceText, Action<string> updateTitleAction) {
            var text = info?.Title ?? string.Empty;
            var isMatch = isExactMatch ? text == keywords : text.Contains(keywords);
            if(!isMatch) {
                return;
            }

            updateTitleAction.Invoke(text.Replace(keywords, replaceText));
        }

        private void RefreshInfoNodeText(TreeNode node, InfoModel info) {
            // The model-node lookup runs on the calling thread; only the node changes are
            // marshalled to the UI thread.
            var mbNode = _commandSender.SendAndGetResult<UniteMbNodeModel, GetUniteMbNodeCommand>(
                new GetUniteMbNodeCommand {
                    OfficialMb = info.OfficialMb,
                    MbNodeId = info.MbNodeId
                },
                m => m.ReturnInfo);
            this.Invoke(() => {
                node.Text = GetInfoNodeTitle(info, mbNode);
                ApplyInfoNodeFont(node, info.Id);
                // Invalidating just the node's bounds and then calling Update repaints that row at
                // once instead of waiting for the next paint cycle.
                WbsTreeView.Invalidate(node.Bounds);
                WbsTreeView.Update();
            });
        }

        /// <summary>
        /// The base font is the node's own font or else the tree's font. Bold is added only when
        /// missing and keeps the other style bits. Bold is removed only when the node has its own
        /// bold font, by building a non-bold copy of the tree font.
        /// </summary>
        private void ApplyInfoNodeFont(TreeNode node, long infoId) {
            var baseFont = node.NodeFont ?? WbsTreeView.Font;
            if(baseFont == null) {
                return;
            }

            if(_replacedInfoIds.Contains(infoId)) {
                if((baseFont.Style & FontStyle.Bold) != FontStyle.Bold) {
                    node.NodeFont = new Font(baseFont, baseFont.Style | FontStyle.Bold);
                }
            } else if(node.NodeFont != null && (node.NodeFont.Style & FontStyle.Bold) == FontStyle.Bold) {
                node.NodeFont = new Font(WbsTreeView.Font, WbsTreeView.Font.Style & ~FontStyle.Bold);
            }
        }

        /// <summary>
        /// Same repaint as RefreshInfoNodeText but leaves the node text unchanged.
        /// </summary>
        private void RefreshInfoNodeFont(TreeNode node, long infoId) {
            this.Invoke(() => {
                ApplyInfoNodeFont(node, infoId);
                WbsTreeView.Invalidate(node.Bounds);
                WbsTreeView.Update();
            });
        }

        /// <summary>
        /// Needs at least one recorded part code and a current node tagged WbsNodeModel. Each
        /// matching code's node is found, scrolled into view, expanded and collected. A worker then
        /// revisits the collected nodes on the UI thread, expands their children and scans each
        /// grandchild's table cell.
        /// </summary>
        private void WbsChannelTableOpen_Click(object sender, EventArgs e) {

            if(!(_hadPartWbsCodes?.Count > 0)) {
                return;
            }
            var node = this.WbsTreeView.CurrentNode;
            if(node == null || (node.Tag is WbsNodeModel) == false) {
                return;
            }
            var wbsNodeModel = (WbsNodeModel)node.Tag;
            var mapNodes = new List<TreeNode>();
            foreach(var code in _hadPartWbsCodes.OrderByAsc(m => m)) {
                if(!code.StartsWith(wbsNodeModel.Code)) {
                    continue;
                }
                var wbsNodeId = GetWbsNodeId(code);
                var nodes = WbsTreeView.Nodes.Find(wbsNodeId, true);
                var wbsNode = nodes?.FirstOrDefault();
                if(wbsNode == null) {
                    continue;
                }
                // EnsureVisible also expands ancestors, so the nested code nodes can be reached in
                // the tree.
                wbsNode.EnsureVisible();
                wbsNode.Expand();
                mapNodes.Add(wbsNode);
            }
            if(mapNodes.Count > 0) {
                GarroRa.Utils.ThreadUtils.QueueUserWorkItem(() => {
                    // Joining the current thread with a timeout simply blocks for 500 ms, because
                    // a thread cannot end while it waits on itself.
                    Thread.CurrentThread.Join(500);
                    foreach(var wbsNode in mapNodes) {

                        this.Invoke(() => {
                            wbsNode.Expand();
                            foreach(TreeNode node1 in wbsNode.Nodes) {
                                node1.Expand();
                                if(node1.Nodes.Count > 0) {
                                    foreach(var item in node1.Nodes) {
                                        TreeNode paneChid = (TreeNode)item;
                                        // A grandchild with a null Tag is skipped; the loading and
                                        // scanning below run on the UI thread inside Invoke.
                                        InfoModel infomd = ((InfoModel)paneChid.Tag);
                                        if(infomd != null) {
                                            byte[] cellDataTable = GetFileData(infomd.Id, Models.InfoCellFileType.Table);
                                            AxCELL50LibU.AxCell cellNetwork2 = NortaNia.CellUtils.CreateCell(cellDataTable);
                                            var list = NortaNia.CellUtils.GetCellPositions(cellNetwork2);
                                            foreach(var data in list) {
                                                // 获取单元格内容
                                                string textValue = SyroRex.Utils.StringUtils.ClearSpaceAndMore(NortaNia.CellUtils.GetCellString(cellNetwork2, data));
                                                // Strips spaces, full-width spaces, tabs and line
                                                // breaks, and folds full-width parentheses and colon
                                                // to ASCII. A cell reading "测 ：" therefore becomes
                                                // "测:" before the marker test.
                                                textValue = textValue.Replace(" ", "").Replace("\n", "").Replace("　", "").Replace("\r\n", "").Replace("  ", "").Replace("\t", "")
                                                        .Replace("（", "(").Replace("）", ")")
                                                        .Replace("：", ":");
                                                // 检查是否为“测”标记（支持多种格式：纯“测”、“测：”、“测:”）
                                                if(textValue == "测：" || textValue == "测:" || textValue == "测") {
                                                    // 获取当前位置右侧的下一个单元格
                                                    NortaNia.Models.CellPosition pos = NortaNia.CellUtils.GetNextPosition(cellNetwork2, data, NortaNia.CellUtils.NextPositionDirection.Right);
                                                    // Saving happens only when the marker has a cell to
                                                    // its right; the whole table content is sent as the
                                                    // new file data.
                                                    if(pos != null) {
                                                        // 保存更新后的单元格数据
                                                        _commandSender.Send<SaveFileDataCommand>(
                                                                new SaveFileDataCommand {
                                                                    InfoId = infomd.Id,
                                                                    FileData = NortaNia.CellUtils.GetContent(cellNetwork2),
                                                                    CellFileType = Models.InfoCellFileType.Table
                                                                });
                                                        // Clearing the modified flag after the send marks
                                                        // the cell's current content as saved.
                                                        NortaNia.CellUtils.SetModified(cellNetwork2, false);
                                                    }
                                                }

                                            }
                                        }
                                    }

                                }
                            }
                        });

                    }
                }, null);
            }
   
        }

        /// <summary>
        /// Any open cell is saved first, so the submitted data includes unsaved edits. Infos and
        /// model nodes are gathered from every selected node, and nothing opens when no info is
        /// found.
        /// </summary>
        private void InfoSubmitFilterSignMenuItem_Click(object sender, EventArgs e) {
            this._commandSender.Send<SaveCellIfOpenCommand>(new SaveCellIfOpenCommand());
            var infos = new List<InfoModel>();
            var mbNodes = new List<MbNodeModel>();
            foreach(var item in WbsTreeView.SelectedNodes) {
                FindInfoModelNodes(item, infos);
                FindInfoMbNodes(item, mbNodes);
            }
            if(infos.Count == 0) {
                return;
            }
            this.Invoke(() => {

                FilterInfo filterinfo = null;
                // filterinfo is declared before it is assigned so the callback can capture it and
                // close the dialog after submitting. An empty or null selection leaves the dialog
                // open.
                filterinfo = new FilterInfo(mbNodes, infos, (selectedInfos) => {
                    if(selectedInfos != null && selectedInfos.Count > 0) {
                        InfosSubmit(selectedInfos, true);
                        this.Invoke(() => {
                            filterinfo.Close();
                        });
                    }
                });
                filterinfo.StartPosition = FormStartPosition.CenterScreen;
                filterinfo.ShowDialog();
            });
        }

        /// <summary>
        /// Acts only on a current node tagged InfoModel. The part list is reloaded with
        /// MustRefresh, and its infos are searched for the same id, stopping at the first part that
        /// holds it.
        /// </summary>
        private void updateSignState_Click(object sender, EventArgs e) {
            // 右键菜单操作（更新单个节点）
            var node = this.WbsTreeView.CurrentNode;
            if(node == null) {
                return;
            }
            try {
                ProgressTaskForm.Start("状态更新", false,
                        (progressReport, checkCancel, f) => {
                            //看当前节点类型
                            if(node.Tag is InfoModel) {
                                progressReport(-1, "更新中...");
                                var info = (InfoModel)node.Tag;
                                var partModels = _commandSender.SendAndGetResult<List<PartModel>, GetOrLoadPartCommand>(
                                          new GetOrLoadPartCommand { MustRefresh = true },
                                          m => m.ReturnList);
                                // The search result replaces this placeholder on every loop pass,
                                // so after the loop it holds the last lookup.
                                var infoModel = new InfoModel();
                                foreach(var part in partModels) {
                                    infoModel = part.Infos?.Find(m => m.Id == info.Id);
                                    if(infoModel != null) {
                                        break;
                                    }
                                }
                                progressReport(60, "更新中...");
                                this.Invoke(() => {
                                    if(infoModel == null) {
                                        return;
                                    }
                                    var state = infoModel.State.GetDisplay();
                                    var str = "";
                                    if(node.Text.Contains("【")) {
                                        // str holds the text from the first "【" to the end; for
                                        // "X【T】" it is "【T】".
                                        str = node.Text.Substring(node.Text.IndexOf("【"), node.Text.Length - node.Text.IndexOf("【"));
                                    }
                                    // When the text has a "[" prefix and lacks the current state
                                    // display, the state prefix is rebuilt. The old prefix is
                                    // taken as exactly four characters, so "[草稿]Title" becomes "["
                                    // + state + "]Title".
                                    if(infoModel != null && !node.Text.Contains(state) && node.Text.Contains("[")) {
                                        var title = "[" + state + "]" + node.Text.Substring(4, node.Text.Length - 4);
                                        var newText = title;
                                        SafeUpdateNodeTextBatch(node, newText);
                                    } else {
                                        // Otherwise the title between 【】 is compared with the
                                        // refreshed title, and the part before "【" is kept while
                                        // the bracketed title is rewritten.
                                        if(infoModel.Title != str.Replace("【", "").Replace("】", "")) {
                                            string a = node.Text.Substring(0, node.Text.IndexOf("【"));
                                            string newText = a + "【" + infoModel.Title + "】";
                                            SafeUpdateNodeTextBatch(node, newText);
                                        }
                                    }

                                });
                                progressReport(100, "更新完成");
                            }
                        }, null, null, null, null, 500);
            } catch(Exception) {
                // Exceptions that reach this catch are reported only as a generic error
                // notification.
                _commandSender.Send<ShowNotifyCommand>(new ShowNotifyCommand {
                    Content = "更新失败",
                    IconType = IconType.Error
                });
            }
        }


        private void addFloder_Click(object sender, EventArgs e) {
            // 右键菜单操作（添加单个文件夹）
            var node = this.WbsTreeView.CurrentNode;
            if(node == null) {
                return;
            }
            // The dialog's validator throws BizException on empty input. OK returns only the
            // non-empty entries, and cancel returns null, which ends the handler.
            var folderNames = this.Invoke(() => {
                using(var form = new MultipleTextForm((values) => {
                    if(values == null || values.Length == 0) {
                        throw new BizException("请输入目录名称");
                    }
                })) {
                    form.StartPosition = FormStartPosition.CenterParent;
                    form.Text = "新建目录";
                    if(form.ShowDialog(this) == DialogResult.OK) {
                        return form.InputTexts.XFindAll(m => !string.IsNullOrEmpty(m));
                    }
                    return null;
                }
            });
            if(!(folderNames?.Count > 0)) return;
            string node_Code = "";
            string node_Code_Parent = "";

            // Only WBS nodes can receive folders; any other Tag type throws
            // ArgumentOutOfRangeException after the names were entered.
            if(node.Tag is WbsNodeModel) {
                var wbsNodeModel = (WbsNodeModel)node.Tag;
                node_Code = wbsNodeModel.Code;
                node_Code_Parent = wbsNodeModel.ParentCode;
            } else {
                throw new ArgumentOutOfRangeException("Tag");
            }
            // The task reports indeterminate progress, reads the folder count, then reports
            // completion, with a 500 ms minimum display time.
            ProgressTaskForm.Start("新建目录", false,
                (progressReport, checkCancel, f) => {
                    progressReport(-1, "");
                    var total = folderNames.Count;
                    progressReport(100, "");
                },
                (f) => {
                }, null, null, _log, 500);
        }



        /// <summary>
        /// A null current node is passed on as is; StartFolderAddInfo decides what to do with it.
        /// </summary>
        private void AddFolderInfoMenu_Click(object sender, EventArgs e) {
            var parentNode = this.WbsTreeView.CurrentNode;
            StartFolderAddInfo(parentNode);
        }

        /// <summary>
        /// Deletes only info nodes whose parent is a WbsNodeFolder; every other selected node is
        /// skipped. Each deletion sends the folder id, WBS code and info id, then removes the tree
        /// node on the UI thread, so earlier deletions stay in place if a later one fails.
        /// </summary>
        private void DeleteMenuTwo_Click(object sender, EventArgs e) {
            var nodes = this.WbsTreeView.SelectedNodes;
            if(nodes.Count == 0) {
                return;
            }
            if(MessageBox.Show("确定删除选中的数据吗？", "删除", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) != DialogResult.OK) {
                return;
            }
            LoadingTaskForm.Start("删除", true,
                (progressReport, checkChacel, f) => {
                    foreach(var node in nodes) {

                        if((node.Tag is InfoModel)) {
                            if(!(node.Parent?.Tag is WbsNodeFolder)) {
                                continue;
                            }
                            var folder = (WbsNodeFolder)node.Parent.Tag;
                            var info = (InfoModel)node.Tag;
                            _commandSender.Send<DeleteFolderInfoCommand>(
                              new DeleteFolderInfoCommand {
                                  WbsNodeId = folder.Id,
                                  WbsCode = folder.WbsCode,
                                  InfoId = info.Id
                              });

                        } else {
                            continue;
                        }
                        // 节点删除代码
                        this.Invoke(() => {
                            node.Remove();
                        });
                    }
                }, (f) => {
                    // The loading form closes itself on the UI thread once every node has been
                    // processed.
                    this.Invoke(() => {
                        f.Close();
                    });
                }, (ex, f) => {
                    // The failure notice appends the exception message, and the loading form is
                    // shown for at least 300 ms.
                    _commandSender.Send<ShowNotifyCommand>(new ShowNotifyCommand() { Content = "删除失败" + ex.Message, IconType = IconType.Error });
                }, null, log: null, minTime: 300);

        }
    }
}
