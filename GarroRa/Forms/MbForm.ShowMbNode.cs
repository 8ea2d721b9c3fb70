/*
 * Builds and fills the template trees of MbForm, and opens a chosen self-built template as a
 * read-only table through the command bus. ShowMbNode fetches cell data on a thread-pool thread
 * and switches to the UI thread with this.Invoke to send OpenInfoCommand. Any edit attempt in that
 * read-only view turns into a prompt to create a new table or open the self-built template
 * manager. LoadData gathers templates and nodes through several commands, keeps only those in use,
 * and rebuilds the official and self-built trees, routing each tree change through Invoke.
 */
using AxCELL50LibU;
using CELL50LibU;
using NortaNia;
using NortaNia.Models;
using SyroRex;
using SyroRex.Bus;
using SyroRex.Delegates;
using SyroRex.Extensions;
using SyroRex.Utils;
using SyroRex.WinForm.Dialogs;
using WelvoZo.Commands.CenterForms;
using GarroRa.Commands.Apis.Common;
using GarroRa.Commands.Apis.Wbs1;
using GarroRa.Commands.InfoCells;
using GarroRa.Commands.InfoChangedCells;
using GarroRa.Commands.Mbs;
using GarroRa.Commands.PageUrls;
using GarroRa.Commands.UnitProjects;
using GarroRa.Commands2.Ai;
using GarroRa.Commands2.BaoYanDans;
using GarroRa.Commands2.Commons;
using GarroRa.Commands2.Identities;
using GarroRa.Commands2.Mbs;
using GarroRa.Commands2.MbForms;
using GarroRa.Commands2.Projects;
using GarroRa.Commands2.SelfMbs;
using GarroRa.Events.Mbs;
using GarroRa.Events.Mains;
using GarroRa.Events.UnitProjects;
using GarroRa.Events2.Commons;
using GarroRa.Models;
using GarroRa.Utils;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

