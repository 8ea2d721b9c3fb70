/*
 * Creates a batch part under a WBS tree node. The user picks templates in an ImportBatchForm
 * dialog, and a loading task then sends one CreatePartCommand that carries every picked table. The
 * returned part and its infos are then inserted into the tree on the form's thread. createBachFunc
 * runs at once when the caller passes a non-empty table list; otherwise it runs from the
 * completion callback of a loading task that builds the list from mbNodes. A pooled AxCell is
 * taken when the user confirms and is returned in both the completion and the error callbacks.
 */
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Windows.Forms;
using AxCELL50LibU;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using Newtonsoft.Json;
using System.Web;
using GarroRa.Commands2.Mbs;
using GarroRa.Commands2.Wbs1Datas;
using GarroRa.Models.Wbs1;
using GarroRa.Commands2.Commons;
using GarroRa.Models;
using GarroRa.Commands.Apis.Mb;
using GarroRa.FormWbs1.Common;
using SyroRex.Extensions;
using SyroRex.Bus;
using GarroRa.Utils;
using GarroRa.Commands.Apis.FolderUnit;
using SyroRex.WinForm.Forms;
using GarroRa.Events2.InfoDatas;
using BraroRia.Formulas;
using SyroRex;
using SyroRex.Delegates;
using NortaNia;

