using NortaNia;
using NortaNia.Models;
using SyroRex.Bus;
using SyroRex.Delegates;
using SyroRex.Extensions;
using WelvoZo.Commands.CenterForms;
using GarroRa.Commands;
using GarroRa.Commands.Mbs;
using GarroRa.Commands2.Ai;
using GarroRa.Commands2.BaoYanDans;
using GarroRa.Commands2.MbForms;
using GarroRa.Commands2.Mbs;
using GarroRa.Events;
using GarroRa.Events.Mains;
using GarroRa.Events.Mbs;
using GarroRa.Events.UnitProjects;
using GarroRa.Events2.Commons;
using GarroRa.Models;
using NYCCPApp.Properties;
using System;
using System.Collections.Generic;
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
        private enum Manager
        {
            UserTableMbManager= 1,

            BaoYanDanMbManager=2,
        }

        private enum FillType
        {
            Keywords = 0,
            HadTable = 1,
            All = 2,
        }

        /// <summary>
        /// Runs on the thread pool so the cell data fetch does not block the UI thread; only the
        /// viewer opening is marshalled back with Invoke.
        /// </summary>
        private void ShowEditCell(BaoYanDanModel mbNode, TreeNode node, XAction readonlyAction)
        {
            ThreadPool.QueueUserWorkItem((s) =>
            {
                XAction<AxCELL50LibU.AxCell, string> aiAskAction;

                // When AI asking is disabled the viewer gets a null ask action, so no ask handler
                // is attached to the cell.
                if (this._cellAiAskEnabled)
                {
                    aiAskAction =  AiCellAskAction;
                }
                else
                {
                    aiAskAction = null;
                }

                // The cell bytes are fetched by node id before the viewer is opened, so the viewer
                // always receives content and never loads it itself.
                var cellData = this._commandSender.SendAndGetResult<byte[], GetNodeCellDataCommand>(new GetNodeCellDataCommand { NodeId = mbNode.Id }, m => m.ReturnCellData);

                // Invoke is synchronous, so the open command is sent before the events below are
                // published.
                this.Invoke(() =>
                {
                    this._commandSender.Send(new OpenInfoCommand()
                    {
                        AfterOpenAction = () => { this._centerFormOpenNode = node; },
                        BeforeCloseAction = () => { this._centerFormOpenNode = null; },
                        IsCellDesign = false,
                        IsCellReadonly = true,
                        Infos = new List<OpenInfoCommand.InfoModel>()
                        {
                            new OpenInfoCommand.CellInfoModel()
                            {
                                // The viewer is read-only: design mode is off, and double-click
                                // and key-down are routed to the read-only handler instead of
                                // editing.
                                Title = $"模板表格:{mbNode.Title}",
                                CellContent = cellData,
                                AskAiAction=aiAskAction,
                                AskAiMenuTextFormat=_cellAiAskMenuTextFormat,
                                CellDoubleClickAction = (cell, position) => { readonlyAction(); },
                                CellKeyDownAction = (cell, key) => { readonlyAction(); },
                            }
                        }
                    });
                });

                // These events carry only a timestamp, unlike the unit variant, which also sends
                // the node id and official flag.
                this._eventPublisher.Publish(new ShowTableEvent() { DateTime = DateTime.Now });
                this._eventPublisher.Publish(new ChangeMbNodeEvent() { DateTime = DateTime.Now });


                // The local function captures mbNode, so a question always refers to the node that
                // was opened, even if the selection changes later.
                void AiCellAskAction(AxCELL50LibU.AxCell cell, string content)
                {
                    // This path always reports a non-official node of type Shi with no table name.
                    this._commandSender.Send(new CellAskCommand()
                    {
                        OfficialMb=false,
                        MbNodeId = mbNode.Id,
                        MbNodeType = MbNodeType.Shi,
                        MbNodeName = null,
                        MbNodeTitle = mbNode.Title,
                        Content = content,
                    });
                }
            });
        }

        /// <summary>
        /// Same flow as ShowEditCell, but for a unit node: the content comes from the node's cell
        /// info, and the events and AI questions describe the unit node.
        /// </summary>
        private void ShowUnitEditCell(UniteMbNodeModel uniteMbNode, MbNodeModel mbNode, TreeNode node, XAction readonlyAction)
        {
            ThreadPool.QueueUserWorkItem((s) =>
            {
                XAction<AxCELL50LibU.AxCell, string> aiAskAction;

                if (this._cellAiAskEnabled)
                {
                    aiAskAction = AiCellAskAction;
                    
                }
                else
                {
                    aiAskAction = null;
                }

                byte[] cellData;

                // A node without a cell info id gets a blank cell, so the viewer is never opened
                // with null content.
                if (mbNode.CellInfoId.HasValue)
                {
                    cellData = this.GetCellData(mbNode.CellInfoId.Value);
                }
                else
                {
                    cellData = CellUtils.GetBlankCellContent();
                }

                this.Invoke(() =>
                {
                    this._commandSender.Send(new OpenInfoCommand()
                    {
                        AfterOpenAction = () => { this._centerFormOpenNode = node; },
                        BeforeCloseAction = () => { this._centerFormOpenNode = null; },
                        IsCellDesign = false,
                        IsCellReadonly = true,
                        Infos = new List<OpenInfoCommand.InfoModel>()
                        {
                            new OpenInfoCommand.CellInfoModel()
                            {
                                Title = $"模板表格:{mbNode.Title}",
                                CellContent = cellData,
                                AskAiAction=aiAskAction,
                                AskAiMenuTextFormat=_cellAiAskMenuTextFormat,
                                CellDoubleClickAction = (cell, position) => { readonlyAction(); },
                                CellKeyDownAction = (cell, key) => { readonlyAction(); },
                            }
                        }
                    });
                });

                // The id and official flag come from the unit node, not from mbNode, so listeners
                // see the node the user chose.
                this._eventPublisher.Publish(new ShowTableEvent()
                {
                    DateTime = DateTime.Now,
                    MbNodeId = uniteMbNode.Id,
                    OfficialMb = uniteMbNode.OfficialMb,
                });
                this._eventPublisher.Publish(new ChangeMbNodeEvent() { DateTime = DateTime.Now, Node = uniteMbNode });


                void AiCellAskAction(AxCELL50LibU.AxCell cell, string content)
                {
                    // Unit questions carry the node's real type, table name and official flag.
                    this._commandSender.Send(new CellAskCommand()
                    {
                        OfficialMb = uniteMbNode.OfficialMb,
                        MbNodeId = uniteMbNode.Id,
                        MbNodeType = uniteMbNode.NodeType,
                        MbNodeName = uniteMbNode.TableName,
                        MbNodeTitle = uniteMbNode.Title,
                        Content = content,
                    });
                }
            });
        }
    }
}