namespace GarroRa.Forms
{
    public partial class MbForm : Form,
       ICommandHandler<ShowMbSelectCommand>,
       ICommandHandler<GetChildMbsCommand>,
       ICommandHandler<GetOpendMbsCommand>,
       ICommandHandler<GetOpenedMbNodesCommand>,
       ICommandHandler<GetOpenedSelfMbNodesCommand>,
       ICommandHandler<GetMbIdsCommand>,
       ICommandHandler<GarroRa.Commands.Mbs.RefreshDataCommand>,
       ICommandHandler<ReloadSelfMbCommand>,
       ICommandHandler<ReloadSelfBaoYanDanCommand>,
       ICommandHandler<GetMbHasTableCommand>,
       ICommandHandler<LocateMbNodeCommand>,
       ICommandHandler<SearchMbCommand>,
       ICommandHandler<StartAddingMbCommand>,
       ICommandHandler<ShowMbNodeCommand>,
       IEventHandler<ChangeMbUsedCountEvent>,
       IEventHandler<RefreshDataEvent>,
       IEventHandler<OpenUnitProjectEvent>,
       IEventHandler<OpenSearchFormEvent>
    {
        /// <summary>
        /// Only a SelfMbNodeModel tag opens anything here; for any other tag the method ends
        /// without effect. The opened node is tracked in _centerFormOpenNode while the center form
        /// shows it.
        /// </summary>
        private void ShowMbNode(TreeNode node, UniteMbNodeModel uniteMbNode)
        {
            // Shared handler for double-click and key-down in the read-only cell. It asks the user
            // whether to leave read-only viewing, and what it offers depends on the node's tag.
            Action readonlyAction = () =>
            {
                ThreadUtils.Execute(this, _log, _commandSender, () =>
                {
                    // Official and self-built template nodes prompt "This is a template table;
                    // create a new one before editing", and code "1" (New table) sends
                    // ShowAddTableCommand. Escape maps to the cancel code "2".
                    if (node.Tag is MbNodeModel || node.Tag is SelfMbNodeModel)
                    {
                        if (this.Invoke(() =>
                                   MessageDialog.ShowMessageAndGetResultCode(this, "当前是模板表格，请新建后才编辑！", new[]{
                                            new MessageDialog.ButtonItem(){
                                                 Code="1",
                                                  Text="新建表格" },
                                            new MessageDialog.ButtonItem(){
                                                  Code="2",
                                                  Text="取消",
                                                  Key=Keys.Escape
                                            }
                                   })) == "1")
                        {
                            _commandSender.Send(new ShowAddTableCommand());
                        }
                    }
                    // Kept as a separate test, not an else, so a BaoYanDanModel tag gets its own
                    // prompt, which points the user to the self-built template manager window.
                    if (node.Tag is BaoYanDanModel)
                    {
                        if (this.Invoke(() =>
                                   MessageDialog.ShowMessageAndGetResultCode(this, "当前是模板表格，请前往自建模板管理窗口编辑！", new[]{
                                            new MessageDialog.ButtonItem(){
                                                 Code="1",
                                                  Text="前往" },
                                            new MessageDialog.ButtonItem(){
                                                  Code="2",
                                                  Text="取消",
                                                  Key=Keys.Escape
                                            }
                                   })) == "1")
                        {
                            _commandSender.Send(new ShowBaoYanDanMbManagerFormCommand());
                        }
                    }
                });
            };

            if (node.Tag is SelfMbNodeModel mbNode)
            {
                // Fetching cell data runs on a pool thread so the form stays responsive. Only the
                // OpenInfoCommand send is marshalled back to the UI thread.
                ThreadPool.QueueUserWorkItem(state =>
                {
                    XAction<AxCell, string> aiAskAction;
                    // When AI asking is off, AskAiAction stays null. When it is on, the handler
                    // forwards the cell text with the node's identity fields in a CellAskCommand.
                    if (_cellAiAskEnabled)
                    {
                        aiAskAction = (cell, content) =>
                        {
                            _commandSender.Send(new CellAskCommand()
                            {
                                OfficialMb = uniteMbNode.OfficialMb,
                                MbNodeId = uniteMbNode.Id,
                                MbNodeType = uniteMbNode.NodeType,
                                MbNodeName = uniteMbNode.TableName,
                                MbNodeTitle = uniteMbNode.Title,
                                Content = content
                            });
                        };
                    }
                    else
                    {
                        aiAskAction = null;
                    }

                    // If the self-template store returns no cell data, a blank cell content is
                    // opened instead, so the view never gets null content.
                    var cellData = _commandSender.SendAndGetResult(new GarroRa.Commands2.SelfMbs.GetNodeCellDataCommand()
                    {
                        NodeId = mbNode.Id
                    }, m => m.ReturnCellData) ?? CellUtils.GetBlankCellContent();

                    // OpenInfoCommand builds form controls, so it is sent from the UI thread.
                    this.Invoke(() =>
                    {
                        _commandSender.Send(new OpenInfoCommand()
                        {
                            AfterOpenAction = () =>
                            {
                                // Records which tree node the center form is showing, set after
                                // the form opens.
                                _centerFormOpenNode = node;
                            },
                            BeforeCloseAction = () =>
                            {
                                // Cleared before the center form closes, so a stale node is not
                                // kept as open.
                                _centerFormOpenNode = null;
                            },
                            IsCellDesign = false,
                            IsCellReadonly = true,
                            Infos = new List<OpenInfoCommand.InfoModel>()
                            {
                                new OpenInfoCommand.CellInfoModel()
                                {
                                    // IsCellReadonly is true, so edits are intercepted by the
                                    // double-click and key-down handlers below rather than
                                    // applied.
                                    Title = "模板表格:" + mbNode.Title,
                                    CellContent = cellData,
                                    CellDoubleClickAction = (cell, position) =>
                                    {
                                        // Any double-click, whatever its position, triggers the
                                        // create-or-cancel prompt.
                                        readonlyAction();
                                    },
                                    CellKeyDownAction = (cell, key) =>
                                    {
                                        readonlyAction();
                                    },
                                    AskAiAction = aiAskAction,
                                    AskAiMenuTextFormat = _cellAiAskMenuTextFormat,
                                }
                            },
                        });
                    });

                    // Both events are published from the pool thread once the open request has
                    // been sent. ShowTableEvent carries the node id and whether it is an official
                    // template.
                    _eventPublisher.Publish(new ShowTableEvent()
                    {
                        DateTime = DateTime.Now,
                        MbNodeId = uniteMbNode.Id,
                        OfficialMb = uniteMbNode.OfficialMb,
                    });

                    // Announces the newly shown node to other handlers as a UniteMbNodeModel.
                    _eventPublisher.Publish(new ChangeMbNodeEvent()
                    {
                        DateTime = DateTime.Now,
                        Node = uniteMbNode
                    });
                });
            }
        }

        #region 其它辅助方法

        /// <summary>
        /// Fetching and grouping run on the calling thread, and every tree change runs inside
        /// Invoke. Unlike progressReport, checkCancel is called without a null test, so callers
        /// must supply it.
        /// </summary>
        private void LoadData(Action<int, int, string> progressReport, Func<bool> checkCancel)
        {
            var models = _commandSender.SendAndGetResult(new
                GetCurrentMbsCommand(), m => m.ReturnMbs);

            var nodes = _commandSender.SendAndGetResult(new
                GetMbNodesCommand(), m => m.ReturnNodes);

            var selfNodes = _commandSender.SendAndGetResult(new
                GarroRa.Commands2.SelfMbs.GetOrLoadNodesCommand(), m => m.ReturnNodes);

            // The same command is sent twice, once for the official node ids and once for the
            // self-built ones.
            var useMbNodeIds = _commandSender.SendAndGetResult(new
                GetInfoMbNodeIdsCommand(), m => m.ReturnMbNodeIds);
            var useSelfMbNodeIds = _commandSender.SendAndGetResult(new
                GetInfoMbNodeIdsCommand(), m => m.ReturnSelfMbNodeIds);

            // Keeps only nodes already used by some info. A null id list gives an empty result,
            // not all nodes.
            nodes = nodes.FindAll(m => useMbNodeIds?.Contains(m.Id) ?? false);
            selfNodes = selfNodes.FindAll(m => useSelfMbNodeIds?.Contains(m.Id) ?? false);

            // Example: nodes with MbId 1, 1 and 2 give mbIds [1, 2]. Only templates with those ids
            // get a tree entry, so a template without used nodes is left out.
            var mbIds = nodes.Select(m => m.MbId).Distinct().ToList();
            var mbs = models.FindAll(m => mbIds.Contains(m.MbId));

            // Both root nodes are emptied first, so a reload rebuilds the trees instead of adding
            // duplicates.
            this.Invoke(() =>
            {
                _officeHasTableRootTreeNode.Nodes.Clear();
                _selfHasTableRootTreeNode.Nodes.Clear();
            });

            // Templates are grouped by province, then by profession, and each pair gets one type
            // node under the official root. With no used templates this loop adds nothing, and
            // only the self-built tree is filled.
            foreach (var provinceGroup in mbs.GroupBy(m => (ProvinceWithAll)m.Province))
            {
                var provinceId = provinceGroup.Key;
                foreach (var professionGroup in provinceGroup.GroupBy(m => (ProfessionWithAll)m.Profession))
                {
                    var professionId = professionGroup.Key;
                    // Invoke returns the created type node so the inner loop can add template
                    // nodes to it.
                    var mbTypeTreeNode = this.Invoke(() =>
                    {
                        var typeTreeNode = CreateMbTypeNode(provinceId, professionId);
                        _officeHasTableRootTreeNode.Nodes.Add(typeTreeNode);
                        return typeTreeNode;
                    });

                    foreach (var mb in professionGroup)
                    {
                        this.Invoke(() =>
                        {
                            var mbTreeNode = MappingMbTreeNode(mb);
                            mbTypeTreeNode.Nodes.Add(mbTreeNode);
                            var subNodes = nodes.FindAll(m => m.MbId == mb.MbId);
                            // The callback reports progress as "loading used templates
                            // current/total". It returns false when cancellation is requested,
                            // which signals BindMbTreeView to stop.
                            BindMbTreeView(mbTreeNode, subNodes, (current, total) =>
                            {
                                if (progressReport != null)
                                {
                                    progressReport(100, NumberUtils.GetPercentage(current, total), string.Format("加载已做模板{0}/{1}", current, total));
                                }
                                if (checkCancel())
                                {
                                    return false;
                                }
                                return true;
                            });
                        });
                    }

                    // Each type node is expanded once all of its templates are added.
                    this.Invoke(() => mbTypeTreeNode.Expand());
                }
            }

            this.Invoke(() =>
            {
                // The self-built tree gets the same progress and cancel callback, with its own
                // progress text.
                BindSelfMbTreeView(_selfHasTableRootTreeNode, selfNodes, (current, total) =>
                {
                    if (progressReport != null)
                    {
                        progressReport(100, NumberUtils.GetPercentage(current, total), string.Format("加载已做自建模板{0}/{1}", current, total));
                    }
                    if (checkCancel())
                    {
                        return false;
                    }
                    return true;
                });
                // Both roots are fully expanded and the official root is scrolled into view, so
                // the loaded nodes are visible without manual expanding.
                _officeHasTableRootTreeNode.ExpandAll();
                _selfHasTableRootTreeNode.ExpandAll();
                _officeHasTableRootTreeNode.EnsureVisible();
                MBForHasTableTreeView.AutoScrollOffset = new Point(0, 0);
            });
        }

        #endregion
    }
}
