/*
 * Shows a modal picker that turns a flat list of archive categories into a tree and returns the
 * category the user picks. When the form is first shown, a progress task builds the tree
 * depth-first from the parentless entries, reporting progress and stopping if the user cancels. It
 * then preselects the node whose code matches the default code. Each tree node carries its
 * category in Tag and its code in Name, and both the default lookup and the selection step depend
 * on this. Picking a node fills SelectInfo with the code, name and slash-joined path, sets
 * DialogResult to OK and closes the form.
 */
using SyroRex;
using SyroRex.Bus;
using SyroRex.Delegates;
using SyroRex.Extensions;
using SyroRex.Logging;
using SyroRex.WinForm;
using SyroRex.WinForm.Dialogs;
using SyroRex.WinForm.Forms;
using GarroRa.Models;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace GarroRa.Forms.Common
{
    public class ArchiveCategorySelectorForm : DialogBase
    {
        ICommandSender _commandSender;
        IEventPublisher _eventPublisher;
        ILogFactory _logFactory;
        ILog _log;
        string _unitPojectId;
        /// <summary>
        /// Code of the category to preselect once the tree is built; a null or empty value skips
        /// preselection.
        /// </summary>
        string _defaultCode;

        /// <summary>
        /// Stays null until SelectNode runs, so it is still null after Cancel or after the window
        /// is closed another way.
        /// </summary>
        private SelectInfoModel _selectedInfo;
        /// <summary>
        /// Flat list passed in by the caller; it feeds the tree and is searched again by GetPath
        /// when a node is picked.
        /// </summary>
        private List<ArchiveCategoryModel> _categories;

        public ArchiveCategorySelectorForm(ICommandSender commandSender, ILogFactory logFactory, List<ArchiveCategoryModel> categories, string defaultCode)
        {
            _commandSender = commandSender;
            _logFactory = logFactory;
            _log = logFactory.Create<ArchiveCategorySelectorForm>();
            _defaultCode = defaultCode;
            _categories = categories;

            InitializeComponent();
        }

        /// <summary>
        /// 目录信息 映射成 树节点
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>
        private TreeNode MappingMBNode(ArchiveCategoryModel info)
        {
            // Name holds the category code so that TreeNodeCollection.Find can locate a node by
            // code. Tag keeps the model for the casts in BindChildTreeViewAndContinue and
            // SelectNode. The image key matches the one InitializeComponent registers in
            // TreeViewImageList.
            var newNode = new TreeNode();
            newNode.Text = info.Name;
            newNode.Name = info.Code;
            newNode.Tag = info;
            newNode.ImageKey = "Node";
            newNode.SelectedImageKey = "Node";
            return newNode;
        }

        /// <summary>
        /// 绑定树
        /// </summary>
        /// <param name="infos"></param>
        /// <param name="progressReportAndCheckContinume"></param>
        private void BindTreeView(List<ArchiveCategoryModel> infos, XFunc<bool, int, int> progressReportAndCheckContinume)
        {
            // Tree changes go through this.Invoke so they run on the form's UI thread. The tree is
            // hidden while nodes are added and shown again only at the end, so an early return on
            // cancel leaves it hidden.
            this.Invoke(() => {
                DataTreeView.Nodes.Clear();
                DataTreeView.Visible = false;
            });


            int addAmount = 0;
            int total = infos.Count;
            // Sets a report step of about one percent of the list. With 250 categories this is 2,
            // so progress goes out every second node. With fewer than 100 categories it is 0, and
            // every node reports.
            int percentOneAmount = total / 100;
            int lastReportIndex = 0;
            // Counts each added node and calls the caller's callback on a report step or on the
            // last node. A false result from the callback means stop, and it is passed straight
            // back up.
            Func<bool> addOneReportAndCheckContinume = () => {
                addAmount++;
                // Only categories reached from a parentless entry are counted. If a parent id
                // points to no category in the list, addAmount stays below total and the addAmount
                // == total branch never fires.
                if (addAmount == total || (addAmount - lastReportIndex) >= percentOneAmount)
                {
                    lastReportIndex = addAmount;
                    return progressReportAndCheckContinume(addAmount, total);
                }
                return true;
            };
            // Roots are the categories without a ParentId. Each root is added and its whole
            // subtree is built before the next root, which gives depth-first order.
            var firstLevels = infos.FindAll(m => (!m.ParentId.HasValue));
            foreach (var firstLevelInfo in firstLevels)
            {
                var firstLevelNode = MappingMBNode(firstLevelInfo);
                this.Invoke(() =>
                {
                    DataTreeView.Nodes.Add(firstLevelNode);
                });
                if (!addOneReportAndCheckContinume()) return;
                if (!BindChildTreeViewAndContinue(firstLevelNode, infos, addOneReportAndCheckContinume)) return;
            }

            this.Invoke(() => {
                DataTreeView.Visible = true;
            });
        }

        /// <summary>
        /// 绑定子树
        /// </summary>
        /// <param name="parentNode"></param>
        /// <param name="infos"></param>
        /// <param name="addOneReportAndCheckContinume"></param>
        /// <returns></returns>
        private bool BindChildTreeViewAndContinue(TreeNode parentNode, List<ArchiveCategoryModel> infos, Func<bool> addOneReportAndCheckContinume)
        {
            // Each call scans the whole list for entries whose ParentId equals this node's Id and
            // recurses into each child right after adding it. Recursion depth therefore equals the
            // depth of the category tree. As soon as the progress callback asks to stop, this
            // returns false and every caller returns at once.
            var parentNodeTag = (ArchiveCategoryModel)parentNode.Tag;
            var childInfos = infos.FindAll(m => m.ParentId == parentNodeTag.Id);
            foreach (var childInfo in childInfos)
            {
                var childNode = MappingMBNode(childInfo);
                this.Invoke(() =>
                {
                    parentNode.Nodes.Add(childNode);
                });
                if (!addOneReportAndCheckContinume()) { return false; }
                if (!BindChildTreeViewAndContinue(childNode, infos, addOneReportAndCheckContinume)) { return false; }
            }
            return true;
        }

        /// <summary>
        /// Shown事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ArchiveCategorySelectorForm_Shown(object sender, EventArgs e)
        {
            //绘制树
            ProgressTaskForm.Start("加载目录", false, (progressReport, checkCancel, form) => {
                progressReport(-1, "查询数据");
                // Converts current and total into a percentage plus "current/total" text. Returns
                // false once checkCancel reports a cancel, which stops BindTreeView.
                BindTreeView(_categories, (current, total) => {
                    progressReport(SyroRex.Utils.NumberUtils.GetPercentage(current, total), $"{current}/{total}");
                    if (checkCancel())
                    {
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                });

                //默认选中
                if (!string.IsNullOrEmpty(_defaultCode))
                {
                    // Find searches every level by node Name, which holds the category code. If
                    // several nodes share the code, the first one found is selected and scrolled
                    // into view.
                    var nodes = DataTreeView.Nodes.Find(_defaultCode, true);
                    if (nodes != null && nodes.Length > 0)
                    {
                        var node = nodes[0];
                        this.Invoke(() => {
                            DataTreeView.SelectedNode = node;
                            node.EnsureVisible();
                        });

                    }
                }
            }, (form) => {
                this.Invoke(() => {
                    DataTreeView.Focus();
                });
            }, (ex, form) => {
                // The handler that receives an exception shows its message over the progress form
                // and closes this dialog, leaving SelectInfo null. The last handler also just
                // closes the dialog.
                MessageBoxDialog.Show(form, ex.Message, "提示");
                this.Invoke(() => {
                    this.Close();
                });
            }, (form) => {
                this.Invoke(() => {
                    this.Close();
                });
            }, _log, 300);

        }

        /// <summary>
        /// 注入回车事件
        /// </summary>
        protected override bool HandleEnterKey
        {
            get => false;
        }


        #region 事件结果提供
        /// <summary>
        /// 选中的目录
        /// </summary>
        public SelectInfoModel SelectInfo
        {
            get
            {
                // Read this after the dialog returns OK; SelectNode is the only place that sets
                // it.
                return _selectedInfo;
            }
        }


        #endregion

        #region 关闭Dialog 返回结果
        /// <summary>
        /// 选中Node
        /// </summary>
        /// <param name="node"></param>
        private void SelectNode(TreeNode node)
        {
            // The cast relies on MappingMBNode having stored the category model on every node.
            var nodeTag = (ArchiveCategoryModel)node.Tag;
            _selectedInfo = new SelectInfoModel()
            {
                Code = nodeTag.Code,
                Name = nodeTag.Name,
                Path = GetPath(nodeTag.Id, _categories, "/")
            };
            // DialogResult is set before Close so that the caller sees OK together with the filled
            // SelectInfo.
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// 获取目录路径
        /// </summary>
        /// <param name="id"></param>
        /// <param name="categories"></param>
        /// <param name="splitString"></param>
        /// <returns></returns>
        private string GetPath(long id, List<ArchiveCategoryModel> categories, string splitString)
        {
            // A null or empty list yields null rather than an empty string.
            if(categories?.Count > 0)
            {
                var findId = id;
                List<string> names = new List<string>();
                // Walks up from the given id through ParentId links, collecting names from leaf to
                // root. The loop stops at a root, at a parent id missing from the list, or after
                // 100 steps, which also ends a ParentId cycle.
                for (int i = 0; i < 100; i++)
                {
                    var findCategory = categories.Find(m => m.Id == findId);
                    if (findCategory != null)
                    {
                        names.Add(findCategory.Name);
                        if (findCategory.ParentId.HasValue)
                        {
                            findId = findCategory.ParentId.Value;
                        }
                        else
                        {
                            break;
                        }
                    }
                    else
                    {
                        break;
                    }
                }
                // Reversing puts the root first. For example, with A (Id 1), B (Id 2, parent 1)
                // and C (Id 3, parent 2), starting from 3 collects C, B, A and returns "A/B/C".
                names.Reverse();
                return string.Join(splitString, names.ToArray());
            }
            else
            {
                return null;
            }
        }

        #endregion
        #region  窗体事件处理
        /// <summary>
        /// 选中事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SelectButton_Click(object sender, EventArgs e)
        {
            // With no node selected, a BizException with a prompt message is thrown instead of
            // closing the dialog.
            if(this.DataTreeView.SelectedNode == null)
            {
                throw new SyroRex.Exceptions.BizException("请选择目录");
            }
            SelectNode(this.DataTreeView.SelectedNode);
        }

        /// <summary>
        /// 树双击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DataTreeView_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            var node = DataTreeView.SelectedNode;
        }

        /// <summary>
        /// 取消事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CancelButton_Click(object sender, EventArgs e)
        {
            // SelectInfo is left as it was.
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }
        #endregion

        /// <summary>
        /// 选中目录信息
        /// </summary>
        public class SelectInfoModel
        {
            public string Code { get; set; }
            public string Name { get; set; }
            /// <summary>
            /// Category names from the root down to the picked node, joined with "/"; null when the
            /// category list was null or empty.
            /// </summary>
            public string Path { get; set; }
        }

        #region 窗体设计器生成的代码
        private System.Windows.Forms.TreeView DataTreeView;
        private System.Windows.Forms.ImageList TreeViewImageList;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Button SelectButton;
        private System.Windows.Forms.Button CancelButton;
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Docks the tree to fill panel2 above a bottom-docked panel1 that holds the two buttons.
        /// It registers the "Node" image key used by MappingMBNode and sets HideSelection to false
        /// so the selection stays highlighted when focus leaves. It also wires the Click and Shown
        /// handlers.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ArchiveCategorySelectorForm));
            this.DataTreeView = new System.Windows.Forms.TreeView();
            this.TreeViewImageList = new System.Windows.Forms.ImageList(this.components);
            this.panel1 = new System.Windows.Forms.Panel();
            this.CancelButton = new System.Windows.Forms.Button();
            this.SelectButton = new System.Windows.Forms.Button();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // DataTreeView
            // 
            this.DataTreeView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DataTreeView.HideSelection = false;
            this.DataTreeView.ImageIndex = 0;
            this.DataTreeView.ImageList = this.TreeViewImageList;
            this.DataTreeView.Location = new System.Drawing.Point(0, 0);
            this.DataTreeView.Name = "DataTreeView";
            this.DataTreeView.SelectedImageIndex = 0;
            this.DataTreeView.Size = new System.Drawing.Size(384, 325);
            this.DataTreeView.TabIndex = 0;
            // 
            // TreeViewImageList
            // 
            this.TreeViewImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("TreeViewImageList.ImageStream")));
            this.TreeViewImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.TreeViewImageList.Images.SetKeyName(0, "Node");
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.CancelButton);
            this.panel1.Controls.Add(this.SelectButton);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 325);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(384, 36);
            this.panel1.TabIndex = 2;
            // 
            // CancelButton
            // 
            this.CancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.CancelButton.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.CancelButton.Location = new System.Drawing.Point(225, 4);
            this.CancelButton.Name = "CancelButton";
            this.CancelButton.Size = new System.Drawing.Size(75, 26);
            this.CancelButton.TabIndex = 2;
            this.CancelButton.Text = "取消";
            this.CancelButton.UseVisualStyleBackColor = true;
            this.CancelButton.Click += new System.EventHandler(this.CancelButton_Click);
            // 
            // SelectButton
            // 
            this.SelectButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.SelectButton.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(37)))), ((int)(((byte)(146)))), ((int)(((byte)(224)))));
            this.SelectButton.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.SelectButton.ForeColor = System.Drawing.SystemColors.ButtonHighlight;
            this.SelectButton.Location = new System.Drawing.Point(306, 4);
            this.SelectButton.Name = "SelectButton";
            this.SelectButton.Size = new System.Drawing.Size(75, 26);
            this.SelectButton.TabIndex = 1;
            this.SelectButton.Text = "选择该目录";
            this.SelectButton.UseVisualStyleBackColor = false;
            this.SelectButton.Click += new System.EventHandler(this.SelectButton_Click);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.DataTreeView);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(384, 325);
            this.panel2.TabIndex = 3;
            // 
            // ArchiveCategorySelectorForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(384, 361);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.MinimizeBox = false;
            this.Name = "ArchiveCategorySelectorForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "目录选择";
            this.Shown += new System.EventHandler(this.ArchiveCategorySelectorForm_Shown);
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
