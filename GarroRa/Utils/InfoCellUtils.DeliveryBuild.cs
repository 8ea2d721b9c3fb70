/*
 * Static helpers run delivery-setting batch jobs over project tree nodes: building inspection-lot
 * records from a chosen record template, regenerating original records node by node, filling
 * random pass statistics into a cell, and rewriting table text after a font change. Work is done
 * by sending commands through an ICommandSender and reading back their results. Cell contents
 * travel as byte arrays that are loaded into AxCell objects with CellUtils.GetCell, edited by
 * commands, read back with GetContent and then released. Dialogs run through invokeForm.Invoke,
 * and the two batch loops check for cancellation before each node, report progress after each
 * handled node, and finally pass the list's last node to the callback.
 */
using AxCELL50LibU;
using NortaNia;
using NortaNia.Models;
using NortaNiaV2.Grid.Composite.Composite2;
using SyroRex;
using SyroRex.Bus;
using SyroRex.Delegates;
using SyroRex.Exceptions;
using SyroRex.Extensions;
using SyroRex.Logging;
using SyroRex.Utils;
using BraroRia.Commands.Common;
using BraroRia.Commands.Yuans;
using BraroRia.Jians.JianPdfs;
using BraroRia.Jians.JianTF;
using BraroRia.Jians.JianTFPdfs;
using BraroRia.Jians.JianUnity;
using BraroRia.Jians.JianUnityPdfs;
using BraroRia.Models;
using NYAppCell.Random;
using NYAppCommon;
using WelvoZo.Forms.Common;
using WelvoZo.Models;
using GarroRa.Commands.Apis.Axis;
using GarroRa.Commands.AppSettings;
using GarroRa.Commands.Bg.Pdfs.Multiple;
using GarroRa.Commands.Bg.Pdfs.Multiple.Consrt;
using GarroRa.Commands.InfoChangedCells;
using GarroRa.Commands2.Commons;
using GarroRa.Commands2.InfoDatas;
using GarroRa.Commands2.Mbs;
using GarroRa.Forms.Commons;
using GarroRa.Forms.Mbs;
using GarroRa.Models;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using WelvoZo.Forms.Axis;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using GarroRa.Forms.Common;
using NortaNia.Extensions;

