/*
 * Helper methods for the unit-project form that move spreadsheet content between an AxCell control
 * and the rest of the application through the command sender. They reload and save the open table,
 * and they turn link codes into display text using the project's link dictionary. Batch handling
 * runs a table handler over each record's BaoYan, Table and YuanShi files and writes back only the
 * files the handler changed. Table-package filling adds one table for each template item and part,
 * numbered after existing records, and package adding runs on a background thread registered in
 * _addingTasks. The batch and fill methods each take one scratch cell from CellUtils.GetCell,
 * reuse it for every file, and release it after the loop.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using SyroRex.Bus;
using SyroRex.Delegates;
using SyroRex.Extensions;
using SyroRex.Utils;
using SyroRex.WinForm.Forms.ToastNotifications;
using BraroRia.Formulas;
using WelvoZo.Commands.CenterForms;
using WelvoZo.Models;
using GarroRa.Commands.InfoChangedCells;
using GarroRa.Commands.TablePackage;
using GarroRa.Commands.UnitProjects;
using GarroRa.Commands2.Ai;
using GarroRa.Commands2.Commons;
using GarroRa.Commands2.InfoDatas;
using GarroRa.Commands2.Mains;
using GarroRa.Commands2.Mbs;
using GarroRa.Events.Mains;
using GarroRa.Events.Mbs;
using GarroRa.Events.Packages;
using GarroRa.Events2.Commons;
using GarroRa.Events2.InfoDatas;
using GarroRa.Events2.Projects;
using GarroRa.Models;
using GarroRa.Commands2.UnitProjectDatas;

namespace GarroRa.Forms
{
   public partial class UnitProjectForm: Form, ICommandHandler<ShowAddTableCommand>, ICommandHandler<ShowAddPackageCommand>, ICommandHandler<ShowUnitProjectSelectCommand>, ICommandHandler<ReloadDataCommand>, ICommandHandler<ShowBuildBaoYanCommand>, ICommandHandler<ShowBuildYuanShiCommand>, ICommandHandler<ShowBuildCollectionCommand>, ICommandHandler<TurnViewModeCommand>, ICommandHandler<GetInfoMbNodeIdsCommand>, ICommandHandler<GetInfoTablePackageIdsCommand>, ICommandHandler<PrintCommand>, ICommandHandler<GetMbUsedCountCommand>, ICommandHandler<GetTablePackageUsedCountCommand>, ICommandHandler<RefreshDataCommand>, ICommandHandler<ExportCommand>, ICommandHandler<RefreshAllTableCommand>, ICommandHandler<ShowCurrentNodePropertyEditCommand>, ICommandHandler<FastAddTableCommand>,ICommandHandler<FastAddPackageCommand>, ICommandHandler<ExportSummaryCommand>, ICommandHandler<GetInfoModelCommand>, ICommandHandler<GetQrCodeContentCommand>, ICommandHandler<GetCurrentViewModeCommand>, ICommandHandler<QueryInfoPackageCommand>, ICommandHandler<RefreshInfoNodeCommand>, ICommandHandler<ReplacePrimaryTableCellContentCommand>, ICommandHandler<OpenUnitProjectInfoCommand>, IEventHandler<ChangeUnitProjectEvent>, IEventHandler<ChangeMbNodeEvent>, IEventHandler<ChangePackageNodeEvent>, IEventHandler<OpenUnitProjectEvent>, IEventHandler<RefreshDataEvent>, IEventHandler<UpdateInfoStateEvent>
   {
      /// <summary>
      /// Does nothing when no template node is current. Otherwise it reopens the node the center
      /// form had open as a Table file and clears that field. When showGongLuForm is true it also
      /// sends a command to close the parameter design form.
      /// </summary>
      private void ReLoadCurrentTable(bool showGongLuForm)
      {
         var mbNode = this._currentMbNode;
         if(mbNode == null)
            return;
         var node = this._centerFormOpenNode;
         if(node != null)
            this.ReOpenInfoNode(node, InfoCellFileType.Table);
         // The field is cleared even when it was already null, so a recorded node is reopened at
         // most once.
         this._centerFormOpenNode = null;
         if(showGongLuForm)
         {
            this._commandSender.Send<CloseParameterDesignFormCommand>(new CloseParameterDesignFormCommand());
         }
      }

      /// <summary>
      /// 保存修改过的表格文件
      /// </summary>
      private void SaveInfoCellFile(AxCELL50LibU.AxCell cell, InfoModel info, UnitProjectPermissionModel unitProjectPermission, InfoCellFileType cellFileType)
      {
         // Unmodified cells return without a save command. A modified cell without AllowEdit
         // permission is neither saved nor unflagged, so it stays marked as changed.
         if(!NortaNia.CellUtils.CheckModified(cell))
            return;
         if(unitProjectPermission.AllowEdit)
         {
            this._commandSender.Send(new SaveFileDataCommand() { InfoId = info.Id, FileData = NortaNia.CellUtils.GetContent(cell), CellFileType = cellFileType });
            // Clearing the flag after sending keeps a second call from saving the same content
            // again.
            NortaNia.CellUtils.SetModified(cell, false);
         }
      }

      /// <summary>
      /// Packs the template identity (official flag, id, type, table name, title), the record id
      /// and title, and the given content into one CellAskCommand; nothing is returned.
      /// </summary>
      private void AskCell(UniteMbNodeModel mbNode, InfoModel info, string content)
      {
         this._commandSender.Send(new CellAskCommand()
         {
            OfficialMb = mbNode.OfficialMb,
            MbNodeId = mbNode.Id,
            MbNodeType = mbNode.NodeType,
            MbNodeName = mbNode.TableName,
            MbNodeTitle = mbNode.Title,
            InfoId = info.Id,
            InfoName = info.Title,
            Content = content
         });
      }

      private void CollectionInfoNode(TreeNode node, UniteMbNodeModel mbNode)
      {
         // Collection is given a callback that reopens each affected node as a Table file.
         this.Collection(node, mbNode, node2 => this.ReOpenInfoNode(node2, InfoCellFileType.Table));
      }

      #region 关联获取文本方法

      /// <summary>
      /// 是否存在单位工程链接,选取单位工程关联文件
      /// linkCode=YBtab1|tab1|P_RiskLevelEvaluation$
      /// 含参数设置
      /// </summary>
      /// <param name="linkCode"></param>
      /// <returns></returns>
      private string GetLinkOfUnitContent(string linkCode)
      {
         // The lookup key is the first "BD" followed by digits anywhere in linkCode; for example,
         // "xBD12|tab1" yields "BD12".
         string pattern = @"BD(\d+)";
         var linkIdMatchValue = Regex.Match(linkCode, pattern).Value;
         // The project's links are fetched or loaded on every call; each stored value is itself a
         // link code that is resolved through GetLinkContent.
         var toUnitProjectLinkAndSettings = this._commandSender.SendAndGetResult<Dictionary<string, string>, GetOrLoadLinksCommand>(new GetOrLoadLinksCommand() { UnitProjectId = this._unitProject.Id }, m => m.ReturnLinks);
         if(toUnitProjectLinkAndSettings != null && toUnitProjectLinkAndSettings.ContainsKey(linkIdMatchValue))
         {
            // Only the first non-empty line of the linked content is returned. Splitting on both
            // CR and LF drops empty pieces, so "a\r\n\r\nb" gives "a", and null content gives
            // null.
            var link = GetLinkContent(toUnitProjectLinkAndSettings[linkIdMatchValue])
                  ?.Split(Environment.NewLine.ToCharArray(), StringSplitOptions.RemoveEmptyEntries).GetFirstOrDefault();
            return link;
         }

         return null;
      }

      /// <summary>
      /// 只适用于文件内的关联
      /// </summary>
      /// <param name="linkCode"></param>
      /// <returns></returns>
      private string GetLinkFileCellText(string linkCode)
      {
         // Applies the same first-line rule directly to the given code.
         string content = this.GetLinkContent(linkCode);
         return content?.Split(Environment.NewLine.ToCharArray(), StringSplitOptions.RemoveEmptyEntries).GetFirstOrDefault();
      }

      /// <summary>
      /// gql链接
      /// </summary>
      /// <param name="linkCode"></param>
      /// <returns></returns>
      private string GetGqlFileCellText(string linkCode)
      {
         // Only the last '|'-separated segment is resolved; for example, "a|b|c" looks up "c", and
         // a code without '|' is used whole.
         string[] codes = linkCode.Split('|');
         var result = codes.LastOrDefault();
         string content = this.GetLinkContent(result);
         return content?.Split(Environment.NewLine.ToCharArray(), StringSplitOptions.RemoveEmptyEntries).GetFirstOrDefault();
      }

      /// <summary>
      /// 关联合同显示文本
      /// </summary>
      /// <param name="linkId"></param>
      /// <returns></returns>
      private string GetContentLinkSettings(string linkId)
      {
         // Returns the raw stored value for linkId, or null when the dictionary is missing or
         // lacks the id. Unlike GetLinkOfUnitContent, it neither extracts a BD id nor resolves the
         // content.
         var toUnitProjectLinkAndSettings = this._commandSender.SendAndGetResult<Dictionary<string, string>, GetOrLoadLinksCommand>(new GetOrLoadLinksCommand() { UnitProjectId = this._unitProject.Id }, m => m.ReturnLinks);
         if(toUnitProjectLinkAndSettings != null && toUnitProjectLinkAndSettings.ContainsKey(linkId))
         {
            return toUnitProjectLinkAndSettings[linkId];
         }

         return null;
      }
      #endregion

      /// <summary>
      /// 记录隐蔽工程默认表格
      /// </summary>
      private void SaveHiddenDefaultTable(string hiddenDefaultPath, SelectTableModel table)
      {
         // The parent directory is created first so the write does not fail on a missing folder.
         // The file then holds only the table id and replaces any earlier value.
         Directory.CreateDirectory(Path.GetDirectoryName(hiddenDefaultPath));
         File.WriteAllText(hiddenDefaultPath, table.Id, Encoding.UTF8);
      }

      #region 批量处理表格

      private void HandleInfoCells(List<InfoModel> infos, SyveNor.ITableHandler handler, Action<string> progressReport, XFunc<bool> checkCancel)
      {
         // Cancellation is checked once, before any record. For each record, the template node is
         // looked up and the handler runs over BaoYan, Table and YuanShi in that order. BaoYan and
         // YuanShi are skipped when they have no data, and Table is passed for every record.
         if(checkCancel())
            return;
         // A single cell is loaded with each file in turn and released after the loop, not per
         // record.
         var cell = NortaNia.CellUtils.GetCell(null);
         int index = 1;
         foreach(var info in infos)
         {
            var mbNode = this._commandSender.SendAndGetResult<UniteMbNodeModel, GetUniteMbNodeCommand>(new GetUniteMbNodeCommand() { MbNodeId = info.MbNodeId, OfficialMb = info.OfficialMb }, m => m.ReturnInfo);

            var baoYanData = this.ReadInfoCellData(info.Id, InfoCellFileType.BaoYan);
            if(baoYanData != null)
               this.HandleInfoCellData(cell, handler, info, mbNode, baoYanData, InfoCellFileType.BaoYan, SyveNor.InfoCellFileType.BaoYan);

            var tableData = this.ReadInfoCellData(info.Id, InfoCellFileType.Table);
            this.HandleInfoCellData(cell, handler, info, mbNode, tableData, InfoCellFileType.Table, SyveNor.InfoCellFileType.Table);

            var yuanShiData = this.ReadInfoCellData(info.Id, InfoCellFileType.YuanShi);
            if(yuanShiData != null)
               this.HandleInfoCellData(cell, handler, info, mbNode, yuanShiData, InfoCellFileType.YuanShi, SyveNor.InfoCellFileType.YuanShi);

            // Progress is reported as position over total; for example, "3/10" after the third of
            // ten records.
            progressReport($"{index++}/{infos.Count}");
         }
         NortaNia.CellUtils.Release(cell);
      }

      private byte[] ReadInfoCellData(long infoId, InfoCellFileType cellFileType)
      {
         // Returns the stored bytes for one file kind of a record; callers treat null as the
         // record having no such file.
         return this._commandSender.SendAndGetResult<byte[], GetInfoCellDataCommand>(new GetInfoCellDataCommand() { InfoId = infoId, CellFileType = cellFileType }, m => m.ReturnCellData);
      }

      private void HandleInfoCellData(AxCELL50LibU.AxCell cell, SyveNor.ITableHandler handler, InfoModel info, UniteMbNodeModel mbNode, byte[] data, InfoCellFileType cellFileType, SyveNor.InfoCellFileType handleFileType)
      {
         NortaNia.CellUtils.SetContent(cell, data);
         // Resetting the flag right after loading makes CheckModified reflect only the handler's
         // edits, so untouched files are never sent back as UpdateCellCommand.
         NortaNia.CellUtils.SetModified(cell, false);
         // Template title and number are passed as null when the record's template node was not
         // found.
         handler.Handle(cell, handleFileType, info.Title, mbNode?.Title, mbNode?.TableNumber);
         if(NortaNia.CellUtils.CheckModified(cell))
         {
            this._commandSender.Send(new UpdateCellCommand() { InfoId = info.Id, CellFileType = cellFileType, CellData = NortaNia.CellUtils.GetContent(cell) });
         }
      }

      private void ShowHandleCompleted()
      {
         this._commandSender.Send(new ShowNotifyCommand() { IconType = IconType.Success, Content = "处理完成" });
      }

      private void ShowHandleFailed(Exception ex)
      {
         // Only the exception message is shown, as an error toast.
         this._commandSender.Send(new ShowNotifyCommand() { IconType = IconType.Error, Content = ex.Message });
      }

      #endregion

      #region 表格包填报

      private List<string> GetExistsParts(List<string> inputParts, TablePackageModel tablePackage)
      {
         // Collects the input part names that already exist as package names under this table
         // package, then passes the list through XDistinct. For example, inputs ["A","B"] with
         // packages named "A", "A" and "C" collect "A" twice before XDistinct.
         var existsParts = new List<string>();
         var infoPackages = this._commandSender.SendAndGetResult<List<InfoPackageModel>, GetOrLoadPackagesCommand>(new GetOrLoadPackagesCommand() { UnitProjectId = this._unitProject.Id })?.FindAll(m => m.TablePackageId == tablePackage.Id);
         if(infoPackages != null)
         {
            foreach(var infoPackage in infoPackages)
            {
               if(inputParts.Contains(infoPackage.Name))
               {
                  existsParts.Add(infoPackage.Name);
               }
            }
         }
         return existsParts.XDistinct();
      }

      private void FillPackageData(AddingModel addingModel, List<InfoModel> unitProjectInfos, List<string> parts)
      {
         // Every table added here uses approval enabled and the whole-project random fill range.
         var aproveState = true; //审核状态：false表示只编制不审核，true表示编制且审核
         RandomFillingRangeType fillRange = RandomFillingRangeType.All;//区间随机填报范围类型：RandomFillingRangeType.All当前工程填报
         var cell = NortaNia.CellUtils.GetCell(null);
         using(var enumerator = addingModel.TablePackage.Items.GetEnumerator())
         {
            while(enumerator.MoveNext())
            {
               var nodeItem = enumerator.Current;
               // Each loop pass captures its own nodeItem and the shared cell. The lambda uses the
               // item's own data function when present, otherwise the template node's cell data,
               // and falls back to blank content. It returns the same cell every time.
               XFunc<AxCELL50LibU.AxCell> initCellDataFunc = () =>
               {
                  byte[] data = nodeItem.GetCellDataFunc != null ? nodeItem.GetCellDataFunc() : this._commandSender.SendAndGetResult<byte[], GetMbNodeCellDataCommand>(new GetMbNodeCellDataCommand() { MbNodeId = nodeItem.MbNodeId, OfficialMb = nodeItem.OfficialMb }, m => m.ReturnCellData);
                  if(data == null)
                     data = NortaNia.CellUtils.GetBlankCellContent();
                  NortaNia.CellUtils.SetContent(cell, data);
                  return cell;
               };

               var mb = this._commandSender.SendAndGetResult<UniteMbNodeModel, GetUniteMbNodeCommand>(new GetUniteMbNodeCommand() { MbNodeId = nodeItem.MbNodeId, OfficialMb = nodeItem.OfficialMb }, m => m.ReturnInfo);
               // Items whose template node cannot be found add no tables and no Packages entries.
               if(mb == null)
                  continue;

               #region 根据模板文件ID查询节点文件夹

               long? folderId;
               // With a folder name, a folder matching the template id, official flag and name is
               // reused or created; without a name, folderId stays null.
               if(!string.IsNullOrEmpty(nodeItem.MbFolderName))
               {
                  var projectFolders = this._commandSender.SendAndGetResult<List<FolderModel>, GetOrLoadFoldersCommand>(new GetOrLoadFoldersCommand { UnitProjectId = this._unitProject.Id }, m => m.ReturnFolders);
                  var packageFolder = projectFolders.Find(m => m.MbNodeId == nodeItem.MbNodeId && m.OfficialMb == nodeItem.OfficialMb && m.Name == nodeItem.MbFolderName);
                  if(packageFolder != null)
                  {
                     folderId = packageFolder.Id;
                  }
                  else
                  {
                     var mbNodeEntity = this._commandSender.SendAndGetResult<UniteMbNodeModel, GetUniteMbNodeCommand>(new GetUniteMbNodeCommand() { OfficialMb = nodeItem.OfficialMb, MbNodeId = nodeItem.MbNodeId }, m => m.ReturnInfo);
                     packageFolder = this.AddFolder(mbNodeEntity, nodeItem.MbFolderName);
                     folderId = packageFolder.Id;
                  }
               }
               else
               {
                  folderId = null;
               }
               // Numbering continues after existing records of the same template and folder. With
               // a maximum SortNo of 5 and a maximum SerialNumber of 7, the first part gets 6 and
               // 8, and the next gets 7 and 9. Both start at 1 when there are none.
               var infosOfModel = unitProjectInfos.XFindAll(m => m.MbNodeId == mb.Id && m.OfficialMb == mb.OfficialMb && m.FolderId == folderId);
               int sortNo, orderNo;
               if(infosOfModel?.Count > 0)
               {
                  sortNo = CollectionUtils.Max(infosOfModel, m => m.SortNo) + 1;
                  orderNo = CollectionUtils.Max(infosOfModel, m => m.SerialNumber) + 1;
               }
               else
               {
                  sortNo = 1;
                  orderNo = 1;
               }
               #endregion

               foreach(var part in parts)
               {
                  var template = this.AddTableForFill2(mb, folderId, part, sortNo, orderNo, initCellDataFunc, null, null, aproveState, fillRange);
                  // Each added table is keyed as "MbNodeId-part", for example "42-East", so one
                  // template item yields one entry per part.
                  addingModel.Packages.Add($"{nodeItem.MbNodeId}-{part}", template);
                  sortNo++;
                  orderNo++;
               }
            }
         }
         NortaNia.CellUtils.Release(cell);
      }

      private void StartAddingPackage(AddingModel addingModel, ThreadStart threadStart)
      {
         // The command is sent with Enabled false before work starts. The model is then registered
         // under its table package id, so handlers can find the running task by package.
         this._commandSender.Send(new StartAddingPackageCommand() { Enabled = false });
         this._addingTasks.Add(addingModel.TablePackage.Id, addingModel);
         addingModel.Task = new Thread(threadStart);
         // Set before Start so that this worker does not keep the process alive when the
         // application exits.
         addingModel.Task.IsBackground = true;
         addingModel.Task.Start();
      }

      #endregion
   }
}
