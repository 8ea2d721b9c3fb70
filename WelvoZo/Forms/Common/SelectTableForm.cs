/*
 * Dialog that lets the user pick a table from a tree and previews the selected table in a Cell
 * control hosted in panel3. The tree is built from a flat list of SelectTableModel records linked
 * by ParentId. Showing the form calls BindTreeView. Each selection change loads that node's
 * content through its GetCellFunc inside a progress task. Submit, reached by the button or a
 * double-click, packs the id, title and current cell content into ReturnResult and closes with OK.
 * Passing a setDefaultTable callback turns on a stricter mode: a right-click "set as default"
 * menu, red text on the default table, rejection of empty templates, and a check that the selected
 * table finished loading before submit.
 */
using NortaNia;
using NortaNia.Models;
using SyroRex.Extensions;
using SyroRex.Logging;
using SyroRex.WinForm.Dialogs;
using SyroRex.WinForm.Forms;
using SyroRex; 
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using WelvoZo.Models;
using System.Drawing;

namespace WelvoZo.Forms.Common
{
    public partial class SelectTableForm : DialogBase
    {
        /// <summary>
        /// Image key for folder nodes; it must match a key name set on TreeViewNodeImageList.
        /// </summary>
        private const string FolderImageKey = "folder";
        /// <summary>
        /// Image key for every non-folder (table) node.
        /// </summary>
        private const string ShiImageKey = "shi";

        private readonly ILog _log;
        /// <summary>
        /// Flat list of every node. Roots have an empty ParentId and children point at their
        /// parent's Id. It may be null, in which case the tree stays empty.
        /// </summary>
        private readonly List<SelectTableModel> _tables;
        /// <summary>
        /// Id of the node to select first. If it is not found, the first root is selected instead.
        /// </summary>
        private string _defaultId;

        /// <summary>
        /// Id of the table currently drawn in red as the default. It is replaced whenever the
        /// context menu sets a new default, so the old node can be reset to normal colour.
        /// </summary>
        private string _markedDefaultId;
        /// <summary>设置模板为默认使用的模板，该方法为设置默认使用表格的方法，方法体由外部传入</summary>
        private Action<SelectTableModel> _setDefaultTable;
        
        /// <summary>当前加载的表格Id</summary>
        private string _loadedTableId;

        /// <summary>
        /// Cell control created in code and docked into panel3. OpenCell and Submit read and write
        /// its content.
        /// </summary>
        private AxCELL50LibU.AxCell Cell;

        /// <summary>
        /// Filled only by Submit, just before DialogResult becomes OK. It stays null if the dialog
        /// is closed any other way.
        /// </summary>
        public ResultModel ReturnResult { get; private set; }
        
        protected override bool HandleEnterKey => false;

