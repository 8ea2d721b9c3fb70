/*
 * A modal dialog for choosing a table: a tree on the left lists national and province tables plus
 * self-built templates, and the cell control on the right previews and edits whichever table is
 * selected. The constructor narrows the official list to non-province tables and the user's
 * province. The tree is built when the dialog is first shown. Each selection loads the table into
 * the shared AxCell and fills it through commands sent with _commandSender. Cell edit, delete and
 * double-click events are routed to the lambdas built by GetCellAllowChangeFunc2 and
 * GetCellDoubleClickAction. Submit saves the cell into ReturnResult and closes the dialog with OK.
 */
using AxCELL50LibU;
using NortaNia;
using NortaNia.Model;
using NortaNia.Models;
using BraroRia;
using BraroRia.BaoYan;
using BraroRia.Commands.Common;
using BraroRia.Commands.Links;
using BraroRia.Links;
using WelvoZo.Forms.Common;
using WelvoZo.Models;
using GarroRa.Commands.AppDatas;
using GarroRa.Commands.AppSettings;
using GarroRa.Commands.Links;
using GarroRa.Commands2.BaoYanDans;
using GarroRa.Commands2.Mbs;
using GarroRa.Forms.Common.BaoYanDataSettings;
using GarroRa.Forms.Common.BaoYans;
using GarroRa.Models;
using GarroRa.Utils;
using SyveNor;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SyroRex.Bus;
using SyroRex.Delegates;
using SyroRex.Extensions;
using SyroRex.Logging;
using SyroRex.Utils;
using SyroRex.WinForm.Dialogs;
using SyroRex.WinForm.Forms;

namespace GarroRa.Forms.Common
{
    public partial class SelectTableForBYDDialog : DialogBase
    {
        /// <summary>
        /// Returned by the allow-change lambdas for a cell that carries a link note. A null result
        /// means the edit or delete is approved with no follow-up step.
        /// </summary>
        public class AllowChangeResult
        {
            /// <summary>
            ///     true:可以改变
            /// </summary>
            public bool AllowChange { get; set; }

            /// <summary>
            /// Follow-up work that Cell_AllowEditCell and Cell_AllowDelCell invoke after setting
            /// e.approve, whether or not the change was refused. In the shown lambdas it opens a
            /// settings dialog or a message box for the cell.
            /// </summary>
            public XAction NextAction { get; set; }
        }

        /// <summary>
        /// What the caller reads after the dialog returns OK. It stays null when the user closes
        /// the dialog without submitting.
        /// </summary>
        public class ResultModel
        {
            /// <summary>
            /// For an official table this is the table Id. For a self-built template it is the
            /// template Title, the same value as TableName.
            /// </summary>
            public string TableKey { get; set; }
            public string TableName { get; set; }
            /// <summary>
            /// Workbook bytes taken from the cell control after SaveEdit, so they include the
            /// user's edits and everything the fill commands wrote.
            /// </summary>
            public byte[] CellContent { get; set; }
        }

        /// <summary>
        /// Every lookup and every fill in this dialog goes through this sender: province info, link
        /// paths, node cell data, settings and the various Fill commands.
        /// </summary>
        private ICommandSender _commandSender;
        private ILog _log;

        /// <summary>
        /// Kept across selections. OpenOfficialCell sets each one only while it is still null, and
        /// OpenSelfCell reuses whatever an earlier official open left here.
        /// </summary>
        private BydWorkNameDataSettings _bydWorkNameDataSettings;
        private BydTableNameDataSettings _bydTableNameDataSettings;

        /// <summary>
        /// Context from the caller: work and part names, the original table title and an optional
        /// date. Each table that is opened gets these written into it.
        /// </summary>
        private string _infoFbfxName;
        private string _infoPartName;
        private string _originalTableName;
        private DateTime? _infoDate;

        /// <summary>
        /// Already passed through FillRealTableName, so it holds only non-province tables and
        /// tables of the user's own province, each with RealTableName set.
        /// </summary>
        private List<SelectTableModel> _officialTables;
        private List<BaoYanDanModel> _selfBYDMbsTables;

        /// <summary>
        /// Both are keyed by a link note. The getter returns newline-separated content for that
        /// note, and the setter stores the edited list back for it.
        /// </summary>
        private XFunc<string, string> _getLinkContentFunc;
        private XAction<string, string> _saveLinkContentAction;

        /// <summary>
        /// Compared against tree node Names: an official table's Id, or a self-built node name of
        /// the form baoyandanmbnode_{id}.
        /// </summary>
        private string _defaultId;
        private List<String> _autoFillTagIds = LinkCodes.AutoFillTagIds;

        /// <summary>
        /// Created in the constructor inside panel3. It is the one cell control used for every
        /// table the user previews.
        /// </summary>
        private AxCell Cell;

        /// <summary>
        /// Set only by SubmitOfficial and SubmitSelf, just before DialogResult becomes OK.
        /// </summary>
        public ResultModel ReturnResult { get; private set; }

        /// <summary>
        /// 构造函数
        /// </summary>
        public SelectTableForBYDDialog(
            ICommandSender commandSender,
            ILogFactory logFactory,
            string infoFbfxName,
            string infoPartName,
            string originalTableName,
            DateTime? infoDate,
            List<SelectTableModel> tables,
            List<BaoYanDanModel> selfTables,
            XFunc<string, string> getLinkContentFunc,
            XAction<string, string> saveLinkContentAction,
            string defaultId = null
            )
        {
            // The command sender has to be assigned before FillRealTableName runs a few lines
            // below, because that method sends GetUserProvinceInfoForBYDCommand through it.
            this._commandSender = commandSender;
            this._log = logFactory.Create<SelectTableForBYDDialog>();

            this._infoFbfxName = infoFbfxName;
            this._infoPartName = infoPartName;
            this._originalTableName = originalTableName;
            this._infoDate = infoDate;

            // Province tables from other provinces are dropped here, once, for the whole life of
            // the dialog.
            this._officialTables = FillRealTableName(tables);
            this._selfBYDMbsTables = selfTables;

            this._getLinkContentFunc = getLinkContentFunc;
            this._saveLinkContentAction = saveLinkContentAction;

            this._defaultId = defaultId;

            if (this.Height > Screen.PrimaryScreen.WorkingArea.Height)
            {
                this.Height = Screen.PrimaryScreen.WorkingArea.Height;
            }
            InitializeComponent();
            // This must follow InitializeComponent, because panel3 exists only after the designer
            // code has created it.
            this.Cell = CellUtils.CreateCellToControl(this.panel3);
            this.Cell.Dock = DockStyle.Fill;
        }

