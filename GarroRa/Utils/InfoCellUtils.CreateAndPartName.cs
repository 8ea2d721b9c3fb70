/*
 * Builds and refreshes spreadsheet documents (AxCell) for a record: a primary table, an optional
 * BaoYan sheet and an optional YuanShi sheet. HandleCellForCreate gets each cell from a
 * caller-supplied delegate and fills it with project defaults, part name, serial number and, when
 * asked, random values. It then returns each cell's serialized content in a
 * CreateInfoCellDataModel. The RefreshCellPartName overload that takes an InfoModel loads each
 * stored file in turn into one scratch cell, writes the record's title into it, saves it back and
 * releases the cell. Every fill, lookup and save goes through the ICommandSender, and a cell's
 * content must be captured or saved before the next step overwrites or releases it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using SyroRex.Bus;
using AxCELL50LibU;
using BraroRia.Commands.Common;
using GarroRa.Commands.AppSettings;
using GarroRa.Commands.InfoChangedCells;
using GarroRa.Commands2.InfoDatas;
using GarroRa.Commands2.Mbs;
using GarroRa.Models;
using SyroRex.Delegates;
using SyroRex;
using SyroRex.Utils;
using NortaNia.Models;
using NortaNia;
using BraroRia.BaoYan;
using BraroRia.Jians.JianTF;
using BraroRia.Jians.JianDatas;
using BraroRia.Jians.JianGD;
using BraroRia.Jians.JianUnity;
using BraroRia.Formulas;

namespace GarroRa.Utils
{
    internal partial class InfoCellUtils
    {
        /// <summary>
        /// Carries the serialized content of the cells that were filled. BaoYanCellData and
        /// YuanShiCellData stay null when their delegate is null or returns no cell.
        /// </summary>
        public class CreateInfoCellDataModel
        {
            /// <summary>
            /// 主表信息数据
            /// </summary>
            public byte[] TableCellData
            {
                get;
                set;
            }

            /// <summary>
            /// 原始表信息数据
            /// </summary>
            public byte[] YuanShiCellData
            {
                get;
                set;
            }

            /// <summary>
            /// 报验表信息数据
            /// </summary>
            public byte[] BaoYanCellData
            {
                get;
                set;
            }
        }

        /// <summary>
        /// 新建时填充主表、报验表和原始表，并返回它们的数据
        /// </summary>
        /// <param name="_commandSender"></param>
        /// <param name="unitProjectId"></param>
        /// <param name="mbNodeId"></param>
        /// <param name="officialMb"></param>
        /// <param name="title"></param>
        /// <param name="sortNo"></param>
        /// <param name="serialNumber"></param>
        /// <param name="getPrimaryCellFunc"></param>
        /// <param name="fillAllProjectInfo"></param>
        /// <param name="isRefresh"></param>
        /// <param name="isCopyResourceTable"></param>
        /// <returns></returns>
        public static CreateInfoCellDataModel HandleCellForCreate(
            ICommandSender _commandSender,
            long unitProjectId, long mbNodeId, bool officialMb,
            string title, int sortNo, int serialNumber,
            XFunc<AxCell> getPrimaryCellFunc,
            XFunc<AxCell> getBaoYanCellFunc,
            XFunc<AxCell> getYunShiCellFunc,
            bool fillAllProjectInfo,
            bool isRefresh,
            bool isCopyResourceTable,
            RandomFillingRangeType? randomFillingRangeType = null
            )
        {
            // All three arrays start null and are set only after their cell has been fully filled.
            CreateInfoCellDataModel cellData = new CreateInfoCellDataModel();

            // The template node may be missing, so every later use goes through ?. and yields null
            // titles and numbers instead of throwing.
            UniteMbNodeModel mbNode = _commandSender.SendAndGetResult(new GetUniteMbNodeCommand()
            {
                MbNodeId = mbNodeId,
                OfficialMb = officialMb
            }, m => m.ReturnInfo);

            // These user settings decide which of the optional fills below run: date, serial
            // number, random values and fonts.
            var userSettings = _commandSender.SendAndGetResult(new GetSettingsCommand(), m => m.ReturnSetting);

            // Unlike the other two delegates, this one is called without a null check, so the
            // caller must supply it. The cell is changed in place and is not released here.
            AxCell primaryCell = getPrimaryCellFunc();
            CellFillDefaultInfo(_commandSender, unitProjectId, primaryCell, fillAllProjectInfo);
            if (userSettings.AutoFillCurrentDataTime)
            {
                _commandSender.Send(new FillDateTimeCommand()
                {
                    Cell = primaryCell,
                    DateTime = DateTime.Now
                });
            }

            // If the cell carries embedded work-name settings, the new title becomes their default
            // part name and is saved back into the cell. The same model is then handed to the fill
            // command below.
            var primaryCellWorkNameModel = BydWorkNameDataSettings.GetBaoYanSettingFromCell(primaryCell);
            if (primaryCellWorkNameModel != null)
            {
                primaryCellWorkNameModel.PartNameDefault = title;
                primaryCellWorkNameModel.ResaveThisBaoYanSettings2Cell(primaryCell);
            }

            // The project-info getters are lambdas, so GetFbfxNameCommand is sent only if the fill
            // command actually calls its getter.
            _commandSender.Send(new FillInfoForCreatePrimaryTableCommand()
            {
                Cell = primaryCell,
                PartName = title,
                GetProjectInfoFbfxBuZiName = () => _commandSender.SendAndGetResult(new GetFbfxNameCommand()
                {
                    MbNodeId = mbNodeId,
                    OfficialMb = officialMb
                }, m => m.ReturnName),
                GetProjectInfoFbfxName = () => mbNode?.TableName,
                GetProjectInfoFbfxNumber = () => mbNode?.TableNumber,
                PrimaryWorkNameDataSettingsModel = (BydWorkNameDataSettings)primaryCellWorkNameModel,
            });

            // The serial number goes into the primary table only when the setting is on. The
            // BaoYan sheet below gets it unconditionally.
            if (userSettings.AutoFillTableNumber)
            {
                _commandSender.Send(new FillSerialNumberCommand
                {
                    Cell = primaryCell,
                    SerialNumber = serialNumber,
                });
            }

            // The part name is sent again as its own command after the create fill, which also
            // carried it.
            _commandSender.Send(new FillPartNameCommand
            {
                Cell = primaryCell,
                PartName = title
            });

            // Random filling needs all three conditions. Because randomFillingRangeType defaults
            // to null, callers that omit it never get random values, even on refresh.
            if (isRefresh && userSettings.AutoFillRandom && randomFillingRangeType != null)
            {
                // Three blank lines follow inside this block.
                RandomFailNumberIconType randomFailNumberIconType = BizUtils.GetRandomFailNumberIcon(userSettings.FailNumberIcon);



                // Random.Next excludes its upper bound, so the +1 makes each End value inclusive.
                // For example, Start 80 and End 95 give whole percentages from 80 to 95. Each
                // delegate call creates a fresh generator. The flag passed as RandomPassPercentEnd
                // > 0 is false when the end percentage is 0.
                _commandSender.Send(new FillRandomCommand(
                    primaryCell,
                    randomFillingRangeType.Value,
                    () => RandomUtils.CreateRandom().Next(userSettings.RandomPassPercentStart, userSettings.RandomPassPercentEnd + 1),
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
                    randomFailNumberIconType,
                    userSettings.NoPassMultiple
                    ));

                // This runs after the random values are in place, using the same average-pass-rate
                // digit count, so it works on the freshly filled numbers.
                _commandSender.Send(new UpdatePZHGLCommand(
                    primaryCell,
                    userSettings.AveragePassRateDecimalDigits));

                // Recalculates every formula so the cell's saved content reflects the new inputs.
                primaryCell.CalculateAll();
            }

            // A "Source" variable marks a table created by copying. Otherwise it is deleted, so a
            // marker already present in the cell does not carry over.
            if (isCopyResourceTable)
            {
                CellUtils.SetStringVarContent(primaryCell, "Source", "CopySource");
            }
            else
            {
                CellUtils.DeleteVar(primaryCell, "Source");
            }

            // The font is updated only when at least one of the two font names is set.
            if (!string.IsNullOrEmpty(userSettings.TableFont) || !string.IsNullOrEmpty(userSettings.UserFont))
            {
                BizUtils.UpdateCellFont(primaryCell, userSettings.TableFont, userSettings.UserFont);
            }
            // Content is captured now, so any later change to primaryCell would not appear in the
            // returned data.
            cellData.TableCellData = CellUtils.GetContent(primaryCell);

            AxCell baoYanCell;

            // Both a null delegate and a null cell skip this block, leaving BaoYanCellData null.
            if (getBaoYanCellFunc != null)
            {
                baoYanCell = getBaoYanCellFunc();
                if (baoYanCell != null)
                {
                    // This uses the same serial number as the primary table and does not check
                    // AutoFillTableNumber.
                    _commandSender.Send(new FillSerialNumberCommand
                    {
                        Cell = baoYanCell,
                        SerialNumber = serialNumber,
                    });

                    // Either settings model may be absent from the cell. Default creation below
                    // fills in only the missing ones and keeps any that were read. A model the
                    // command also fails to create stays null and is passed to FillBydInfoCommand
                    // as null.
                    BydTableNameDataSettings tableNameModel = BydTableNameDataSettings.GetBaoYanSettingFromCell(baoYanCell);
                    BydWorkNameDataSettings workNameModel = BydWorkNameDataSettings.GetBaoYanSettingFromCell(baoYanCell);

                    if (tableNameModel == null || workNameModel == null)
                    {
                        var settingCreateResult = _commandSender.SendAndGetResult(new CreateBydDefaultDataSettingsViaDataCommand()
                        {
                            ParamModel = new CreateBydDefaultDataSettingsViaDataCommand.DefaultDataFromParm()
                            {
                                Cell = baoYanCell,
                                PartNameFromInfo = title,
                                FbfxNameFromInfo = mbNode?.TableName,
                            }
                        }, m => m.ReturnResult);
                        if (workNameModel == null && settingCreateResult.BydWorkNameDataSettings != null)
                        {
                            workNameModel = settingCreateResult.BydWorkNameDataSettings;
                        }
                        if (tableNameModel == null && settingCreateResult.BydTableNameDataSettings != null)
                        {
                            tableNameModel = settingCreateResult.BydTableNameDataSettings;
                        }
                    }

                    // As with the primary table, the title is stored in the work-name settings
                    // before those settings go to the fill command.
                    if (workNameModel != null)
                    {
                        workNameModel.PartNameDefault = title;
                        workNameModel.ResaveThisBaoYanSettings2Cell(baoYanCell);
                    }

                    // The table title here comes from the template node, not from title, so it is
                    // null when the node is missing.
                    _commandSender.Send(new FillBydInfoCommand()
                    {
                        Cell = baoYanCell,
                        BydWorkNameDataSettingsModel = workNameModel,
                        BydTableNameDataSettingsModel = tableNameModel,
                        FillTableTitle = true,
                        TableTitle = mbNode?.Title
                    });
                    _commandSender.Send(
                        new FillPartNameCommand
                        {
                            Cell = baoYanCell,
                            PartName = title
                        }
                        );

                    // The BaoYan content is captured after the part-name fill, which is the last
                    // edit made to this cell.
                    cellData.BaoYanCellData = CellUtils.GetContent(baoYanCell);
                }
            }

            AxCell yuanShiCell;

            // Same optional pattern as the BaoYan sheet: a null delegate or a null cell leaves
            // YuanShiCellData null.
            if (getYunShiCellFunc != null)
            {
                yuanShiCell = getYunShiCellFunc();
                if (yuanShiCell != null)
                {

                    // This scans every variable for "检验批编号[]". If several match, the last lookup
                    // wins. If none match, the position stays at a default CellPosition, and the
                    // number is written there instead.
                    List<VarInfo> cellVars = CellUtils.GetAllVars(yuanShiCell);
                    var yinjingPosition = new CellPosition();
                    var yinjingName = "检验批编号[]";

                    foreach (var cellVarInfo in cellVars)
                    {
                        if (cellVarInfo.Name == yinjingName)
                        {
                            yinjingPosition = CellUtils.GetCellPositionByCellVar(yuanShiCell, yinjingName);
                        }
                    }

                    // The same column and row are written on every sheet, so each page shows the
                    // same number.
                    for (var i = 0; i < CellUtils.GetSheetCount(yuanShiCell); i++)
                    {
                        var p = new CellPosition()
                        {
                            Col = yinjingPosition.Col,
                            Row = yinjingPosition.Row,
                            Sheet = i,
                        };
                        // The value is the node's table number followed by the serial padded to at
                        // least three digits. For example, serial 7 becomes "007" and 1234 stays
                        // "1234". A missing node concatenates as empty, leaving only the padded
                        // serial.
                        CellUtils.SetCellString(yuanShiCell, p, mbNode?.TableNumber + serialNumber.ToString("D3"));
                    }
                    cellData.YuanShiCellData = CellUtils.GetContent(yuanShiCell);
                }
            }

            return cellData;
        }

        #region // 新建分项和单位时的处理
        private static readonly string _yunNanCodeLink = "a122";
        private static readonly string _yunNanProjectLink = "a123";

        /// <summary>
        /// Rewrites the part name in an already loaded cell. The work-name settings are updated
        /// first, then the part-name fill is sent only when boolpart is true. FillBydInfoCommand is
        /// always sent, with the table title set to part itself rather than to a template-node
        /// title.
        /// </summary>
        public static void RefreshCellPartName(ICommandSender _commandSender, AxCell cell, string part, XFunc<string> getTableNameFunc = null, bool boolpart = true)
        {
            BydWorkNameDataSettings pmodel = BydWorkNameDataSettings.GetBaoYanSettingFromCell(cell);
            if (pmodel != null)
            {
                pmodel.PartNameDefault = part;
                pmodel.ResaveThisBaoYanSettings2Cell(cell);
            }

            if (boolpart)
            {
                _commandSender.Send(new FillPartNameCommand()
                {
                    Cell = cell,
                    PartName = part,
                    GetProjectInfoFbfxBuZiName = getTableNameFunc,
                    PrimaryWorkNameDataSettingsModel = pmodel
                });
            }
            _commandSender.Send(new FillBydInfoCommand
            {
                Cell = cell,
                BydWorkNameDataSettingsModel = pmodel,
                FillTableTitle = true,
                TableTitle = part
            });
        }

        /// <summary>
        /// Reloads a record's stored files, applies info.Title to each and saves them back. One
        /// scratch cell is reused for the table, BaoYan and YuanShi files in that order, so each
        /// file must be saved before the next SetContent overwrites the cell.
        /// </summary>
        public static void RefreshCellPartName(ICommandSender _commandSender, long _unitProjectId, InfoModel info)
        {
            AxCell _cell = CellUtils.GetCell();

            // The table file is loaded without a null check, unlike the BaoYan and YuanShi files
            // below.
            byte[] cellData = _commandSender.SendAndGetResult(new GetInfoCellDataCommand
            {
                InfoId = info.Id,
                CellFileType = InfoCellFileType.Table,
            }, m => m.ReturnCellData);

            CellUtils.SetContent(_cell, cellData);

            // The division name is fetched lazily, only if the part-name fill asks for it.
            RefreshCellPartName(_commandSender, _cell, info.Title, () => _commandSender.SendAndGetResult(new GetFbfxNameCommand()
            {
                MbNodeId = info.MbNodeId,
                OfficialMb = info.OfficialMb
            }, m => m.ReturnName), boolpart: true);

            // The table is saved right away because the same cell is about to be overwritten by
            // the BaoYan file.
            _commandSender.Send(new SaveFileDataCommand()
            {
                InfoId = info.Id,
                FileData = CellUtils.GetContent(_cell),
                CellFileType =
                    InfoCellFileType.Table
            });

            // The BaoYan file is processed only when the record points to one and its data
            // actually loads. Unlike creation, no serial number is written, and the part-name fill
            // runs before the settings are resolved.
            if (info.BaoYanCellFileId != null)
            {
                byte[] cellData2 = _commandSender.SendAndGetResult(new GetInfoCellDataCommand
                {
                    InfoId = info.Id,
                    CellFileType = InfoCellFileType.BaoYan,
                }, m => m.ReturnCellData);
                if (cellData2 != null)
                {
                    CellUtils.SetContent(_cell, cellData2);
                    _commandSender.Send(
                        new FillPartNameCommand
                        {
                            Cell = _cell,
                            PartName = info.Title
                        }
                        );

                    // The template node is fetched only on this path, for the default settings and
                    // the table title.
                    var mbNode = _commandSender.SendAndGetResult(new GetUniteMbNodeCommand()
                    {
                        MbNodeId = info.MbNodeId,
                        OfficialMb = info.OfficialMb
                    }, m => m.ReturnInfo);

                    BydTableNameDataSettings tableNameModel = BydTableNameDataSettings.GetBaoYanSettingFromCell(_cell);
                    BydWorkNameDataSettings workNameModel = BydWorkNameDataSettings.GetBaoYanSettingFromCell(_cell);

                    // Missing settings are created from defaults, and any model already in the
                    // cell is kept, as on creation.
                    if (tableNameModel == null || workNameModel == null)
                    {
                        var settingCreateResult = _commandSender.SendAndGetResult(new CreateBydDefaultDataSettingsViaDataCommand()
                        {
                            ParamModel = new CreateBydDefaultDataSettingsViaDataCommand.DefaultDataFromParm()
                            {
                                Cell = _cell,
                                PartNameFromInfo = info.Title,
                                FbfxNameFromInfo = mbNode?.TableName,
                            }
                        }, m => m.ReturnResult);
                        if (workNameModel == null && settingCreateResult.BydWorkNameDataSettings != null)
                        {
                            workNameModel = settingCreateResult.BydWorkNameDataSettings;
                        }
                        if (tableNameModel == null && settingCreateResult.BydTableNameDataSettings != null)
                        {
                            tableNameModel = settingCreateResult.BydTableNameDataSettings;
                        }
                    }

                    // As on creation, the new part name is written back into the cell's settings
                    // and also goes to the fill command below.
                    if (workNameModel != null)
                    {
                        workNameModel.PartNameDefault = info.Title;
                        workNameModel.ResaveThisBaoYanSettings2Cell(_cell);
                    }

                    _commandSender.Send(new FillBydInfoCommand()
                    {
                        Cell = _cell,
                        BydWorkNameDataSettingsModel = workNameModel,
                        BydTableNameDataSettingsModel = tableNameModel,
                        FillTableTitle = true,
                        TableTitle = mbNode?.Title
                    });

                    // The refreshed BaoYan content is saved under the same record before the
                    // YuanShi file replaces the cell content.
                    _commandSender.Send(new SaveFileDataCommand()
                    {
                        InfoId = info.Id,
                        FileData = CellUtils.GetContent(_cell),
                        CellFileType = InfoCellFileType.BaoYan
                    });
                }
            }

            // For the YuanShi file only the part name is refilled. The inspection-number cells
            // written at creation are left as they are.
            if (info.YuanShiCellFileId != null)
            {
                byte[] cellData2 = _commandSender.SendAndGetResult(new GetInfoCellDataCommand
                {
                    InfoId = info.Id,
                    CellFileType = InfoCellFileType.YuanShi,
                }, m => m.ReturnCellData);
                if (cellData2 != null)
                {
                    CellUtils.SetContent(_cell, cellData2);
                    _commandSender.Send(
                    new FillPartNameCommand
                    {
                        Cell = _cell,
                        PartName = info.Title
                    }
                    );

                    _commandSender.Send(new SaveFileDataCommand()
                    {
                        InfoId = info.Id,
                        FileData = CellUtils.GetContent(_cell),
                        CellFileType = InfoCellFileType.YuanShi
                    });
                }
            }

            // Releases the scratch cell once all three files have been saved.
            CellUtils.Release(_cell);
        }


        /// <summary>
        /// 报监理的の常规表格
        /// </summary>
        private static List<string> _copyToBaoYanVarNames = new List<string>()
        {
            //主要竣工资料の建设单位自检记录
            "infonum_hb_sz_j_leixing",
            "infonum_hb_sz_j_unitproject",
            "infonum_hb_sz_j_fenbu",
            "infonum_hb_sz_j_zhifenbu",
            "infonum_hb_sz_j_fenxiang",
            "infonum_hb_sz_j_xuhao",
            //主要竣工资料の项目管理单位
            "infonum_hb_sz_s_unitproject",
            "infonum_hb_sz_s_leixing",
            "infonum_hb_sz_s_fenbu",
            "infonum_hb_sz_s_zhifenbu",
            "infonum_hb_sz_s_fenlei",
            "infonum_hb_sz_s_xuhao",
            //主要竣工资料の工程内部验收申请表 分部、子分部……
            "infonum_bj_fj_s_fenbu",
            "infonum_bj_fj_s_zhifenbu",
            "infonum_bj_fj_s_fenlei",
            "infonum_bj_fj_s_xuhao",
            //主要竣工资料の工程内部验收通知书
            //同工程内部验收申请表 分部、子分部……
            "infonum_bj_sz_s_fenbu",
            "infonum_bj_sz_s_zhifenbu",
            "infonum_bj_sz_s_fenlei",
            "infonum_bj_sz_s_xuhao",
            //化工项目
            "infonum_velnoren_bianma", //留样批次号占位符

            //云南监理附件模板
            //云隐施工单位工程报验申请表
            "infonum_yn_fj_jianli_code", //编号
            "infonum_yn_fj_jianli_project", //项目名称
            "infonum_yn_fj_jianli_leibie",// 类别
            "infonum_yn_fj_jianli_zhileibie",//子类别
            "infonum_yn_fj_jianli_bianma",//编号
            "infonum_yn_fj_jianli_xuhao",//顺序号


            //云南监理附件模板
            //施工单位进场检测试验报验表
            "infonum_yn_fj_shi_code", //开始编号
            "infonum_yn_fj_shi_project", //项目名称
            "infonum_yn_fj_shi_leibie",//试验划分：分部
            "infonum_yn_fj_shi_fenbu",//试验划分：子分部
            "infonum_yn_fj_shi_word",//试验名称
            "infonum_yn_fj_shi_bianma",//试验名称
            "infonum_yn_fj_shi_xuhao",// 试验编号，留给监理手写，此占位编号在生成监理报验表后，替换成空

            //云隐施工单位工程报验申请表
            "infonum_yn_fj_shi_code", //编号
            "infonum_yn_fj_shi_project", //项目名称
            "infonum_yn_fj_shi_leibie",// 类别
            "infonum_yn_fj_shi_fenbu",//分部
            "infonum_yn_fj_shi_zhifenbu",//子分部
            "infonum_yn_fj_shi_fenxiang",//分项名称
            "infonum_yn_fj_shi_bianma",//编号
            "infonum_yn_fj_shi_xuhao",//顺序号

            //内部验收申请表
            "infonum_qh_fj_shi_fenbu",//分部
            "infonum_qh_fj_shi_zhifenbu",//子分部
            "infonum_qh_fj_shi_fenlei",//分类
            "infonum_qh_fj_shi_xuhao",//工程内部验收申请表编号

        };

        #endregion

    }
}
