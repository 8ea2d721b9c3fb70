/*
 * Loads the nodes of one project through the command sender, builds a checkable tree from them,
 * and previews the clicked node's cell content in an embedded, read-only EditFormV3. When the form
 * is shown, a progress task fetches the nodes, retrying on request. It then adds tree nodes
 * through this.Invoke and throttles progress reports so the user can cancel part way. Selecting a
 * node loads its cell bytes into _cellForm and passes the new cell to any open settings window.
 * The import button turns the checked nodes into a nested SelectNodeModel list and hands it to the
 * callback given to the constructor.
 */
using SyroRex.Delegates;
using SyroRex.WinForm.Dialogs;
using SyroRex.WinForm.Forms;
using WelvoZo.Forms.CellSetting;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using SyroRex.Extensions;
using GarroRa.Models;
using SyroRex.Bus;
using NortaNia.Forms;
using SyroRex.Logging;
using SyroRex.Utils;
using BraroRia.Commands.Links;
using BraroRia.Models;
using GarroRa.Commands.Links;
using GarroRa.Commands2.BaoYanDans;
using NortaNia;
using BraroRia.Links;

namespace GarroRa.Forms.MbManager
{
    /// <summary>
    /// 选择自建报验单
    /// </summary>
    public partial class SelectBaoYanDanForm : Form
    {
        /// <summary>
        /// 命令发送器
        /// </summary>
        private ICommandSender _commandSender = null;

        /// <summary>
        /// 事件发布器
        /// </summary>
        private IEventPublisher _eventPublisher = null;

        /// <summary>
        /// 日志工厂
        /// </summary>
        private ILogFactory _logFactory = null;

        /// <summary>
        /// 日志
        /// </summary>
        private ILog _log = null;

        /// <summary>
        /// 项目
        /// </summary>
        private ProjectModel _project = null;

        /// <summary>
        /// 提交导入节点事件
        /// </summary>
        private Action<List<SelectNodeModel>> _submitNodesAction = null;

        /// <summary>
        /// 选中节点模型
        /// </summary>
        public class SelectNodeModel
        {
            /// <summary>
            /// 自建报验单模型
            /// </summary>
            public BaoYanDanModel Data { get; set; }
            /// <summary>
            /// 子集
            /// </summary>
            public List<SelectNodeModel> Childs { get; set; }
        }

        /// <summary>
        /// 表格窗口
        /// </summary>
        private EditFormV3 _cellForm = null;

        /// <summary>
        /// 随机数设置窗口
        /// </summary>
        private RandomSettingForm _randomSettingForm = null;

        /// <summary>
        /// 检测设置窗口
        /// </summary>
        private JianV42SettingForm _jianV4SettingForm = null;

        /// <summary>
        /// 自建报验单实体映射自建报验单节点
        /// </summary>
        /// <param name="mb">自建报验单</param>
        /// <returns></returns>
        private TreeNode MappingBaoYanDanNode(BaoYanDanModel mb)
        {
            // Name keeps the Id as text and Tag keeps the model itself; ShowMB,
            // RecursionGetSelectedNodes and the tree-change handler all read the model back from
            // Tag.
            TreeNode result = new TreeNode();
            result.Text = mb.Title;
            result.Name = mb.Id.ToString();
            result.Tag = mb;
            this.SetMBNodeImage(result);
            return result;
        }

        /// <summary>
        /// 自建报验单根节点
        /// </summary>
        /// <returns></returns>
        private TreeNode MappingRootNode()
        {
            // The root has no Tag, so code reading it with "as" gets null. A click on the root
            // therefore reaches ShowMB with null and hides the cell panel.
            TreeNode result = new TreeNode();
            result.Text = "报验单模板";
            result.Name = string.Empty;
            result.ImageKey = "Folder";
            result.SelectedImageKey = "Folder";
            return result;
        }


        /// <summary>
        /// 设置自建报验单节点图标
        /// </summary>
        /// <param name="node"></param>
        private void SetMBNodeImage(TreeNode node)
        {
            // The direct cast needs Tag to be a BaoYanDanModel; with a null Tag, reading info.Type
            // throws, so this is only called after Tag is set.
            BaoYanDanModel info = (BaoYanDanModel)node.Tag;
            if (info.Type == BaoYanDanType.Folder)
            {
                node.ImageKey = "Folder";
                node.SelectedImageKey = "Folder";
            }
            else
            {
                node.ImageKey = "Shi";
                node.SelectedImageKey = "Shi";
            }
        }