        protected override bool HandleEnterKey => false;

        /// <summary>
        /// 映射表格树节点
        /// </summary>
        private TreeNode MappingTableTreeNode(SelectTableModel table)
        {
            // Node Name is the table Id, which makes Nodes.Find with _defaultId able to locate
            // official tables. Tag keeps the model, and Submit and AfterSelect branch on its type.
            var node = new TreeNode();
            node.Text = table.RealTableName;
            node.Name = table.Id;
            node.Tag = table;
            if (table.IsFolder)
            {
                node.ImageKey = FolderImageKey;
                node.SelectedImageKey = FolderImageKey;
            }
            else
            {
                node.ImageKey = ShiImageKey;
                node.SelectedImageKey = ShiImageKey;
            }
            return node;
        }

        /// <summary>
        /// 映射文件夹树节点
        /// </summary>
        private TreeNode MappingFolderTreeNode(string provinceName)
        {
            // Builds the same text as the province folders in BindOfficialView but sets no Tag.
            // contextMenuStrip1_Opening cancels the menu for a node without a Tag.
            var node = new TreeNode();
            node.Text = provinceName + "省标";
            node.Name = provinceName;
            node.ImageKey = FolderImageKey;
            node.SelectedImageKey = FolderImageKey;
            return node;
        }

        /// <summary>
        /// 映射自建模板报验单树节点
        /// </summary>
        /// <param name="mbNode"></param>
        /// <returns></returns>
        private TreeNode MappingBaoYanDanNodeTreeNode(BaoYanDanModel mbNode)
        {
            var node = new TreeNode();
            node.Text = mbNode.Title;
            // The name gets a prefix so a self-built id cannot collide with an official table Id
            // when Nodes.Find searches the whole tree.
            node.Name = GetBaoYanDanMbNodeTreeNodeName(mbNode.Id);
            node.Tag = mbNode;
            if (mbNode.Type == BaoYanDanType.Folder)
            {
                node.ImageKey = FolderImageKey;
                node.SelectedImageKey = FolderImageKey;
            }
            else
            {
                node.ImageKey = ShiImageKey;
                node.SelectedImageKey = ShiImageKey;
            }
            return node;
        }

        /// <summary>
        /// Parent of every self-built template node. It is set in LoadTreeNode before
        /// BindSelfTreeView adds children to it.
        /// </summary>
        private TreeNode _selfBYDRootNode;

        /// <summary>
        /// 创建自建模板报验单树节点
        /// </summary>
        /// <returns></returns>
        private TreeNode CreateSelfBYDMbRootNode()
        {
            var node = new TreeNode();
            node.Text = "自建模板报验单";
            node.Name = BaoYanDanMbRootTreeNodeId;
            // A folder-typed tag lets AfterSelect hide the cell for this node and lets SubmitSelf
            // ignore it. With no tag, the casts to BaoYanDanModel there would not find a model.
            node.Tag = new BaoYanDanModel() { Type = BaoYanDanType.Folder };
            node.ImageKey = FolderImageKey;
            node.SelectedImageKey = FolderImageKey;
            return node;
        }

        private string GetBaoYanDanMbNodeTreeNodeName(long nodeId)
        {
            // For example, node id 42 gives "baoyandanmbnode_42". SetDefaultMenuItem_Click sends
            // this node name as the key for self-built templates.
            return string.Format("baoyandanmbnode_{0}", nodeId);
        }

        /// <summary>
        /// 绑定子节点
        /// </summary>
        /// <param name="parentNode"></param>
        private void BindMBChildTreeViewAndContinue(TreeNode parentNode, List<SelectTableModel> infos)
        {
            // Depth-first: children are those whose ParentId equals the parent tag's Id. They keep
            // their order in the list, and each one is expanded before the next sibling is added.
            var parentNodeTag = (SelectTableModel) parentNode.Tag;
            var findRs = infos.FindAll(m => m.ParentId == parentNodeTag.Id);
            foreach (var m in findRs)
            {
                var childNode = MappingTableTreeNode(m);
                parentNode.Nodes.Add(childNode);

                BindMBChildTreeViewAndContinue(childNode, infos);
            }
        }

        /// <summary>
        /// 绑定子节点
        /// </summary>
        /// <param name="parentNode"></param>
        private void BindBYDMBChildTreeViewAndContinue(TreeNode parentNode, List<BaoYanDanModel> infos)
        {
            // The same walk as BindMBChildTreeViewAndContinue, but over self-built templates. Only
            // the top level is sorted, in BindSelfTreeView, so deeper levels follow list order.
            BaoYanDanModel parentNodeTag = (BaoYanDanModel) parentNode.Tag;
            var findRs = infos.FindAll(m => m.ParentId == parentNodeTag.Id);
            foreach (var m in findRs)
            {
                var childNode = MappingBaoYanDanNodeTreeNode(m);
                parentNode.Nodes.Add(childNode);

                BindBYDMBChildTreeViewAndContinue(childNode, infos);
            }
        }

        /// <summary>
        /// 加载树节点
        /// </summary>
        private void LoadTreeNode()
        {
            // The official nodes go in first, then the self-built root. BindSelfTreeView runs last
            // because its default-node search must see both trees.
            BindOfficialView();

            _selfBYDRootNode = CreateSelfBYDMbRootNode();
            TableTreeView.Nodes.Add(_selfBYDRootNode);

            BindSelfTreeView();
        }

        const string NationFolderTitle = "国标报验单模板";
        const string FolderImageKey = "folder";
        const string ShiImageKey = "shi";
        const string BaoYanDanMbRootTreeNodeId = "baoYanDan_root";

        private TreeNode _defaultNode;

        private void BindSelfTreeView()
        {
            if (this._selfBYDMbsTables == null)
            {
                return;
            }
            // Roots are templates with a null ParentId, sorted by SortNo and then Id through the
            // OrderBy extension. Each root is then expanded recursively.
            var parentData = this._selfBYDMbsTables.FindAll(m => m.ParentId == null);
            var sortData = parentData.OrderBy(m => m.SortNo, true, m => m.Id, true);
            foreach (var m in sortData)
            {
                var childNode = MappingBaoYanDanNodeTreeNode(m);
                _selfBYDRootNode.Nodes.Add(childNode);

                BindBYDMBChildTreeViewAndContinue(childNode, this._selfBYDMbsTables);
            }

            if (!String.IsNullOrEmpty(this._defaultId))
            {
                // Find searches all levels by node Name. If several match, only the first is used,
                // and a missing match leaves _defaultNode null.
                this._defaultNode = TableTreeView.Nodes.Find(this._defaultId, true)?.FirstOrDefault();
            }
            if (this._defaultNode != null)
            {
                // Setting SelectedNode raises AfterSelect, so the default table loads into the
                // cell as soon as the tree is built.
                TableTreeView.SelectedNode = this._defaultNode;
                this._defaultNode.ForeColor = Color.Red;
                this._defaultNode.EnsureVisible();
            }
        }

