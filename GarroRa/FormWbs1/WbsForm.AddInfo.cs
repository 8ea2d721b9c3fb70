/*
 * Handles the tree-node actions that attach template tables to a WBS node, a part or a folder, and
 * fills values into AxCell sheets. Each Start method checks the node's Tag type and collects
 * MbNodeModel templates from _mbDataSet, either by process code or by WBS code. If none resolve,
 * it shows a warning toast. Otherwise it builds table descriptors whose cell bytes are fetched on
 * demand, finds the parent node and the nearest unit-project setting code, and hands creation to
 * the UI thread. The Fill helpers send fill commands through _commandSender, or walk a sheet's
 * link models and write values keyed by each link's Note. CloseCenter and ShowCenterPage open or
 * close the info pane, and both then publish ShowTableEvent.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using SyroRex.Bus;
using SyroRex.Extensions;

namespace GarroRa.FormWbs1
{
    public partial class WbsForm : Form,
        SyroRex.Bus.ICommandHandler<Commands2.Commons.RefreshCommand>,
        SyroRex.Bus.ICommandHandler<Commands2.Commons.SearchCommand>,
        SyroRex.Bus.ICommandHandler<Commands2.Commons.PrintCommand>,
        SyroRex.Bus.ICommandHandler<Commands2.Commons.GetQrCodeContentCommand>,
        SyroRex.Bus.ICommandHandler<Commands2.Commons.ShowWbstwoSelectorCommand>,
        SyroRex.Bus.ICommandHandler<Commands2.Commons.ShowWbsthreeSelectorCommand>,        
        SyroRex.Bus.ICommandHandler<Commands2.Commons.ExportSummaryCommand>,
        SyroRex.Bus.ICommandHandler<Commands2.Commons.ExportCommand>,
        SyroRex.Bus.ICommandHandler<Commands2.Commons.OpenUnitProjectInfoCommand>,        
        SyroRex.Bus.IEventHandler<Events2.InfoDatas.UpdateInfoStateEvent>
    {
        /// <summary>
        /// 查看部位情况
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        private bool StartImportPart(TreeNode node)
        {                     
            // A null node, a null Tag or a Tag that is not a WbsNodeModel skips the body and
            // reaches the final return false, so the caller can tell that the node was not
            // handled.
            if (node == null || node.Tag == null)
            {
            }
            else if (!(node.Tag is Models.Wbs1.WbsNodeModel))
            {                
            }
            else
            {
                // The Tag was type-checked just above, so this cast cannot fail here.
                var wbsNode = (Models.Wbs1.WbsNodeModel)node.Tag;
                string wbsProcessCode = wbsNode.ProcessCode;
                List<Models.MbNodeModel> mbNodes = new List<Models.MbNodeModel>();
                //取节点或工序表格
                if (!string.IsNullOrEmpty(wbsProcessCode))
                {
                    // A non-empty ProcessCode selects the process table keyed by that code; an
                    // empty one falls back to WbsProcesses keyed by the node's own Code. A missing
                    // entry, a null process or null or empty MbNodeIds returns false with no
                    // toast, unlike the case where ids exist but none resolve.
                    if (_mbDataSet.Processes.TryGetValue(wbsProcessCode, out Models.Wbs1.WbsProcessModel process)
                        && process != null && process?.MbNodeIds?.Count > 0)
                    {
                        // Templates keep the order of MbNodeIds. An id with no match in MbNodes is
                        // skipped, so ids [5, 7, 9] with 7 absent yield two templates. A repeated
                        // id adds the same template twice.
                        foreach (long mbNodeId in process.MbNodeIds)
                        {
                            // Find scans MbNodes linearly for each id and returns the first
                            // template whose Id matches.
                            var mbNode = _mbDataSet.MbNodes.Find(m => m.Id == mbNodeId);
                            if (mbNode != null)
                            {
                                mbNodes.Add(mbNode);
                            }
                        }
                    }
                    else
                    {                        
                        return false;
                    }
                }
                else
                {
                    // Same resolution as the process branch, but keyed by the WBS node Code in
                    // WbsProcesses; a failed lookup also returns false silently.
                    if (_mbDataSet.WbsProcesses.TryGetValue(wbsNode.Code, out Models.Wbs1.WbsProcessModel process)
                            && process != null && process?.MbNodeIds?.Count > 0)
                    {
                        foreach (long mbNodeId in process.MbNodeIds)
                        {
                            var mbNode = _mbDataSet.MbNodes.Find(m => m.Id == mbNodeId);
                            if (mbNode != null)
                            {
                                mbNodes.Add(mbNode);
                            }
                        }
                    }
                    else
                    {                        
                        return false;
                    }
                }
                // This is reached only when the process lists ids but none of them exist in
                // MbNodes. The toast text depends on whether a process code was present, and
                // returning true tells the caller the click was handled.
                if (mbNodes.Count == 0)
                {
                    _commandSender.Send(new Commands2.Commons.ShowNotifyCommand()
                    {
                        Content = !string.IsNullOrEmpty(wbsProcessCode) ? "该工序未配置表格" : "该节点未配置表格",
                        IconType = SyroRex.WinForm.Forms.ToastNotifications.IconType.Warning
                    });
                    return true;
                }

                // Each descriptor carries the template's id, type, title and table number, so a
                // dialog can list templates without loading their content.
                var tables = new List<Common.ImportBatchForm.MbTableModel>();

                foreach (var mbNode in mbNodes)
                {
                    // GetCellDataFunc defers the GetMbNodeCellDataCommand until the bytes are
                    // requested. The foreach variable is fresh per iteration, so each lambda
                    // fetches its own template's id, always with OfficialMb set to true.
                    tables.Add(new Common.ImportBatchForm.MbTableModel()
                    {
                        Id = mbNode.Id,
                        NodeType = mbNode.NodeType,
                        Name = mbNode.Title,
                        TableNumber = mbNode.TableNumber,
                        GetCellDataFunc = () =>
                        {
                            return _commandSender.SendAndGetResult<byte[], Commands2.Mbs.GetMbNodeCellDataCommand>(
                                new Commands2.Mbs.GetMbNodeCellDataCommand()
                                {
                                    OfficialMb = true,
                                    MbNodeId = mbNode.Id
                                },
                                m=>m.ReturnCellData);
                        },
                    });
                }

                //父节点
                Models.Wbs1.WbsNodeModel parentWbsNode = null;
                // The parent's Tag is cast directly. A parent Tag of another type throws
                // InvalidCastException, while a null Tag leaves parentWbsNode null.
                if (node.Parent != null)
                {
                    parentWbsNode = (Models.Wbs1.WbsNodeModel)node.Parent.Tag;
                }

                string partName = string.Empty;
                // For a process node the part name comes from the parent node, falling back to the
                // node's own name when there is no parent or its Tag is null. A plain WBS node
                // always uses its own name.
                if (!string.IsNullOrEmpty(wbsNode.ProcessCode))
                {
                    partName = parentWbsNode?.Name ?? wbsNode.Name;
                }
                else
                {
                    partName = wbsNode.Name;
                }
                //从子节点开始向上找工程设置

                string unitProjectWbsCode = GetNearUnitProjectSettingWbsCode(node);

                int maxSerialNumber = 0;

                // Existing parts under this WBS code are queried to find the highest SerialNumber.
                // A null result gives 0.
                var parts = _commandSender.SendAndGetResult<List<Models.Wbs1.PartModel>, Commands2.Wbs1Datas.GetPartByWbsCommand>(
                   new Commands2.Wbs1Datas.GetPartByWbsCommand()
                   {
                       WbsCode = wbsNode.Code
                   },
                   m => m.ReturnParts);
                maxSerialNumber = parts?.XMax(m => m.SerialNumber) ?? 0;

                //界面线程中处理
                SyroRex.Extensions.FormExtensions.Invoke(this, new SyroRex.Delegates.XAction(() =>
                {
                    // The import dialog creates the part and adds it to the tree when confirmed.
                    this.CreateBatchPart(parentWbsNode, wbsNode, null, mbNodes, node);
                }));
                // True here means creation was handed to the UI thread through
                // FormExtensions.Invoke, not that a part now exists.
                return true;
            }
            return false;
        }
        /// <summary>
        /// Returns the number of direct children, 0 for a leaf. A node with three children gives 3.
        /// </summary>
        private int SearchMaxSortNo(TreeNode node)
        {
            int maxSortNo = 0;
            if (node.Nodes.Count > 0)
            {
                maxSortNo = node.Nodes.Count;
            }
            return maxSortNo;
        }
        /// <summary>
        /// 查看部位情况
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        private bool StartAddInfo(TreeNode node)
        {                     
            // As with the WBS-node version, a null node, a null Tag or a Tag that is not a
            // PartModel falls through to return false.
            if (node == null || node.Tag == null)
            {            
            }
            else if (!(node.Tag is Models.Wbs1.PartModel))
            {                
            }
            else
            {
                // A part node's parent is expected to carry the WbsNodeModel whose process or code
                // decides which templates apply.
                var part= (Models.Wbs1.PartModel)node.Tag;
                // The parent is dereferenced directly, so this path requires a part node with a
                // parent whose Tag is a WbsNodeModel.
                var wbsNode = (Models.Wbs1.WbsNodeModel)node.Parent.Tag;
                string wbsProcessCode = wbsNode.ProcessCode;
                List<Models.MbNodeModel> mbNodes = new List<Models.MbNodeModel>();
                //取节点或工序表格 
                if (!string.IsNullOrEmpty(wbsProcessCode))
                {
                    // Template lookup mirrors the WBS-node path: a process code selects Processes,
                    // otherwise WbsProcesses by the parent WBS Code, and a failed lookup returns
                    // false without a toast.
                    if (_mbDataSet.Processes.TryGetValue(wbsProcessCode, out Models.Wbs1.WbsProcessModel process)
                        && process != null && process?.MbNodeIds?.Count > 0)
                    {
                        foreach (long mbNodeId in process.MbNodeIds)
                        {
                            var mbNode = _mbDataSet.MbNodes.Find(m => m.Id == mbNodeId);
                            if (mbNode != null)
                            {
                                mbNodes.Add(mbNode);
                            }
                        }
                    }
                    else
                    {                      
                        return false;
                    }
                }
                else
                {                    
                    if (_mbDataSet.WbsProcesses.TryGetValue(wbsNode.Code, out Models.Wbs1.WbsProcessModel process)
                            && process != null && process?.MbNodeIds?.Count > 0)
                    {
                        foreach (long mbNodeId in process.MbNodeIds)
                        {
                            var mbNode = _mbDataSet.MbNodes.Find(m => m.Id == mbNodeId);
                            if (mbNode != null)
                            {
                                mbNodes.Add(mbNode);
                            }
                        }
                    }
                    else
                    {                        
                        return false;
                    }
                }
                // Reached only when ids exist but none resolve; shows the warning and reports the
                // click as handled.
                if (mbNodes.Count == 0)
                {
                    _commandSender.Send(new Commands2.Commons.ShowNotifyCommand()
                    {
                        Content = !string.IsNullOrEmpty(wbsProcessCode) ? "该工序未配置表格" : "该节点未配置表格",
                        IconType = SyroRex.WinForm.Forms.ToastNotifications.IconType.Warning
                    });
                    return true;
                }

                var tables = new List<Common.AddTableForm.TableModel>();
                
                foreach (var mbNode in mbNodes)
                {
                    // defaultCheck is true when the part already holds an info built from this
                    // template. DefaultChecked takes its negation, so templates already on the
                    // part start unchecked and new ones start checked. For example, with part
                    // infos on template 12 and templates 12 and 15 offered, 12 is unchecked and 15
                    // is checked. Null Infos checks every template.
                    bool defaultCheck = part.Infos == null ? false : part.Infos.Exists(m => m.MbNodeId == mbNode.Id); 
                    tables.Add(new Common.AddTableForm.TableModel()
                    {
                        Id = mbNode.Id,
                        NodeType = mbNode.NodeType,
                        Name = mbNode.Title,
                        DefaultChecked = !defaultCheck,
                        GetCellDataFunc = () =>
                        {
                            // Cell bytes are loaded only when the dialog asks for them, each
                            // lambda bound to its own template id with OfficialMb true.
                            return _commandSender.SendAndGetResult<byte[], Commands2.Mbs.GetMbNodeCellDataCommand>(
                                new Commands2.Mbs.GetMbNodeCellDataCommand()
                                {
                                    OfficialMb = true,
                                    MbNodeId = mbNode.Id
                                },
                                m=>m.ReturnCellData);
                        },
                    });
                }

                //父节点为单元工程
                Models.Wbs1.WbsNodeModel parentWbsNode = null;
                // parentWbsNode ends up the same WbsNodeModel read earlier from node.Parent.
                if (node.Parent != null)
                {
                    parentWbsNode = (Models.Wbs1.WbsNodeModel)node.Parent.Tag;
                }

                var partName= string.Empty;
                // Part naming follows the WBS-node rule: the parent's name for process nodes,
                // otherwise the WBS node's own name.
                if (!string.IsNullOrEmpty(wbsNode.ProcessCode))
                {
                    partName = parentWbsNode?.Name ?? wbsNode.Name;
                }
                else
                {
                    partName = wbsNode.Name;
                }

                //从子节点开始向上找工程设置
                string unitProjectWbsCode = GetNearUnitProjectSettingWbsCode(node);
                

                //界面线程中处理
                SyroRex.Extensions.FormExtensions.Invoke(this, new SyroRex.Delegates.XAction(() =>
                {
                    // CreatePart receives the descriptors, the existing part, the resolved
                    // templates, the nearest unit-project setting code and the tree node, all on
                    // the UI thread.
                    CreatePart(wbsNode, tables, part, mbNodes, unitProjectWbsCode, node);
                }));
                return true;
            }
            return false;
        }
        /// <summary>
        /// Works like StartAddInfo but for folder nodes. The folder's own WbsCode is looked up only
        /// in WbsProcesses, never in Processes.
        /// </summary>
        private bool StartFolderAddInfo(TreeNode node)
        {                     
            if (node == null || node.Tag == null)
            {            
            }
            else if (!(node.Tag is Models.Wbs1.WbsNodeFolder))
            {                
            }
            else
            {                
                // The Tag was checked just above to be a WbsNodeFolder, so this cast cannot fail.
                var wbsNode= (Models.Wbs1.WbsNodeFolder)node.Tag;
                string wbsProcessCode = wbsNode.WbsCode;
                List<Models.MbNodeModel> mbNodes = new List<Models.MbNodeModel>();
                //取节点或工序表格
                
                if (!string.IsNullOrEmpty(wbsProcessCode))
                {
                    // When WbsCode is empty no lookup happens and mbNodes stays empty, so the
                    // method falls through to the toast with the node message and returns true
                    // rather than false.
                    if (_mbDataSet.WbsProcesses.TryGetValue(wbsProcessCode, out Models.Wbs1.WbsProcessModel process)
                        && process != null && process?.MbNodeIds?.Count > 0)
                    {
                        foreach (long mbNodeId in process.MbNodeIds)
                        {
                            var mbNode = _mbDataSet.MbNodes.Find(m => m.Id == mbNodeId);
                            if (mbNode != null)
                            {
                                mbNodes.Add(mbNode);
                            }
                        }
                    }
                    else
                    {                        
                        return false;
                    }
                }             

                // An empty WbsCode shows "该节点未配置表格". A non-empty code whose ids all fail to
                // resolve shows "该工序未配置表格".
                if (mbNodes.Count == 0)
                {
                    _commandSender.Send(new Commands2.Commons.ShowNotifyCommand()
                    {
                        Content = !string.IsNullOrEmpty(wbsProcessCode) ? "该工序未配置表格" : "该节点未配置表格",
                        IconType = SyroRex.WinForm.Forms.ToastNotifications.IconType.Warning
                    });
                    return true;
                }

                var tables = new List<Common.AddTableFolderForm.TableModel>();

                foreach (var mbNode in mbNodes)
                {
                    // Templates already present in the folder's Infos start unchecked and all
                    // others start checked; null Infos leaves every template checked.
                    bool defaultCheck = wbsNode.Infos == null ? false : wbsNode.Infos.Exists(m => m.MbNodeId == mbNode.Id);
                    tables.Add(new Common.AddTableFolderForm.TableModel()
                    {
                        Id = mbNode.Id,
                        NodeType = mbNode.NodeType,
                        Name = mbNode.Title,
                        DefaultChecked = !defaultCheck, 
                        GetCellDataFunc = () =>
                        {
                            // The bytes are fetched lazily per template, with OfficialMb always
                            // true, and returned as-is.
                            var cellData = _commandSender.SendAndGetResult<byte[], Commands2.Mbs.GetMbNodeCellDataCommand>(
                                new Commands2.Mbs.GetMbNodeCellDataCommand()
                                {
                                    OfficialMb = true,
                                    MbNodeId = mbNode.Id
                                },
                                m=>m.ReturnCellData);
                            return cellData;
                        },
                    });
                }
                //父节点
                Models.Wbs1.WbsNodeModel parentWbsNode = null;
                // As in the other paths, a parent Tag of another type throws InvalidCastException,
                // and a null Tag leaves parentWbsNode null.
                if (node.Parent != null)
                {
                    parentWbsNode = (Models.Wbs1.WbsNodeModel)node.Parent.Tag;
                }
                string partName = "";
                // The parent's name wins whenever it is non-empty; otherwise the folder's own name
                // is used.
                if (!string.IsNullOrEmpty(parentWbsNode?.Name))
                {
                    partName = parentWbsNode?.Name ?? wbsNode.Name;
                }
                else
                {
                    
                    partName = wbsNode.Name;
                }

                // The setting code is resolved from the folder node itself, and the search runs
                // upward from there.
                string unitProjectWbsCode = GetNearUnitProjectSettingWbsCode(node);


                //界面线程中处理
                SyroRex.Extensions.FormExtensions.Invoke(this, new SyroRex.Delegates.XAction(() =>
                {
                    // CreatePart2 gets the folder model, its tree node, the descriptors, the
                    // templates and the setting code.
                    CreatePart2(wbsNode, node, tables, mbNodes, unitProjectWbsCode);
                }));
                return true;
            }
            return false;
        }
        /// <summary>
        /// 填充单元格信息
        /// </summary>
        /// <param name="cell"></param>
        /// <param name="fillAll"></param>
        /// <param name="unitProjectSettingAccess"></param>
        private void FillCellDefaultInfo(AxCELL50LibU.AxCell cell, bool fillAll, Utils.IUnitProjectSettingAccess unitProjectSettingAccess)
        {
            // The command handler does the filling and calls GetLinkFirstValueFunc with a label
            // title whenever it needs a value. That value comes from GetFirstLinkContent using the
            // given unit-project setting access, and fillAll is forwarded as AllFill.
            _commandSender.Send(new BraroRia.Commands.Common.FillLinkDefaultContentCommand()
            {
                Cell = cell,
                AllFill = fillAll,
                GetLinkFirstValueFunc=laberTitle =>
                {
                    return GetFirstLinkContent(unitProjectSettingAccess, laberTitle);
                }
            });
        }
        
        /// <summary>
        /// Fills a newly created sheet in a fixed sequence: project defaults, then the optional
        /// entry time and serial number, part name, table name and number, optional random data
        /// with recalculation, and finally the font.
        /// </summary>
        private void FillPrimaryCell(AxCELL50LibU.AxCell cell, Models.UniteMbNodeModel mb, int serial, string part,bool fillAllProjectInfo,
            Utils.IUnitProjectSettingAccess unitProjectSettingAccess,
            BraroRia.Formulas.RandomFillingRangeType? randomFillingRangeType = null)
        {
            // Settings are fetched on every call, so a change takes effect for the next sheet
            // filled.
            var userSettings = _commandSender.SendAndGetResult<Commands.AppSettings.GetSettingsCommand.Setting, Commands.AppSettings.GetSettingsCommand>(
                 new Commands.AppSettings.GetSettingsCommand(), m => m.ReturnSetting);
            
            //填充默认信息
            FillCellDefaultInfo(cell, fillAllProjectInfo, unitProjectSettingAccess);

            //填充自动填写录入时间
            if (userSettings.AutoFillCurrentDataTime)
            {
                // The local current time is written only when AutoFillCurrentDataTime is on.
                _commandSender.Send(new BraroRia.Commands.Common.FillDateTimeCommand()
                {
                    Cell = cell,
                    DateTime=DateTime.Now
                });
            }

            //流水编码
            if (userSettings.AutoFillTableNumber)
            {
                // The serial number passed by the caller is written only when AutoFillTableNumber
                // is on.
                _commandSender.Send(new BraroRia.Commands.Common.FillSerialNumberCommand()
                {
                    Cell = cell,
                    SerialNumber=serial
                });
            }

            //部位
            _commandSender.Send(new BraroRia.Commands.Common.FillPartNameCommand()
            {
                Cell = cell,
                PartName = part
            });

            //填充检验批名称、设计编号、实际编号
            _commandSender.Send(new BraroRia.Commands.Common.FillInfoForCreatePrimaryTableCommand()
            {
                Cell = cell,
                PartName = part,
                GetProjectInfoFbfxBuZiName= () =>
                {
                    // These callbacks run inside the command handler. Only this one issues a
                    // further command, using the template's own OfficialMb flag; the other two
                    // return fields of mb directly.
                    return _commandSender.SendAndGetResult<string, Commands2.Mbs.GetFbfxNameCommand>(
                            new Commands2.Mbs.GetFbfxNameCommand()
                            {
                                MbNodeId = mb.Id,
                                OfficialMb=mb.OfficialMb
                            },
                            m => m.ReturnName);
                },

                GetProjectInfoFbfxName = () =>
                {
                    // The table name comes straight from the unite template model.
                    return mb.TableName;
                },
                GetProjectInfoFbfxNumber = () =>
                {
                    // The table number also comes from the template model, with no lookup.
                    return mb.TableNumber;
                }
            });

            //数据填充
            if (userSettings.AutoFillRandom && randomFillingRangeType != null)
            {
                // Random data is filled only when AutoFillRandom is on and the caller passed a
                // range type. The default null skips random filling, the PZHGL update and
                // CalculateAll entirely.
                var failNumberIcon = Utils.BizUtils.GetRandomFailNumberIcon(userSettings.FailNumberIcon);

                //因为单元工程的分项没有监理检验和施工检验，因此随机数据仅适合工程类
                _commandSender.Send(new BraroRia.Commands.Common.FillRandomCommand(cell,
                    randomFillingRangeType.Value,
                    () => {
                        // Random.Next excludes its upper bound, so the +1 makes the configured end
                        // inclusive. Start 80 and end 95 yields values from 80 to 95.
                        return SyroRex.Utils.RandomUtils.CreateRandom().Next(userSettings.RandomPassPercentStart, userSettings.RandomPassPercentEnd + 1);
                    },
                    userSettings.RandomDecimalDigits,
                    userSettings.RandomLess2DecimalDigits,
                    userSettings.AveragePassRateDecimalDigits,
                    null,
                    userSettings.RandomPassPercentEnd>0,

                    userSettings.JianTFCheckRecordFormat,

                    //合格百分比seed函数获取
                    () =>
                    {
                        // Same inclusive-range trick, here using the TF primary-project
                        // qualified-percent bounds.
                        return SyroRex.Utils.RandomUtils.CreateRandom().Next(
                            userSettings.TFPrimaryProjectRandomQualifiedPercentStart,
                            userSettings.TFPrimaryProjectRandomQualifiedPercentEnd + 1);
                    },
                    //合格百分比seed函数获取
                    () =>
                    {
                        // Same inclusive-range trick, here using the TF common-project
                        // qualified-percent bounds.
                        return SyroRex.Utils.RandomUtils.CreateRandom().Next(
                               userSettings.TFCommonProjectRandomQualifiedPercentStart,
                               userSettings.TFCommonProjectRandomQualifiedPercentEnd + 1);
                    },

                    null,
                    null,

                    userSettings.JianPrimaryProjectCheckRecordFormatAll,
                    userSettings.JianGeneralProjectCheckRecordFormatAll,
                    userSettings.JianPrimaryProjectCheckResultFormatAll,
                    userSettings.JianGeneralProjectCheckResultFormatAll,
                    userSettings.JianPrimaryProjectCheckRecordFormat,
                    userSettings.JianGeneralProjectCheckRecordFormat,
                    userSettings.JianPrimaryProjectCheckResultFormat,
                    userSettings.JianGeneralProjectCheckResultFormat,

                    userSettings.JianPrimaryProjectUnCheckResult,
                    userSettings.JianGeneralProjectUnCheckResult,


                    failNumberIcon, userSettings.NoPassMultiple));

                // UpdatePZHGLCommand runs after the random fill, with the same decimal-digit
                // setting used for average pass rates.
                _commandSender.Send(new BraroRia.Commands.Common.UpdatePZHGLCommand(cell, userSettings.AveragePassRateDecimalDigits));

                // CalculateAll runs only inside this random-fill branch, after both commands
                // above.
                cell.CalculateAll();
            }

            //字体
            if (!string.IsNullOrEmpty(userSettings.TableFont) || !string.IsNullOrEmpty(userSettings.UserFont))
            {
                // Font is the final step and runs when either a table font or a user font is
                // configured.
                Utils.BizUtils.UpdateCellFont(cell, userSettings.TableFont, userSettings.UserFont);
            }
        }
        /// <summary>
        /// 填充工路记录超链接值
        /// </summary>
        /// <param name="cell"></param>
        /// <param name="pile"></param>
        /// <param name="pilePart"></param>
        /// <param name="constructDate"></param>
        /// <param name="construceEndDate"></param>
        /// <param name="checkDate"></param>
        /// <param name="pileEnable">是否SHIH</param>
        /// <param name="pilepartEnable"></param>
        private void FillGongLuLink(AxCELL50LibU.AxCell cell, string pile, string pilePart, DateTime? constructDate,
                                    DateTime? construceEndDate, DateTime? checkDate, bool pileEnable = true, bool pilepartEnable = true)
        {
            
            // Each link model is matched by its Note text. Links with an empty Note and read-only
            // cells are skipped before any mark is tested.
            foreach (var linkModel in BraroRia.Links.LinkUtils.GetCellLinkModels(cell))
            {
                var mark = linkModel.Note;
                if (string.IsNullOrEmpty(mark))
                {
                    continue;
                }
                //只读单元格不填
                if (NortaNia.CellUtils.GetInputType(cell, linkModel.Sheet, linkModel.Col, linkModel.Row) == NortaNia.Model.InputType.Readonly)
                {
                    continue;
                }
                // With pilepartEnable true the given pilePart is written, even when empty. With it
                // false the current text is read and written back unchanged.
                if (mark == "e50801")
                {
                    if (pilepartEnable)
                    {
                        NortaNia.CellUtils.SetCellString(cell, linkModel.Position, pilePart);
                    }
                    else
                    {
                        var lV = NortaNia.CellUtils.GetCellString(cell, linkModel.Position);
                        NortaNia.CellUtils.SetCellString(cell, linkModel.Position, lV);
                    }
                }
                else if (mark == "e50802")
                {
                    // Handled like the mark above, but with pile and pileEnable.
                    if (pileEnable)
                    {
                        NortaNia.CellUtils.SetCellString(cell, linkModel.Position, pile);
                    }
                    else
                    {
                        var lV = NortaNia.CellUtils.GetCellString(cell, linkModel.Position);
                        NortaNia.CellUtils.SetCellString(cell, linkModel.Position, lV);
                    }
                }                
                else if (mark == "e50701")
                {
                    // A start date alone is written as yyyy.MM.dd. A start and end are written as
                    // yyyy.MM.dd~yyyy.MM.dd. An end date without a start writes nothing.
                    if (constructDate != null)
                    {
                        string strDate;
                        if (construceEndDate != null)
                        {
                            //如果是区间日期
                            strDate = $"{constructDate.Value.ToString("yyyy.MM.dd")}~{construceEndDate.Value.ToString("yyyy.MM.dd")}";
                        }
                        else
                        {
                            strDate = constructDate.Value.ToString("yyyy.MM.dd");
                        }
                        NortaNia.CellUtils.SetCellString(cell, linkModel.Position, strDate);
                    }
                }
                else if (mark == "e50702")
                {
                    // The date is written in yyyy.MM.dd form only when checkDate has a value;
                    // otherwise the cell is left as is.
                    if (checkDate != null)
                    {
                        NortaNia.CellUtils.SetCellString(cell, linkModel.Position, checkDate.Value.ToString("yyyy.MM.dd"));
                    }
                }
                
                
            }
        }

        /// <summary>
        /// Same walk as FillGongLuLink, except when a flag is false. A disabled mark then fills
        /// only an empty cell, using fallbacks drawn from info, so info must be non-null whenever
        /// that fallback is reached.
        /// </summary>
        private void FillGongLuDefaultLink(AxCELL50LibU.AxCell cell, Models.InfoModel info, string pile, string pilePart, DateTime? constructDate,
                                      DateTime? construceEndDate, DateTime? checkDate, bool pileEnable = true, bool pilepartEnable = true)
        {
            
            foreach (var linkModel in BraroRia.Links.LinkUtils.GetCellLinkModels(cell))
            {
                var mark = linkModel.Note;
                if (string.IsNullOrEmpty(mark))
                {
                    continue;
                }
                //只读单元格不填
                if (NortaNia.CellUtils.GetInputType(cell, linkModel.Sheet, linkModel.Col, linkModel.Row) == NortaNia.Model.InputType.Readonly)
                {
                    continue;
                }
                // When disabled, an empty cell gets pilePart, or info.Title when pilePart is empty
                // as well. A cell that already has text is left untouched.
                if (mark == "e50801")
                {
                    if (pilepartEnable)
                    {
                        NortaNia.CellUtils.SetCellString(cell, linkModel.Position, pilePart);
                    }
                    else
                    {
                        var lV = NortaNia.CellUtils.GetCellString(cell, linkModel.Position);
                        if (string.IsNullOrEmpty(lV))
                        {
                            if (string.IsNullOrEmpty(pilePart))
                            {
                                lV = info.Title;
                            }
                            else
                            {
                                lV = pilePart;
                            }
                            NortaNia.CellUtils.SetCellString(cell, linkModel.Position, lV);
                        }
                    }
                }
                else if (mark == "e50802")
                {
                    
                    // When disabled, an empty cell gets info.Title. Unlike the mark above, pile
                    // itself is never used as the fallback.
                    if (pileEnable)
                    {
                        NortaNia.CellUtils.SetCellString(cell, linkModel.Position, pile);
                    }
                    else
                    {
                        var lV = NortaNia.CellUtils.GetCellString(cell, linkModel.Position);
                        if (string.IsNullOrEmpty(lV))
                        {
                            lV = info.Title;
                            NortaNia.CellUtils.SetCellString(cell, linkModel.Position, lV);
                        }
                    }
                }
                
                else if (mark == "e50701")
                {
                    // The date rules match FillGongLuLink: a single yyyy.MM.dd date, or a
                    // start~end range when both dates are set.
                    if (constructDate != null)
                    {
                        string strDate;
                        if (construceEndDate != null)
                        {
                            //如果是区间日期
                            strDate = $"{constructDate.Value.ToString("yyyy.MM.dd")}~{construceEndDate.Value.ToString("yyyy.MM.dd")}";
                        }
                        else
                        {
                            strDate = constructDate.Value.ToString("yyyy.MM.dd");
                        }
                        NortaNia.CellUtils.SetCellString(cell, linkModel.Position, strDate);
                    }
                }
                else if (mark == "e50702")
                {
                    // The check date is written only when present.
                    if (checkDate != null)
                    {
                        NortaNia.CellUtils.SetCellString(cell, linkModel.Position, checkDate.Value.ToString("yyyy.MM.dd"));
                    }
                }
               
            }
        }
        /// <summary>
        /// 填充财经设置值
        /// </summary>
        /// <param name="cell"></param>
        private void FillPingDingDefaultLink(AxCELL50LibU.AxCell cell, Models.FolderUnitPropertyModel model)
        {
            
            // Only empty cells are filled here, and only with non-empty model values. Unlike the
            // two GongLu methods, no read-only check is made.
            foreach (var linkModel in BraroRia.Links.LinkUtils.GetCellLinkModels(cell))
            {
                var mark = linkModel.Note;
                // The cell text is read before the Note is tested, so isDefault is known for
                // whichever mark matches.
                var value = NortaNia.CellUtils.GetCellString(cell, linkModel.Position);
                bool isDefault = false;
                if (string.IsNullOrEmpty(value))
                {
                    isDefault = true;
                }

                if (string.IsNullOrEmpty(mark))
                {
                    continue;
                }
                // The checks are separate ifs, but since the marks are distinct strings a link
                // matches at most one of them.
                if (mark == "b1117")
                {
                    if (!string.IsNullOrEmpty(model.UnitName) && isDefault)
                    {
                        NortaNia.CellUtils.SetCellString(cell, linkModel.Position, model.UnitName);
                    }

                }
                if (mark == "b1118")
                {
                    if (!string.IsNullOrEmpty(model.DivisionName) && isDefault)
                    {
                        NortaNia.CellUtils.SetCellString(cell, linkModel.Position, model.DivisionName);
                    }

                }
                if (mark == "b1119")
                {
                    if (!string.IsNullOrEmpty(model.SubItemName) && isDefault)
                    {
                        NortaNia.CellUtils.SetCellString(cell, linkModel.Position, model.SubItemName);
                    }

                }
                // Both marks receive the same EngineeringPart value.
                if (mark == "e50802" || mark== "e50801")//部位
                {
                    if (!string.IsNullOrEmpty(model.EngineeringPart) && isDefault)
                    {
                        NortaNia.CellUtils.SetCellString(cell, linkModel.Position, model.EngineeringPart);
                    }

                }
                if (mark == "b1120")//前序说明
                {
                    if (!string.IsNullOrEmpty(model.Prefix) && isDefault)
                    {
                        NortaNia.CellUtils.SetCellString(cell, linkModel.Position, model.Prefix);
                    }

                }
                if (mark == "e50702")
                {
                    // The check date is written only when it is set and the cell is empty.
                    if (model.CheckDate != null && isDefault)
                    {
                        NortaNia.CellUtils.SetCellString(cell, linkModel.Position, model.CheckDate.Value.ToString("yyyy.MM.dd"));
                    }

                }
            }
        }

        private DateTime? GetCellBaoYanDate(AxCELL50LibU.AxCell cell)
        {
            return null;
        }

        /// <summary>
        /// 关闭右侧
        /// </summary>
        private void CloseCenter()
        {
            // Closes the info pane, then publishes ShowTableEvent stamped with the current time.
            _commandSender.Send(new WelvoZo.Commands.CenterForms.CloseInfoCommand());
            _eventPublisher.Publish(new Events2.Commons.ShowTableEvent() { DateTime = DateTime.Now, });
        }

        private void ShowCenterPage()
        {
            // The page URL is requested on every open. The single page entry gets the web view
            // factory and a script object built from the sender, the publisher and this form.
            var url = _commandSender.SendAndGetResult<string, Commands.PageUrls.GetCenterPageCommand>(new Commands.PageUrls.GetCenterPageCommand(), m => m.ReturnUrl);
            _commandSender.Send(new WelvoZo.Commands.CenterForms.OpenInfoCommand()
            {
                Infos = new List<WelvoZo.Commands.CenterForms.OpenInfoCommand.InfoModel>() {
                        new WelvoZo.Commands.CenterForms.OpenInfoCommand.PageInfoModel(
                            _webViewFactory,url,
                            new  Utils.CommonWebBrowserScriptObject(
                                _commandSender,
                                _eventPublisher,
                                this))
                        {
                            Title="云上资料",
                        },
                    },
            });
            // Publishes the same ShowTableEvent as CloseCenter, this time after the page is
            // opened.
            _eventPublisher.Publish(new Events2.Commons.ShowTableEvent() { DateTime = DateTime.Now, });
        }
    }
}
