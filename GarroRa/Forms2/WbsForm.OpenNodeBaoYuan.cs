/*
 * Opens WBS tree nodes into the center area, and runs batch generation and clearing of two kinds
 * of table records for selected nodes. All work goes through _commandSender and _eventPublisher.
 * Each node's Tag holds a WbsModel whose InfoId is resolved to an info record with GetInfoCommand.
 * That info's MbNodeId plus OfficialMb pair is resolved to a template node with
 * GetUniteMbNodeCommand. The batch methods need _currentUnitProject set; they narrow the node
 * list, may ask the user to pick one template, send SaveCellIfOpenCommand, then hand the nodes and
 * an info-lookup callback to InfoCellUtils.
 */
using NPOI.HSSF.Util;
using SyroRex;
using SyroRex.Bus;
using SyroRex.Delegates;
using SyroRex.Exceptions;
using SyroRex.Extensions;
using SyroRex.Logging;
using SyroRex.Utils;
using SyroRex.WinForm;
using SyroRex.WinForm.Dialogs;
using WelvoZo.Commands.CenterForms;
using GarroRa.Commands;
using GarroRa.Commands2;
using GarroRa.Commands2.Commons;
using GarroRa.Commands2.InfoDatas;
using GarroRa.Commands2.Mains;
using GarroRa.Commands2.Mbs;
using GarroRa.Commands2.WbsForms;
using GarroRa.Events;
using GarroRa.Forms2.Common;
using GarroRa.Models;
using GarroRa.Models.Wbs;
using GarroRa.Utils;
using WelvoZo.Models;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using BraroRia;
using GarroRa.Events2.Projects;
using GarroRa.Events2.InfoDatas;
using GarroRa.Commands2.Identities;
using GarroRa.Events2.Commons;
using Newtonsoft.Json.Linq;
using WelvoZo.Commands;
using CreateInfoCommand = GarroRa.Commands2.WbsForms.CreateInfoCommand;