        /// <summary>
        /// 绑定国标省标视图
        /// </summary>
        private void BindOfficialView()
        {
            if (this._officialTables == null)
            {
                return;
            }
            // After FillRealTableName, these are the user's province tables only.
            var provinceTables = this._officialTables.FindAll(m => m.isProvinceStandard == true);

            // A synthetic folder whose Id equals its title. Every non-province table is added
            // directly under it, flat, with no ParentId nesting.
            var nationStandardNode = MappingTableTreeNode(new SelectTableModel()
            {
                Id = NationFolderTitle,
                ParentId = null,
                Title = NationFolderTitle,
                RealTableName = NationFolderTitle,
                isProvinceStandard = false,
                ProvinceStandard = null,
                IsFolder = true
            }
            );
            TableTreeView.Nodes.Add(nationStandardNode);
            foreach (var m in this._officialTables)
            {
                if (m.isProvinceStandard == true)
                {
                    continue;
                }
                nationStandardNode.Nodes.Add(MappingTableTreeNode(m));
            }

            // Each distinct ProvinceStandard value gets one folder. Its node Name is the province
            // string, which the loop below compares against m.ProvinceStandard.
            var allProvinces = this.GetAllProvinces();
            foreach (var province in allProvinces) //创建各省份节点，并将省份的所有文件放入其中
            {
                var provinceNode = MappingTableTreeNode(new SelectTableModel()
                {
                    Id = province,
                    ParentId = null,
                    Title = province,
                    RealTableName = province + "省标",
                    isProvinceStandard = false,
                    ProvinceStandard = null,
                    IsFolder = true
                }
                );

                foreach (var m in provinceTables)
                {
                    if (m.ProvinceStandard != provinceNode.Name)
                    {
                        continue;
                    }
                    // Rewrites the model's ParentId to the province name so the model matches its
                    // place in the tree.
                    m.ParentId = province;
                    provinceNode.Nodes.Add(MappingTableTreeNode(m));
                }
                TableTreeView.Nodes.Add(provinceNode);
            }
            TableTreeView.Focus();
        }

        /// <summary>
        /// 获取所有省份
        /// </summary>
        /// <returns></returns>
        private List<string> GetAllProvinces()
        {
            // Keeps first-seen order and skips repeats. The comparison is ordinal and
            // case-sensitive, so the same province spelled with different case would produce two
            // folders.
            var strsList = new List<string>();
            foreach (var m in this._officialTables)
            {
                if (m.isProvinceStandard == false)
                {
                    continue;
                }

                string provinceStandard = m.ProvinceStandard;

                if (!strsList.Contains(provinceStandard))
                {
                    strsList.Add(provinceStandard);
                }
            }

            return strsList;
        }

        private XAction<AxCell, CellPosition> GetCellDoubleClickAction()
        {
            // The checks run in order and the first match decides the outcome. Date-styled cells
            // and certain date notes open the date picker. Images, unlinked cells, empty notes,
            // auto-fill notes, e901, e902 and any other note starting with lowercase "e" do
            // nothing. Every other note opens the link content selector.
            return (cell, position) =>
            {
                int col = position.Col;
                int row = position.Row;
                int sheet = position.Sheet;

                // A date style of 12 goes straight to the date picker, before any link is checked.
                if (cell.GetCellDateStyle(col, row, sheet) == 12)
                {
                    CommonUtils.ShowDateSet(cell, position);
                    return;
                }

                if (CellUtils.GetInputType(cell, sheet, col, row) == InputType.Image)
                {
                    return;
                }

                var linkModel = LinkUtils.GetCellLinkModel(cell, col, row, sheet);
                if (linkModel == null) //没有关联日历表的
                {
                    return;
                }

                if (String.IsNullOrEmpty(linkModel.Note))
                {
                    return;
                }

                // Auto-fill notes are handled on edit by the allow-change lambda, so double-click
                // leaves them alone.
                if (this._autoFillTagIds.Contains(linkModel.Note))
                {
                    return;
                }

                // e901 and e902 open their settings dialogs on edit through
                // GetCellAllowChangeFunc2, not on double-click.
                if (linkModel.Note == "e901" || linkModel.Note == "e902")
                {
                    return;
                }

                if ("e1".Equals(linkModel.Note, StringComparison.OrdinalIgnoreCase)) //施工日期
                {
                    CommonUtils.ShowDateSet(cell, position);
                    return;
                }

                if ("e13".Equals(linkModel.Note, StringComparison.OrdinalIgnoreCase)) //检查日期
                {
                    CommonUtils.ShowDateSet(cell, position);
                    return;
                }

                if (LinkCodes.SpecialSNotes.IsStructuredDate(linkModel.Note))
                {
                    CommonUtils.ShowDateSet(cell, position);
                    return;
                }

                // StartsWith here is case-sensitive, while the e1 and e13 checks above ignore
                // case. A note such as "E5" therefore falls through to the selector.
                if (linkModel.Note.StartsWith("e"))
                {
                    return;
                }

                // The note is used as the link id to get the path text shown in the selector.
                var pathString = this._commandSender.SendAndGetResult(
                    new GetLinkPathStringCommand()
                    {
                        LinkId = linkModel.Note,
                    },
                    m => m.ReturnPathString);

                var cellString = CellUtils.GetCellString(cell, position);
                var cellReadonly = false;

                // Choices are loaded lazily from _getLinkContentFunc and split on CR and LF
                // characters with empty entries removed, so blank lines are dropped. Saved choices
                // are joined with NewLine, and a null list is stored as an empty string.
                using (var selectorDialog = new LinkContentSelectDialog(pathString,
                           () => this._getLinkContentFunc.Invoke(linkModel.Note)
                               ?.Split(Environment.NewLine.ToCharArray(), StringSplitOptions.RemoveEmptyEntries),
                           cellString,
                           (newSettingValues) =>
                           {
                               var newSettingValueString = newSettingValues == null
                                   ? string.Empty
                                   : String.Join(Environment.NewLine, newSettingValues);
                               this._saveLinkContentAction.Invoke(linkModel.Note, newSettingValueString);
                           },
                           !cellReadonly))
                {
                    selectorDialog.StartPosition = FormStartPosition.CenterScreen;
                    if (selectorDialog.ShowDialog(this) != DialogResult.OK)
                    {
                        return;
                    }

                    // The cell changes only on OK. SaveEdit commits the value that was written.
                    cell.SetCellString(col, row, sheet, selectorDialog.ReturnContent);
                    cell.SaveEdit();
                }
            };
        }