namespace GarroRa.Utils
{
    /// <summary>
    /// Only static methods; no state is kept between calls, so each method works from its
    /// parameters, Common.Sender and the settings it fetches.
    /// </summary>
    class InfoCellUtils
    {
        #region 交付设置 - 生成检验批
        /// <summary>
        /// 交付设置 - 生成检验批
        /// </summary>
        public static void Buildjians(
           XAction<int, string> progressReport,
           XFunc<bool> checkCancel,
           List<TreeNode> nodes,
           ICommandSender _commandSender,
           Form invokeForm,
           ILogFactory _logFactory,
           Action<TreeNode> eachNodeBuildedCallback,
           XFunc<TreeNode, InfoModel> getNodeInfoFunc,
           long _unitProjectId,
           XFunc<string, string> GetLinkContent)
        {
            // A value of -1 with no text is reported before any node is handled, ahead of the
            // per-node percentage reports sent at the end of each handled iteration.
            progressReport.Invoke(-1, null);


            // Capacity names come only from the first node's table and stay null if the lot
            // settings carry no PartAndUnits; they are passed to the selection dialog as its
            // capacity choices.
            List<string> capacityTypes = null;
            //读取表格文件
            var infoModel = getNodeInfoFunc.Invoke(nodes[0]);
            // The template table is read from nodes[0] alone, so an empty node list already fails
            // on the indexer just above, before any command is sent.
            var cellContent = _commandSender.SendAndGetResult(new GetInfoCellDataCommand()
            {
                InfoId = infoModel.Id,
                CellFileType = InfoCellFileType.Table
            }, m => m.ReturnCellData);
            // A missing table stops the whole job with a BizException before any dialog is shown
            // or anything is saved.
            if (cellContent == null)
            {
                throw new BizException($"表格内容找不到");
            }
            //获取表格类型（项目类型）
            var cell = CellUtils.GetCell(cellContent);
            {
                // Both lot parsers are tried on the same cell; when both return a value the plain
                // lot wins, because the TF result is used only in the else branch.
                var jian = JianUtils.GetJian(cell);
                var jianTF = JianTFUtils.GetJian(cell);

                // The job needs at least one kind of lot setting; a table with neither ends the
                // run here.
                if (jian == null && jianTF == null)
                {
                    throw new BizException($"表格的检验批设置为空");
                }

                if (jian != null)
                {
                    // Only keys whose value is set are kept, e.g. entries {A: x, B: null} give
                    // ["A"]; a null PartAndUnits leaves capacityTypes null through the ?. chain.
                    capacityTypes = jian.PartAndUnits?.XFindAll(m => m.Value != null)?.Mapping(m => m.Key);
                }
                else
                {
                    capacityTypes = jianTF.PartAndUnits?.XFindAll(m => m.Value != null)?.Mapping(m => m.Key);
                }
            }
            // The template cell is released here because only the capacity names are needed past
            // this point; the record cell used later is built from the dialog's result.
            CellUtils.Release(cell);

            //选择原始记录信息
            var baoYanDate = GetBaoYanDate(_commandSender, infoModel.Id);
            // The list of original-record tables offered in the dialog; each entry's bytes are
            // fetched lazily through GetCellFunc only when the dialog calls it.
            var yuanTables = _commandSender.SendAndGetResult(new GetDbDataCommand(), m => m.ReturnData).YuanShiTables;
            var appSetting = _commandSender.SendAndGetResult(new GetSettingsCommand(), m => m.ReturnSetting);
            // The dialog is built and shown inside invokeForm.Invoke, and its result is handed
            // back from that call; a cancelled dialog yields null.
            var selectResult = invokeForm.Invoke(() =>
            {
                // Here each table's Id is its Title, while Buildjian1 and BuildYuan use the
                // CellInfoId string, so titles act as keys in this dialog.
                using (var f = new SelectOriginalRecordInfoForm(_logFactory, yuanTables.Mapping(m => new SelectTableModel()
                {
                    Id = m.Title,
                    IsFolder = false,
                    ParentId = null,
                    Title = m.Title,
                    GetCellFunc = () =>
                    {
                        return _commandSender.SendAndGetResult(new GetMbCellDataCommand()
                        {
                            CellInfoId = m.CellInfoId
                        }, m2 => m2.ReturnCellData);
                    },
                }), capacityTypes?.ToArray(), appSetting.AutoFillRandom, appSetting.OriginalRecordNumberCellSplited, appSetting.OriginalRecordSameProjectOutputMode, baoYanDate, appSetting.OriginalRecordTable, () =>
                {

                    // Factory for the axis-management form: four delegates load, delete, add and
                    // update axes, each as a command scoped to _unitProjectId.
                    return new GarroRa.Forms.Common.AxesManageForm4CloudEdition(() =>
                     {
                         var axes = _commandSender.SendAndGetResult(new GetAxesCommand()
                         {
                             UnitProjectId = _unitProjectId
                         }, m => m.ReturnAxisModelList);
                         // A null axis list from the command is passed on as null rather than as
                         // an empty list.
                         return axes != null ? axes.Mapping(axis => new GarroRa.Forms.Common.AxesManageForm4CloudEdition.AxisModel4CloudEdition()
                         {
                             AxisId = axis.Id,
                             AxisName = axis.Name,
                             AxisItems = axis.AxisItems
                         }) : null;
                     }, (arg) =>
                     {
                         _commandSender.Send(new DeleteAxisCommand()
                         {
                             AxisId = arg.AxisId
                         });
                     }, (arg) =>
                     {
                         // The new axis id is written back into arg.ReturnAxisId so the form can
                         // refer to the axis it just created.
                         arg.ReturnAxisId = _commandSender.SendAndGetResult(new AddAxisCommand()
                         {
                             UnitProjectId = _unitProjectId,
                             AxisName = arg.AxisName
                         }, m => m.ReturnId);
                     }, (arg) =>
                     {
                         _commandSender.Send(new UpdateAxisItemsCommand()
                         {
                             AxisId = arg.AxisId,
                             AxisItemNames = arg.AxisItemNames
                         });
                     });
                }))
                {
                    f.StartPosition = FormStartPosition.CenterParent;
                    // The dialog is modal with invokeForm as owner, and ReturnResult is read only
                    // on OK.
                    return f.ShowDialog(invokeForm) == DialogResult.OK ? f.ReturnResult : null;
                }
            });

            // Cancelling the dialog ends the job before settings are saved or any node is touched;
            // no further progress is reported.
            if (selectResult == null)
            {
                return;
            }

            //保存设置
            _commandSender.Send(new SaveSettingsCommand()
            {
                OriginalRecordTable = selectResult.TableName,
                OriginalRecordNumberCellSplited = selectResult.NumberCellSplited,
                OriginalRecordSameProjectOutputMode = selectResult.SameProjectOutputMode
            });

            //处理原始记录表格
            var originalRecordCell = CellUtils.GetCell(selectResult.CellContent);
            //填充链接
            _commandSender.Send(new FillLinkDefaultContentCommand()
            {
                Cell = originalRecordCell,
                AllFill = true,
                GetLinkFirstValueFunc = linkCode =>
                {
                    // Link values come from the caller's GetLinkContent; only the first non-empty
                    // line is used, e.g. "A\r\nB" is split on both '\r' and '\n' into ["A","B"]
                    // and yields "A", while null content yields null.
                    var content = GetLinkContent(linkCode);
                    return content?.Split(Environment.NewLine.ToCharArray(), StringSplitOptions.RemoveEmptyEntries)?.FirstOrDefault();
                }
            });
            //填充报验日期
            if (selectResult.FillDateTime.HasValue)
            {
                // The review date is filled only when the dialog returned one; otherwise the
                // template keeps its date cells as they are.
                _commandSender.Send(new FillBaoYanDateTimeCommand()
                {
                    Cell = originalRecordCell,
                    DateTime = selectResult.FillDateTime.Value
                });
            }
            // Snapshot of the filled template taken before the loop; originalRecordCell is reused
            // below as a scratch cell for every node, so this snapshot is what each
            // BuildYuanCommand receives as YuanCellContent.
            var originalRecordData = CellUtils.GetContent(originalRecordCell);

            //处理检验批   
            var totalCount = nodes.Count;
            // Counts only nodes that reach the end of an iteration; skipped non-lot nodes leave it
            // short, e.g. 10 nodes with 3 skipped end with a report of 7/10.
            var handledCount = 0;
            // The loop is sequential and every step reuses originalRecordCell, so one iteration's
            // work must finish before the next loads new content into it.
            foreach (var node in nodes)
            {
                // Cancellation is checked before each node; breaking still releases the record
                // cell and still calls the callback with the list's last node, whether or not that
                // node was processed.
                if (checkCancel.Invoke())
                {
                    break;
                }

                var nodeInfo = getNodeInfoFunc.Invoke(node);
                //调用 mbs 的检验批构建接口
                var mb = _commandSender.SendAndGetResult(new GetUniteMbNodeCommand()
                {
                    MbNodeId = nodeInfo.MbNodeId,
                    OfficialMb = nodeInfo.OfficialMb
                }, m => m.ReturnUniteMbNode);
                // A null mb, or a node of any type other than Jian, is skipped without a progress
                // report.
                if (mb?.NodeType != MbNodeType.Jian)
                {
                    continue;
                }
                var mbCellContent = _commandSender.SendAndGetResult(new GetInfoCellDataCommand()
                {
                    InfoId = nodeInfo.Id,
                    CellFileType = InfoCellFileType.Table
                }, m => m.ReturnCellData);

                var capaCityName = string.Empty;
                // The scratch cell is loaded with this node's table only to read its capacity name
                // before the record is built.
                CellUtils.SetContent(originalRecordCell, mbCellContent);
                // The same lot precedence as above applies: the plain lot's CapacityPosition is
                // used first, and the TF lot's only when no plain lot was found.
                if (JianUtils.IsJian(originalRecordCell) || JianTFUtils.IsJian(originalRecordCell))
                {
                    var jian = JianUtils.GetJian(originalRecordCell);
                    if (jian != null)
                    {
                        capaCityName = CellUtils.GetCellString(originalRecordCell, jian.CapacityPosition);//cellTitle 可能为空
                    }
                    else
                    {
                        var jianTF = JianTFUtils.GetJian(originalRecordCell);
                        if (jianTF != null)
                        {
                            capaCityName = CellUtils.GetCellString(originalRecordCell, jianTF.CapacityPosition);
                        }
                    }

                }
                // Builds this node's original record from the template snapshot plus the node's
                // table, under the dialog's choices and the app settings; with
                // YuanCheckSituationUseDefaultValue set, the check situations are the fixed texts
                // "符合要求" and "合格" instead of the configured ones.
                var jianCellData = _commandSender.SendAndGetResult(new BuildYuanCommand()
                {
                    Cell = originalRecordCell,
                    ProjectInfoName = nodeInfo.Title,
                    ProjectInfoSerialNumber = nodeInfo.SerialNumber,
                    ProjectInfoCellContent = mbCellContent,
                    AutoFillRandom = selectResult.Random,
                    Less2RandomDecimalDigits = appSetting.RandomLess2DecimalDigits,
                    RandomDecimalDigits = appSetting.RandomDecimalDigits,
                    JianPrimaryCheckRecordFormat = appSetting.JianPrimaryProjectCheckRecordFormat,
                    JianGeneralCheckRecordFormat = appSetting.JianGeneralProjectCheckRecordFormat,
                    JianPrimaryCheckRecordFormatAll = appSetting.JianPrimaryProjectCheckRecordFormatAll,
                    JianGeneralCheckRecordFormatAll = appSetting.JianGeneralProjectCheckRecordFormatAll,
                    JianTFCheckRecordFormatContent = appSetting.JianTFCheckRecordFormat,
                    GetProjectInfoFbfxBuZiName = () => nodeInfo.ProjectInfoFullMergedNodeName,
                    GetProjectInfoFbfxName = () => nodeInfo.ProjectInfoFbfxName,
                    GetProjectInfoFbfxNumber = () => nodeInfo.ProjectInfoSerialNumber,
                    GetProjectInfoFbfxPath = () => nodeInfo.ProjectInfoFullNodeNameArray,
                    CapacityAndPartes = selectResult.CapacityAndPartNames,
                    YuanName = selectResult.TableName,
                    YuanCellContent = originalRecordData,
                    PrimaryProjectCheckSituation = appSetting.YuanCheckSituationUseDefaultValue ? "符合要求" : appSetting.YuanPrimaryProjectCheckSituation,
                    GeneralProjectCheckSituation = appSetting.YuanCheckSituationUseDefaultValue ? "合格" : appSetting.YuanGeneralProjectCheckSituation,
                    SameProjectOutputMode = selectResult.SameProjectOutputMode,
                    SplitCell = selectResult.NumberCellSplited,
                    AutoFillTableNumber = appSetting.AutoFillTableNumber
                }, m => m.ReturnCellData);
                // The built record replaces the node's table in the scratch cell, so the
                // part-name, capacity and font steps below act on the record.
                CellUtils.SetContent(originalRecordCell, jianCellData);
                //更改当前工序
                _commandSender.Send(new FillPartNameCommand()
                {
                    Cell = originalRecordCell,
                    PartName = nodeInfo.Title
                });
                // Capacity is written only when the node's table held a non-empty value at
                // CapacityPosition.
                if (!string.IsNullOrEmpty(capaCityName))
                {
                    _commandSender.Send(new FillCapacityCommand()
                    {
                        Cell = originalRecordCell,
                        Capacity = capaCityName
                    });
                }
                //应用样式设置
                if (!string.IsNullOrEmpty(appSetting.TableFont) || !string.IsNullOrEmpty(appSetting.UserFont))
                {
                    // Fonts are updated when at least one of the table or user fonts is set;
                    // UpdateCellFont receives both, even if one is empty.
                    BizUtils.UpdateCellFont(originalRecordCell, appSetting.TableFont, appSetting.UserFont);
                }

                //保存当前工序
                _commandSender.Send(new SaveFileDataCommand()
                {
                    //注意：保存到原始记录的内容
                    InfoId = nodeInfo.Id,
                    FileData = CellUtils.GetContent(originalRecordCell),
                    CellFileType = InfoCellFileType.YuanShi
                });

                // The primary check date is read from the record just built, before the stored
                // record is reloaded into the cell below and replaces that content.
                var baoyanDate = GetPrimaryDate(_commandSender, nodeInfo, originalRecordCell);
                // Checked on the nodeInfo read at the start of this iteration, before the save
                // above.
                if (nodeInfo.YuanShiCellFileId is not null)
                {
                    // The stored original record is reloaded so the review date is written into
                    // the saved version.
                    var yuanShiCellData = _commandSender.SendAndGetResult(new GetInfoCellDataCommand()
                    {
                        InfoId = nodeInfo.Id,
                        CellFileType = InfoCellFileType.YuanShi
                    }, m => m.ReturnCellData);
                    CellUtils.SetContent(originalRecordCell, yuanShiCellData);

                    // The returned cell offset tells whether the date was written anywhere; the
                    // record is saved a second time only when it is positive.
                    var result = _commandSender.SendAndGetResult(new FillBaoYanDateTimeCommand()
                    {
                        Cell = originalRecordCell,
                        DateTime = baoyanDate
                    }, m => m.ReturnCellOffset);
                    if (result > 0)
                    {
                        _commandSender.Send(new SaveFileDataCommand()
                        {
                            //注意：保存到原始记录的内容
                            InfoId = nodeInfo.Id,
                            FileData = CellUtils.GetContent(originalRecordCell),
                            CellFileType = InfoCellFileType.YuanShi
                        });
                    }
                    // A cancel at this point ends the method at once, before the record cell is
                    // released and before the final callback, unlike the check at the top of the
                    // loop.
                    if (checkCancel.Invoke())
                    {
                        return;
                    }
                }

                // EnsureVisible runs through invokeForm.Invoke, and progress is reported only
                // after this node has been saved.
                invokeForm.Invoke(() => node.EnsureVisible());
                handledCount++;
                // The percentage comes from NumberUtils.GetPercentage with the handled and total
                // counts, and the text shows them as e.g. "3/10".
                progressReport.Invoke(NumberUtils.GetPercentage(handledCount, totalCount), $"{handledCount}/{totalCount}");
            }
            // The scratch record cell is released once after the loop; the callback below then
            // receives the list's last node even if it was skipped or the loop broke early.
            CellUtils.Release(originalRecordCell);

            //调用回调接口
            eachNodeBuildedCallback?.Invoke(nodes[nodes.Count - 1]);
        }