namespace GarroRa.Forms2
{
    public partial class WbsForm :
        Form,
        ICommandHandler<ShowCurrentNodePropertyEditCommand>,
        ICommandHandler<CreateInfoCommand>,
        ICommandHandler<ShowBuildBaoYanCommand>,
        ICommandHandler<ShowBuildYuanShiCommand>,
        ICommandHandler<ShowBuildCollectionCommand>,
        ICommandHandler<GetQrCodeContentCommand>,
        ICommandHandler<ShowWbsSelectorCommand>,
        ICommandHandler<ShowUnitProjectSelectCommand>,
        ICommandHandler<PrintCommand>,
        ICommandHandler<OpenUnitProjectInfoCommand>,
        ICommandHandler<ReplacePrimaryTableCellContentCommand>,
        IEventHandler<ChangeUnitProjectEvent>,
        IEventHandler<UpdateInfoStateEvent>
    {
        /// <summary>
        /// 显示中间加载中
        /// </summary>
        private void ShowCenterLoading()
        {
            // Opens a single, selected center tab whose content is a fresh LoadingForm.
            // OpenNodeContent shows it only after the info lookup succeeds and before the
            // permission queries run.
            _commandSender.Send(new OpenInfoCommand()
            {
                Infos = new List<OpenInfoCommand.InfoModel>()
                {
                    new OpenInfoCommand.FormInfoMode()
                    {
                        Id = string.Empty,
                        Selected = true,
                        Title = "加载中...",
                        FormControl = new Common.LoadingForm()
                        {
                        }
                    }
                }
            });
        }

        /// <summary>
        /// 关闭中间页面
        /// </summary>
        private void CloseCenter()
        {
            // The center content is closed first, then ShowTableEvent is published stamped with
            // DateTime.Now, so subscribers react after the center is already closed.
            _commandSender.Send(new CloseInfoCommand());

            _eventPublisher.Publish(new ShowTableEvent()
            {
                DateTime = DateTime.Now,
            });
        }

        private void ReOpenNode(TreeNode node, InfoCellFileType defaultShowTable = InfoCellFileType.Table)
        {
            // ShowCenterPage runs before any loading, so the center page is shown even if the
            // node's info lookup then fails; OpenNodeContent calls it again in that case.
            ShowCenterPage();
            OpenNodeContent(node, defaultShowTable);
        }

        private void OpenNodeContent(TreeNode node, InfoCellFileType defaultShowTable = InfoCellFileType.Table)
        {
            // Preconditions: node.Tag must be a WbsModel with a non-null InfoId. Otherwise the
            // as-cast yields null and the member access throws, or InfoId.Value throws
            // InvalidOperationException.
            var wbsNode = node.Tag as WbsModel;
            var info = _commandSender.SendAndGetResult(new GetInfoCommand()
            {
                InfoId = wbsNode.InfoId.Value,
            }, m => m.ReturnInfo);
            // A missing info record ends here: the center page is shown, and no loading tab,
            // permission query or open happens.
            if (info == null)
            {
                ShowCenterPage();
                return;
            }

            //显示中间加载中
            ShowCenterLoading();

            //获取权限
            var permission = _commandSender.SendAndGetResult(new GetPermissionCommand()
            {
            }, m => m.ReturnPermission);

            // Reads _currentUnitProject.Id, so a unit project must already be open when a node is
            // opened.
            var unitProjectPermission = _commandSender.SendAndGetResult(new GetUnitProjectPermissionCommand()
            {
                UnitProjectId = _currentUnitProject.Id,
            }, m => m.ReturnPermission);

            // The record opens through 打开信息, which builds its tabs off the UI thread.
            打开信息(node, wbsNode, info, unitProjectPermission, defaultShowTable);
        }

        private IUnitProjectSettingAccess CreateUnitProjectSettingAccess(long unitProjectId)
        {
            // Returns a fresh settings accessor on each call, bound to the command sender and the
            // given unit project id; CreateBao builds one for the current project just before
            // generation.
            return new DefaultUnitProjectSettingAccess(_commandSender, unitProjectId);
        }

        private void CreateYuan(List<TreeNode> nodes, Action<TreeNode> eachNodeBuildedCallback)
        {
            if (_currentUnitProject == null)
            {
                throw new UnOpenUnitProjectException();
            }

            // Keeps only WbsModel nodes that are not folders. A null list stays null and fails the
            // count check below, so both a null and a folder-only selection throw.
            nodes = nodes?.FindAll(node => node.Tag is WbsModel && !(node.Tag as WbsModel).IsFolder);
            if (!(nodes?.Count > 0))
            {
                throw new BizException("请选择节点");
            }

            //根据表格分组
            List<TreeNode> currentNodes;
            var correctNodes = new List<TreeNode>();
            // Counts selected nodes per template; these counts are what SelectMbNodeForm receives.
            var mbNodes = new Dictionary<UniteMbNodeModel, int>();
            foreach (var node in nodes)
            {
                var wbsNode = node.Tag as WbsModel;
                var info = _commandSender.SendAndGetResult(new GetInfoCommand()
                {
                    InfoId = wbsNode.InfoId.Value,
                }, m => m.ReturnInfo);

                var uniteMbNode = _commandSender.SendAndGetResult(new GetUniteMbNodeCommand()
                {
                    MbNodeId = info.MbNodeId,
                    OfficialMb = info.OfficialMb,
                }, m => m.ReturnInfo);
                // Only templates of type Jian take part and other nodes are dropped, so every node
                // added to correctNodes is also counted in mbNodes.
                if (uniteMbNode.NodeType == MbNodeType.Jian)
                {
                    correctNodes.Add(node);

                    // Keys are matched by Id and OfficialMb rather than by dictionary key
                    // equality, since each lookup returns its own template object; a null Key in
                    // the result means no match yet. Example: three nodes on template A and two on
                    // B give A→3, B→2.
                    var keyValue = mbNodes.XFind(m => m.Key.Id == info.MbNodeId && m.Key.OfficialMb == info.OfficialMb);
                    if (keyValue.Key == null)
                    {
                        mbNodes.Add(uniteMbNode, 1);
                    }
                    else
                    {
                        mbNodes[keyValue.Key] += 1;
                    }
                }
            }

            if (mbNodes.Count > 0)
            {
                UniteMbNodeModel mbNode;
                using (var form = new SelectMbNodeForm(mbNodes))
                {
                    form.Text = "请选择要生成原始记录的模板表格";
                    if (form.ShowDialog(this) == DialogResult.OK)
                    {
                        mbNode = form.SelectedMbNode;
                    }
                    else
                    {
                        // Cancelling the picker returns without an error and without generating
                        // anything.
                        return;
                    }
                }

                // A second pass re-queries the info and template per node and keeps those matching
                // the chosen Id and OfficialMb; with A→3, B→2 and B picked, two nodes remain.
                currentNodes = new List<TreeNode>();
                foreach (var node in correctNodes)
                {
                    var wbsNode = node.Tag as WbsModel;
                    var info = _commandSender.SendAndGetResult(new GetInfoCommand()
                    {
                        InfoId = wbsNode.InfoId.Value,
                    }, m => m.ReturnInfo);

                    var uniteMbNode = _commandSender.SendAndGetResult(new GetUniteMbNodeCommand()
                    {
                        MbNodeId = info.MbNodeId,
                        OfficialMb = info.OfficialMb,
                    }, m => m.ReturnInfo);
                    if (uniteMbNode.Id == mbNode.Id && uniteMbNode.OfficialMb == mbNode.OfficialMb)
                    {
                        currentNodes.Add(node);
                    }
                }
            }
            else
            {
                // Reached only when no node had a Jian template; correctNodes is then empty and
                // the check below throws.
                currentNodes = correctNodes;
            }

            if (!(currentNodes?.Count > 0))
            {
                throw new BizException("适合条件的生成节点为空");
            }

            // Sent before InfoCellUtils starts on the nodes, so the save request comes ahead of
            // generation.
            _commandSender.Send(new SaveCellIfOpenCommand());
            InfoCellUtils.CreateYuan(this, _commandSender, _logFactory, GetLinkContent
                , _currentUnitProject.Id
                , currentNodes, node =>
                {
                    var wbsNode = node.Tag as WbsModel;
                    return _commandSender.SendAndGetResult(new GetInfoCommand()
                    {
                        InfoId = wbsNode.InfoId.Value,
                    }, m => m.ReturnInfo);
                }, eachNodeBuildedCallback);
        }

        private void ClearYuan(List<TreeNode> nodes, Action<TreeNode> clearedCallback, bool showTips)
        {
            if (_currentUnitProject == null)
            {
                throw new UnOpenUnitProjectException();
            }

            // The null-conditional chain short-circuits on a null list, leaving tableNodes null.
            // The second filter keeps nodes whose template is Jian, and uniteMbNode?. treats a
            // missing template as not matching.
            var tableNodes = nodes?.FindAll(node => node.Tag is WbsModel && !(node.Tag as WbsModel).IsFolder)
                .FindAll(node =>
                {
                    var wbsNode = node.Tag as WbsModel;
                    var info = _commandSender.SendAndGetResult(new GetInfoCommand()
                    {
                        InfoId = wbsNode.InfoId.Value,
                    }, m => m.ReturnInfo);

                    var uniteMbNode = _commandSender.SendAndGetResult(new GetUniteMbNodeCommand()
                    {
                        OfficialMb = info.OfficialMb,
                        MbNodeId = info.MbNodeId,
                    }, m => m.ReturnInfo);
                    return uniteMbNode?.NodeType == MbNodeType.Jian;
                });
            // Unlike CreateYuan, an empty or null selection returns quietly here instead of
            // throwing.
            if (!(tableNodes?.Count > 0))
            {
                return;
            }

            if (showTips)
            {
                // When showTips is true, the user confirms with the number found; any answer other
                // than OK aborts before the save request or any clearing.
                if (MessageBoxDialog.Show(this, $"找到{tableNodes.Count}份检验批表格，确定要清除这些表格的原始记录吗？", "提示", MessageBoxButtons.OKCancel, MessageBoxIcon.None) != DialogResult.OK)
                {
                    return;
                }
            }

            _commandSender.Send(new SaveCellIfOpenCommand());
            InfoCellUtils.ClearYuan(this, _commandSender, _logFactory, tableNodes, node =>
            {
                var wbsNode = node.Tag as WbsModel;
                return _commandSender.SendAndGetResult(new GetInfoCommand()
                {
                    InfoId = wbsNode.InfoId.Value,
                }, m => m.ReturnInfo);
            }, clearedCallback);
        }

        private void CreateBao(List<TreeNode> nodes, Action<TreeNode> buildedCallback)
        {
            if (_currentUnitProject == null)
            {
                throw new UnOpenUnitProjectException();
            }

            nodes = nodes?.FindAll(node => node.Tag is WbsModel && !(node.Tag as WbsModel).IsFolder);
            if (!(nodes?.Count > 0))
            {
                throw new BizException("请选择节点");
            }

            List<TreeNode> currentNodes;
            //检验节点的检验批模板如果有相同的，询问生成哪一个模板
            if (nodes.Count > 1)
            {
                // With more than one node, each node is counted under its template, which is
                // looked up only the first time its Id and OfficialMb pair appears. A single node
                // skips the picker and is used as is. No template type filter applies here, unlike
                // CreateYuan.
                var mbNodes = new Dictionary<UniteMbNodeModel, int>();
                foreach (var node in nodes)
                {
                    var wbsNode = node.Tag as WbsModel;
                    var info = _commandSender.SendAndGetResult(new GetInfoCommand()
                    {
                        InfoId = wbsNode.InfoId.Value,
                    }, m => m.ReturnInfo);

                    var keyValue = mbNodes.XFind(m => m.Key.Id == info.MbNodeId && m.Key.OfficialMb == info.OfficialMb);
                    if (keyValue.Key == null)
                    {
                        var uniteMbNode = _commandSender.SendAndGetResult(new GetUniteMbNodeCommand()
                        {
                            MbNodeId = info.MbNodeId,
                            OfficialMb = info.OfficialMb,
                        }, m => m.ReturnInfo);

                        mbNodes.Add(uniteMbNode, 1);
                    }
                    else
                    {
                        mbNodes[keyValue.Key] += 1;
                    }
                }

                if (mbNodes.Count > 0)
                {
                    UniteMbNodeModel mbNode;
                    using (var form = new SelectMbNodeForm(mbNodes))
                    {
                        form.Text = "请选择要生成报验单的模板表格";
                        if (form.ShowDialog(this) == DialogResult.OK)
                        {
                            mbNode = form.SelectedMbNode;
                        }
                        else
                        {
                            // Cancelling the picker returns without an error and without
                            // generating anything.
                            return;
                        }
                    }

                    currentNodes = new List<TreeNode>();

                    foreach (var node in nodes)
                    {
                        var wbsNode = node.Tag as WbsModel;
                        var info = _commandSender.SendAndGetResult(new GetInfoCommand()
                        {
                            InfoId = wbsNode.InfoId.Value,
                        }, m => m.ReturnInfo);

                        var uniteMbNode = _commandSender.SendAndGetResult(new GetUniteMbNodeCommand()
                        {
                            MbNodeId = info.MbNodeId,
                            OfficialMb = info.OfficialMb,
                        }, m => m.ReturnInfo);
                        // Keeps nodes whose template matches the pick; for example, nodes on A, A
                        // and B with A picked leave the two A nodes.
                        if (uniteMbNode.Id == mbNode.Id && uniteMbNode.OfficialMb == mbNode.OfficialMb)
                        {
                            currentNodes.Add(node);
                        }
                    }
                }
                else
                {
                    currentNodes = nodes;
                }
            }
            else
            {
                currentNodes = nodes;
            }

            if (!(currentNodes?.Count > 0))
            {
                throw new BizException("适合条件的生成节点为空");
            }

            _commandSender.Send(new SaveCellIfOpenCommand());
            // The settings accessor is built after the save request and passed to CreateBaoForWbs
            // together with the project id, the chosen nodes and buildedCallback.
            var unitProjectSettingAccess = CreateUnitProjectSettingAccess(_currentUnitProject.Id);
            InfoCellUtils.CreateBaoForWbs(this, _commandSender, _logFactory
                , _currentUnitProject.Id
                , currentNodes, buildedCallback, unitProjectSettingAccess);
        }

        private void ClearBao(List<TreeNode> nodes, Action<TreeNode> clearedCallback, bool showTips)
        {
            if (_currentUnitProject == null)
            {
                throw new UnOpenUnitProjectException();
            }

            // Only the folder filter applies; no template check is made before clearing.
            nodes = nodes?.FindAll(node => node.Tag is WbsModel && !(node.Tag as WbsModel).IsFolder);


            // A null or empty selection returns quietly, as in ClearYuan.
            if (!(nodes?.Count > 0))
            {
                return;
            }

            if (showTips)
            {
                // The confirmation counts every non-folder node passed in, whatever its template.
                if (MessageBoxDialog.Show(this, $"找到{nodes.Count}份表格，确定要清除这些表格的报验单吗？", "提示", MessageBoxButtons.OKCancel, MessageBoxIcon.None) != DialogResult.OK)
                {
                    return;
                }
            }

            _commandSender.Send(new SaveCellIfOpenCommand());
            // As in ClearYuan, InfoCellUtils gets a lambda that resolves each node's info from its
            // InfoId, and clearedCallback is passed through unchanged.
            InfoCellUtils.ClearBao(this, _commandSender, _logFactory, nodes, node =>
            {
                var wbsNode = node.Tag as WbsModel;
                return _commandSender.SendAndGetResult(new GetInfoCommand()
                {
                    InfoId = wbsNode.InfoId.Value,
                }, m => m.ReturnInfo);
            }, clearedCallback);
        }
    }
}