        /// <summary>
        /// 绑定自建报验单子节点
        /// </summary>
        /// <param name="parentNode">父节点</param>
        /// <param name="infos">报验单集合</param>
        /// <returns></returns>
        private bool BindMBChildTreeViewAndContinue(TreeNode parentNode, List<BaoYanDanModel> infos, XFunc<bool> addOneReportAndCheckContinume)
        {
            // Children are found by ParentId matching the parent's Id and ordered with SortNo then
            // Id as keys. Each call scans the full list, so n nodes cost n scans. A node whose
            // ParentId chain never reaches a top-level node is never added or counted.
            BaoYanDanModel parentNodeTag = (BaoYanDanModel)parentNode.Tag;
            List<BaoYanDanModel> childInfos = infos
                .FindAll(m => m.ParentId == parentNodeTag.Id)
                .OrderBy(m => m.SortNo, true, m => m.Id, true);

            // Depth-first: a child's whole subtree is bound before its next sibling. A false from
            // the callback returns at once and travels up every level, so the build stops
            // everywhere.
            foreach (BaoYanDanModel childInfo in childInfos)
            {
                TreeNode node = this.MappingBaoYanDanNode(childInfo);

                // The tree belongs to the UI thread, so the node is built here but added inside
                // Invoke.
                this.Invoke(() =>
                {
                    parentNode.Nodes.Add(node);
                });

                //报告处理逻辑完成
                if (!addOneReportAndCheckContinume())
                {
                    return false;
                }

                //递归取子节点
                if (!this.BindMBChildTreeViewAndContinue(node, infos, addOneReportAndCheckContinume))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// 绑定自建报验单(创建树并绑定数据)
        /// </summary>
        /// <param name="infos">报验单集合</param>
        private void BindMBTreeView(List<BaoYanDanModel> infos, XFunc<bool, int, int> progressReportAndCheckContinue)
        {
            // percentOneAmount is total/100 with integer division. For 250 nodes it is 2, so a
            // report goes out every second node. For 50 nodes it is 0, so every node reports. For
            // 0 nodes the loops never run and nothing is reported.
            int addAmount = 0;
            int total = infos.Count;
            int percentOneAmount = total / 100;
            int lastReportIndex = 0;

            XFunc<bool> addOneReportAndCheckContinume = () =>
            {
                addAmount++;

                // The addAmount >= total test forces a report on the last node even when it falls
                // between two steps.
                if (addAmount >= total || addAmount - lastReportIndex >= percentOneAmount)
                {
                    lastReportIndex = addAmount;
                    return progressReportAndCheckContinue(total, addAmount);
                }
                return true;
            };

            // Only one root is ever added, and every node with no ParentId goes beneath it.
            TreeNode rootNode = MappingRootNode();
            this.Invoke(() =>
            {
                this.MBTreeView.Nodes.Add(rootNode);
            });

            List<BaoYanDanModel> topInfos = infos
                .FindAll(m => !m.ParentId.HasValue)
                .OrderBy(m => m.SortNo, true, m => m.Id, true);
            foreach (BaoYanDanModel baoYanDan in topInfos)
            {
                TreeNode node = MappingBaoYanDanNode(baoYanDan);
                this.Invoke(() =>
                {
                    rootNode.Nodes.Add(node);
                });

                //报告处理逻辑完成
                if (!addOneReportAndCheckContinume())
                {
                    return;
                }

                //绑定子节点
                if (!this.BindMBChildTreeViewAndContinue(node, infos, addOneReportAndCheckContinume))
                {
                    return;
                }

                // Only top-level nodes and the root are expanded; deeper levels stay collapsed. An
                // early return skips expanding the root.
                this.Invoke(() =>
                {
                    node.Expand();
                });
            }

            this.Invoke(() =>
            {
                rootNode.Expand();
            });
        }

        /// <summary>
        /// 显示自建报验单
        /// </summary>
        /// <param name="mb">自建报验单模型</param>
        private void ShowMB(BaoYanDanModel mb)
        {
            // The Tag keeps the current model even when it is null or a folder.
            this.CellPanel.Tag = mb;
            // Null comes from the root node, which has no Tag.
            if (mb == null || mb.Type == BaoYanDanType.Folder)
            {
                this.CellPanel.Visible = false;
                _jianV4SettingForm?.SetCell(null);
                _randomSettingForm?.SetCell(null);
            }
            else
            {
                // The cell fetch runs under the progress form. A null result falls back to blank
                // cell content, but the ?? does not catch a thrown exception.
                ProgressTaskForm.Start("加载表格内容", true, (progressReport, checkCancel, form) =>
                {
                    byte[] cellContent = _commandSender.SendAndGetResult<byte[], GetNodeCellDataCommand>(new GetNodeCellDataCommand()
                    {
                        NodeId = mb.Id,
                        OtherProjectId = _project.Id
                    }, m => m.ReturnCellData) ?? CellUtils.GetBlankCellContent();

                    // Opening the cell and showing the panel run in Invoke. Settings windows that
                    // have closed are null and are skipped by ?.
                    this.Invoke(() =>
                    {
                        _cellForm.OpenCell(cellContent);
                        this.CellPanel.Visible = true;
                        var cell = _cellForm.GetCell();
                        _jianV4SettingForm?.SetCell(cell);
                        _randomSettingForm?.SetCell(cell);
                    });
                }, null, null, null, _log, 500);
            }
        }

        #region 表格链接设置

        /// <summary>
        /// 更新当前表格位置备注
        /// </summary>
        private void UpdateCurrentCellTagName()
        {
            // A cell variable name at the current position wins. Only when there is none is the
            // cell's link looked up, and its Note is sent as the link id to get a path joined by
            // →.
            AxCELL50LibU.AxCell cell = _cellForm.GetCell();
            var position = CellUtils.GetCurrentPosition(cell);

            string tipMsg = string.Empty;

            //先VAR
            string strCellVarName = CellUtils.GetCellVarName(cell, position);
            if (!string.IsNullOrEmpty(strCellVarName))
            {
                tipMsg = strCellVarName;
            }
            else
            {
                LinkModel link = LinkUtils.GetCellLinkModel(cell, position);
                if (link != null)
                {
                    tipMsg = _commandSender.SendAndGetResult<string, GetLinkPathStringCommand>(new GetLinkPathStringCommand()
                    {
                        LinkId = link.Note,
                        SplitChar = "→"
                    }, m => m.ReturnPathString);
                }
                else
                {
                    tipMsg = string.Empty;
                }
            }
        }

        #endregion

        /// <summary>
        /// 选择下级
        /// </summary>
        /// <param name="check"></param>
        private void SelectChild(bool check)
        {
            // Only the nodes under the current node change, not the node itself. Each Checked set
            // raises AfterCheck, which cascades again with the same value.
            TreeNode selectNode = this.MBTreeView.CurrentNode;
            if (selectNode != null)
            {
                selectNode.EachChildsDo(m => m.Nodes, m =>
                {
                    m.Checked = check;
                });
            }
        }

        /// <summary>
        /// 全选或取消全选
        /// </summary>
        /// <param name="check"></param>
        private void SelectAll(bool check)
        {
            // The Nodes collection holds just the root, so this covers the whole tree. The root is
            // set last, and its own AfterCheck repeats the cascade. Import ignores the root's
            // state because it starts from the root's children.
            foreach (TreeNode node in this.MBTreeView.Nodes)
            {
                node.EachChildsDo(m => m.Nodes, m =>
                {
                    m.Checked = check;
                });
                node.Checked = check;
            }
        }

        /// <summary>
        /// 递归获取选中节点
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        private List<SelectNodeModel> RecursionGetSelectedNodes(TreeNode node)
        {
            // A checked node becomes a model that nests its checked descendants. An unchecked node
            // is skipped, and its checked descendants are lifted to the caller's level. Example: A
            // unchecked with child B checked and child C unchecked, where C has a checked child D,
            // returns [B, D]. If A is checked, it returns [A{B, D}].
            List<SelectNodeModel> result = new List<SelectNodeModel>();

            SelectNodeModel currentNode = null;
            if (node.Checked)
            {
                // Data would be null only for a node with no model in Tag. The root is the only
                // such node, and import never passes it here.
                BaoYanDanModel nodeData = node.Tag as BaoYanDanModel;
                currentNode = new SelectNodeModel() { Data = nodeData, Childs = new List<SelectNodeModel>() };
                result.Add(currentNode);
            }
            foreach (TreeNode childNode in node.Nodes)
            {
                List<SelectNodeModel> childNodes = RecursionGetSelectedNodes(childNode);
                if (childNodes?.Count > 0)
                {
                    if (currentNode != null)
                    {
                        currentNode.Childs.AddRange(childNodes);
                    }
                    else
                    {
                        result.AddRange(childNodes);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// 窗口显式完成，开始绑定树和数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SelectSelfMbForm_Shown(object sender, EventArgs e)
        {
            // Docking and size set here override the designer layout before loading starts.
            this.MBTreeView.Dock = DockStyle.Fill;
            this.MainSplitContainer1.SplitterDistance = 350;
            this.Width = 1200;
            this.Height = 700;
            ProgressTaskForm.Start("加载模板", true, (progressReport, checkCancel, f) =>
            {
                List<BaoYanDanModel> infos = null;
                // The loop re-checks cancel before every attempt and reports -1 with no text
                // first.
                while (true)
                {
                    progressReport(-1, "");
                    if (checkCancel())
                    {
                        return;
                    }

                    //重复获取信息
                    try
                    {
                        infos = _commandSender.SendAndGetResult<List<BaoYanDanModel>, GetOrLoadProjectNodesCommand>(new GetOrLoadProjectNodesCommand()
                        {
                            ProjectId = _project.Id
                        }, m => m.ReturnNodes);
                    }
                    catch (Exception ex)
                    {
                        // On failure the error is logged and the user is asked on the progress
                        // form. Yes retries the fetch; No closes this form and returns without
                        // binding anything.
                        _log.Error(ex);
                        progressReport(0, "");
                        bool tryAgain = f.Invoke(() =>
                        {
                            return MessageBoxDialog.Show(f, "加载数据失败,是否重试？" + Environment.NewLine + "错误描述：" + ex.Message, "提示", MessageBoxButtons.YesNo, MessageBoxIcon.None) == DialogResult.Yes;
                        });
                        if (tryAgain)
                        {
                            continue;
                        }
                        else
                        {
                            this.Invoke(() =>
                            {
                                this.Close();
                            });
                            return;
                        }
                    }
                    // The break is reached only after a fetch that did not throw.
                    break;
                }

                // The tree is hidden during bulk insertion. It becomes visible again, and progress
                // reaches 100, even when binding stopped because of a cancel.
                this.Invoke(() =>
                {
                    this.MBTreeView.Visible = false;
                });
                // Returning false from this callback is how a cancel stops BindMBTreeView.
                this.BindMBTreeView(infos, (current, total) =>
                {
                    progressReport(current.GetPercentage(total), string.Format("{0}/{1}", current, total));
                    if (checkCancel())
                    {
                        return false;
                    }
                    return true;
                });

                progressReport(100, "");
                this.Invoke(() =>
                {
                    this.MBTreeView.Visible = true;
                });
            }, (f) =>
            {

            }, null, null, _log, 500);
        }

        /// <summary>
        /// 窗口关闭
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SelfMbManageForm_FormClosing(object sender, FormClosingEventArgs e)
        {

        }

        /// <summary>
        /// 选中节点改变
        /// </summary>
        /// <param name="node"></param>
        /// <param name="args"></param>
        private void MBTreeView_TreeNodeChanged(TreeNode node, EventArgs args)
        {
            // The root yields null here, which hides the cell panel.
            BaoYanDanModel mb = node.Tag as BaoYanDanModel;
            //显示自建报验单
            this.ShowMB(mb);
        }

        /// <summary>
        /// 打开随机数表设置窗口
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SetRandomButton_Click(object sender, EventArgs e)
        {
            //随机数
            if (_randomSettingForm != null)
            {
                // Only one window is kept. Closing the old one runs its FormClosing handler, which
                // nulls the field, before the new window is assigned.
                _randomSettingForm.Close();
            }
            _randomSettingForm = new RandomSettingForm();
            _randomSettingForm.FormClosing += (a, b) =>
            {
                _randomSettingForm = null;
            };
            //生成的报验单窗口设置自己为父级，报验单窗口缩小时候，随机数表窗口跟着最小化
            _randomSettingForm.Owner = this;
            // The current cell is passed after Show, so the window starts on whatever _cellForm
            // holds, even if the panel is hidden.
            _randomSettingForm.Show();
            AxCELL50LibU.AxCell cell = _cellForm.GetCell();
            _randomSettingForm.SetCell(cell);
        }

        /// <summary>
        /// 打开检测设置窗口
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void JianSetButton_Click(object sender, EventArgs e)
        {
            if (this._jianV4SettingForm != null)
            {
                // This follows the same rule as the random-number window: close the old one, and
                // let FormClosing clear the field.
                this._jianV4SettingForm.Close();
            }
            this._jianV4SettingForm = new JianV42SettingForm(_commandSender, _logFactory,false);
            _jianV4SettingForm.FormClosing += (a, b) =>
            {
                this._jianV4SettingForm = null;
            };
            //生成的报验单窗口设置自己为父级，报验单窗口缩小时候，检测设置窗口跟着最小化
            _jianV4SettingForm.Owner = this;
            _jianV4SettingForm.Show();
            AxCELL50LibU.AxCell cell = _cellForm.GetCell();
            _jianV4SettingForm.SetCell(cell);
        }

        /// <summary>
        /// 重新设置表格位置对于的链接
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CellLinkSetReLinkButton_Click(object sender, EventArgs e)
        {
            // The current position's link Note preselects an entry in the dialog. Cancel changes
            // nothing; OK writes the chosen Id to the selected area and then refreshes the tag
            // name.
            AxCELL50LibU.AxCell cell = _cellForm.GetCell();

            LinkModel link = LinkUtils.GetCellLinkModel(cell, CellUtils.GetCurrentPosition(cell));
            string linkId = link?.Note;

            List<LinkNodeModel> links = _commandSender.SendAndGetResult<List<LinkNodeModel>, GetLinksCommand>(
                 new GetLinksCommand(), m => m.ReturnLinks);

            using (LinkSelectDialog dialog = new LinkSelectDialog(_commandSender, _eventPublisher, _logFactory, LinkSelectDialog.Mode.SelectLeaf, links, linkId))
            {
                dialog.StartPosition = FormStartPosition.CenterScreen;
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    _commandSender.Send<SetLinkToCellAreaCommand>(new SetLinkToCellAreaCommand()
                    {
                        Cell = cell,
                        LinkNodeCode = dialog.ReturnSelectNodeSetting.Id,
                        Area = CellUtils.GetSelectedArea(cell)
                    });
                    this.UpdateCurrentCellTagName();
                }
            }
        }

        /// <summary>
        /// 清除表格选中区域链接
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CellLinkSetClearButton_Click(object sender, EventArgs e)
        {
            AxCELL50LibU.AxCell cell = _cellForm.GetCell();

            // Only links in the selected area are removed.
            _commandSender.Send<ClearLinkToCellCommand>(new ClearLinkToCellCommand()
            {
                Cell = cell,
                Area = CellUtils.GetSelectedArea(cell)
            });
            this.UpdateCurrentCellTagName();
        }

        /// <summary>
        /// 清除所有表格链接
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ClearAllCellLinkButton_Click(object sender, EventArgs e)
        {
            AxCELL50LibU.AxCell cell = _cellForm.GetCell();
            // Every link in the cell is removed, whatever area is selected.
            _commandSender.Send<ClearAllLinkToCellCommand>(new ClearAllLinkToCellCommand()
            {
                Cell = cell
            });
            this.UpdateCurrentCellTagName();
        }

        /// <summary>
        /// 全选下级
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SelectChildToolStripButton_Click(object sender, EventArgs e)
        {
            this.SelectChild(true);
        }

        /// <summary>
        /// 取消选中下级
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UnSelectChildToolStripButton_Click(object sender, EventArgs e)
        {
            this.SelectChild(false);
        }

        /// <summary>
        /// 全选
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SelectAllToolStripButton_Click(object sender, EventArgs e)
        {
            this.SelectAll(true);
        }

        /// <summary>
        /// 取消全选
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UnSelectAllToolStripButton_Click(object sender, EventArgs e)
        {
            this.SelectAll(false);
        }

        #region 复选勾选事件
        
        /// <summary>
        /// 复选勾选连动勾下一级
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MBTreeView_AfterCheck(object sender, TreeViewEventArgs e)
        {

            //勾选下级复选
            e.Node.EachChildsDo(m => m.Nodes, m =>
            {
                // Every check change, from the user or from code, is pushed to the children.
                // Parents are never updated from their children. Setting a child raises AfterCheck
                // for that child as well, so the change reaches every descendant.
                m.Checked = e.Node.Checked;
            });

        }

        #endregion

        /// <summary>
        /// 导入
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void InputToolStripButton_Click(object sender, EventArgs e)
        {
            // The settings windows are closed first. Their FormClosing handlers set the fields to
            // null.
            if (this._randomSettingForm != null)
            {
                this._randomSettingForm.Close();
            }
            if (this._jianV4SettingForm != null)
            {
                this._jianV4SettingForm.Close();
            }

            List<SelectNodeModel> results = new List<SelectNodeModel>();

            // Collection starts at the root's children, so the root never appears. An empty tree
            // gives an empty list.
            TreeNode pNode = this.MBTreeView.Nodes.Count > 0 ? this.MBTreeView.Nodes[0] : null;
            if (pNode != null)
            foreach (TreeNode childNode in pNode.Nodes)
            {
                List<SelectNodeModel> childNodes = RecursionGetSelectedNodes(childNode);
                if (childNodes?.Count > 0)
                {
                    results.AddRange(childNodes);
                }
            }

            // The callback is invoked directly, so the constructor must receive a non-null one.
            // The form stays open after the call.
            _submitNodesAction(results);
        }

        /// <summary>
        /// 菜单全选事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SelectAllMenuItem_Click(object sender, EventArgs e)
        {
            this.SelectAll(true);
        }

        /// <summary>
        /// 菜单取消全选
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UnSelectAllMenuItem_Click(object sender, EventArgs e)
        {
            this.SelectAll(false);
        }

        /// <summary>
        /// 菜单下级全选
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SelectAllChildMenuItem_Click(object sender, EventArgs e)
        {
            this.SelectChild(true);
        }

        /// <summary>
        /// 菜单取消下级全选
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UnSelectAllChildMenuItem_Click(object sender, EventArgs e)
        {
            this.SelectChild(false);
        }

        /// <summary>
        ///构造函数
        /// </summary>
        public SelectBaoYanDanForm(ICommandSender commandSender, IEventPublisher eventPublisher,
            ILogFactory logFactory, ProjectModel project, Action<List<SelectNodeModel>> submitNodesAction)
        {
            // logFactory and project are used at once, so both must be non-null.
            this._commandSender = commandSender;
            this._eventPublisher = eventPublisher;
            this._logFactory = logFactory;
            this._log = logFactory.Create<SelectBaoYanDanForm>();
            this._project = project;
            this._submitNodesAction = submitNodesAction;

            InitializeComponent();
            this.Text = "选择自建报验单-" + project.Name;

            _cellForm = new EditFormV3();
            // TopLevel must be false before the form can be added to CellPanel as a child control.
            _cellForm.TopLevel = false;
            _cellForm.FormBorderStyle = FormBorderStyle.None;
            _cellForm.Dock = DockStyle.Fill;//"表格"的停靠属性
            _cellForm.SetTool1Visible(false);
            _cellForm.SetTool2Visible(false);
            _cellForm.AllowEditSheet = false;
            _cellForm.MenuEnabled = false;
            // The workbook is set read-only, so the preview cannot be edited by hand.
            _cellForm.GetCell().WorkbookReadonly = true;

            this.CellPanel.Controls.Add(_cellForm);
            _cellForm.Show();
            // The panel stays hidden until ShowMB loads a node that is not a folder.
            this.CellPanel.Visible = false;


            // These Dock settings replace the fixed designer positions and sizes so the panes fill
            // the form.
            this.MBTreeView.Dock = DockStyle.Fill;
            this.CellPanel.Dock = DockStyle.Fill;
            this.MainSplitContainer1.Dock = DockStyle.Fill;
        }
    }
}