        /// <summary>
        /// Shows two dialogs in turn and returns the batch-built cell bytes from the second one, or
        /// null when it is not confirmed with OK.
        /// </summary>
        public static byte[] Buildjian1()
        {
            byte[] shenheShiJian;
            // The review-time dialog runs modally without an owner; its bytes are kept on OK and
            // set to null otherwise.
            var form = new CCSelectShenheShijian(Common.Sender);
            if (form.ShowDialog() == DialogResult.OK)
            {
                shenheShiJian = form.CellByte;
            }
            else
            {
                shenheShiJian = null;
            }

            // Tables and region lists come from two separate GetDbDataCommand sends rather than
            // from one shared result.
            var yuanTables = Common.Sender.SendAndGetResult(new GetDbDataCommand(),
                m => m.ReturnData).YuanShiTables;
            var diYuLists = Common.Sender.SendAndGetResult(new GetDbDataCommand(),
                m => m.ReturnData).DiYuListModels;
            var appSetting = Common.Sender.SendAndGetResult(new GetSettingsCommand(),
                m => m.ReturnSetting);
            // The using declaration disposes the form when the method returns, after ReturnCell
            // has been read.
            using var f = new GarroRa.Forms2.InfoDatas.BuildBathJian(Common.Sender,
                yuanTables.Mapping(m => new SelectTableModel()
                {
                    Id = m.CellInfoId.ToString(),
                    IsFolder = false,
                    ParentId = null,
                    Title = m.Title,
                    GetCellFunc = () =>
                    {
                        // Each table's template bytes are fetched by CellInfoId only when the form
                        // calls GetCellFunc.
                        return Common.Sender.SendAndGetResult(new GetMbCellDataCommand()
                        {
                            CellInfoId = m.CellInfoId
                        }, m2 => m2.ReturnCellData);
                    },
                }), diYuLists, appSetting);
            // Only OK returns the form's cell bytes; any other dialog result gives null.
            if (f.ShowDialog() == DialogResult.OK)
            {
                return f.ReturnCell;
            }

            return null;
        }
        #endregion