        /// <summary>
        /// The older variant. It works from BaoYanModel settings read from the cell and picks a
        /// dialog from the part and work names. It has the same three cases as
        /// GetCellAllowChangeFunc2, which the cell events use.
        /// </summary>
        private XFunc<AllowChangeResult, AxCell, CellPosition> GetCellAllowChangeFunc()
        {
            return (cell, position) =>
            {
                var linkModel = LinkUtils.GetCellLinkModel(cell, position);
                if (linkModel != null)
                {
                    if (linkModel.Note == "e901")
                    {
                        return new AllowChangeResult()
                        {
                            AllowChange = false,
                            NextAction = () =>
                            {
                                ThreadUtils.Execute(this, this._log, this._commandSender, () =>
                                {
                                    this.Invoke(() =>
                                    {
                                        // A cell with no stored setting gets one with both
                                        // auto-fill flags false, so the form opens in manual mode.
                                        var baoJiaTableInfo = BaoYanModel.GetBaoYanSetting(cell);
                                        if (baoJiaTableInfo == null)
                                        {
                                            baoJiaTableInfo = new BaoYanModel();
                                            baoJiaTableInfo.TableNameAutoFill = false;
                                            baoJiaTableInfo.WorkNameAutoFill = false;
                                        }

                                        // The current cell text is passed only when auto-fill is
                                        // off. In auto-fill mode the form gets null instead.
                                        using (var dialog = new TableNameSettingForm(this._infoFbfxName,
                                                   baoJiaTableInfo.TableNameAutoFill,
                                                   baoJiaTableInfo.TableNameAutoFillSubffix,
                                                   baoJiaTableInfo.TableNameAutoFill
                                                       ? null
                                                       : CellUtils.GetCellString(cell, position)))
                                        {
                                            dialog.StartPosition = FormStartPosition.CenterParent;
                                            if (dialog.ShowDialog(this) == DialogResult.OK)
                                            {
                                                // In manual mode the typed text goes into the cell.
                                                // In either mode the auto-fill choice is saved and
                                                // FillBaoYanInfoCommand refills the cell.
                                                if (!dialog.Result.AutoFill)
                                                {
                                                    CellUtils.SetCellString(cell, position, dialog.Result.Text);
                                                }

                                                BaoYanModel.SaveTableNameSetting(cell,
                                                    dialog.Result.AutoFill,
                                                    dialog.Result.AutoFillSubFixx);

                                                this._commandSender.Send(new FillBaoYanInfoCommand()
                                                {
                                                    Cell = cell,
                                                    GetPartFunc = () => this._infoPartName,
                                                    GetTableNameFunc = () => this._infoFbfxName,
                                                });
                                            }
                                        }
                                    });
                                });
                            },
                        };
                    }

                    if (linkModel.Note == "e902")
                    {
                        return new AllowChangeResult()
                        {
                            AllowChange = false,
                            NextAction = () =>
                            {
                                ThreadUtils.Execute(this, this._log, this._commandSender, () =>
                                {
                                    this.Invoke(() =>
                                    {
                                        var baoJiaTableInfo = BaoYanModel.GetBaoYanSetting(cell);
                                        if (baoJiaTableInfo == null)
                                        {
                                            baoJiaTableInfo = new BaoYanModel();
                                            baoJiaTableInfo.TableNameAutoFill = false;
                                            baoJiaTableInfo.WorkNameAutoFill = false;
                                        }

                                        bool? returnNewAutoFill = null;
                                        string returnNewAutoFixx = null;
                                        string returnText = null;

                                        // The work-name form depends on the context: part and work
                                        // name both present, part name only, or no part name.
                                        if (!String.IsNullOrEmpty(this._infoPartName))
                                        {
                                            if (!string.IsNullOrEmpty(this._infoFbfxName))
                                            {
                                                using (var dialog = new WorkNameWithPartSettingForm(this._infoPartName,
                                                           this._infoFbfxName,
                                                           baoJiaTableInfo.WorkNameAutoFill,
                                                           baoJiaTableInfo.WorkNameAutoFillSubffix,
                                                           baoJiaTableInfo.WorkNameAutoFill
                                                               ? null
                                                               : CellUtils.GetCellString(cell, position)))
                                                {
                                                    dialog.StartPosition = FormStartPosition.CenterParent;
                                                    if (dialog.ShowDialog(this) == DialogResult.OK)
                                                    {
                                                        returnNewAutoFill = dialog.Result.AutoFill;
                                                        returnNewAutoFixx = dialog.Result.AutoFillSubFixx;
                                                        returnText = dialog.Result.Text;
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                using (var dialog = new WorkNameWithPartWithoutTableNameSettingForm(
                                                           this._infoPartName,
                                                           baoJiaTableInfo.WorkNameAutoFill,
                                                           baoJiaTableInfo.WorkNameAutoFillSubffix,
                                                           baoJiaTableInfo.WorkNameAutoFill
                                                               ? null
                                                               : CellUtils.GetCellString(cell, position)))
                                                {
                                                    dialog.StartPosition = FormStartPosition.CenterParent;
                                                    if (dialog.ShowDialog(this) == DialogResult.OK)
                                                    {
                                                        returnNewAutoFill = dialog.Result.AutoFill;
                                                        returnNewAutoFixx = dialog.Result.AutoFillSubFixx;
                                                        returnText = dialog.Result.Text;
                                                    }
                                                }
                                            }
                                        }
                                        else
                                        {
                                            using (var dialog = new WorkNameSettingForm(this._infoFbfxName,
                                                       baoJiaTableInfo.WorkNameAutoFill,
                                                       baoJiaTableInfo.WorkNameAutoFillSubffix,
                                                       baoJiaTableInfo.WorkNameAutoFill
                                                           ? null
                                                           : CellUtils.GetCellString(cell, position)))
                                            {
                                                dialog.StartPosition = FormStartPosition.CenterParent;
                                                if (dialog.ShowDialog(this) == DialogResult.OK)
                                                {
                                                    returnNewAutoFill = dialog.Result.AutoFill;
                                                    returnNewAutoFixx = dialog.Result.AutoFillSubFixx;
                                                    returnText = dialog.Result.Text;
                                                }
                                            }
                                        }

                                        // A null here means the dialog was cancelled, so nothing
                                        // is written, saved or refilled.
                                        if (returnNewAutoFill != null)
                                        {
                                            if (!returnNewAutoFill.Value)
                                            {
                                                CellUtils.SetCellString(cell, position, returnText);
                                            }

                                            BaoYanModel.SaveWorkNameSetting(cell,
                                                returnNewAutoFill.Value,
                                                returnNewAutoFixx);

                                            this._commandSender.Send(new FillBaoYanInfoCommand()
                                            {
                                                Cell = cell,
                                                GetPartFunc = () => this._infoPartName,
                                                GetTableNameFunc = () => this._infoFbfxName,
                                            });
                                        }
                                    });
                                });
                            },
                        };
                    }

                    if (this._autoFillTagIds.Contains(linkModel.Note))
                    {
                        return new AllowChangeResult()
                        {
                            AllowChange = false,
                            NextAction = () =>
                            {
                                ThreadUtils.Execute(this, this._log, this._commandSender, () =>
                                {
                                    this.Invoke(() =>
                                    {
                                        // Escape maps to code "2", which only closes the message.
                                        // Code "1" removes the link from the cell's area and
                                        // reopens the cell for editing.
                                        var rs = MessageDialog.ShowMessageAndGetResultCode(
                                            this,
                                            "该区域为软件自动填写！",
                                            new MessageDialog.ButtonItem[]
                                            {
                                                new MessageDialog.ButtonItem()
                                                {
                                                    Code = "2",
                                                    Text = "知道了",
                                                    Key = Keys.Escape,
                                                },
                                                new MessageDialog.ButtonItem()
                                                {
                                                    Code = "1",
                                                    Text = "取消自动填写",
                                                },
                                            }
                                        );
                                        if (rs == "1")
                                        {
                                            this._commandSender.Send(new ClearLinkToCellCommand()
                                            {
                                                Cell = cell,
                                                Area = CellUtils.GetAreaOnPostion(cell, position),
                                            });

                                            cell.StartEdit(position.Col, position.Row); //提示以后是再次修改
                                        }
                                    });
                                });
                            },
                        };
                    }
                }

                return null;
            };
        }

        /// <summary>
        /// The variant wired to AllowEditCell and AllowDelCell. The e901 and e902 cases edit the
        /// Byd settings stored in the cell, then refill the cell with FillBydInfoCommand. When the
        /// cell holds no stored settings, nothing happens beyond refusing the change.
        /// </summary>
        private XFunc<AllowChangeResult, AxCell, CellPosition> GetCellAllowChangeFunc2()
        {
            return (cell, position) =>
            {
                var linkModel = LinkUtils.GetCellLinkModel(cell, position);
                if (linkModel != null)
                {
                    if (linkModel.Note == "e901")
                    {
                        return new AllowChangeResult()
                        {
                            AllowChange = false,
                            NextAction = () =>
                            {
                                ThreadUtils.Execute(this, this._log, this._commandSender, () =>
                                {
                                    this.Invoke(() =>
                                    {
                                        // These settings are normally there because
                                        // OpenOfficialCell and OpenSelfCell write them into the
                                        // cell with ResaveThisBaoYanSettings2Cell.
                                        var bydTableSetting =
                                            BydTableNameDataSettings.GetBaoYanSettingFromCell(cell);
                                        if (bydTableSetting != null)
                                        {
                                            BydTableNameDataSettings result = null;

                                            using (var dialog =
                                                   new TableNameSettingsWithTableNameAndAdditionalContentForm(
                                                       bydTableSetting))
                                            {
                                                dialog.StartPosition = FormStartPosition.CenterParent;
                                                if (dialog.ShowDialog(this) == DialogResult.OK)
                                                {
                                                    result = dialog.Result;
                                                }
                                            }

                                            // Only an OK result is written back into the cell.
                                            result?.ResaveThisBaoYanSettings2Cell(cell);

                                            // The refill is sent even after a cancel. It is given
                                            // the dialog result, or after a cancel the settings
                                            // read before the dialog opened.
                                            this._commandSender.Send(
                                                new FillBydInfoCommand()
                                                {
                                                    Cell = cell,
                                                    BydTableNameDataSettingsModel = result ?? bydTableSetting,
                                                    FillTableTitle = false,
                                                });
                                        }
                                    });
                                });
                            },
                        };
                    }

                    if (linkModel.Note == "e902")
                    {
                        return new AllowChangeResult()
                        {
                            AllowChange = false,
                            NextAction = () =>
                            {
                                ThreadUtils.Execute(this, this._log, this._commandSender, () =>
                                {
                                    this.Invoke(() =>
                                    {
                                        var bydWorkNameSetting =
                                            BydWorkNameDataSettings.GetBaoYanSettingFromCell(cell);
                                        if (bydWorkNameSetting != null)
                                        {
                                            BydWorkNameDataSettings result = null;

                                            // The stored formType chooses which of the three forms
                                            // opens. Any other value opens no form, leaving result
                                            // null.
                                            switch (bydWorkNameSetting.formType)
                                            {
                                                case WorkNameSettingFormType.WorkNameSettingsWithAllForm:
                                                {
                                                    using (var dialog =
                                                           new WorkNameSettingsWithAllForm(bydWorkNameSetting))
                                                    {
                                                        dialog.StartPosition = FormStartPosition.CenterParent;
                                                        if (dialog.ShowDialog(this) == DialogResult.OK)
                                                        {
                                                            result = dialog.Result;
                                                        }
                                                    }

                                                    break;
                                                }
                                                case WorkNameSettingFormType.WorkNameSettingsWithPartNameAndAdditionalContentForm:
                                                {
                                                    using (var dialog =
                                                           new WorkNameSettingsWithPartNameAndAdditionalContentForm(
                                                               bydWorkNameSetting))
                                                    {
                                                        dialog.StartPosition = FormStartPosition.CenterParent;
                                                        if (dialog.ShowDialog(this) == DialogResult.OK)
                                                        {
                                                            result = dialog.Result;
                                                        }
                                                    }

                                                    break;
                                                }
                                                case WorkNameSettingFormType.WorkNameSettingsWithTableNameAndAdditionalContentForm:
                                                {
                                                    using (var dialog =
                                                           new WorkNameSettingsWithTableNameAndAdditionalContentForm(
                                                               bydWorkNameSetting))
                                                    {
                                                        dialog.StartPosition = FormStartPosition.CenterParent;
                                                        if (dialog.ShowDialog(this) == DialogResult.OK)
                                                        {
                                                            result = dialog.Result;
                                                        }
                                                    }

                                                    break;
                                                }
                                            }

                                            result?.ResaveThisBaoYanSettings2Cell(cell);

                                            // Unlike e901, there is no fallback to the settings
                                            // read earlier, so after a cancel the refill is sent
                                            // with a null work-name model.
                                            this._commandSender.Send(
                                                new FillBydInfoCommand()
                                                {
                                                    Cell = cell,
                                                    BydWorkNameDataSettingsModel = result,
                                                    FillTableTitle = false,
                                                });
                                        }
                                    });
                                });
                            },
                        };
                    }

                    // Same prompt as in GetCellAllowChangeFunc: the user can acknowledge it, or
                    // clear the link for the cell's area and edit again.
                    if (this._autoFillTagIds.Contains(linkModel.Note))
                    {
                        return new AllowChangeResult()
                        {
                            AllowChange = false,
                            NextAction = () =>
                            {
                                ThreadUtils.Execute(this, this._log, this._commandSender, () =>
                                {
                                    this.Invoke(() =>
                                    {
                                        var rs = MessageDialog.ShowMessageAndGetResultCode(
                                            this,
                                            "该区域为软件自动填写！",
                                            new MessageDialog.ButtonItem[]
                                            {
                                                new MessageDialog.ButtonItem()
                                                {
                                                    Code = "2",
                                                    Text = "知道了",
                                                    Key = Keys.Escape,
                                                },
                                                new MessageDialog.ButtonItem()
                                                {
                                                    Code = "1",
                                                    Text = "取消自动填写",
                                                },
                                            }
                                        );
                                        if (rs == "1")
                                        {
                                            this._commandSender.Send(new ClearLinkToCellCommand()
                                            {
                                                Cell = cell,
                                                Area = CellUtils.GetAreaOnPostion(cell, position),
                                            });

                                            cell.StartEdit(position.Col, position.Row); //提示以后是再次修改
                                        }
                                    });
                                });
                            },
                        };
                    }
                }

                return null;
            };
        }

        /// <summary>
        /// 打开表格-国标省标
        /// </summary>
        private void ShowOfficialCell(SelectTableModel table)
        {
            // Loads the table through its GetCellFunc inside a progress form. If an error occurs,
            // or the last callback runs, the cell is opened with null content instead.
            ProgressTaskForm.Start("打开表格", false, (p, c, f) =>
            {
                var cellContent = table.GetCellFunc.Invoke();

                OpenOfficialCell(cellContent);
            },
                null,
                (ex, f) => this.OpenOfficialCell(null),
                f => this.OpenOfficialCell(null),
                this._log,
                500);
        }

        private void OpenOfficialCell(byte[] content)
        {
            // Read each time a table opens, so a changed AutoFillCurrentDataTime setting applies
            // to the next selection.
            var settings = this._commandSender.SendAndGetResult(
                new GetSettingsCommand(),
                m => m.ReturnSetting);

            // Both open paths run on every selection. The flag keeps each handler attached once,
            // so a single double-click does not open several dialogs.
            if (!this._cellEventHadBind)
            {
                this.Cell.MouseDClick += Cell_MouseDClick;
                this.Cell.AllowEditCell += Cell_AllowEditCell;
                this.Cell.AllowDelCell += Cell_AllowDelCell;

                this._cellEventHadBind = true;
            }

            CellUtils.SetContent(this.Cell, content);
            for (int i = 0; i < this.Cell.GetTotalSheets(); i++)
            {
                // NOTE: 默认情况下 隐藏行号、列标
                this.Cell.ShowSideLabel(0, i);
                this.Cell.ShowTopLabel(0, i);
            }

            // Each linked cell gets the first non-empty line of its link content. Content is split
            // on CR and LF characters, and a null result gives null.
            this._commandSender.Send(new FillLinkDefaultContentCommand
            {
                Cell = this.Cell,
                AllFill = true,
                GetLinkFirstValueFunc = (linkCode) => this._getLinkContentFunc.Invoke(linkCode)
                    ?.Split(Environment.NewLine.ToCharArray(), StringSplitOptions.RemoveEmptyEntries)
                    ?.FirstOrDefault(),
            });

            if (settings.AutoFillCurrentDataTime)
            {
                this._commandSender.Send(new FillDateTimeCommand()
                {
                    Cell = this.Cell,
                });
            }

            // The caller's date is applied only when one was given. Without a date, only the
            // current-date fill above, if enabled, sets dates.
            if (this._infoDate != null)
            {
                this._commandSender.Send(new FillBaoYanDateTimeCommand()
                {
                    Cell = this.Cell,
                    DateTime = this._infoDate,
                });
            }

            // Builds default table-name and work-name settings from the cell and the caller's part
            // and work names.
            var result = this._commandSender.SendAndGetResult(
                new CreateBydDefaultDataSettingsViaDataCommand()
                {
                    ParamModel = new CreateBydDefaultDataSettingsViaDataCommand.DefaultDataFromParm()
                    {
                        Cell = this.Cell,
                        PartNameFromInfo = this._infoPartName,
                        FbfxNameFromInfo = this._infoFbfxName,
                    },
                },
                m => m.ReturnResult);

            // With ??, the settings made for the first official table opened are kept. Later
            // official tables, and any self-built template, reuse them.
            this._bydTableNameDataSettings = this._bydTableNameDataSettings ?? result.BydTableNameDataSettings;
            this._bydWorkNameDataSettings = this._bydWorkNameDataSettings ?? result.BydWorkNameDataSettings;

            // Writing the settings into the cell is what lets GetCellAllowChangeFunc2 read them
            // back when the user later edits an e901 or e902 cell.
            this._bydWorkNameDataSettings?.ResaveThisBaoYanSettings2Cell(this.Cell);
            this._bydTableNameDataSettings?.ResaveThisBaoYanSettings2Cell(this.Cell);

            // The title is filled from _originalTableName, not from the selected table's own name.
            this._commandSender.Send(new FillBydInfoCommand()
            {
                Cell = this.Cell,
                BydWorkNameDataSettingsModel = this._bydWorkNameDataSettings,
                BydTableNameDataSettingsModel = this._bydTableNameDataSettings,
                FillTableTitle = true,
                TableTitle = this._originalTableName,
            });

            this._commandSender.Send(
                new FillPartNameCommand()
                {
                    Cell = this.Cell,
                    PartName = this._infoPartName,
                });

            // Resets the zoom, makes the workbook editable and moves to row 1, column 1 of the
            // first sheet, so the user starts at the top.
            CellUtils.SetCurrentSheetScreenScale(this.Cell, 1);
            this.Cell.WorkbookReadonly = false;
            CellUtils.Goto(this.Cell, new CellPosition()
            {
                Sheet = 0,
                Row = 1,
                Col = 1,
            });
        }

        /// <summary>
        /// Same pipeline as OpenOfficialCell, except it creates no default settings. The settings
        /// fields stay null until an official table has been opened.
        /// </summary>
        private void OpenSelfCell(byte[] cellContent)
        {
            var settings = this._commandSender.SendAndGetResult(
                new GetSettingsCommand(),
                m => m.ReturnSetting);

            if (!this._cellEventHadBind)
            {
                this.Cell.MouseDClick += Cell_MouseDClick;
                this.Cell.AllowEditCell += Cell_AllowEditCell;
                this.Cell.AllowDelCell += Cell_AllowDelCell;

                this._cellEventHadBind = true;
            }

            CellUtils.SetContent(this.Cell, cellContent);
            for (int i = 0; i < this.Cell.GetTotalSheets(); i++)
            {
                // NOTE: 默认情况下 隐藏行号、列标
                this.Cell.ShowSideLabel(0, i);
                this.Cell.ShowTopLabel(0, i);
            }

            this._commandSender.Send(new FillLinkDefaultContentCommand
            {
                Cell = this.Cell,
                AllFill = true,
                GetLinkFirstValueFunc = (linkCode) => this._getLinkContentFunc.Invoke(linkCode)
                    ?.Split(Environment.NewLine.ToCharArray(), StringSplitOptions.RemoveEmptyEntries)
                    ?.FirstOrDefault(),
            });

            if (settings.AutoFillCurrentDataTime)
            {
                this._commandSender.Send(new FillDateTimeCommand()
                {
                    Cell = this.Cell,
                });
            }

            if (this._infoDate != null)
            {
                this._commandSender.Send(new FillBaoYanDateTimeCommand()
                {
                    Cell = this.Cell,
                    DateTime = this._infoDate,
                });
            }

            this._bydTableNameDataSettings?.ResaveThisBaoYanSettings2Cell(this.Cell);
            this._bydWorkNameDataSettings?.ResaveThisBaoYanSettings2Cell(this.Cell);

            this._commandSender.Send(new FillBydInfoCommand()
            {
                Cell = this.Cell,
                BydWorkNameDataSettingsModel = this._bydWorkNameDataSettings,
                BydTableNameDataSettingsModel = this._bydTableNameDataSettings,
                FillTableTitle = true,
                TableTitle = this._originalTableName,
            });

            this._commandSender.Send(
                new FillPartNameCommand()
                {
                    Cell = this.Cell,
                    PartName = this._infoPartName,
                });

            CellUtils.SetCurrentSheetScreenScale(this.Cell, 1);
            this.Cell.WorkbookReadonly = false;
            CellUtils.Goto(this.Cell, new CellPosition()
            {
                Sheet = 0,
                Row = 1,
                Col = 1,
            });
        }

        /// <summary>
        /// 打开表格-自建模板报验单
        /// </summary>
        private void ShowSelfCell(BaoYanDanModel selfTable)
        {
            // Fetched synchronously by node Id, with no progress form and no error fallback,
            // unlike ShowOfficialCell.
            var cellData = this._commandSender.SendAndGetResult(
                new GetNodeCellDataCommand()
                {
                    NodeId = selfTable.Id,
                },
                m => m.ReturnCellData);

            this.OpenSelfCell(cellData);
        }

        private void Submit()
        {
            // Used by both the button and a tree double-click. Any tag other than SelectTableModel
            // is treated as a self-built template, and the self-built root carries one.
            var selectedNode = this.TableTreeView.SelectedNode;
            if (selectedNode == null)
            {
                return;
            }

            if (selectedNode.Tag is SelectTableModel)
            {
                this.SubmitOfficial(selectedNode);
            }
            else
            {
                this.SubmitSelf(selectedNode);
            }
        }

        /// <summary>
        /// 选择国标省标
        /// </summary>
        private void SubmitOfficial(TreeNode node)
        {
            if (node == null)
            {
                return;
            }

            var tag = (SelectTableModel) node.Tag;
            if (tag.IsFolder)
            {
                return;
            }
            // Commits any cell still being edited, so CellUtils.GetContent includes the user's
            // last input.
            this.Cell.SaveEdit();
            ReturnResult = new ResultModel()
            {
                TableKey = tag.Id,
                TableName = tag.Title,
                CellContent = CellUtils.GetContent(this.Cell),
            };
            // Setting DialogResult on a modal form closes it, and the caller then reads
            // ReturnResult.
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// 选择自建模板报验单
        /// </summary>
        private void SubmitSelf(TreeNode node)
        {
            if (node == null)
            {
                return;
            }

            var tag = (BaoYanDanModel) node.Tag;
            if (tag.Type == BaoYanDanType.Folder)
            {
                return;
            }

            this.Cell.SaveEdit();
            ReturnResult = new ResultModel()
            {
                TableKey = tag.Title,
                TableName = tag.Title,
                CellContent = CellUtils.GetContent(this.Cell),
            };
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// 根据表格名称判断是否省标，省标只保留用户所在省份的
        /// 映射一下，加上 .RealTableName
        /// 根据 RealTableName 显示
        /// </summary>
        private List<SelectTableModel> FillRealTableName(List<SelectTableModel> tables)
        {
            var realModels = new List<SelectTableModel>();

            // Null or empty input gives an empty list. The province command is then not sent.
            if (tables == null || tables.Count == 0)
            {
                return realModels;
            }

            var provinceStandard = this._commandSender.SendAndGetResult(
                new GetUserProvinceInfoForBYDCommand(),
                m => m.ReturnProvinceStandard);

            foreach (var m in tables)
            {
                // Full-width brackets become ASCII so the bracket search below finds them. Only
                // this normalized title is used for province tables, while other tables keep the
                // raw Title.
                var title = m.Title.Replace("（", "(");
                title = title.Replace("）", ")");
                // This call also sets m.ProvinceStandard as a side effect, which the comparison
                // just below relies on.
                var isProvinceStandard = this.isProvinceStandard(m, title);

                if (isProvinceStandard)
                {
                    if (provinceStandard != string.Empty && m.ProvinceStandard.Equals(
                            provinceStandard, StringComparison.OrdinalIgnoreCase))
                    {
                        // Everything after the first ")" becomes the display name. For example,
                        // "(X)ABC" has ")" at 2 and last index 5, so count 3 and Substring(3, 3)
                        // gives "ABC".
                        int rparenIdx = title.IndexOf(")");
                        int last = title.Length - 1;
                        int count = last - rparenIdx;
                        var trueName = title.Substring(rparenIdx + 1, count);

                        m.RealTableName = trueName;
                        m.isProvinceStandard = true;

                        realModels.Add(m);
                    }
                }
                else
                {
                    m.RealTableName = m.Title;
                    m.isProvinceStandard = false;
                    m.ProvinceStandard = null;

                    realModels.Add(m);
                }
            }
            return realModels;
        }

        /// <summary>
        /// 表格名称括号内含省份名称则认为是省标
        /// </summary>
        /// <param name="table"></param>
        /// <param name="tableTitle"></param>
        /// <returns></returns>
        private bool isProvinceStandard(SelectTableModel table, string tableTitle)
        {
            // Uses the first "(" and the first ")". For "(X)ABC", count is 2 - 0 - 1 = 1, so the
            // text checked is "X".
            int lparenIdx = tableTitle.IndexOf("(");
            int rparenIdx = tableTitle.IndexOf(")");
            if (lparenIdx == -1 || rparenIdx == -1)
            {
                return false;
            }

            int count = rparenIdx - lparenIdx - 1;

            var str = tableTitle.Substring(lparenIdx + 1, count);
            // The first enum value whose display text appears inside the brackets wins and is
            // stored on the table. Enum order decides when several would match.
            foreach (var p in Enum.GetValues(typeof(ProvinceWithAll)))
            {
                if (str.Contains(EnumUtils.GetDisplay((ProvinceWithAll) p)))
                {
                    table.ProvinceStandard = EnumUtils.GetDisplay((ProvinceWithAll) p);
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Set once by whichever open path runs first.
        /// </summary>
        private bool _cellEventHadBind = false;

        private void Cell_MouseDClick(object sender, _DCell2000Events_MouseDClickEvent e)
        {
            // The sheet is not in the event arguments, so the control's current sheet is used.
            var cell = (AxCell) sender;

            this.GetCellDoubleClickAction().Invoke(cell, new CellPosition()
            {
                Sheet = cell.GetCurSheet(),
                Row = e.row,
                Col = e.col,
            });
        }

        private void Cell_AllowEditCell(object sender, _DCell2000Events_AllowEditCellEvent e)
        {
            var cell = (AxCell) sender;

            var r = this.GetCellAllowChangeFunc2().Invoke(cell, new CellPosition()
            {
                Sheet = cell.GetCurSheet(),
                Row = e.row,
                Col = e.col,
            });

            // Only an explicit false refuses the change; a null result approves it. On refusal the
            // cursor is moved to cell (0, 0).
            if (r?.AllowChange == false)
            {
                e.approve = 0;

                ThreadUtils.Execute(this, this._log, this._commandSender, () =>
                {
                    this.Invoke(() =>
                    {
                        cell.MoveToCell(0, 0);
                    });
                });
            }
            else
            {
                e.approve = 1;
            }

            // Runs after the approve flag is set, for both outcomes.
            r?.NextAction?.Invoke();
        }

        private void Cell_AllowDelCell(object sender, AxCELL50LibU._DCell2000Events_AllowDelCellEvent e)
        {
            var cell = (AxCell) sender;

            // Deletion goes through the same allow-change lambda as editing, so linked cells get
            // the same dialogs when the user clears them.
            var r = this.GetCellAllowChangeFunc2().Invoke(cell, new CellPosition()
            {
                Sheet = cell.GetCurSheet(),
                Row = e.row,
                Col = e.col,
            });
            if (r?.AllowChange == false)
            {
                e.approve = 0;

                ThreadUtils.Execute(this, this._log, this._commandSender, () =>
                {
                    this.Invoke(() =>
                    {
                        cell.MoveToCell(0, 0);
                    });
                });
            }
            else
            {
                e.approve = 1;
            }

            r?.NextAction?.Invoke();
        }

        #region event

        private void SubmitButton_Click(object sender, EventArgs e)
        {
            this.Submit();
        }

        private void SelectBaoForm_Shown(object sender, EventArgs e)
        {
            // The tree is built on Shown, not in the constructor, so selecting the default node
            // happens once the dialog is visible.
            this.LoadTreeNode();
        }

        private void TableTreeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Folder nodes of either kind hide the cell. The synthetic national and province
            // folders and the self-built root all count as folders.
            if (e.Node.Tag is SelectTableModel) //国标省标视图
            {
                var tag = (SelectTableModel) e.Node.Tag;
                if (tag.IsFolder)
                {
                    this.Cell.Visible = false;
                    return;
                }

                // The cell is made visible right after ShowOfficialCell is called. That call may
                // still be loading through its progress form.
                this.ShowOfficialCell(tag);
                this.Cell.Visible = true;
            }
            else //自建模板报验单
            {
                var tag = (BaoYanDanModel) e.Node.Tag;
                if (tag.Type == BaoYanDanType.Folder)
                {
                    this.Cell.Visible = false;
                    return;
                }

                this.ShowSelfCell(tag);
                this.Cell.Visible = true;
            }
        }

        private void TableTreeView_DoubleClick(object sender, EventArgs e)
        {
            this.Submit();
        }

        #endregion event

        private void contextMenuStrip1_Opening(object sender, CancelEventArgs e)
        {
            // The menu is cancelled when there is no selection, no tag, or an official folder.
            // BaoYanDanModel nodes open it whatever their type.
            var selectedNode = this.TableTreeView.SelectedNode;
            if (selectedNode == null || selectedNode.Tag == null)
            {
                e.Cancel = true;
            }
            else if (selectedNode.Tag is SelectTableModel && ((SelectTableModel) selectedNode.Tag).IsFolder)
            {
                e.Cancel = true;
            }
        }

        private void SetDefaultMenuItem_Click(object sender, EventArgs e)
        {
            var selectedNode = this.TableTreeView.SelectedNode;
            if ((selectedNode != null && selectedNode.Tag != null && selectedNode.Tag is SelectTableModel) ||
                (selectedNode.Tag is BaoYanDanModel))
            {
                // The key sent matches what _defaultId is compared with in BindSelfTreeView: the
                // table Id for official tables, the node Name for self-built templates.
                string key = string.Empty;
                if (selectedNode.Tag is SelectTableModel)
                {
                    key = ((SelectTableModel) selectedNode.Tag).Id;
                }
                else if (selectedNode.Tag is BaoYanDanModel)
                {
                    key = selectedNode.Name;
                }

                this._commandSender.Send(new SetDefaultBydCommand()
                {
                    TableId = key,
                });

                // Only one node carries the red default mark at a time. The previous one is
                // recolored, and _defaultNode moves to the new choice.
                if (this._defaultNode != null)
                {
                    this._defaultNode.ForeColor = Color.FromArgb(0, 0, 0, 0);
                }

                this._defaultNode = selectedNode;
                this._defaultNode.ForeColor = Color.Red;
            }
        }
    }
}
