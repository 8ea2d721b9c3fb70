/*
 * Drives the right-click menu of the package tree. On opening, it chooses which items to show
 * depending on whether the current node holds a package (InfoPackageModel) or a single table
 * (InfoModel). The click handlers then act on the current or selected nodes. Nearly every step
 * goes through _commandSender, which sends a command object and reads the result back through a
 * selector lambda. The build and clear handlers keep only table nodes from the selection, sort
 * them with SortPackageTreeNode, and pass a callback that reopens or reselects a node. The
 * pre-inspection loader copies data from a sibling table into the current one, records the source
 * id, saves, and reopens the table.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Security.Cryptography;
using System.Windows.Forms;
using AxCELL50LibU;
using WelvoZo.Commands.CenterForms;
using WelvoZo.Commands.CenterForms.Cells;
using SyroRex;
using SyroRex.Bus;
using SyroRex.Delegates;
using SyroRex.Exceptions;
using SyroRex.Extensions;
using SyroRex.Logging;
using SyroRex.WinForm.UserControls;
using GarroRa.Commands.Mbs;
using GarroRa.Commands.UnitProjects;
using GarroRa.Events.Mbs;
using GarroRa.Events.Packages;
using GarroRa.Models;
using GarroRa.Utils;
using NortaNia;
using BraroRia.HiddenEngineering;
using GarroRa.Commands.InfoChangedCells;
using GarroRa.Commands2.InfoDatas;
using GarroRa.Commands2.Commons;
using GarroRa.Commands2.Mbs;
using GarroRa.Commands2.Projects;
using GarroRa.Commands2.Mains;
using GarroRa.Commands2.Identities;
using GarroRa.Events2.Projects;
using GarroRa.Events.Mains;
using GarroRa.Events2.InfoDatas;

namespace GarroRa.Forms
{
    partial class UnitProjectForm
    {
        #region 工序表格复制菜单

        /// <summary>
        /// Rebuilds item visibility every time the menu opens, so nothing left over from the
        /// previous node type carries into this one.
        /// </summary>
        private void PackageMenu_Opening(object sender, CancelEventArgs e)
        {
            // With no unit project loaded it returns without cancelling, so the menu opens with
            // whatever visibility the last opening left.
            if (_unitProject == null) return;
            //工序表格权限可见
            var permission = _commandSender.SendAndGetResult<UnitProjectPermissionModel, GetUnitProjectPermissionCommand>(
                new GetUnitProjectPermissionCommand()
                {
                    UnitProjectId = _unitProject.Id
                }, m => m.ReturnPermission);
            // A read-only permission stops the whole menu from opening rather than hiding single
            // items.
            if (permission.ReadOnly)
            {
                if (e != null) e.Cancel = true;
                return;
            }

            // This item is only ever hidden here and never set back to visible.
            if (!_signatureFormVisible)
            {
                PackageSignatureSettingMenuItem.Visible = false;
            }
            var node = PackageTreeView.CurrentNode;
            // A missing node or a node without a Tag cancels the menu, because every branch below
            // switches on the Tag type.
            if (node == null || node.Tag == null) { e.Cancel = true; return; }

            // These defaults apply to both branches; the table branch below turns PDF and
            // pre-inspection back on where they apply.
            PackageOutputXmlMenuItem.Visible = _structedExportEnabled;
            PackageOutputPdfMenuItem.Visible = false;
            PackageLoadPreInspectionMenuItem.Visible = false;

            if (node.Tag is InfoPackageModel)
            {
                PackagePrintMenuItem.Visible = true;
                PackageCollectMenuItem.Visible = false;
                PackageBaoMenuItem.Visible = false;
                PackageYuanMenuItem.Visible = false;
                // Exactly one of the two copy items is shown, chosen by _wbs1Enabled.
                PackageCopyMenuItem.Visible = !_wbs1Enabled;
                Wbs1PackageCopyMenuItem.Visible = _wbs1Enabled;

                PackageRemoveItemToolMenu.Visible = false;

                PackageReNumberMenuItem.Visible = true;
                PackageAdjustSortMenuItem.Visible = true;

                PackageCopyToUnitProjectMenuItem.Visible = false;
                // The submenu is cleared before being refilled, so reopening the menu does not add
                // duplicate entries.
                PackageCopyToUnitProjectMenuItem.DropDownItems.Clear();

                var unitProdjects = _commandSender.SendAndGetResult<List<UnitProjectModel>, GetUnitProjectsCommand>(new GetUnitProjectsCommand(), m => m.ReturnUnitProjects);
                // The null-conditional Count makes a null list compare false. For example, three
                // unit projects show the submenu with two entries, because the current project is
                // skipped in the loop.
                if (unitProdjects?.Count > 1 && !_wbs1Enabled)
                {
                    PackageCopyToUnitProjectMenuItem.Visible = true;
                    foreach (var unitProject in unitProdjects)
                    {
                        if (unitProject.Id == _unitProject.Id)
                        {
                            continue;
                        }
                        var menuItem = new ToolStripMenuItem();
                        menuItem.Text = unitProject.Name;
                        // The lambda captures the foreach variable, which is a fresh variable on
                        // each pass, so each entry copies to its own target project.
                        menuItem.Click += (sdr, et) =>
                        {
                            CopySelectedInfoPackageToUnitProject(unitProject.Id, unitProject.Name);
                        };
                        PackageCopyToUnitProjectMenuItem.DropDownItems.Add(menuItem);
                    }
                }
            }
            else if (node.Tag is InfoModel)
            {
                // Looks up the template node so the node type can decide which table-level items
                // appear.
                var node2 = (InfoModel)node.Tag;
                var model = _commandSender.SendAndGetResult<UniteMbNodeModel, GetUniteMbNodeCommand>(new GetUniteMbNodeCommand()
                {
                    MbNodeId = node2.MbNodeId,
                    OfficialMb = node2.OfficialMb
                }, m => m.ReturnInfo);

                // Pre-inspection loading applies only to official templates whose template
                // province is ZheJiang. A null mbInfo or Mb makes the comparison false, so the
                // item stays hidden.
                if (node2.OfficialMb)
                {
                    var mbInfo = _commandSender.SendAndGetResult<GetMbInfoByNodeIdCommand.MbInfoModel, GetMbInfoByNodeIdCommand>(
                        new GetMbInfoByNodeIdCommand() { MbNodeId = node2.MbNodeId }, m => m.ReturnMbInfo);
                    PackageLoadPreInspectionMenuItem.Visible = mbInfo?.Mb?.Province == ProvinceWithAll.ZheJiang;
                }

                PackagePrintMenuItem.Visible = false;
                // Collecting is offered only for node types that MbNodeUtils treats as static
                // tables; a null model passes a null type through.
                PackageCollectMenuItem.Visible = MbNodeUtils.IsStaticTable(model?.NodeType);
                PackageBaoMenuItem.Visible = true;
                // The Yuan items are offered only for Jian nodes, which are also the only nodes
                // accepted as pre-inspection sources below.
                PackageYuanMenuItem.Visible = model?.NodeType == MbNodeType.Jian;
                PackageCopyMenuItem.Visible = false;
                Wbs1PackageCopyMenuItem.Visible = false;

                PackageRemoveItemToolMenu.Visible = true;

                PackageReNumberMenuItem.Visible = false;
                PackageAdjustSortMenuItem.Visible = false;

                PackageOutputPdfMenuItem.Visible = true;

                PackageCopyToUnitProjectMenuItem.Visible = false;
            }
            else
            {
                // Any other Tag type is not handled by this menu and raises an exception.
                throw new Exception("node.Tag值超出范围");
            }
        }

        /// <summary>
        /// Fills the current table's pre-inspection area from the hidden-engineering data of a
        /// sibling Jian table under the same package, then saves and reopens the current table.
        /// </summary>
        private void PackageLoadPreInspectionMenuItem_Click(object sender, EventArgs e)
        {
            var node = PackageTreeView.CurrentNode;
            var info = node?.Tag as InfoModel;
            // Works only on a table node whose parent is a package, because the candidates are
            // that package's other children.
            if (info == null || node.Parent == null || !(node.Parent.Tag is InfoPackageModel)) return;

            // The list is built from siblings other than the current table, keeping only Jian
            // nodes. This costs one template lookup per sibling.
            var candidates = new List<InfoModel>();
            foreach (TreeNode siblingNode in node.Parent.Nodes)
            {
                var candidate = siblingNode.Tag as InfoModel;
                if (candidate == null || candidate.Id == info.Id) continue;
                var model = _commandSender.SendAndGetResult<UniteMbNodeModel, GetUniteMbNodeCommand>(new GetUniteMbNodeCommand()
                {
                    MbNodeId = candidate.MbNodeId,
                    OfficialMb = candidate.OfficialMb
                }, m => m.ReturnInfo);
                if (model != null && model.NodeType == MbNodeType.Jian) candidates.Add(candidate);
            }
            if (candidates.Count == 0)
            {
                MessageBox.Show(this, "当前工序没有可选择的检验批表。", "加载预检检查", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            // Saves any open cell first, so the stored table data read below reflects unsaved
            // edits.
            _commandSender.Send(new SaveCellIfOpenCommand());

            // Declared outside the try so the finally block can release whichever cells were
            // created, even after an early return or an exception.
            AxCell target = null;
            AxCell source = null;
            try
            {
                var currentCellData = _commandSender.SendAndGetResult<byte[], GetInfoCellDataCommand>(
                    new GetInfoCellDataCommand { InfoId = info.Id, CellFileType = InfoCellFileType.Table },
                    m => m.ReturnCellData);
                // If this table is the one open in the center form, the live content of the open
                // "table" cell replaces the stored bytes.
                var openInfo = _centerFormOpenNode?.Tag as InfoModel;
                if (openInfo != null && openInfo.Id == info.Id)
                {
                    var openCell = _commandSender.SendAndGetResult<AxCell, GetCellByIdCommand>(
                        new GetCellByIdCommand { Id = "table" }, m => m.ReturnCell);
                    if (openCell != null) currentCellData = openCell.GetContent();
                }
                if (currentCellData == null) throw new InvalidOperationException("无法读取目标表格。 ");
                target = CellUtils.GetCell(currentCellData);

                long savedId;
                // A missing or unparsable stored id leaves savedId at 0, and the chooser then
                // falls back to its first entry unless a candidate has that id.
                long.TryParse(target.GetStringVarContent("global_preinspection_source_info_id"), out savedId);
                var selected = SelectPreInspectionSource(candidates, savedId);
                // Returning here on cancel still runs the finally block, which releases target.
                if (selected == null) return;
                if (MessageBox.Show(this, "加载将覆盖预检内容和检查情况区域，是否继续？", "加载预检检查", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes) return;

                var data = _commandSender.SendAndGetResult<byte[], GetInfoCellDataCommand>(
                    new GetInfoCellDataCommand { InfoId = selected.Id, CellFileType = InfoCellFileType.Table },
                    m => m.ReturnCellData);
                if (data == null) throw new InvalidOperationException("无法读取所选检验批表。 ");
                source = CellUtils.GetCell(data);
                var config = HiddenEngineeringConfigUtils.Get(source);
                // The source needs at least one primary or general project in its configuration;
                // null and empty lists both count as missing.
                if ((config.PrimaryProjects == null || config.PrimaryProjects.Count == 0)
                    && (config.GeneralProjects == null || config.GeneralProjects.Count == 0))
                    throw new InvalidOperationException("所选检验批表没有隐蔽工程配置，请先完成配置。 ");
                var hiddenData = HiddenEngineeringDataReader.Read(source, config);
                HiddenEngineeringRenderer.RenderPreInspection(target, hiddenData);
                // Stores the chosen source id in the target cell, so the next load preselects the
                // same table in the chooser.
                target.DefineStringVar("global_preinspection_source_info_id", selected.Id.ToString());
                // Writes the rendered content back as the Table file and then reopens the node, so
                // the form shows the saved result.
                _commandSender.Send(new SaveFileDataCommand
                {
                    InfoId = info.Id,
                    CellFileType = InfoCellFileType.Table,
                    FileData = target.GetContent()
                });
                ReOpenInfoNode(node, InfoCellFileType.Table);
                MessageBox.Show(this, "预检检查数据加载完成。", "加载预检检查", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                _log.Error("加载预检检查失败", ex);
                MessageBox.Show(this, "加载预检检查失败：" + ex.Message, "加载预检检查", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                if (source != null) CellUtils.Release(source);
                if (target != null) CellUtils.Release(target);
            }
        }

        /// <summary>
        /// Shows a modal chooser and returns the picked candidate, or null when the dialog is
        /// cancelled. Combo items are added in candidate order, so the selected index maps straight
        /// back into candidates.
        /// </summary>
        private InfoModel SelectPreInspectionSource(List<InfoModel> candidates, long savedId)
        {
            using (var dialog = new Form())
            using (var combo = new ComboBox())
            using (var ok = new Button())
            using (var cancel = new Button())
            {
                dialog.Text = "选择检验批表";
                dialog.StartPosition = FormStartPosition.CenterParent;
                dialog.FormBorderStyle = FormBorderStyle.FixedDialog;
                dialog.MinimizeBox = false;
                dialog.MaximizeBox = false;
                dialog.ClientSize = new Size(440, 100);
                combo.SetBounds(12, 12, 416, 25);
                combo.DropDownStyle = ComboBoxStyle.DropDownList;
                foreach (var candidate in candidates) combo.Items.Add(GetInfoNodeText(candidate, true));
                var selectedIndex = candidates.FindIndex(x => x.Id == savedId);
                // The caller passes a non-empty list, so index 0 always exists as the fallback.
                combo.SelectedIndex = selectedIndex >= 0 ? selectedIndex : 0;
                ok.Text = "确定";
                ok.DialogResult = DialogResult.OK;
                ok.SetBounds(272, 55, 75, 28);
                ok.BackColor = Color.FromArgb(0, 120, 215);
                ok.ForeColor = Color.White;
                ok.FlatStyle = FlatStyle.Flat;
                ok.FlatAppearance.BorderColor = Color.FromArgb(0, 91, 161);
                cancel.Text = "取消";
                cancel.DialogResult = DialogResult.Cancel;
                cancel.SetBounds(353, 55, 75, 28);
                dialog.Controls.Add(combo);
                dialog.Controls.Add(ok);
                dialog.Controls.Add(cancel);
                dialog.AcceptButton = ok;
                dialog.CancelButton = cancel;
                // The using blocks dispose the dialog and its controls once the result has been
                // read.
                return dialog.ShowDialog(this) == DialogResult.OK ? candidates[combo.SelectedIndex] : null;
            }
        }

        /// <summary>
        /// The null-conditional check rejects both a null and an empty selection with a
        /// BizException.
        /// </summary>
        private void PackageDeleteMenuItem_Click(object sender, EventArgs e)
        {
            var nodes = PackageTreeView.SelectedNodes;
            if (!(nodes?.Count > 0))
            {
                throw new BizException("请选择删除项");
            }
            DeletePackageNodes(nodes);
        }

        /// <summary>
        /// Uses the same selection rule as delete, but hands the nodes to RemovePackageItemNodes to
        /// take tables out of the package instead.
        /// </summary>
        private void PackageRemoveItemToolMenu_Click(object sender, EventArgs e)
        {
            var nodes = PackageTreeView.SelectedNodes;
            if (!(nodes?.Count > 0))
            {
                throw new BizException("请选择要移出工序的表格");
            }
            RemovePackageItemNodes(nodes);
        }

        private void PackageRenameMenuItem_Click(object sender, EventArgs e)
        {
            _commandSender.Send(new ShowCurrentNodePropertyEditCommand());
        }

        /// <summary>
        /// Keeps only table nodes from the selection and sorts them before CreateYuan. The callback
        /// reopens each node's Table file.
        /// </summary>
        private void PackageYuanBuildMenuItem_Click(object sender, EventArgs e)
        {
            var nodes = new List<TreeNode>();
            foreach (TreeNode node in PackageTreeView.SelectedNodes)
            {
                if (node.Tag is InfoModel)
                {
                    nodes.Add(node);
                }
            }
            SortPackageTreeNode(nodes);
            CreateYuan(nodes, node =>
            {
                ReOpenInfoNode(node, InfoCellFileType.Table);
            });
        }

        /// <summary>
        /// The callback reselects a node only if a node with its Name still exists anywhere in the
        /// tree. Setting the current node to null first means an already-current node is set again
        /// rather than left unchanged.
        /// </summary>
        private void PackageDeleteYuanMenuItem_Click(object sender, EventArgs e)
        {
            var nodes = new List<TreeNode>();
            foreach (TreeNode node in PackageTreeView.SelectedNodes)
            {
                if (node.Tag is InfoModel)
                {
                    nodes.Add(node);
                }
            }
            SortPackageTreeNode(nodes);
            ClearYuan(nodes, node =>
            {
                this.Invoke(() =>
                {
                    if (PackageTreeView.Nodes.Find(node.Name, true)?.Length > 0)
                    {
                        if (PackageTreeView.CurrentNode == node)
                        {
                            PackageTreeView.SetCurrentNode(null);
                        }
                        PackageTreeView.SetCurrentNode(node);
                    }
                });
            });
        }

        /// <summary>
        /// Mirrors the Yuan build handler but calls CreateBao.
        /// </summary>
        private void PackageBaoBuildMenuItem_Click(object sender, EventArgs e)
        {
            var nodes = new List<TreeNode>();
            foreach (TreeNode node in PackageTreeView.SelectedNodes)
            {
                if (node.Tag is InfoModel)
                {
                    nodes.Add(node);
                }
            }
            SortPackageTreeNode(nodes);
            CreateBao(nodes, node =>
            {
                ReOpenInfoNode(node, InfoCellFileType.Table);
            });
        }

        /// <summary>
        /// Mirrors the Yuan clear handler but calls ClearBao, with the same reselect callback.
        /// </summary>
        private void PackageDeleteBaoMenuItem_Click(object sender, EventArgs e)
        {
            var nodes = new List<TreeNode>();
            foreach (TreeNode node in PackageTreeView.SelectedNodes)
            {
                if (node.Tag is InfoModel)
                {
                    nodes.Add(node);
                }
            }
            SortPackageTreeNode(nodes);
            ClearBao(nodes, node =>
            {
                this.Invoke(() =>
                {
                    if (PackageTreeView.Nodes.Find(node.Name, true)?.Length > 0)
                    {
                        if (PackageTreeView.CurrentNode == node)
                        {
                            PackageTreeView.SetCurrentNode(null);
                        }
                        PackageTreeView.SetCurrentNode(node);
                    }
                });
            });
        }

        /// <summary>
        /// Collects for the current table only after its template node resolves. The callback
        /// activates this form, reselects the node (clearing it first if it is already current) and
        /// focuses the tree.
        /// </summary>
        private void PackageCollectMenuItem_Click(object sender, EventArgs e)
        {
            var node = PackageTreeView.CurrentNode;
            if (!(node.Tag is InfoModel)) return;
            var info = (InfoModel)node.Tag;
            var model = _commandSender.SendAndGetResult<UniteMbNodeModel, GetUniteMbNodeCommand>(new GetUniteMbNodeCommand()
            {
                MbNodeId = info.MbNodeId,
                OfficialMb = info.OfficialMb
            }, m => m.ReturnInfo);
            if (model == null) { return; }
            Collection(node, model, node2 =>
            {
                this.Invoke(() =>
                {
                    SetCurrentFormActive();
                    if (PackageTreeView.CurrentNode == node2)
                    {
                        PackageTreeView.SetCurrentNode(null);
                    }
                    PackageTreeView.SetCurrentNode(node2);
                    if (!PackageTreeView.Focused)
                    {
                        PackageTreeView.Focus();
                    }
                });
            });
        }

        /// <summary>
        /// Before opening the copy dialog, fills each package item's MbNodeId and NodeTitle from
        /// the child tree node whose InfoId matches. For example, an item with InfoId 7 and a child
        /// tagged Id 7 with text "A1" gets NodeTitle "A1".
        /// </summary>
        private void PackageCopyMenuItem_Click(object sender, EventArgs e)
        {
            var node = PackageTreeView.CurrentNode;
            if (!(node.Tag is InfoPackageModel)) return;
            var info = (InfoPackageModel)node.Tag;
            // A null or empty list is rejected here.
            if (!(info.Items?.Count > 0))
            {
                throw new BizException("当前该工序下并无任何实例表格可供复制");
            }
            // Items that match no child node keep the values they already had.
            info.Items.ForEach(x =>
            {
                foreach (TreeNode tn in node.Nodes)
                {
                    if (tn.Tag is InfoModel)
                    {
                        var m1 = tn.Tag as InfoModel;
                        if (x.InfoId == m1.Id)
                        {
                            x.MbNodeId = m1.MbNodeId;
                            x.NodeTitle = tn.Text;
                        }
                    }
                }
            });
            ShowCopyPackage(info, node.Text);
        }
        #endregion
    }
}