        public SelectTableForm(ILogFactory logFactory, List<SelectTableModel> tables, string defaultId = null, Action<SelectTableModel> setDefaultTable = null, string markedDefaultId = null)
        {
            // The logger is passed to ProgressTaskForm, which may report errors raised while
            // loading a table.
            _log = logFactory.Create<SelectTableForm>();
            _tables = tables;
            _defaultId = defaultId;
            _markedDefaultId = markedDefaultId;
            _setDefaultTable = setDefaultTable;

            if (Height > Screen.PrimaryScreen.WorkingArea.Height)
            {
                Height = Screen.PrimaryScreen.WorkingArea.Height;
            }

            InitializeComponent();

            // The context menu and its handlers exist only when a default-setting callback was
            // supplied.
            if (_setDefaultTable != null)
            {
                //右键选择设为默认表格
                var menuStrip = new ContextMenuStrip();
                var menuItemDefault = new ToolStripMenuItem("设为默认表格");
                menuStrip.Items.Add(menuItemDefault);
                TableTreeView.ContextMenuStrip = menuStrip;
                // Right-clicking does not move the TreeView selection by itself. This handler
                // moves it so that the Opening and Click handlers act on the node that was
                // clicked.
                TableTreeView.NodeMouseClick += (sender, e) =>
                {
                    //触发右键菜单选项时，切换当前选中的节点
                    if (e.Button == MouseButtons.Right)
                        TableTreeView.SelectedNode = e.Node;
                };

                //右键菜单弹出事件
                menuStrip.Opening += (sender, e) =>
                {
                    var selectedNode = TableTreeView.SelectedNode;
                    var tmpModel = selectedNode == null ? null : selectedNode.Tag as SelectTableModel;
                    // Cancelling Opening hides the menu on folders and on empty space, so "set as
                    // default" is offered only for tables.
                    e.Cancel = tmpModel == null || tmpModel.IsFolder; //非表格，不显示
                };

                //设为默认表格事件
                menuItemDefault.Click += (sender, e) =>
                {
                    var selectedNode = TableTreeView.SelectedNode;
                    var tmpModel = selectedNode == null ? null : selectedNode.Tag as SelectTableModel;
                    if (tmpModel == null || tmpModel.IsFolder) return; //非表格，不执行任何操作
                    try
                    {
                        // The callback runs first. If it throws, the catch shows the message and
                        // the red marking stays unchanged.
                        _setDefaultTable(tmpModel);

                        // Nodes.Find searches recursively by node Name, which MappingTableTreeNode
                        // set to the Id. All matches are reset, including duplicates of the same
                        // Id.
                        var markedNodes = string.IsNullOrEmpty(_markedDefaultId) ? new TreeNode[0] : TableTreeView.Nodes.Find(_markedDefaultId, true);
                        foreach (var node in markedNodes)
                        {
                            //处理之前默认表格的字体颜色
                            node.ForeColor = SystemColors.WindowText;
                        }

                        _markedDefaultId = tmpModel.Id;
                        selectedNode.ForeColor = Color.Red;
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(this, $"设置默认表格失败：{ex.Message}", "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                };
            }


            Cell = CellUtils.CreateCellToControl(panel3);
            Cell.Dock = DockStyle.Fill;

        }

        #region Private

        /// <summary>
        /// Builds one TreeNode from a model. Name holds the Id so that Nodes.Find can locate it,
        /// and Tag holds the model for the selection and submit handlers.
        /// </summary>
        private TreeNode MappingTableTreeNode(SelectTableModel table)
        {
            var node = new TreeNode();
            node.Text = table.Title;
            node.Name = table.Id; //key
            node.Tag = table;


            // Red marks the default table, but only in default-setting mode and never on a folder.
            if (!table.IsFolder && table.Id == _markedDefaultId && _setDefaultTable != null)
                node.ForeColor = Color.Red; //默认表格文字显示成红色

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
        /// Depth-first recursion. Each call scans the whole list for children of parentNode, then
        /// descends into each child before adding the next sibling. Models whose ParentId matches
        /// no Id are never shown.
        /// </summary>
        private void BindMBChildTreeViewAndContinue(TreeNode parentNode, List<SelectTableModel> infos)
        {
            //parentNode为TreeNode类型的对象参数，该类型携带着tag的值，将加载下级目录/文件的父级ID。
            //infos中通过查询父级ID下所包含的所有功能记录。
            var parentNodeTag = (SelectTableModel)parentNode.Tag;
            var subItems = infos.FindAll(m => m.ParentId == parentNodeTag.Id);
            foreach (var item in subItems)
            {
                var node = MappingTableTreeNode(item);
                parentNode.Nodes.Add(node);
                BindMBChildTreeViewAndContinue(node, infos);
            }
        }

        /// <summary>绑定树形菜单</summary>
        private void BindTreeView()
        {
            // A null list leaves the tree empty and selects nothing.
            if (_tables == null) return;

            // Only entries with a null or empty ParentId become roots.
            var tmpTables = _tables.FindAll(m => string.IsNullOrEmpty(m.ParentId));
            foreach (var item in tmpTables)
            {
                TreeNode itemTreeNode = MappingTableTreeNode(item);
                TableTreeView.Nodes.Add(itemTreeNode);
                BindMBChildTreeViewAndContinue(itemTreeNode, _tables);
            }

            TreeNode defaultTreeNode = null;
            if (!string.IsNullOrEmpty(_defaultId))
                defaultTreeNode = TableTreeView.Nodes.Find(_defaultId, true).FirstOrDefault();

            // Also covers an Id that is not in the tree. With no nodes at all, defaultTreeNode
            // stays null and nothing is selected.
            if (defaultTreeNode == null)
            {
                //未能通过Id得到指定节点，则选择第一个节点
                defaultTreeNode = TableTreeView.Nodes.Count > 0 ? TableTreeView.Nodes[0] : null;
            }

            if (defaultTreeNode != null)
            {
                // Setting SelectedNode raises AfterSelect, which loads the chosen table into the
                // cell control.
                TableTreeView.SelectedNode = defaultTreeNode;
            }

            TableTreeView.Focus();
        }

        /// <summary>在Cell表格控件中打开表格并填充内容</summary>
        private void OpenCell(byte[] content)
        {
            //将内容寄存cell
            CellUtils.SetContent(Cell, content);

            //是否显示横列行号
            for (var i = 0; i < Cell.GetTotalSheets(); i++)
            {
                // Passing 0 for each sheet index turns off the row and column headers on every
                // sheet.
                Cell.ShowSideLabel(0, i);
                Cell.ShowTopLabel(0, i);
            }

            //缩放>根据指定的比例缩放当前表格视图。
            CellUtils.SetCurrentSheetScreenScale(Cell, 1);

            //表格允许编辑
            Cell.WorkbookReadonly = false;

            //定位
            CellUtils.Goto(Cell, new CellPosition { Sheet = 0, Row = 1, Col = 1 });

        }

        /// <summary>查看按钮选择当前表格，或双击节点选择当前表格时触发的方法</summary>
        private void Submit()
        {
            // Runs from both the button and a double-click on a node.
            var node = TableTreeView.SelectedNode;

            if (node == null) return;


            var model = (SelectTableModel)node.Tag;

            //不是Cell表格 && 未加载指定节点 （_setDefaultTable赋值说明是Cell表格编译器，为Cell表格添加，一定要保证加载目标节点后再点击确认）
            if (_setDefaultTable != null && (!(model != null && !model.IsFolder) || _loadedTableId != model.Id))
            {
                // In default-setting mode, submitting requires a table node whose content was
                // loaded successfully, that is, _loadedTableId equals its Id. Folders, failed
                // loads and loads still in progress are all refused.
                MessageBox.Show(this, "请选择已成功加载的表格。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            // Outside default-setting mode, folders and nodes without a model are ignored
            // silently.
            if (model == null || model.IsFolder) return;
            // Commits any pending cell edit, so that GetContent includes what the user is still
            // typing.
            Cell.SaveEdit();

            // CellContent is taken from the control rather than from GetCellFunc, so it includes
            // the user's edits.
            ReturnResult = new ResultModel()
            {
                TableKey = model.Id,
                TableName = model.Title,
                CellContent = CellUtils.GetContent(Cell)
            };
            // Setting DialogResult closes the modal dialog.
            DialogResult = DialogResult.OK;
        }

        #endregion

        #region Events

        private void SubmitButton_Click(object sender, EventArgs e)
        {
            Submit();
        }

        private void SelectBaoForm_Shown(object sender, EventArgs e)
        {
            // The tree is bound on Shown, after the Cell control has been created in the
            // constructor.
            BindTreeView();

        }

        private void TableTreeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            var table = (SelectTableModel)e.Node.Tag;

            if (_setDefaultTable != null)
            {   //是Cell表格
                // Cleared before every load, so Submit refuses the node until the load below
                // succeeds.
                _loadedTableId = null;//初始化_loadedTableId，由打开Cell表格方法赋值

                // Folders and tables without a content getter just clear the cell, with no
                // progress task.
                if (!(table != null && !table.IsFolder) || table.GetCellFunc == null)
                {   //非表格/无获取模板的方法 -> 清空当前表格
                    OpenCell(null);
                    return;
                }
            }

            // Loading runs through ProgressTaskForm. On failure or cancellation the callbacks
            // below blank the cell, so a stale table never remains visible.
            ProgressTaskForm.Start("打开表格",
              false,
              (p, c, f) =>
              {
                  var content = table.GetCellFunc();
                  // An empty template counts as an error only in default-setting mode. This makes
                  // the error callback clear the cell, and _loadedTableId stays null.
                  if (_setDefaultTable != null && (content == null || content.Length == 0))
                      throw new InvalidOperationException("表格模板内容为空。");

                  OpenCell(content);

                  // Set last, so only a load that reached this point lets Submit accept the node.
                  if (_setDefaultTable != null)
                      _loadedTableId = table.Id; //标记为已经打开成功Cell表格

              }
              , null, (ex, f) =>
              {   //异常
                  OpenCell(null);   //清空当前表格
              }, f =>
              {   //取消

                  OpenCell(null);   //清空当前表格
              }
              , _log, 500);
        }

        private void TableTreeView_DoubleClick(object sender, EventArgs e)
        {
            Submit();
        }

        #endregion

        /// <summary>返回的信息</summary>
        public class ResultModel
        {
            /// <summary>
            /// Id of the chosen node.
            /// </summary>
            public string TableKey { get; set; }
            public string TableName { get; set; }
            /// <summary>
            /// Cell content at the moment of submit, including edits.
            /// </summary>
            public byte[] CellContent { get; set; }
        }
    }
}
