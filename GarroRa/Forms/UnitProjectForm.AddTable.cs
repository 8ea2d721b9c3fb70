/*
 * Builds new table records for the unit project form. Cell documents are filled with default info,
 * date, serial number, part name, optional random results and fonts, then passed to a create
 * command. AddTableWithFillInfo works out the next sort and serial numbers from the infos already
 * under the same template node and folder, fills the primary cell and hands its bytes to AddTable.
 * Given a source info, AddTable also copies that source's BaoYan and YuanShi cells and renumbers
 * them before sending CreateInfoCommand; the isCopyBy and isCopyYs flags gate each copy.
 * FillPrimaryCell, FillBaoYanCell and FillYuanShiCell apply the same kinds of fills to a cell from
 * a caller-supplied function and return its content bytes, all through the shared _commandSender.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using GarroRa.Models;
using GarroRa.Utils;
using AxCELL50LibU;
using NortaNia;
using NortaNia.Models;
using GarroRa.Commands2.Mbs;
using GarroRa.Commands2.InfoDatas;
using SyroRex.Delegates;
using static GarroRa.Commands.UnitProjects.GetInfoMbNodeIdsCommand;
using SyroRex.Bus;
using BraroRia.Commands.Common;
using BraroRia.BaoYan;
using GarroRa.Events2.Projects;
using SyroRex.Utils;
using SyroRex.Extensions;
using static SyroRex.Extensions.ListExtensions;
using System.Timers;
using BraroRia.Formulas;
using GarroRa.Events2.Commons;
using GarroRa.Commands2.Commons;
using GarroRa.Commands2.Mains;
using static SyroRex.Utils.CollectionUtils;
using static SyroRex.Extensions.StringExtensions;
using GarroRa.Commands.AppSettings;
using GarroRa.Events.Mbs;
using GarroRa.Commands.UnitProjects;
using GarroRa.Events.Packages;
using GarroRa.Events.Mains;
using GarroRa.Events2.InfoDatas;
using System.Resources;

namespace GarroRa.Forms
{
    //分部检查树显示表格
    public partial class UnitProjectForm : Form,
        ICommandHandler<ShowAddTableCommand>,
        ICommandHandler<ShowAddPackageCommand>,
        ICommandHandler<ShowUnitProjectSelectCommand>,
        ICommandHandler<ReloadDataCommand>,
        ICommandHandler<ShowBuildBaoYanCommand>,
        ICommandHandler<ShowBuildYuanShiCommand>,
        ICommandHandler<ShowBuildCollectionCommand>,
        ICommandHandler<TurnViewModeCommand>,
        ICommandHandler<GetInfoMbNodeIdsCommand>,
        ICommandHandler<GetInfoTablePackageIdsCommand>,
        ICommandHandler<PrintCommand>,
        ICommandHandler<GetMbUsedCountCommand>,
        ICommandHandler<GetTablePackageUsedCountCommand>,
        ICommandHandler<RefreshDataCommand>,
        ICommandHandler<ExportCommand>,
        ICommandHandler<RefreshAllTableCommand>,
        ICommandHandler<ShowCurrentNodePropertyEditCommand>,
        ICommandHandler<FastAddTableCommand>,
        ICommandHandler<FastAddPackageCommand>,
        ICommandHandler<ExportSummaryCommand>,
        ICommandHandler<GetInfoModelCommand>,
        ICommandHandler<GetQrCodeContentCommand>,
        ICommandHandler<GetCurrentViewModeCommand>,
        ICommandHandler<QueryInfoPackageCommand>,
        ICommandHandler<RefreshInfoNodeCommand>,
        ICommandHandler<ReplacePrimaryTableCellContentCommand>,
        ICommandHandler<OpenUnitProjectInfoCommand>,
        IEventHandler<ChangeUnitProjectEvent>,
        IEventHandler<ChangeMbNodeEvent>,
        IEventHandler<ChangePackageNodeEvent>,
        IEventHandler<OpenUnitProjectEvent>,
        IEventHandler<RefreshDataEvent>,
        IEventHandler<UpdateInfoStateEvent>
    {
        /// <summary>
        /// 添加表格
        /// </summary>
        private InfoModel AddTable(UniteMbNodeModel mb, long? folderId, string title, byte[] cellData, int sortNo, int serialNumber, InfoModel sourceInfo = null, long? infoPackageId = null, int? infoPackageItemSortNo = null)
        {
            //sourceInfo为复制出的表格的源表
            byte[] baoYanCellData = null;
            byte[] yuanShiCellData = null;
            // Without a source info, neither BaoYan nor YuanShi data is produced, and
            // CreateInfoCommand receives null for both.
            if (sourceInfo != null)
            {
                // Looks up the source's template node by node id and official flag. Its TableName,
                // Title and TableNumber fill the copied cells below. The result may be null, which
                // is why every use goes through ?.
                var mbTS = _commandSender.SendAndGetResult<UniteMbNodeModel, GetUniteMbNodeCommand>(new GetUniteMbNodeCommand()
                {
                    MbNodeId = sourceInfo.MbNodeId,
                    OfficialMb = sourceInfo.OfficialMb,
                }, m => m.ReturnInfo);

                //复制报验单
                if (sourceInfo.BaoYanCellFileId != null && isCopyBy)
                {
                    //获取源报验单
                    baoYanCellData = _commandSender.SendAndGetResult<byte[], GetInfoCellDataCommand>(new GetInfoCellDataCommand()
                    {
                        InfoId = sourceInfo.Id,
                        CellFileType = InfoCellFileType.BaoYan
                    }, m => m.ReturnCellData);
                    // Loads the bytes into a cell object so fill commands can edit it. The cell is
                    // turned back into bytes and released at the end of this branch.
                    var baoYanCell = CellUtils.GetCell(baoYanCellData);
                    // Writes the new table's serial number into the copied BaoYan cell, so the
                    // copy no longer carries the source's number.
                    _commandSender.Send(new FillSerialNumberCommand()
                    {
                        Cell = baoYanCell,
                        SerialNumber = serialNumber
                    });
                    // These settings are read from inside the cell itself, and either one may be
                    // null when the cell does not hold it.
                    var baoYanSetting = BydTableNameDataSettings.GetBaoYanSettingFromCell(baoYanCell);
                    var baoYanWorkSetting = BydWorkNameDataSettings.GetBaoYanSettingFromCell(baoYanCell);

                    // When either setting is missing, defaults are built from the cell, this
                    // table's title and the template's table name. Only the missing setting is
                    // replaced, so a setting found in the cell wins over the default.
                    if (baoYanSetting == null || baoYanWorkSetting == null)
                    {
                        var dir = _commandSender.SendAndGetResult<CreateBydDefaultDataSettingsViaDataCommand.ResultModel, CreateBydDefaultDataSettingsViaDataCommand>(new CreateBydDefaultDataSettingsViaDataCommand
                        {
                            ParamModel = new CreateBydDefaultDataSettingsViaDataCommand.DefaultDataFromParm()
                            {
                                Cell = baoYanCell,
                                PartNameFromInfo = title,
                                FbfxNameFromInfo = mbTS?.TableName
                            }
                        }, m => m.ReturnResult);
                        if (baoYanWorkSetting == null && dir.BydWorkNameDataSettings != null)
                        {
                            baoYanWorkSetting = dir.BydWorkNameDataSettings;
                        }

                        if (baoYanSetting == null && dir.BydTableNameDataSettings != null)
                        {
                            baoYanSetting = dir.BydTableNameDataSettings;
                        }
                    }

                    // The part name default is overwritten with the new title, so the copy shows
                    // its own part and not the source's.
                    if (baoYanWorkSetting != null)
                    {
                        baoYanWorkSetting.PartNameDefault = title;
                    }

                    // Fills the BaoYan fields from the two settings and writes the template title
                    // as the table title.
                    _commandSender.Send(new FillBydInfoCommand()
                    {
                        Cell = baoYanCell,
                        BydWorkNameDataSettingsModel = baoYanWorkSetting,
                        BydTableNameDataSettingsModel = baoYanSetting,
                        FillTableTitle = true,
                        TableTitle = mbTS?.Title
                    });
                    // The content is read before Release, so the edited document is what gets
                    // stored.
                    baoYanCellData = baoYanCell.GetContent();
                    baoYanCell.Release();
                }


                //复制原始记录
                if (sourceInfo.YuanShiCellFileId != null && isCopyYs)
                {
                    //获取源原始记录
                    yuanShiCellData = _commandSender.SendAndGetResult<byte[], GetInfoCellDataCommand>(new GetInfoCellDataCommand()
                    {
                        InfoId = sourceInfo.Id,
                        CellFileType = InfoCellFileType.YuanShi
                    }, m => m.ReturnCellData);
                    // When the source has no stored YuanShi content, this is null, nothing is
                    // edited and null is stored.
                    if (yuanShiCellData != null)
                    {
                        var cell = CellUtils.GetCell(yuanShiCellData);
                        // Scans every variable for the batch-number one. If several share that
                        // name, the last match wins; if none matches, position keeps the default
                        // values of a new CellPosition.
                        var vars = CellUtils.GetAllVars(cell);
                        var position = new CellPosition();
                        var Str = "检验批编号[]";
                        foreach (VarInfo item in vars)
                        {
                            if (item.Name == Str)
                            {
                                position = CellUtils.GetCellPositionByCellVar(cell, Str);
                            }
                        }
                        // The same row and column is written on every sheet, so each sheet of a
                        // multi-sheet record shows the same number.
                        for (int i = 0; i < CellUtils.GetSheetCount(cell); i++)
                        {
                            CellPosition cellposition = new CellPosition()
                            {
                                Col = position.Col,
                                Row = position.Row,
                                Sheet = i
                            };
                            // The text is the template's table number followed by the serial
                            // padded to three digits. Table number 0101 with serial 7 gives
                            // 0101007, and serial 1234 gives 01011234. If mbTS is null, only the
                            // digits are written.
                            CellUtils.SetCellString(cell, cellposition, mbTS?.TableNumber + serialNumber.ToString("D3"));
                        }
                        yuanShiCellData = cell.GetContent();
                        cell.Release();
                    }
                }
                else
                {
                    // When the source has no YuanShi file or isCopyYs is off, the new info gets no
                    // YuanShi data.
                    yuanShiCellData = null;
                }
            }
            // Creates the record from the filled primary cell plus any copied cells, and returns
            // the InfoModel taken from the command's ReturnInfo.
            var info = _commandSender.SendAndGetResult<InfoModel, CreateInfoCommand>(new CreateInfoCommand()
            {
                UnitProjectId = _unitProject.Id,
                MbNode = mb,
                FolderId = folderId,
                Title = title,
                SortNo = sortNo,
                SerialNumber = serialNumber,
                TableCellData = cellData,
                BaoYanCellData = baoYanCellData,
                YuanShiCellData = yuanShiCellData,
                InfoPackageId = infoPackageId,
                InfoPackageSortNo = infoPackageItemSortNo
            }, m => m.ReturnInfo);
            return info;
        }

        /// <summary>
        /// 让当前表格的父窗口被认定选中
        /// </summary>
        private void SetCurrentFormActive()
        {
            //通知父窗口激活，以便F3等快捷键功能有效
            this.Invoke(() =>
            {
                // Invoke runs the assignment on the thread that owns the form, as WinForms
                // controls require.
                ParentForm.ActiveControl = this.Parent;
            });
        }
        /// <summary>
        /// 添加表格
        /// fillAllProjectInfo 为true 表示所有分项均填充信息（增加分项时），为false表示仅主分项
        /// </summary>
        private InfoModel AddTableWithFillInfo(UniteMbNodeModel mb, long? folderId, string title, byte[] cellData, bool fillAllProjectInfo, RandomFillingRangeType? randomFillingRangeType = null, InfoModel info = null, long? infoPackageId = null, int? infoPackageItemSortNo = null)
        {
            //统计当前节点下的最大序号
            var infos = _commandSender.SendAndGetResult<List<InfoModel>, GetOrLoadInfosCommand>(new GetOrLoadInfosCommand
            {
                UnitProjectId = _unitProject.Id,
            }, m => m.ReturnInfos);
            // Only infos with the same template node, the same official flag and the same folder
            // count toward numbering. A null folderId matches only infos whose FolderId is null.
            var currNodeInfos = infos.XFindAll(m => m.MbNodeId == mb.Id && m.OfficialMb == mb.OfficialMb && m.FolderId == folderId);
            int sortNo;
            int serialNumber;
            // Each number is the current maximum plus one, so gaps are kept: existing sort numbers
            // 1, 2 and 5 give 6. An empty or null list compares false here, and both numbers start
            // at 1.
            if (currNodeInfos?.Count > 0)
            {
                sortNo = currNodeInfos.Max(m => m.SortNo) + 1;
                serialNumber = currNodeInfos.Max(m => m.SerialNumber) + 1;
            }
            else
            {
                sortNo = 1;
                serialNumber = 1;
            }
            // The user settings decide which of the optional fills below run.
            var userSettings = _commandSender.SendAndGetResult<GetSettingsCommand.Setting, GetSettingsCommand>(new GetSettingsCommand(), m => m.ReturnSetting);
            // The cell is created here and released only after its content has been read back,
            // near the end of this method.
            var cell = CellUtils.GetCell(cellData);

            // Default project info goes in first, so the later and more specific fills can
            // overwrite it.
            CellFillDefaultInfo(cell, fillAllProjectInfo);
            //填报日期
            if (userSettings.AutoFillCurrentDataTime)
            {
                _commandSender.Send(new FillDateTimeCommand()
                {
                    Cell = cell,
                    DateTime = DateTime.Now
                });
            }
            // Template name, template number and sub-item name are passed as delegates. The
            // sub-item lookup sends GetFbfxNameCommand only when the fill command invokes it.
            _commandSender.Send(new FillInfoForCreatePrimaryTableCommand
            {
                Cell = cell,
                PartName = title,
                GetProjectInfoFbfxBuZiName = () => _commandSender.SendAndGetResult<string, GetFbfxNameCommand>(new GetFbfxNameCommand()
                {
                    MbNodeId = mb.Id,
                    OfficialMb = mb.OfficialMb
                }, m => m.ReturnName),
                GetProjectInfoFbfxName = () => mb.TableName,
                GetProjectInfoFbfxNumber = () => mb.TableNumber,
            });

            // The serial number is written into the cell only when the setting is on. AddTable
            // still stores serialNumber on the record either way.
            if (userSettings.AutoFillTableNumber)
            {
                _commandSender.Send(new FillSerialNumberCommand()
                {
                    Cell = cell,
                    SerialNumber = serialNumber
                });
            }
            // The part name is written whatever the settings, after the primary-table fill that
            // also received it.
            _commandSender.Send(new FillPartNameCommand()
            {
                Cell = cell,
                PartName = title
            });
            // Random results are filled only when the setting is on and the caller supplied a
            // range type.
            if (userSettings.AutoFillRandom && randomFillingRangeType != null)
            {
                var FailNumberIcon = BizUtils.GetRandomFailNumberIcon(userSettings.FailNumberIcon);

                // Each percent delegate calls Next(start, end + 1), which makes the end inclusive:
                // start 90 and end 100 yield 90 to 100. A new random source is created on every
                // call. The flag argument is true only when the end percent is above 0.
                _commandSender.Send(new FillRandomCommand(cell, randomFillingRangeType.Value, () => RandomUtils.CreateRandom().Next(userSettings.RandomPassPercentStart, userSettings.RandomPassPercentEnd + 1),
                        userSettings.RandomDecimalDigits,
                        userSettings.RandomLess2DecimalDigits,
                        userSettings.AveragePassRateDecimalDigits,
                        null,
                        userSettings.RandomPassPercentEnd > 0,
                        userSettings.JianTFCheckRecordFormat,
                        () => RandomUtils.CreateRandom().Next(userSettings.TFPrimaryProjectRandomQualifiedPercentStart, userSettings.TFPrimaryProjectRandomQualifiedPercentEnd + 1),
                        () => RandomUtils.CreateRandom().Next(userSettings.TFCommonProjectRandomQualifiedPercentStart, userSettings.TFCommonProjectRandomQualifiedPercentEnd + 1),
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
                        randomFailNumberIconType: FailNumberIcon,
                        noPassMultiple: userSettings.NoPassMultiple
                        ));

                // Recomputes pass-rate values with the configured decimal digits. CalculateAll
                // then refreshes the formulas that depend on the random values.
                _commandSender.Send(new UpdatePZHGLCommand(cell, userSettings.AveragePassRateDecimalDigits));
                cell.CalculateAll();
            }

            // Fonts are updated when either the table font or the user font setting is non-empty.
            if (!string.IsNullOrEmpty(userSettings.TableFont) || !string.IsNullOrEmpty(userSettings.UserFont))
            {
                BizUtils.UpdateCellFont(cell, userSettings.TableFont, userSettings.UserFont);
            }
            cellData = cell.GetContent();
            cell.Release();
            // Passes info on as the source info, so a non-null info makes AddTable copy its BaoYan
            // and YuanShi cells under this table's new serial number.
            return AddTable(mb, folderId, title, cellData, sortNo, serialNumber, info, infoPackageId, infoPackageItemSortNo);

        }

        // Fills a primary cell obtained from the caller's function and returns its bytes. Unlike
        // AddTableWithFillInfo, it computes no numbers and takes serialNumber from the caller. It
        // also does not call Release on the cell.
        private  byte[]   FillPrimaryCell(UniteMbNodeModel mb, XFunc<AxCell> getPrimaryCellFunc, bool fillAllProjectInfo, string title ,int serialNumber,RandomFillingRangeType? randomFillingRangeType = null)
        {
            var userSettings = _commandSender.SendAndGetResult<GetSettingsCommand.Setting, GetSettingsCommand>(new GetSettingsCommand(), m => m.ReturnSetting);

            var cell = getPrimaryCellFunc.Invoke();
         

            CellFillDefaultInfo(cell, fillAllProjectInfo);
            if (userSettings.AutoFillCurrentDataTime)
            {
                _commandSender.Send(new FillDateTimeCommand()
                {
                    Cell = cell,
                    DateTime = DateTime.Now
                });
            }


            // When the cell holds work-name settings, their part name default is set to the title
            // and saved back into the cell. The fill command below then receives the same
            // settings.
            var workNameSet = BydWorkNameDataSettings.GetBaoYanSettingFromCell(cell);
            if (workNameSet != null)
            {
                workNameSet.PartNameDefault = title;
                workNameSet.ResaveThisBaoYanSettings2Cell(cell);
            }

            _commandSender.Send(new FillInfoForCreatePrimaryTableCommand
            {
                Cell = cell,
                PartName = title,
                GetProjectInfoFbfxBuZiName = () => _commandSender.SendAndGetResult<string, GetFbfxNameCommand>(new GetFbfxNameCommand()
                {
                    MbNodeId = mb.Id,
                    OfficialMb = mb.OfficialMb
                }, m => m.ReturnName),
                GetProjectInfoFbfxName = () => mb.TableName,
                GetProjectInfoFbfxNumber = () => mb.TableNumber,
                PrimaryWorkNameDataSettingsModel = workNameSet
            });

            if (userSettings.AutoFillTableNumber)
            {
                _commandSender.Send(new FillSerialNumberCommand()
                {
                    Cell = cell,
                    SerialNumber = serialNumber
                });
            }
            _commandSender.Send(new FillPartNameCommand()
            {
                Cell = cell,
                PartName = title
            });
            // Random filling here also requires the isRefresh flag, on top of the setting and a
            // supplied range type.
            if (isRefresh && userSettings.AutoFillRandom && randomFillingRangeType != null)
            {
                var FailNumberIcon = BizUtils.GetRandomFailNumberIcon(userSettings.FailNumberIcon);

                _commandSender.Send(new FillRandomCommand(cell, randomFillingRangeType.Value, () => RandomUtils.CreateRandom().Next(userSettings.RandomPassPercentStart, userSettings.RandomPassPercentEnd + 1),
                        userSettings.RandomDecimalDigits,
                        userSettings.RandomLess2DecimalDigits,
                        userSettings.AveragePassRateDecimalDigits,
                        null,
                        userSettings.RandomPassPercentEnd > 0,
                        userSettings.JianTFCheckRecordFormat,
                        () => RandomUtils.CreateRandom().Next(userSettings.TFPrimaryProjectRandomQualifiedPercentStart, userSettings.TFPrimaryProjectRandomQualifiedPercentEnd + 1),
                        () => RandomUtils.CreateRandom().Next(userSettings.TFCommonProjectRandomQualifiedPercentStart, userSettings.TFCommonProjectRandomQualifiedPercentEnd + 1),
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
                        randomFailNumberIconType: FailNumberIcon,
                        noPassMultiple: userSettings.NoPassMultiple
                        ));

                _commandSender.Send(new UpdatePZHGLCommand(cell, userSettings.AveragePassRateDecimalDigits));
                cell.CalculateAll();
            }

            // When isCopyResourceTable is set, the Source string variable is set to CopySource;
            // otherwise it is deleted, so no stale value from the template remains.
            if (isCopyResourceTable)
            {
                CellUtils.SetStringVarContent(cell, "Source", "CopySource");
            }
            else
            {
                CellUtils.DeleteVar(cell, "Source");
            }

            if (!string.IsNullOrEmpty(userSettings.TableFont) || !string.IsNullOrEmpty(userSettings.UserFont))
            {
                BizUtils.UpdateCellFont(cell, userSettings.TableFont, userSettings.UserFont);
            }
            // The content is read after every fill, font change included, so the returned bytes
            // hold all of them.
            var primaryTableData = cell.GetContent();
            return primaryTableData;

        }

        // Fills a BaoYan cell obtained from the caller's function with the serial number,
        // settings, title and part name, then returns its bytes. The steps match the BaoYan copy
        // branch of AddTable, except that the settings are also saved back into the cell.
        private  byte[] FillBaoYanCell(UniteMbNodeModel mb, XFunc<AxCell> getByCellFunc , bool fillAllProjectInfo, string title, int serialNumber)
        {
            //代码跟分项其实是一样的，但是变量不一样，这边用的其实是报验单的变量
            var cell = getByCellFunc.Invoke();
            _commandSender.Send(new FillSerialNumberCommand()
            {
                Cell = cell,
                SerialNumber = serialNumber
            });
            // Either setting may be null when the cell does not hold it; the missing ones are
            // filled from defaults below.
            var baoYanSetting = BydTableNameDataSettings.GetBaoYanSettingFromCell(cell);
            var baoYanWorkSetting = BydWorkNameDataSettings.GetBaoYanSettingFromCell(cell);

            // Defaults are built from the cell, the title and the template's table name. A setting
            // already in the cell is kept, and only a missing one takes the default.
            if (baoYanSetting == null || baoYanWorkSetting == null)
            {
                var dir = _commandSender.SendAndGetResult<CreateBydDefaultDataSettingsViaDataCommand.ResultModel, CreateBydDefaultDataSettingsViaDataCommand>(new CreateBydDefaultDataSettingsViaDataCommand
                {
                    ParamModel = new CreateBydDefaultDataSettingsViaDataCommand.DefaultDataFromParm()
                    {
                        Cell = cell,
                        PartNameFromInfo = title,
                        FbfxNameFromInfo = mb?.TableName
                    }
                }, m => m.ReturnResult);
                if (baoYanWorkSetting == null && dir.BydWorkNameDataSettings != null)
                {
                    baoYanWorkSetting = dir.BydWorkNameDataSettings;
                }

                if (baoYanSetting == null && dir.BydTableNameDataSettings != null)
                {
                    baoYanSetting = dir.BydTableNameDataSettings;
                }
            }

            if (baoYanWorkSetting != null)
            {
                baoYanWorkSetting.PartNameDefault = title;
                // Saving the settings back into the cell keeps the part name stored there in step
                // with the title.
                baoYanWorkSetting.ResaveThisBaoYanSettings2Cell(cell);
            }

            // The template title goes in as the table title; with a null mb, null is passed.
            _commandSender.Send(new FillBydInfoCommand()
            {
                Cell = cell,
                BydWorkNameDataSettingsModel = baoYanWorkSetting,
                BydTableNameDataSettingsModel = baoYanSetting,
                FillTableTitle = true,
                TableTitle = mb?.Title

            });
            // Unlike the copy branch in AddTable, this also writes the part name through
            // FillPartNameCommand.
            _commandSender.Send(new FillPartNameCommand()
            {
                Cell = cell,
                PartName = title
            });
            return cell.GetContent();

        }

        // Writes the template's table number plus the three-digit serial into the batch-number
        // cell on every sheet, by the same rule as the YuanShi copy in AddTable, and returns the
        // bytes.
        private  byte[] FillYuanShiCell(UniteMbNodeModel mb, XFunc<AxCell> getYsCellFunc, bool fillAllProjectInfo, string title, int serialNumber)
        {
            var cell = getYsCellFunc.Invoke();
            var vars = CellUtils.GetAllVars(cell);
            var position = new CellPosition();
            var Str = "检验批编号[]";
            // If several variables share the batch-number name, the last match wins; if none
            // matches, position keeps its default values.
            foreach (VarInfo item in vars)
            {
                if (item.Name == Str)
                {
                    position = CellUtils.GetCellPositionByCellVar(cell, Str);
                }
            }
            for (int i = 0; i < CellUtils.GetSheetCount(cell); i++)
            {
                CellPosition cellposition = new CellPosition()
                {
                    Col = position.Col,
                    Row = position.Row,
                    Sheet = i
                };
                // Table number 0101 with serial 12 gives 0101012. When mb is null, only the padded
                // digits are written.
                CellUtils.SetCellString(cell, cellposition, mb?.TableNumber + serialNumber.ToString("D3"));
            }
            return cell.GetContent();
        }
    }
}
