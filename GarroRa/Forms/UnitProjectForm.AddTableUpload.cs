/*
 * Fills new record templates and stores them in two stages. AddTableForFill2 writes default
 * project info, serial numbers, part names and optional random results into the primary cell, and
 * into the optional by and ys cells. It saves each cell's bytes to a numbered temporary file and
 * returns an AddingTemplateModel that holds the file ids. AddTableForUpload2 later reads those
 * files back, deleting each one as it goes, and sends CreateInfoCommand, so a template can be
 * uploaded only once. The addingFileId counter is shared form state that gives each saved file its
 * own id. AddFolder, AddPackage and RemovePackageItem keep folder and package sort numbers and
 * cached package items consistent with what is sent to the command bus.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using AxCELL50LibU;
using SyroRex.Bus;
using SyroRex.Delegates;
using SyroRex.Extensions;
using SyroRex.Utils;
using GarroRa.Commands2.Commons;
using GarroRa.Commands.UnitProjects;
using GarroRa.Commands2.InfoDatas;
using GarroRa.Commands.Apis.Info;
using GarroRa.Commands2.Mains;
using GarroRa.Commands2.Mbs;
using GarroRa.Events2.Projects;
using GarroRa.Models;
using GarroRa.Utils;
using GarroRa.Events.Mbs;
using GarroRa.Events.UnitProjects;
using OpenFileDialog = System.Windows.Forms.OpenFileDialog;
using SaveFileDialog = System.Windows.Forms.SaveFileDialog;
using Spring.Context.Support;
using Extensions = SyroRex.Bus.Extensions;
using WebBrowser = System.Windows.Forms.WebBrowser;
using GarroRa.Events.Packages;
using NortaNia.Models;
using NortaNia;
using GarroRa.Events2.Commons;
using BraroRia.BaoYan;
using BraroRia.Commands.Common;
using BraroRia.Formulas;
using GarroRa.Events2.InfoDatas;
using PathUtils = GarroRa.Utils.PathUtils;

namespace GarroRa.Forms
{
    /// <summary>
    /// 单位工程界面，加块入口及快速加块入口均展示此界面
    /// </summary>
    public partial class UnitProjectForm
    {
        /// <summary>
        /// Each cell factory is called at most once, and the by and ys factories may be null. The
        /// primary cell is used without a null check. The PrimaryFilePath, ByFilePath and
        /// YsFilePath properties of the result receive file ids from SaveAddingDataToFile, not full
        /// paths.
        /// </summary>
        private GarroRa.Models.AddingModel.AddingTemplateModel AddTableForFill2(UniteMbNodeModel mb, long? folderId, string title,
            int sortNo,
            int serialNumber,
            XFunc<AxCell> getPrimaryCellFunc,
            XFunc<AxCell> getByCellFunc,
            XFunc<AxCell> getYsCellFunc, bool fillAllProjectInfo,
            RandomFillingRangeType? randomFillingRangeType = null
            )
        {
            AddingModel.AddingTemplateModel res = new AddingModel.AddingTemplateModel
            {
                Mb = mb,
                FolderId = folderId,
                PartName = title,
                SortNo = sortNo,
                SerialNumber = serialNumber,
            };
            // Settings are fetched once here, and every optional step below (date, table number,
            // random fill, fonts) is switched by this one snapshot.
            var userSettings = _commandSender.SendAndGetResult(new Commands.AppSettings.GetSettingsCommand(),
                m => m.ReturnSetting);

            var cell = getPrimaryCellFunc();
            // Default project info goes in first, so the later date, serial number and part name
            // commands write over whatever defaults share those cells.
            this.CellFillDefaultInfo(cell, fillAllProjectInfo);
            if (userSettings.AutoFillCurrentDataTime)
            {
                //填充日期时间
                _commandSender.Send(new BraroRia.Commands.Common.FillDateTimeCommand()
                {
                    Cell = cell,
                    DateTime = DateTime.Now,
                });
            }

            //获取表名、分部分项名
            var primaryWorkNameDataSettings = BydWorkNameDataSettings.GetBaoYanSettingFromCell(cell);
            // When the cell carries a work-name setting, its default part name is replaced by the
            // title and written back into the cell before the same object is handed to the fill
            // command below.
            if (primaryWorkNameDataSettings != null)
            {
                primaryWorkNameDataSettings.PartNameDefault = title;
                primaryWorkNameDataSettings.ResaveThisBaoYanSettings2Cell(cell);
            }
            // The fbfx getters are lambdas, so the sub-name lookup through GetFbfxNameCommand runs
            // only if the fill command actually calls it.
            _commandSender.Send(new FillInfoForCreatePrimaryTableCommand
            {
                Cell = cell,
                PartName = title,
                GetProjectInfoFbfxBuZiName = () =>
                    _commandSender.SendAndGetResult(new GetFbfxNameCommand()
                    {
                        MbNodeId = mb.Id,
                        OfficialMb = mb.OfficialMb
                    }, m => m.ReturnName),
                GetProjectInfoFbfxName = () => mb.TableName,
                GetProjectInfoFbfxNumber = () => mb.TableNumber,
                PrimaryWorkNameDataSettingsModel = primaryWorkNameDataSettings
            });


            if (userSettings.AutoFillTableNumber)
            {
                // The table number is filled only when AutoFillTableNumber is on. Otherwise the
                // serial number still travels in the result model but is not written into the
                // primary cell.
                _commandSender.Send(new BraroRia.Commands.Common.FillSerialNumberCommand
                {
                    Cell = cell,
                    SerialNumber = serialNumber,
                });
            }

            // Part name is written on every path, independent of the settings.
            _commandSender.Send(new BraroRia.Commands.Common.FillPartNameCommand
            {
                Cell = cell,
                PartName = title,
            });

            //随机处理
            if (this.isRefresh && userSettings.AutoFillRandom && randomFillingRangeType != null)
            {
                // Random filling runs only when the form is refreshing, the user enabled it, and
                // the caller passed a range type. The fail-number icon is resolved from the stored
                // setting first.
                RandomFailNumberIconType failNumberIconType = GarroRa.Utils.BizUtils.GetRandomFailNumberIcon(userSettings.FailNumberIcon);
                // Random.Next's upper bound is exclusive, so the +1 makes the configured end
                // inclusive. For example, start 85 and end 95 gives values from 85 to 95. The flag
                // argument is true only when RandomPassPercentEnd is above zero.
                _commandSender.Send(new BraroRia.Commands.Common.FillRandomCommand(cell,
                    randomFillingRangeType.Value,
                    () => RandomUtils.CreateRandom().Next(userSettings.RandomPassPercentStart, userSettings.RandomPassPercentEnd + 1),
                    userSettings.RandomDecimalDigits,
                    userSettings.RandomLess2DecimalDigits,
                    userSettings.AveragePassRateDecimalDigits,
                    null, 
                    userSettings.RandomPassPercentEnd > 0,
                    userSettings.JianTFCheckRecordFormat,
                    () => RandomUtils.CreateRandom()
                        .Next(userSettings.TFPrimaryProjectRandomQualifiedPercentStart,
                            userSettings.TFPrimaryProjectRandomQualifiedPercentEnd + 1),
                    () => RandomUtils.CreateRandom()
                        .Next(userSettings.TFCommonProjectRandomQualifiedPercentStart,
                            userSettings.TFCommonProjectRandomQualifiedPercentEnd + 1),        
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
                    randomFailNumberIconType: failNumberIconType,
                    noPassMultiple: userSettings.NoPassMultiple
                    ));
                //平均合格率
                _commandSender.Send(new BraroRia.Commands.Common.UpdatePZHGLCommand(cell,
                    userSettings.AveragePassRateDecimalDigits));
                // Recalculation runs after the random values and the average pass rate are
                // written, so formula cells are current before the content snapshot below.
                cell.CalculateAll();
            }


            //资料表如果是复制来的，额外添加一个标记
            if (isCopyResourceTable)
            {
                // Marks the table as copied by storing "CopySource" in the cell variable "Source".
                CellUtils.SetStringVarContent(cell, "Source", "CopySource");
            }
            else
            {
                // Deleting the variable otherwise keeps a marker carried in the template from
                // labelling a fresh table as a copy.
                CellUtils.DeleteVar(cell, "Source");
            }
            // Fonts are updated when either the table font or the user font is set. An empty one
            // is still passed through.
            if (!String.IsNullOrEmpty(userSettings.TableFont) || !String.IsNullOrEmpty(userSettings.UserFont)) {
                BizUtils.UpdateCellFont(cell, userSettings.TableFont, userSettings.UserFont);
            }
            // The snapshot is taken after every edit to the primary cell, so changes made after
            // this line are not saved into the file.
            var primaryData = CellUtils.GetContent(cell);
            res.PrimaryFilePath = SaveAddingDataToFile(primaryData);

            byte[] byData = null;
            // If there is no factory or the factory returns null, ByFilePath stays unset and the
            // upload step sends null by data.
            if (getByCellFunc != null)
            {
                AxCell byCell = getByCellFunc();
                if (byCell != null)
                {
                    // The by cell gets the same serial number as the primary table, whatever
                    // AutoFillTableNumber says.
                    _commandSender.Send(new BraroRia.Commands.Common.FillSerialNumberCommand
                    {
                        Cell = byCell,
                        SerialNumber = serialNumber,
                    });

                    BydTableNameDataSettings bydTableNameDataSettings = BydTableNameDataSettings.GetBaoYanSettingFromCell(byCell);
                    BydWorkNameDataSettings bydWorkNameDataSettings = BydWorkNameDataSettings.GetBaoYanSettingFromCell(byCell);
                    // Defaults are generated from the cell data only when a setting is missing.
                    // The checks below take a generated setting only for the slot that was null,
                    // so existing settings are never replaced.
                    if (bydTableNameDataSettings == null || bydWorkNameDataSettings == null)
                    {
                        var param = new BraroRia.Commands.Common.CreateBydDefaultDataSettingsViaDataCommand.DefaultDataFromParm
                        {
                            Cell = byCell,
                            PartNameFromInfo = title,
                            FbfxNameFromInfo = mb?.TableName,
                        };
                        var info = Extensions.SendAndGetResult(_commandSender, 
                            new BraroRia.Commands.Common.CreateBydDefaultDataSettingsViaDataCommand()
                        {
                            ParamModel = param,
                        }, m => m.ReturnResult);

                        if (bydWorkNameDataSettings == null && info.BydWorkNameDataSettings != null)
                        {
                            bydWorkNameDataSettings = info.BydWorkNameDataSettings;
                        }
                        if (bydTableNameDataSettings == null && info.BydTableNameDataSettings != null)
                        {
                            bydTableNameDataSettings = info.BydTableNameDataSettings;
                        }
                    }
                    // As for the primary cell, the title becomes the default part name and is
                    // saved back into the by cell before FillBydInfoCommand reads the setting.
                    if (bydWorkNameDataSettings != null)
                    {
                        bydWorkNameDataSettings.PartNameDefault = title;
                        bydWorkNameDataSettings.ResaveThisBaoYanSettings2Cell(byCell);
                    }
                    // Either setting may still be null here if generation produced nothing for it.
                    // The table title comes from the template node's Title, or null when mb is
                    // null.
                    _commandSender.Send(new BraroRia.Commands.Common.FillBydInfoCommand
                    {
                        Cell = byCell,
                        BydWorkNameDataSettingsModel = bydWorkNameDataSettings,
                        BydTableNameDataSettingsModel = bydTableNameDataSettings,
                        FillTableTitle = true,
                        TableTitle = mb?.Title,

                    });
                    _commandSender.Send(new BraroRia.Commands.Common.FillPartNameCommand
                    {
                        Cell = byCell,
                        PartName = title,
                    });
                    // The by-cell snapshot is taken after the info and part name fills, so both
                    // are included in the saved bytes.
                    byData = CellUtils.GetContent(byCell);
                    res.ByFilePath = SaveAddingDataToFile(byData);
                }
            }

            byte[] ysData = null;
            if (getYsCellFunc != null)
            {
                AxCell ysCell = getYsCellFunc();
                if (ysCell != null)
                {
                    // Looks for the variable "检验批编号[]". If it appears more than once, the last
                    // match wins. If it is absent, index keeps a default CellPosition.
                    List<VarInfo> vars = NortaNia.CellUtils.GetAllVars(ysCell);
                    CellPosition index = new CellPosition();
                    var str = "检验批编号[]";
                    foreach (var v in vars)
                    {
                        if (v.Name == str)
                        {
                            index = NortaNia.CellUtils.GetCellPositionByCellVar(ysCell, str);
                        }
                    }

                    // The same row and column are written on every sheet. The value is TableNumber
                    // followed by the serial as three digits, so TableNumber "A" with serial 7
                    // gives "A007". A null mb gives just "007".
                    for (int i = 0; i < NortaNia.CellUtils.GetSheetCount(ysCell); i++)
                    {
                        var newindex = new CellPosition { Col = index.Col, Row = index.Row, Sheet = i };
                        NortaNia.CellUtils.SetCellString(ysCell, newindex, mb?.TableNumber + serialNumber.ToString("D3"));
                    }

                    ysData = CellUtils.GetContent(ysCell);
                    res.YsFilePath = SaveAddingDataToFile(ysData);
                }
            }

            return res;
        }

        /// <summary>
        /// The counter is incremented before use, so each call gets the next id and the first id is
        /// one above the counter's starting value. The caller gets back only the id, and the path
        /// is rebuilt from it with PathUtils when reading. WriteAllBytes replaces any file already
        /// at that path.
        /// </summary>
        private string SaveAddingDataToFile(byte[] data)
        {
            addingFileId++;

            var fileId = addingFileId.ToString();
            var filePath = PathUtils.GetAddingDataFilePath(fileId);
            IOUtils.CreateDirectoryForFileIfNot(filePath);
            File.WriteAllBytes(filePath, data);

            return fileId;
        }

        /// <summary>
        /// Returns null when no file exists for the id. The file is deleted right after a
        /// successful read, so a second read of the same id returns null.
        /// </summary>
        private byte[] ReadAddingDataFromFile(string fileId)
        {
            var filePath = PathUtils.GetAddingDataFilePath(fileId);

            if (File.Exists(filePath))
            {
                var data = File.ReadAllBytes(filePath);
                File.Delete(filePath);

                return data;
            }

            return null;
        }

        /// <summary>
        /// The primary file is always read. The by and ys files are read only when their ids are
        /// non-empty, and otherwise null is sent for them. Because reading deletes the files,
        /// calling this twice with one model sends null cell data the second time.
        /// </summary>
        private InfoModel AddTableForUpload2(AddingModel.AddingTemplateModel model,
            long? infoPackageId = null,
            int? infoPackageItemSortNo = null)
        {
            var primaryData = ReadAddingDataFromFile(model.PrimaryFilePath);

            byte[] byData;
            if (!String.IsNullOrEmpty(model.ByFilePath))
            {
                byData = ReadAddingDataFromFile(model.ByFilePath);
            }
            else
            {
                byData = null;
            }

            byte[] ysData;
            if (!String.IsNullOrEmpty(model.YsFilePath))
            {
                ysData = ReadAddingDataFromFile(model.YsFilePath);
            }
            else
            {
                ysData = null;
            }

            // The new info is created in the current unit project. The package id and package sort
            // number are optional and are passed through unchanged.
            var info = _commandSender.SendAndGetResult(new CreateInfoCommand()
            {
                MbNode = model.Mb,
                FolderId = model.FolderId,
                SortNo = model.SortNo,
                SerialNumber = model.SerialNumber,
                Title = model.PartName,

                TableCellData = primaryData,
                BaoYanCellData = byData,
                YuanShiCellData = ysData,

                UnitProjectId = _unitProject.Id,
                InfoPackageId = infoPackageId,
                InfoPackageSortNo = infoPackageItemSortNo,
            }, m => m.ReturnInfo);

            return info;
        }

        private FolderModel AddFolder(UniteMbNodeModel mbNode, string title)
        {
            var folders = _commandSender.SendAndGetResult(new GetOrLoadFoldersCommand
            {
                UnitProjectId = _unitProject.Id
            }, m => m.ReturnFolders);

            // Only folders created from the same template node count toward the sort order. The
            // null-conditional Count treats a null result like an empty one.
            var llFolders = folders.XFindAll(m => m.MbNodeId == mbNode.Id);
            int sortNo;
            if (llFolders?.Count > 0)
            {
                // The new folder goes after the highest existing sort number. For example, sort
                // numbers 1, 2 and 5 give 6, and gaps are not filled.
                sortNo = CollectionUtils.Max(llFolders, m => m.SortNo) + 1;
            }
            else
            {
                sortNo = 1;
            }

            return _commandSender.SendAndGetResult(new CreateFolderCommand()
            {
                MbNode = mbNode,
                Name = title,
                SortNo = sortNo,

                UnitProjectId = _unitProject.Id
            }, m => m.ReturnFolder);
        }

        private InfoPackageModel AddPackage(long tablePackageId, string name, List<long> infoIds = null)
        {
            // MustRefresh forces a fresh load, so the next sort number is computed from the
            // current package list rather than a cached one.
            var infoPackages = this._commandSender.SendAndGetResult(new GetOrLoadPackagesCommand()
            {
                UnitProjectId = this._unitProject.Id,
                MustRefresh = true
            }, m => m.ReturnPackages);

            var llpackages = infoPackages.XFindAll(m => m.TablePackageId == tablePackageId);

            // The sort number is one more than the highest among packages of the same table
            // package. For example, a maximum of 3 gives 4.
            var sortNo = CollectionUtils.Max(llpackages, m => m.SortNo) + 1;

            return _commandSender.SendAndGetResult(new CreatePackageCommand()
            {
                UnitProjectId = _unitProject.Id,
                TablePackageId = tablePackageId,
                Name = name,
                SortNo = sortNo,
                InfoIds = infoIds
            }, m => m.ReturnPackage);
        }

        private void RemovePackageItem(long packageId, long infoId)
        {
            // This fetch does not force a refresh, so the package returned is the cached instance
            // that the code below edits.
            var infoPackages = this._commandSender.SendAndGetResult(new GetOrLoadPackagesCommand()
            {
                UnitProjectId = this._unitProject.Id,
            }, m => m.ReturnPackages);
            var package = infoPackages.Find(m => m.Id == packageId);

            // The removal command is sent first. The matching item is then dropped from the cached
            // package's Items so the in-memory list agrees with the removal.
            _commandSender.Send(new RemovePackageItemCommand()
            {
                PackageId = packageId,
                InfoId = infoId
            });

            // A null Items list or an info id that is not in the package leaves the cache
            // untouched.
            var item = package.Items?.Find(m => m.InfoId == infoId);
            if (item != null)
            {
                package.Items.Remove(item);
            }
        }
    }
}