namespace GarroRa.FormWbs1
{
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
        IEventHandler<UpdateInfoStateEvent>
    {
        /// <summary>
        /// parentWbsNode may be null; its code and name then reach the command as null. node is the
        /// tree node that receives the new part node.
        /// </summary>
        private void CreateBatchPart(GarroRa.Models.Wbs1.WbsNodeModel parentWbsNode, GarroRa.Models.Wbs1.WbsNodeModel wbsNode,
            List<ImportBatchForm.TableModel> tables, List<Models.MbNodeModel> mbNodes, TreeNode node)
        {
            // The using declaration disposes the dialog when this delegate returns, which is after
            // ShowDialog(this) has ended.
            ImportBatchForm.CreateBatchFunc createBachFunc = (table) =>
            {
                using ImportBatchForm createBatchForm = new ImportBatchForm(wbsNode.Name, mbNodes, "分项工程");
                createBatchForm.StartPosition = FormStartPosition.CenterScreen;
                // Runs when the dialog reports a selection. The dialog stays open while the
                // loading task works and is closed from the completion callback.
                createBatchForm.CreateBatchFunction += (selectedInfo) =>
                {
                    /// 加载真正的数据
                    AxCell cell = CellUtils.GetCellFromPool();
                    // The first lambda does the server calls, the second runs on completion and
                    // the third on error. Both of the last two return the pooled cell.
                    LoadingTaskForm.Start("新建批量表格...", true,
                        (progressReport, checkCancel, f) =>
                        {
                            ///0.1 把选中的东西去重
                            var selectedMbNodeIds = selectedInfo.SelectedTables.Select(m => m.MbNodeId).XDistinct();
                            /// 模板名称组
                            var mbNodeNames = new Dictionary<long, string>();
                            /// 批量生成表格的所用的模板id的名称
                            foreach (var selectedMbNodeId in selectedMbNodeIds)
                            {
                                // One GetMbNodeCommand is sent per distinct id. An id whose node
                                // comes back null is left out of the map, and a repeated id cannot
                                // reach Add because the ids were made distinct first.
                                var mbNode = _commandSender.SendAndGetResult(new GetMbNodeCommand()
                                {
                                    NodeId = selectedMbNodeId
                                }, m => m.ReturnNode);
                                if (mbNode != null)
                                {
                                    mbNodeNames.Add(mbNode.Id, mbNode.Title);
                                }
                            }
                            ///0.2 如果已取消，就退出处理
                            if (checkCancel())
                            {
                                // Cancel is checked once, after the lookups and before anything is
                                // created, so cancelling here sends no create command.
                                return;
                            }
                            ///1.1 创建批量部位
                            string partName = !string.IsNullOrEmpty(selectedInfo.PilePart) ? selectedInfo.PilePart : selectedInfo.Pile;
                            // The name is PilePart when set, otherwise Pile; for example, Pile
                            // "K1" with an empty PilePart gives "K1". The same name becomes the
                            // title of every info in the command.
                            CreatePartCommand cmd = new CreatePartCommand()
                            {
                                SerialNumber = selectedInfo.SerialNumber,
                                ParentWbsCode = parentWbsNode?.Code,
                                ParentWbsName = parentWbsNode?.Name,
                                ProcessCode = wbsNode.ProcessCode,
                                ProcessName = wbsNode.ProcessName,
                                WbsCode = wbsNode.Code,
                                WbsName = wbsNode.Name,
                                Name = partName,
                                Pile = selectedInfo.Pile,
                                PilePart = selectedInfo.PilePart,
                                ConstructDate = selectedInfo.ConstructDate,
                                ConstructEndDate = selectedInfo.ConstructEndDate,
                                CheckDate = selectedInfo.CheckDate,
                                Infos = new List<CreateInfoModel>()
                            };
                            // SortNo follows the order of SelectedTables from 0, so three picked
                            // tables get 0, 1 and 2. A repeated selection still adds its own info.
                            int sortNo = 0;
                            foreach (var table in selectedInfo.SelectedTables)
                            {
                                #region 新建数据
                                // The template is found in mbNodes by MbNodeId, and the table's
                                // own CellData is sent as it is, with no filling in this method.
                                var mbNode = mbNodes.Find(m => m.Id == table.MbNodeId);

                                ///1.1 获取表格数据
                                byte[] cellByteData = table.CellData;
                                ///1.2 填写数据
                                cmd.Infos.Add(new CreateInfoModel()
                                {
                                    Title = partName,
                                    SortNo = sortNo,
                                    BaYanDate = null,
                                    MbNodeId = mbNode.Id,
                                    TableCellData = cellByteData
                                });
                                sortNo++;
                                #endregion
                            }
                            /// 如果通过创建批量部位会创建部位和表格两个
                            var newPart = _commandSender.SendAndGetResult(cmd, m => m.ReturnPart);

                            /// 添加下已有部位代码
                            this.AppendHadPartWbsCodes(newPart);

                            // Tree changes are marshalled to the form's thread through
                            // FormExtensions.Invoke.
                            FormExtensions.Invoke(this, new XAction(() =>
                            {
                                var newpartNode = this.CreatePartNode(newPart);

                                // The new part goes before the first child whose Tag is a
                                // WbsNodeModel, so parts stay ahead of child WBS nodes. For
                                // example, children [part, part, wbs] give index 2. With no such
                                // child, the part is appended.
                                int index = -1;
                                for (int i = 0; i < node.Nodes.Count; i++)
                                {
                                    var n = node.Nodes[i];
                                    if (n.Tag is GarroRa.Models.Wbs1.WbsNodeModel)
                                    {
                                        index = i;
                                        break;
                                    }
                                }
                                if (index == -1)
                                {
                                    node.Nodes.Add(newpartNode);
                                }
                                else
                                {
                                    node.Nodes.Insert(index, newpartNode);
                                }
                                if (!node.IsExpanded)
                                {
                                    node.Expand();
                                }
                                this.AppendHadPartWbsCodes(newPart);
                                node.Expand();

                                // Each info returned with the part becomes a child node. When
                                // there is at least one, the first is made the current node.
                                foreach (var nodeInfo in newPart.Infos)
                                {
                                    var newInfoNode = this.CreateInfoNode(nodeInfo);
                                    newpartNode.Nodes.Add(newInfoNode);
                                }
                                newpartNode.Expand();
                                newpartNode.EnsureVisible();
                                if (newpartNode.Nodes.Count > 0)
                                {
                                    this.WbsTreeView.SetCurrentNode(newpartNode.Nodes[0], true);
                                }
                            }));
                        }, f =>
                        {
                            /// 表格关闭
                            CellUtils.ReleaseCellToPool(cell);
                            FormExtensions.Invoke(this, new XAction(() =>
                            {
                                createBatchForm.Close();
                            }));
                        }, (ex, f) =>
                        {
                            CellUtils.ReleaseCellToPool(cell);
                            // The cell is returned before the message, and the dialog is left
                            // open.
                            MessageBox.Show("新建批量表格失败");
                        });
                };
                createBatchForm.ShowDialog(this);
            };
            // A non-empty table list opens the dialog at once. Otherwise a list is built from
            // mbNodes, with the template id used as both Id and MbNodeId.
            if (tables != null && tables.Count > 0)
            {
                createBachFunc(tables);
            }
            else// 查询表格数据
            {
                /// wbs下的所有模板
                tables = mbNodes.Select(m => new ImportBatchForm.TableModel()
                {
                    Id = m.Id,
                    MbNodeId = m.Id,
                    Title = m.Title
                }).ToList();

                // The dialog opens from the completion callback; on error only a message is shown.
                LoadingTaskForm.Start("加载表格中，请等待...", true,
                    (progressReport, checkCancel, f) =>
                    {
                        tables = mbNodes.Select(m => new ImportBatchForm.TableModel()
                        {
                            Id = m.Id,
                            MbNodeId = m.Id,
                            Title = m.Title
                        }).ToList();
                    }, f =>
                    {
                        createBachFunc(tables);
                    }, (ex, f) =>
                    {
                        MessageBox.Show("查询表格失败");
                    });
            }
        }
    }
}