        #region 交付设置 - 生成原始记录
        /// <summary>
        /// 交付设置 - 生成原始记录
        /// </summary>
        /// <param name="progressReport"></param>
        /// <param name="checkCancel"></param>
        /// <param name="nodes"></param>
        /// <param name="_commandSender"></param>
        /// <param name="invokeForm"></param>
        /// <param name="_logFactory"></param>
        /// <param name="eachNodeBuildedCallback"></param>
        /// <param name="getNodeInfoFunc"></param>
        /// <returns></returns>
        public static void BuildYuan(
            XAction<int, string> progressReport,
            XFunc<bool> checkCancel,
            List<TreeNode> nodes,
            ICommandSender _commandSender,
            Form invokeForm,
            ILogFactory _logFactory,
            Action<TreeNode> eachNodeBuildedCallback,
            XFunc<TreeNode, InfoModel> getNodeInfoFunc)
        {
            // Same start signal as Buildjians: -1 with no text before any node is handled.
            progressReport.Invoke(-1, null);

            //选择原始记录信息
            var yuanTables = _commandSender.SendAndGetResult(new GetDbDataCommand(), m => m.ReturnData).YuanShiTables;
            var appSetting = _commandSender.SendAndGetResult(new GetSettingsCommand(), m => m.ReturnSetting);
            // The chooser is shown through invokeForm.Invoke with invokeForm as owner, and its
            // ReturnResult is used only on OK.
            var selectResult = invokeForm.Invoke(() =>
            {
                // Each table is keyed by its CellInfoId string; the chosen result's Id is used
                // below as an info id whose stored original record is loaded.
                using (var f = new ChoseYuanListForm(yuanTables.Mapping(m => new SelectTableModel()
                {
                    Id = m.CellInfoId.ToString(),
                    IsFolder = false,
                    ParentId = null,
                    Title = m.Title,
                    GetCellFunc = () =>
                    {
                        return _commandSender.SendAndGetResult(new GetMbCellDataCommand()
                        {
                            CellInfoId = m.CellInfoId
                        }, m2 => m2.ReturnCellData);
                    },
                }), appSetting))
                {
                    f.StartPosition = FormStartPosition.CenterParent;
                    return f.ShowDialog(invokeForm) == DialogResult.OK ? f.ReturnResult : null;
                }
            });
            // Cancelling the chooser ends the job before any node is read or saved.
            if (selectResult == null)
            {
                return;
            }


            //处理原始记录表格
            var yuanCellContent = _commandSender.SendAndGetResult(new GetInfoCellDataCommand()
            {
                InfoId = selectResult.Id,
                CellFileType = InfoCellFileType.YuanShi
            }, m => m.ReturnCellData);
            // This cell is only the target of the link fill inside the loop; each node's saved
            // record is built from that node's own cell instead.
            var originalRecordCell = CellUtils.GetCell(yuanCellContent);



            //处理检验批   
            var totalCount = nodes.Count;
            // As in Buildjians, only nodes that reach the end of an iteration are counted.
            var handledCount = 0;
            foreach (var node in nodes)
            {
                // Breaking on cancel still releases originalRecordCell and still calls the
                // callback with the list's last node.
                if (checkCancel.Invoke())
                {
                    break;
                }

                var nodeInfo = getNodeInfoFunc.Invoke(node);
                //调用 mbs 的检验批构建接口
                var mb = _commandSender.SendAndGetResult(new GetUniteMbNodeCommand()
                {
                    MbNodeId = nodeInfo.MbNodeId,
                    OfficialMb = nodeInfo.OfficialMb
                }, m => m.ReturnUniteMbNode);
                // Nodes other than lots and construction tables are skipped and not counted in
                // handledCount.
                if (mb?.NodeType != MbNodeType.Jian && mb?.NodeType != MbNodeType.Consrt)
                {
                    continue;
                }
                // The node's own table is the starting point for its new original record.
                var mbCellContent = _commandSender.SendAndGetResult(new GetInfoCellDataCommand()
                {
                    InfoId = nodeInfo.Id,
                    CellFileType = InfoCellFileType.Table
                }, m => m.ReturnCellData);

                var capaCityName = string.Empty;
                // Each node gets a fresh cell, which is saved and then released at the end of the
                // iteration.
                var cell = CellUtils.GetCell(mbCellContent);
                // Capacity is read with the plain lot first and the TF lot as a fallback.
                if (JianUtils.IsJian(cell) || JianTFUtils.IsJian(cell))
                {
                    var jian = JianUtils.GetJian(cell);
                    if (jian != null)
                    {
                        capaCityName = cell.GetCellString(jian.CapacityPosition);//cellTitle 可能为空
                    }
                    else
                    {
                        var jianTF = JianTFUtils.GetJian(cell);
                        if (jianTF != null)
                        {
                            capaCityName = cell.GetCellString(jianTF.CapacityPosition);
                        }
                    }

                }
                // FillBackUpCommand receives the node's id and its loaded cell before any mapping
                // step changes that cell.
                _commandSender.Send(new FillBackUpCommand()
                {
                    InfoId = nodeInfo.Id,
                    Cell = cell
                });
                //填充链接
                _commandSender.Send(new FillLinkDefaultContentCommand()
                {
                    Cell = originalRecordCell,
                    AllFill = true,
                    GetLinkFirstValueFunc = linkCode =>
                    {
                        // Link values are looked up by the node's UnitProjectId; only the first
                        // non-empty line is used, so "A\r\nB" yields "A".
                        var content = _commandSender.SendAndGetResult(new GetLinkMarkContentCommand()
                        {
                            ProjectInfoFileId = nodeInfo.UnitProjectId,
                            LinkMarkCode = linkCode
                        }, m => m.ReturnLinkMarkContent);
                        return content?.Split(Environment.NewLine.ToCharArray(), StringSplitOptions.RemoveEmptyEntries)?.FirstOrDefault();
                    }
                });
                // Mappings run from the highest ExcuteOrder down, e.g. orders 1, 3, 2 are
                // processed as 3, 2, 1.
                var mappings = _commandSender.SendAndGetResult(new Commands.InfoChangedCells.GetFillMappingsCommand()
                {
                    InfoId = nodeInfo.Id
                }, m => m.ReturnMappings).OrderByDescending(lambda => lambda.ExcuteOrder).ToList();
                if (mappings != null)
                {
                    foreach (var item in mappings)
                    {
                        // Each mapping's ExcuteType picks one step: -2 links, -1 fixed conditions,
                        // 1 formula clearing, 2 and 3 default-pass fills, 4 default text values;
                        // any other value does nothing.
                        switch (item.ExcuteType)
                        {
                            // Unlike the fill above on originalRecordCell, this link fill targets
                            // the node's cell.
                            case -2:
                                //填充超链接
                                _commandSender.Send(new FillLinkDefaultContentCommand()
                                {
                                    Cell = cell,
                                    AllFill = true,
                                    GetLinkFirstValueFunc = linkCode =>
                                    {
                                        var content = _commandSender.SendAndGetResult(new GetLinkMarkContentCommand()
                                        {
                                            ProjectInfoFileId = nodeInfo.UnitProjectId,
                                            LinkMarkCode = linkCode
                                        }, m => m.ReturnLinkMarkContent);
                                        return content?.Split(Environment.NewLine.ToCharArray(), StringSplitOptions.RemoveEmptyEntries)?.FirstOrDefault();
                                    }
                                });
                                break;
                            case -1:
                                //填充固化条件
                                _commandSender.Send(new FillConditionDefaultContentCommand(cell, allFill: true, getConditionContentFirstValueFunc: conditionCode =>
                                {
                                    // Condition values are looked up by the node's UnitProjectId,
                                    // and only the first non-empty line is used.
                                    var content = _commandSender.SendAndGetResult(new GetConditionContentCommand()
                                    {
                                        ProjectInfoFileId = nodeInfo.UnitProjectId,
                                        ConditionCode = conditionCode
                                    }, m => m.ReturnConditionContent);
                                    return content?.Split(Environment.NewLine.ToCharArray(), StringSplitOptions.RemoveEmptyEntries)?.FirstOrDefault();
                                }));
                                break;
                            // Formula cells are cleared only when formula filling is turned off;
                            // with it on, this case does nothing in the first pass.
                            case 1:
                                //禁用计算公式不填写
                                if (!appSetting.EnableFillFormula)
                                {
                                    _commandSender.Send(new ClearFormulaCellsCommand(cell, true, true, true, true, true, true, true, true));
                                    break;
                                }

                                break;
                            case 2:
                                //使用随机数表填写验收记录默认通过
                                if (appSetting.YanShouJiLuDefaultPass == 2)
                                {
                                    // Runs only when YanShouJiuDefaultPass equals 2; other values
                                    // leave the acceptance record as it is.
                                    _commandSender.Send(new FillYanShouJiLuDefaultPassCommand(cell, item));
                                    break;
                                }

                                break;
                            case 3:
                                //随机数表填写的质检结论默认通过
                                if (appSetting.ZhiJianJieLunDefaultPass)
                                {
                                    // Runs only when ZhiJianJieLunDefaultPass is on, and passes
                                    // the mapping item along with the cell.
                                    _commandSender.Send(new FillZhiJianJieLunDefaultPassCommand(cell, item));
                                    break;
                                }
                                break;
                            case 4:
                                //随机数表填写的文本默认值
                                _commandSender.Send(new Commands.InfoChangedCells.FillCellContentValueCommand
                                {
                                    Cell = cell,
                                    GetValueFunc = (content) =>
                                    {
                                        // Each cell's content is passed through
                                        // FillDefaultValueCommand.DoIt, and its result is used as
                                        // the value.
                                        return Commands.Common.FillDefaultValueCommand.DoIt(content);
                                    }
                                });
                                break;
                        }
                    }
                }
                //计算公式           
                if (appSetting.EnableFillFormula)
                {
                    // Formulas are filled after the first mapping pass, so with filling enabled
                    // the clearing in case 1 above has already been skipped.
                    _commandSender.Send(new FillFormulaDefaultContentCommand(cell, allFill: false, getFormulaFunc: null, getFormulaFirstValueFunc: null));
                }
                // Mappings are read again and ordered the same way; this second pass handles only
                // type 1.
                mappings = _commandSender.SendAndGetResult(new Commands.InfoChangedCells.GetFillMappingsCommand()
                {
                    InfoId = nodeInfo.Id
                }, m => m.ReturnMappings).OrderByDescending(lambda => lambda.ExcuteOrder).ToList();
                if (mappings != null)
                {
                    foreach (var item in mappings)
                    {
                        switch (item.ExcuteType)
                        {
                            // Runs only with formula filling on, after the fill above, so the
                            // formulas chosen here are removed from the filled cell.
                            case 1:
                                //禁用计算公式不填写
                                if (appSetting.EnableFillFormula)
                                {
                                    if (!appSetting.ShiGongGuanChaoZhiDefaultFormula)
                                    {
                                        _commandSender.Send(new ClearShiGongGuanChaoZhiFormulaCommand(cell));
                                    }
                                    if (!appSetting.JueYuanDiZhiMoFangWeiShuFormula)
                                    {
                                        _commandSender.Send(new ClearJueYuanDiZhiMoFangWeiShuFormulaCommand(cell));
                                    }
                                }
                                break;
                        }
                    }
                }
                //修正公式
                if (appSetting.EnableCorrectFormula)
                {
                    // The correction runs after formulas have been filled and trimmed, so it sees
                    // the final formula set.
                    _commandSender.Send(new CorrectChinese1997FormulaCommand(cell));
                }


                //生成模拟相关数值
                if (JianUnityUtils.IsJian(cell))
                {
                    var theJian = JianUnityUtils.GetJian(cell);
                    // PDFs are built only when TuList is not null; each command's ReturnPath is
                    // not used, and log messages go to the debug logger.
                    if (theJian.Pdfs.TuList != null)
                    {
                        foreach (var pdf in theJian.Pdfs.TuList)
                        {
                            _commandSender.SendAndGetResult(new BuildJianPdfCommand(pdf, 2000)
                            {
                                Cell = cell,
                                Log = message =>
                                {
                                    Common.Logger.Debug(message);
                                }
                            }, m => m.ReturnPath);

                        }
                    }
                }
                else if (JianTFUtils.IsJian(cell))
                {
                    var theJianTF = JianTFUtils.GetJian(cell);
                    if (theJianTF.Pdfs.TuList != null)
                    {
                        foreach (var pdf in theJianTF.Pdfs.TuList)
                        {
                            _commandSender.SendAndGetResult(new BuildJianTFPdfCommand(pdf, 2000)
                            {
                                Cell = cell,
                                Log = message =>
                                {
                                    Common.Logger.Debug(message);
                                }
                            }, m => m.ReturnPath);

                        }
                    }
                }
                else if (CellUtils.Is101(cell) && nodeInfo.ContractBaoGaoSpb != ContrctBaoGaoSpb.annex)
                {

                    //坐标信息
                    _commandSender.Send(new GetPointFromSpatializationsCommand(cell, json =>
                    {
                        // Any exception while parsing or storing the coordinates is swallowed, so
                        // this node's coordinate value is simply left unchanged.
                        try
                        {
                            var jarry = JArray.Parse(json);

                            var l = new List<PointByOneEleBean>();
                            // An empty or zero-length array gives an empty list, which is stored
                            // as "[]".
                            if (jarry is { Count: > 0 })
                            {
                                for (var i = 0; i < jarry.Count; i++)
                                {
                                    // Each element is read into a PointByOneEleBean and then
                                    // serialised back, so only what that type maps is kept in the
                                    // stored JSON.
                                    var p = JsonConvert.DeserializeObject<PointByOneEleBean>(jarry[i].ToString());
                                    l.Add(p);
                                }
                            }
                            var json2 = JsonConvert.SerializeObject(l);

                            // Coordinates are stored as a changed-cell text value at
                            // ZuoBiao_ZuoBiaoZhi for this node, not written into the cell.
                            _commandSender.Send(new UpdateInfoChangedCellTextValueCommand()
                            {
                                CellInfoId = nodeInfo.Id,
                                Position = GarroRa.Models.BgCellNames.ZuoBiao_ZuoBiaoZhi,
                                Value = json2
                            });


                        }
                        catch
                        {
                            // ignored
                        }
                    }));

                    // Four commands read table, range, height and dimension data from the cell;
                    // the first and last also receive nodeInfo.
                    _commandSender.Send(new GetPrimeCellTablesCommand(cell, nodeInfo));
                    _commandSender.Send(new GetProjectRangeCommand(cell));
                    _commandSender.Send(new GetProjectHeightCommand(cell));
                    _commandSender.Send(new GetInspectDimensionCommand(cell, nodeInfo));
                    
                }
                else if (mb.NodeType == MbNodeType.Consrt && nodeInfo.ContractBaoGaoSpb == ContrctBaoGaoSpb.general)
                {
                    // mb is never null here, because a null mb was skipped at the type check
                    // above.
                    _commandSender.Send(new GenerateConsrt2Command(cell, true, true, (x) =>
                    {
                        // Errors from the generation are shown in a message box through
                        // invokeForm.Invoke.
                        invokeForm.Invoke(CCMessageBox.Error, x, "错误", invokeForm);
                    })
                    {
                        // long.Parse throws when UnitId is null or not a whole number, which stops
                        // the job for this and any later nodes.
                        UnitId = long.Parse(nodeInfo.UnitId),
                        UnitProjectId = nodeInfo.UnitProjectId
                    });
                }

                //保存当前工序
                _commandSender.Send(new SaveFileDataCommand()
                {
                    //注意：保存到原始记录的内容
                    InfoId = nodeInfo.Id,
                    FileData = CellUtils.GetContent(cell),
                    CellFileType = InfoCellFileType.YuanShi
                });
                // The node's cell is released only after its record is saved as the YuanShi file.
                CellUtils.Release(cell);

                // Visibility and progress are updated only for nodes that reached the save.
                invokeForm.Invoke(() => node.EnsureVisible());
                handledCount++;
                progressReport.Invoke(NumberUtils.GetPercentage(handledCount, totalCount), $"{handledCount}/{totalCount}");
            }
            // Released once after the loop; the callback below then receives the list's last node.
            CellUtils.Release(originalRecordCell);

            //调用回调接口
            eachNodeBuildedCallback?.Invoke(nodes[nodes.Count - 1]);
        }
        /// <summary>
        /// Works on a cell after a user enters text at position: may refill summary and observation
        /// values at random, fills row-type-specific random values for non-summary rows, then
        /// recomputes pass statistics.
        /// </summary>
        public static void UpdateRandomStatInfo(AxCell cell, GarroRa.Commands.AppSettings.GetSettingsCommand.Setting appSetting, ICommandSender commandSender, NortaNia.Models.CellPosition position, string inputText)
        {
            //处理施工检查类型
            if (cell.GetCellString("施工检查") == "汇总表")
            {
                // Next's upper bound is exclusive, so adding 1 makes End inclusive, e.g. Start 90
                // and End 95 give 90 to 95.
                var random = RandomUtils.CreateRandom().Next(appSetting.RandomPassPercentStart, appSetting.RandomPassPercentEnd + 1);

                commandSender.Send(new FillZhuanYeRandomHeBingCommand(cell, random, appSetting.TFPrimaryProjectRandomQualifiedPercentStart, appSetting.TFPrimaryProjectRandomQualifiedPercentEnd, appSetting.TFCommonProjectRandomQualifiedPercentStart, appSetting.TFCommonProjectRandomQualifiedPercentEnd));
            }
            // The entries are built for the current work mode, and their Data values drive both
            // the checks and the per-row loop below.
            var builders = cell.GetBgDangValuesBuilder(UserConsole.WorkMode).Value;
            // All on an empty set is true, so with no entries the branch below never runs.
            var 验算结果 = builders.Data.Values.All(m => m.YanSuanJieGuo);
            // The last entry at the edited sheet, row and column is used; with no match it is
            // null, and the IsTF pattern below is then false.
            var entities = builders
                .Data
                .Values
                .LastOrDefault(m =>
                {
                    return m.Sheet == position.Sheet && m.Row == position.Row && m.Col == position.Col;
                });
            // Runs when some check failed, the edited entry exists and is not TF, and the input
            // contains "符合要求".
            if (!验算结果 && entities is { IsTF: false } && inputText.Contains("符合要求"))
            {
                var random = RandomUtils.CreateRandom().Next(appSetting.RandomPassPercentStart, appSetting.RandomPassPercentEnd + 1);

                commandSender.Send(new FillUnityTFRandomShiGongGuanChaoZhiCommand(cell, appSetting.TFPrimaryProjectRandomQualifiedPercentStart, appSetting.TFPrimaryProjectRandomQualifiedPercentEnd, random));
            }

            Common.Logger.Debug("正在处理非摘要行");
            //处理非摘要行
            foreach (var theEntities in builders.Data)
            {
                //非摘要行
                if (!theEntities.Value.IsZhaiYao)
                {
                    // Observation rows are refilled at random on both branches; only the bounds
                    // passed to the command differ.
                    if (theEntities.Value.Type is BraroRia.GongLus.Beans.GongShiTypes.ShiGongGuanChaoZhiFlagRandomAndManual)
                    {
                        Common.Logger.Debug("处理施工观察值");
                        //处理施工观察值
                        var random = RandomUtils.CreateRandom().Next(appSetting.RandomPassPercentStart, appSetting.RandomPassPercentEnd + 1);
                        commandSender.Send(new FillUnityTFRandomShiGongGuanChaoZhiCommand(cell, 5, 20, random));
                    }
                    else if (theEntities.Value.Type is BraroRia.GongLus.Beans.GongShiTypes.ShiGongGuanChaoZhiFlagRandomNoManual)
                    {
                        Common.Logger.Debug("处理施工观察值, 就一条数据验算通过的时候");
                        //处理施工观察值, 就一条数据验算通过的时候
                        var random = RandomUtils.CreateRandom().Next(appSetting.RandomPassPercentStart, appSetting.RandomPassPercentEnd + 1);
                        commandSender.Send(new FillUnityTFRandomShiGongGuanChaoZhiCommand(cell, 0, 100, random));
                    }

                    // Rows of CaiYangTypes5 never block; other rows block only when their check
                    // failed and the input is exactly "符合要求".
                    if (theEntities.Value.CyType is not BraroRia.GongLus.Beans.CaiYangTypes.CaiYangTypes5)
                    {
                        if (inputText == "符合要求" && theEntities.Value.IsYanSuan && theEntities.Value.YanSuanJieGuo == false)
                        {
                            Common.Logger.Debug("验算未通过，请将当前行输入符合要求。");
                            // Returning here skips every remaining row and the two statistics
                            // updates at the end of the method.
                            return;
                        }
                    }
                    // The nested switch in the default branch only groups the remaining row types;
                    // a type matched by neither switch does nothing.
                    switch (theEntities.Value.Type)
                    {
                        case BraroRia.GongLus.Beans.GongShiTypes.给非验算的行随机生成符合要求或不符合要求.Value.Flag:
                            Common.Logger.Debug("处理随机数");
                            {
                                // Next(rang) excludes rang, so End cannot be reached here, e.g.
                                // Start 90 and End 95 give 90 to 94; a negative rang makes Next
                                // throw.
                                var rang = appSetting.RandomPassPercentEnd - appSetting.RandomPassPercentStart;
                                var randvalue = RandomUtils.CreateRandom().Next(rang);
                                var random = appSetting.RandomPassPercentStart + randvalue;
                                commandSender.Send(new FillShouJiuChangChongFenRandomTablewindHubCommand(cell, random));
                            }
                            break;
                        default:
                            switch (theEntities.Value.Type)
                            {
                                case BraroRia.GongLus.Beans.GongShiTypes.给填充灌桩直径的两个测项随机生成符合要求或不符合要求.Value.Flag:
                                    Common.Logger.Debug("执行填充灌桩随机1");
                                    commandSender.Send(new FillTableGzzjSettlementSideSpaceCommand(cell, appSetting.RandomPassPercentStart, appSetting.RandomPassPercentEnd + 1));
                                    break;
                                case BraroRia.GongLus.Beans.GongShiTypes.给填充灌桩直径的两个测项随机生成符合要求或不符合要求_GeXingKongGaoGaoCheng_ShuiPingBuZhi.Value.Flag:
                                    Common.Logger.Debug("执行填充灌桩随机2");
                                    // The explicit cast throws when RowHeight is null; the ! only
                                    // silences the compiler.
                                    commandSender.Send(new FillTableGzzjSettlementSideSpaceCommandHorizontalPosition(cell, appSetting.TFPrimaryProjectRandomQualifiedPercentStart, appSetting.TFPrimaryProjectRandomQualifiedPercentEnd, (int)theEntities.Value.RowHeight!, theEntities.Value.Position));
                                    break;
                                case BraroRia.GongLus.Beans.GongShiTypes.给混凝土结构的蜂窝及麻面数量随机生成符合要求或不符合要求.Value.Flag:
                                    Common.Logger.Debug(" 处理混凝土构件布置");
                                    {
                                        // Needs at least five entries in TableRowFirstData2Infos;
                                        // entry 0's Count sets how many columns are filled, e.g. 3
                                        // fills Col, Col+1 and Col+2 on the rows of entries 3 and
                                        // 4.
                                        var 次数_总 = theEntities.Value.TableRowFirstData2Infos[0].Count;
                                        for (var i = 0; i < 次数_总; i++)
                                        {
                                            commandSender.Send(new FillPipeConstructNei2WallTableNumCommand(cell, theEntities.Value.TableRowFirstData2Infos[3].Row, theEntities.Value.TableRowFirstData2Infos[3].Col + i, appSetting.Less30RandomPassPercentStart, appSetting.Less30RandomPassPercentEnd + 1, 0, 1));
                                            commandSender.Send(new FillPipeConstructNei2WallTableNumCommand(cell, theEntities.Value.TableRowFirstData2Infos[4].Row, theEntities.Value.TableRowFirstData2Infos[4].Col + i, appSetting.Less30RandomPassPercentStart, appSetting.Less30RandomPassPercentEnd + 1, 2, (int)theEntities.Value.RowHeight!));
                                        }

                                    }
                                    break;
                                case BraroRia.GongLus.Beans.GongShiTypes.给混凝土构件中预埋件的偏差的施工观察值随机生成符合要求或不符合要求.Value.Flag:
                                    {
                                        var frist = theEntities.Value.TableRowFirstData4Infos[8];

                                        // The returned array's length sets how many columns, from
                                        // frist.Col onward, are swept.
                                        var num = BraroRia.GongLus.TableRowItemsUtils.要随机填充值的验收批列数((int)theEntities.Value.RowHeight!, theEntities.Value.TableRowItems, theEntities.Value.StrPositionInteralTime);
                                        for (var i = 0; i < num.Length; i++)
                                        {
                                            commandSender.Send(new SweepShiGongGuanChaoZhiCommand(cell, frist.Sheet, frist.Row, frist.Col + i, appSetting.Less30RandomPassPercentStart, appSetting.Less30RandomPassPercentEnd + 1, (int)theEntities.Value.RowHeight!, theEntities.Value.TableRowItems));
                                        }
                                    }
                                    break;
                            }
                            break;
                    }
                }
            }
            // Statistics are recomputed only after all row fills, using
            // AveragePassRateDecimalDigits for rounding.
            commandSender.Send(new UpdateRandomStatInfoCommand(cell, appSetting.AveragePassRateDecimalDigits));
            commandSender.Send(new UpdatePZHGLCommand(cell, appSetting.AveragePassRateDecimalDigits));

        }

        #endregion

        #region Private
        /// <summary>
        /// Reads the primary check date from the given cell through a command and returns it as a
        /// nullable date.
        /// </summary>
        private static DateTime? GetPrimaryDate(ICommandSender commandSender, InfoModel item, AxCell MbBgCell)
        {
            var date = commandSender.SendAndGetResult(new GetPrimaryCheckDateCommand(MbBgCell), m => m.ReturnDate);
            return date;
        }
        /// <summary>
        /// Reads the stored review time of one info item by its id.
        /// </summary>
        private static DateTime? GetBaoYanDate(ICommandSender commandSender, long infoId)
        {
            var date = commandSender.SendAndGetResult(new GetInfoShenheShijianCommand()
            {
                InfoId = infoId
            }, m => m.ReturnShenheShijian);
            return date;
        }

        /// <summary>
        /// Returns the bytes of the file behind the workbook rather than GetContent's bytes; null
        /// or empty input is returned unchanged.
        /// </summary>
        private static byte[] killWord(byte[] data)
        {
            if (data == null || data.Length == 0)
            {
                return data;
            }

            // The workbook's file name is read before the cell is shut down, because the file is
            // read only after the workbook is killed, disconnected and disposed.
            var cell = NortaNia.CellUtils.GetCell(data);
            cell.Wb.GetWorkbookName(out var fileName);
            var di = new FileInfo(fileName);
            cell.WorkbookKill();
            cell.DisConnect();
            cell.Dispose();

            var result = File.ReadAllBytes(di.FullName);
            try
            {
                // The file is deleted after reading; a failed delete is ignored and the bytes are
                // still returned.
                File.Delete(di.FullName);
            }
            catch
            {
                // ignored
            }

            return result;
        }
        #endregion

        #region "交付设置_修改颜色"

        /// <summary>
        /// 表格内容改一下颜色
        /// </summary>
        /// <param name="fontStr"></param>
        /// <param name="tableFont"></param>
        public static byte[] SetTableText(BraroRia.Commands.AppSettings.GetSettingsCommand.Setting appSetting, AxCell cell, string fontStr, string tableFont, string userFont)
        {
            
            //交互逻辑：若已写入内容的文本行，在修改表头颜色后，需修改一下第一个字母使其更新颜色
            BizUtils.UpdateCellFont(cell, tableFont, userFont);

            // Rewrites every grid whose text contains fontStr; the grid name and level arguments
            // are not read by that method.
            list_grid_find_value(cell, "IKGrid", 0, fontStr);

            //点击生成原始记录等功能后  重新保存
            byte[] RowData = CellUtils.GetContent(cell);
            byte[] data;

            // The content is passed through killWord, so the returned bytes are read from the
            // workbook's file.
            data = killWord(RowData);
            return data;
        }


        /// <summary>
        /// 获取表格内容
        /// </summary>
        /// <param name="pGridCount"></param>
        /// <param name="pIKGrid"></param>
        public static void list_grid_find_value(AxCell cell, string pIKGrid, int iGridLevel, string fontStr)
        {
            // Hidden grids are visited too, since onlyVisible is false.
            BraroRia.CellGrid.GetGridBuilder(cell).Result.TraverseChildren(onlyVisible: false, grid =>
            {
                // Empty and all-digit texts are skipped, e.g. "123" is skipped but "12a" is kept.
                if (grid.Text == "" || grid.Text.All(c => char.IsDigit(c)))
                {
                    return;
                }
                if (grid.Text.Contains(fontStr) == false)
                {
                    return;
                }
                // The text is captured first because the two cleanups below change the rectangle's
                // cells.
                var GridValue = grid.Text;
                BraroRia.RowStyles.Commands.RowStyleCommands.CleanupCells_NotCleanEndSpace(cell, grid.Rect);
                BraroRia.RowStyles.Commands.RowStyleCommands.CleanupCells_ClearAndAddSpace(cell, grid.Rect);
                // The captured text is written back to the rectangle's top-left cell after both
                // cleanups.
                cell.SetCellString(grid.Rect.Row, grid.Rect.Col, GridValue);




            }, false, false);

        }

        #endregion
    }
}
