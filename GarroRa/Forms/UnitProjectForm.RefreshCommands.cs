/*
 * Implements part of the unit project window's command and event handlers, which serve two trees:
 * an info tree for the Mb view mode and a package tree for package mode. _isMbViewMode and
 * _isPackageMode pick which tree a handler reads or updates, and _unitProject is the project every
 * lookup is scoped to. Data is fetched through _commandSender, mostly GetOrLoadInfosCommand and
 * GetSettingsCommand. Long jobs, such as refreshing every table of the unit project or renaming
 * many nodes, run inside ProgressTaskForm. Tree and dialog changes made from those jobs are
 * marshalled back to the form with this.Invoke.
 */
using AxCELL50LibU;
using NortaNia;
using SyroRex;
using SyroRex.Bus;
using SyroRex.Delegates;
using SyroRex.Exceptions;
using SyroRex.Extensions;
using SyroRex.Logging;
using SyroRex.Utils;
using SyroRex.WinForm.Dialogs;
using SyroRex.WinForm.Forms;
using SyroRex.WinForm.UserControls;
using BraroRia.Commands.Common;
using BraroRia.Formulas;
using WelvoZo.Commands.CenterForms;

using GarroRa.Commands.UnitProjects;
using GarroRa.Models;
using GarroRa.Utils;
using SyveNor;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Microsoft.SqlServer.Server;
using SyroRex.Extensions;
using SyroRex.WinForm.Forms;
using GarroRa.Commands.AppSettings;
using GarroRa.Commands.UnitProjects;
using Guid = System.Guid;
using GarroRa.Events.Mains;
using GarroRa.Events.Mbs;
using GarroRa.Events.Packages;
using GarroRa.Events2.Projects;
using GarroRa.Commands2.Mbs;
using GarroRa.Commands2.Commons;
using GarroRa.Events2.Commons;
using GarroRa.Events2.InfoDatas;
using GarroRa.Commands2.Identities;
using GarroRa.Commands2.Mains;
using GarroRa.Commands2.InfoDatas;
using GarroRa.Events2.InfoDatas;
using System.IO.Compression;
using System.Web.WebSockets;
using PathUtils = GarroRa.Utils.PathUtils;
using InfoCellFileType = GarroRa.Models.InfoCellFileType;

namespace GarroRa.Forms
{
  public partial class UnitProjectForm : Form
    , ICommandHandler<ShowAddTableCommand>
    , ICommandHandler<ShowAddPackageCommand>
    , ICommandHandler<ShowUnitProjectSelectCommand>
    , ICommandHandler<ReloadDataCommand>
    , ICommandHandler<ShowBuildBaoYanCommand>
    , ICommandHandler<ShowBuildYuanShiCommand>
    , ICommandHandler<ShowBuildCollectionCommand>
    , ICommandHandler<TurnViewModeCommand>
    , ICommandHandler<GetInfoMbNodeIdsCommand>
    , ICommandHandler<GetInfoTablePackageIdsCommand>
    , ICommandHandler<PrintCommand>
    , ICommandHandler<GetMbUsedCountCommand>
    , ICommandHandler<GetTablePackageUsedCountCommand>
    , ICommandHandler<RefreshDataCommand>
    , ICommandHandler<ExportCommand>
    , ICommandHandler<RefreshAllTableCommand>
    , ICommandHandler<ShowCurrentNodePropertyEditCommand>
    , ICommandHandler<FastAddTableCommand>
    , ICommandHandler<FastAddPackageCommand>
    , ICommandHandler<ExportSummaryCommand>
    , ICommandHandler<GetInfoModelCommand>
    , ICommandHandler<GetQrCodeContentCommand>
    , ICommandHandler<GetCurrentViewModeCommand>
    , ICommandHandler<QueryInfoPackageCommand>
    , ICommandHandler<RefreshInfoNodeCommand>
    , ICommandHandler<ReplacePrimaryTableCellContentCommand>
    , ICommandHandler<OpenUnitProjectInfoCommand>
    , IEventHandler<ChangeUnitProjectEvent>
    , IEventHandler<ChangeMbNodeEvent>
    , IEventHandler<ChangePackageNodeEvent>
    , IEventHandler<OpenUnitProjectEvent>
    , IEventHandler<RefreshDataEvent>
    , IEventHandler<UpdateInfoStateEvent>
  {
    void ICommandHandler<GetQrCodeContentCommand>.Handle(GetQrCodeContentCommand command)
    {
      // Settings are read once per call; AutoAddQrCodeToPrint or AutoAddQrCodeToPdf decides
      // whether any content is returned at all.
      var settings = _commandSender.SendAndGetResult<GetSettingsCommand.Setting, GetSettingsCommand>(new GetSettingsCommand(), m => m.ReturnSetting
        );

      // With no InfoId the info comes from the current node of whichever tree is active. If that
      // node is missing or is not an info, ReturnContent is left untouched.
      if (command.InfoId == null)
      {
        if (_isMbViewMode)
        {
          var node = InfoTreeView.CurrentNode;

          if (node != null && node.Tag is InfoModel)
          {
            var info = node.Tag as InfoModel;

            // The payload is the project id, unit project id and info id joined with '|'. A print
            // request checks the print setting, any other request checks the PDF setting, and a
            // disabled setting yields null.
            if (command.IsPrintModal)
            {
              command.ReturnContent = settings.AutoAddQrCodeToPrint ? $"{_projectId}|{_unitProject.Id}|{info.Id}" : null;
            }
            else
            {
              command.ReturnContent = settings.AutoAddQrCodeToPdf ? $"{_projectId}|{_unitProject.Id}|{info.Id}" : null;
            }
          }
        }
        else
        {
          var node = PackageTreeView.CurrentNode;

          if (node != null && node.Tag is InfoModel)
          {
            var info = node.Tag as InfoModel;

            if (command.IsPrintModal)
            {
              command.ReturnContent = settings.AutoAddQrCodeToPrint ? $"{_projectId}|{_unitProject.Id}|{info.Id}" : null;
            }
            else
            {
              command.ReturnContent = settings.AutoAddQrCodeToPdf ? $"{_projectId}|{_unitProject.Id}|{info.Id}" : null;
            }
          }
        }
      }
      else
      {
        // With an explicit InfoId the info is looked up among the unit project's loaded infos
        // rather than in a tree, so it works whichever view mode is active.
        var infos = _commandSender.SendAndGetResult<List<InfoModel>, GetOrLoadInfosCommand>(
          new GetOrLoadInfosCommand { UnitProjectId = _unitProject.Id }, m => m.ReturnInfos);

        var info = infos.XFind(m => m.Id == command.InfoId.Value);

        if (command.IsPrintModal)
        {
          command.ReturnContent = settings.AutoAddQrCodeToPrint ? $"{_projectId}|{_unitProject.Id}|{info.Id}" : null;
        }
        else
        {
          command.ReturnContent = settings.AutoAddQrCodeToPdf ? $"{_projectId}|{_unitProject.Id}|{info.Id}" : null;
        }
      }

    }
    void ICommandHandler<RefreshAllTableCommand>.Handle(RefreshAllTableCommand command)
    {
      // The open cell is saved before both refresh commands, so the infos loaded below are fetched
      // after that save and those refreshes.
      _commandSender.Send(new SaveCellIfOpenCommand());
      _commandSender.Send(new GarroRa.Commands.Mbs.RefreshDataCommand());
      _commandSender.Send(new GarroRa.Commands.UnitProjects.RefreshDataCommand());

      var mergeProgressPath = PathUtils.GetReplaceProjectProfileFilePath();

      var unitProjectInfos = _commandSender.SendAndGetResult<List<InfoModel>, GetOrLoadInfosCommand>(
        new GetOrLoadInfosCommand { UnitProjectId = _unitProject.Id }, m => m.ReturnInfos);

      // Each info is processed in turn: its Table file, then its BaoYan and YuanShi files if
      // present. Each file is loaded into one shared cell, refreshed, and saved back. The id of
      // each finished info is written to a history so an interrupted run can resume.
      ProgressTaskForm.Start("正在替换概况信息...", true, (XAction<int, string> progressReport, XFunc<bool> checkCancel, Form form) =>
      {
        var index = 0;
        var total = unitProjectInfos.Count;

        // Settings are fetched once inside the job and captured by refreshMbRandom, so every info
        // in this run uses the same values.
        var appSetting = _commandSender.SendAndGetResult<GetSettingsCommand.Setting, GetSettingsCommand>(new GetSettingsCommand(), m => m.ReturnSetting);

        //刷新基表-随机数
        var refreshMbRandom = new XAction<InfoModel, AxCell>((info, cell) =>
        {
          //填充时间
          if (appSetting.AutoFillCurrentDataTime)
          {
            _commandSender.Send(new BraroRia.Commands.Common.FillDateTimeCommand { Cell = cell });
          }

          //同步表格-> 将参考资料配置项填充到表格
          _cellFillProjectDefaultSettingAction.Invoke(cell, true);

          // Date filling and project defaults are applied to every info. Everything after this
          // point runs only for official Mb infos when ReBuildRandom is requested.
          if (!info.OfficialMb)
            return;

          if (command.ReBuildRandom)
          {
            var mbInfoModel = _commandSender.SendAndGetResult<
              GetMbInfoByNodeIdCommand.MbInfoModel,
              GetMbInfoByNodeIdCommand>(
              new GetMbInfoByNodeIdCommand { MbNodeId = info.MbNodeId },
              m => m.ReturnMbInfo);

            // If no Mb info or Mb node can be resolved, the random refill is skipped and the cell
            // keeps only the date and default fills.
            var mbNode = mbInfoModel?.MbNode;

            if (mbNode == null)
            {
              return;
            }

            var randomFailNumberIcon = GarroRa.Utils.BizUtils.GetRandomFailNumberIcon(appSetting.FailNumberIcon);

            //如果是检验批或施工基本表
            if (mbNode.NodeType == MbNodeType.Jian || mbNode.NodeType == MbNodeType.Shi)
            {
              // Each percent source calls Next with end + 1. For example, a start of 80 and an end
              // of 95 passes a bound of 96, so with an exclusive upper bound, as in System.Random,
              // 95 itself can be drawn.
              _commandSender.Send(new BraroRia.Commands.Common.FillRandomCommand(cell, RandomFillingRangeType.HasValueCells,
                () =>
                  RandomUtils.CreateRandom().Next(appSetting.RandomPassPercentStart,
                    appSetting.RandomPassPercentEnd + 1),
                appSetting.RandomDecimalDigits,
                appSetting.RandomLess2DecimalDigits,
                appSetting.AveragePassRateDecimalDigits,
                null,
                appSetting.RandomPassPercentStart > 0,
                appSetting.JianTFCheckRecordFormat,
                () => RandomUtils.CreateRandom().Next(appSetting.TFPrimaryProjectRandomQualifiedPercentStart,
                  appSetting.TFPrimaryProjectRandomQualifiedPercentEnd + 1),
                () => RandomUtils.CreateRandom().Next(appSetting.TFCommonProjectRandomQualifiedPercentStart,
                  appSetting.TFCommonProjectRandomQualifiedPercentEnd + 1),
                null,
                null,
                appSetting.JianPrimaryProjectCheckRecordFormatAll,
                appSetting.JianGeneralProjectCheckRecordFormatAll,
                appSetting.JianPrimaryProjectCheckResultFormatAll,
                appSetting.JianGeneralProjectCheckResultFormatAll,
                appSetting.JianPrimaryProjectCheckRecordFormat,
                appSetting.JianGeneralProjectCheckRecordFormat,
                appSetting.JianPrimaryProjectCheckResultFormat,
                appSetting.JianGeneralProjectCheckResultFormat,
                appSetting.JianPrimaryProjectUnCheckResult,
                appSetting.JianGeneralProjectUnCheckResult,
                randomFailNumberIcon,
                appSetting.NoPassMultiple));
              // After filling, UpdatePZHGLCommand runs with 2 and CalculateAll recomputes the
              // cell, so formulas reflect the new random values before the caller saves.
              _commandSender.Send(new BraroRia.Commands.Common.UpdatePZHGLCommand(cell, 2));

              //计算
              cell.CalculateAll();
            }
          }
        });

        // A non-empty history means an earlier run wrote progress that was never cleared. The user
        // is asked on the UI thread whether to resume, and a No empties continueAtId so every info
        // is processed again.
        var continueAtId = ReadReplaceProjectProfileHistory();
        if (!string.IsNullOrEmpty(continueAtId))
        {
          var result = DialogResult.No;
          this.Invoke(() =>
          {
            result = MessageBoxDialog.Show("您上次任务未正常完成，是否继续执行？", "提示",
              MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk);
          });

          if (result != DialogResult.Yes)
          {
            continueAtId = string.Empty;
          }
        }

        // One cell instance is reused for all infos and file types. SetContent replaces its
        // content before each use.
        var cell = CellUtils.GetCell();
        var stop = false;
        // OrderBy here is the SyroRex overload taking a bool. The while loop exists only so a
        // failed info can be retried in place.
        foreach (var info in unitProjectInfos.OrderBy(m => m.SortNo, true))
        {
          var retry = true;
          while (retry)
          {
            retry = false;
            try
            {
              index++;
              // Progress is reported as index out of total, e.g. 3/10 for the third info.
              progressReport.Invoke(NumberUtils.GetPercentage(index, total), $"{index}/{total}");

              if (checkCancel.Invoke()) return;

              // An info whose id text appears in the saved history is skipped. The break leaves
              // only the retry loop, so the foreach moves on to the next info.
              if (!string.IsNullOrEmpty(continueAtId) && continueAtId.Contains(info.Id.ToString()))
              {
                break;
              }

              //替换表格
              var tableBytes = GetFileData(info.Id, InfoCellFileType.Table);
              CellUtils.SetContent(cell, tableBytes);

              // Each file type is refreshed and saved separately. Cancellation is checked after
              // every refresh, so a cancelled run saves nothing for the cell it was working on.
              refreshMbRandom.Invoke(info, cell);

              if (checkCancel.Invoke()) return;

              //保存
              SaveTableCell(info, CellUtils.GetContent(cell));

              //替换报验
              if (info.BaoYanCellFileId != null)
              {
                var baoYanBytes = GetFileData(info.Id, InfoCellFileType.BaoYan);
                if (baoYanBytes != null)
                {
                  CellUtils.SetContent(cell, baoYanBytes);

                  refreshMbRandom.Invoke(info, cell);

                  if (checkCancel.Invoke()) return;

                  //保存
                  SaveBaoYanCell(info, CellUtils.GetContent(cell));
                }
              }

              //替换原始
              if (info.YuanShiCellFileId != null)
              {
                var yuanShiBytes = GetFileData(info.Id, InfoCellFileType.YuanShi);
                if (yuanShiBytes != null)
                {
                  CellUtils.SetContent(cell, yuanShiBytes);

                  refreshMbRandom.Invoke(info, cell);
                  if (checkCancel.Invoke()) return;

                  //保存
                  SaveYuanShiCell(info, CellUtils.GetContent(cell));
                }
              }

              // The history is written only after all of this info's files are saved. A failure
              // partway through therefore leaves the info to be redone on resume.
              WriteReplaceProjectProfileHistory(info.Id.ToString());
            }
            catch (Exception exception)
            {
              _log.Error(exception);

              var result = DialogResult.No;
              this.Invoke(() =>
              {
                result = MessageBoxDialog.Show(exception.Message, "出错了，是否重试继续替换概况信息？", MessageBoxButtons.YesNo,
                  MessageBoxIcon.Hand);
              });

              if (result == DialogResult.Yes)
              {
                // Retrying undoes the increment, so a failure on item 3 of 10 shows 3/10 again
                // rather than 4/10.
                index -= 1;
                retry = true;
              }
              else
              {
                // Declining the retry sets stop, which ends the foreach after the retry loop
                // exits.
                stop = true;
              }
            }
          }

          if (stop)
          {
            break;
          }
        }

        CellUtils.Release(cell);
      }, form =>
      {
        // Each of the three completion callbacks clears the history and calls FinishAction, so the
        // resume prompt only appears after a run that ended without reaching any of them.
        ClearReplaceProjectProfileHistory();

        command.FinishAction?.Invoke();
      }, (exception, form) =>
      {
        ClearReplaceProjectProfileHistory();
        MessageBoxDialog.Show(exception.Message, "出错了，请重新替换！", MessageBoxButtons.OK, MessageBoxIcon.Hand);
        _log.Error(exception);
        command.FinishAction?.Invoke();
      }, form =>
      {
        ClearReplaceProjectProfileHistory();
        command.FinishAction?.Invoke();
      }, _log);
    }

    void ICommandHandler<ShowCurrentNodePropertyEditCommand>.Handle(ShowCurrentNodePropertyEditCommand command)
    {
      List<TreeNode> selectedNodes = null;
      if (_isMbViewMode)
      {
        selectedNodes = InfoTreeView.SelectedNodes;
      }
      else
      {
        selectedNodes = PackageTreeView.SelectedNodes;
      }

      // The first selected node supplies the text prefilled in the rename dialog.
      if (selectedNodes?.Count <= 0)
      {
        throw new BizException("请选择节点");
      }

      string old = string.Empty;

      foreach (var node in selectedNodes)
      {
        if (node.Tag is InfoModel)
        {
          old = ((InfoModel)node.Tag).Title;
        }
        else if (node.Tag is FolderModel)
        {
          old = ((FolderModel)node.Tag).Name;
        }
        else if (node.Tag is InfoPackageModel)
        {
          old = ((InfoPackageModel)node.Tag).Name;
        }

        // This break makes the loop read only the first node, whatever its tag type.
        break;
      }

      using (var dialog = new EditTextDialog("重命名", "名称", old, newTitle =>
             {
               // The validator rejects null, empty and whitespace-only names before the dialog
               // closes.
               if (string.IsNullOrEmpty(newTitle?.Trim()))
               {
                 throw new BizException("名称不能为空！");
               }
             }))
      {
        dialog.StartPosition = FormStartPosition.CenterParent;
        if (dialog.ShowDialog(this) == DialogResult.OK)
        {
          // The trimmed name is applied to every selected node, so a multi-selection ends up with
          // identical names.
          var newTitle = dialog.Content?.Trim();

          ProgressTaskForm.Start("正在重命名,请稍候...", false,
            (XAction<int, string> progressReport, XFunc<bool> checkCancel, Form form) =>
            {
              foreach (var node in selectedNodes)
              {
                // The progress value is -1 and the node's text is shown as the message.
                progressReport.Invoke(-1, node.Text);
                // In Mb view, only info and folder nodes are valid; in package view, only package
                // and info nodes. Anything else throws and ends the job.
                if (_isMbViewMode)
                {
                  if (node.Tag is InfoModel)
                  {
                    RenameInfoNode(node, newTitle);
                  }
                  else if (node.Tag is FolderModel)
                  {
                    RenameFolderNode(node, newTitle);
                  }
                  else
                  {
                    throw new Exception("节点数据类型超出范围");
                  }
                }
                else
                {
                  if (node.Tag is InfoPackageModel)
                  {
                    RenamePackageNode(node, newTitle);
                  }
                  else if (node.Tag is InfoModel)
                  {
                    RenamePackageInfoNode(node, newTitle);
                  }
                  else
                  {
                    throw new Exception("node.Tag超出范围");
                  }
                }
              }

              progressReport.Invoke(100, "");
            }, null, null, null, _log);
        }
      }
    }

    #region 实例对象

    void ICommandHandler<GetCurrentViewModeCommand>.Handle(GetCurrentViewModeCommand command)
    {
      // Mb view takes precedence. If neither flag is set, ReturnMode is left as the caller set it.
      if (_isMbViewMode)
      {
        command.ReturnMode = GetCurrentViewModeCommand.ViewMode.Mb;
      }
      else if (_isPackageMode)
      {
        command.ReturnMode = GetCurrentViewModeCommand.ViewMode.Package;
      }
    }

    void ICommandHandler<QueryInfoPackageCommand>.Handle(QueryInfoPackageCommand command)
    {
      var packages = _commandSender.SendAndGetResult<List<InfoPackageModel>, GetOrLoadPackagesCommand>(
        new GetOrLoadPackagesCommand { UnitProjectId = _unitProject.Id }, m => m.ReturnPackages);

      // Returns all of the unit project's packages built from the given table package, or null if
      // the package list is null.
      command.ReturnValue = packages?.FindAll(m => m.TablePackageId == command.TablePackageId);
    }

    void ICommandHandler<RefreshInfoNodeCommand>.Handle(RefreshInfoNodeCommand command)
    {
      // Both trees are searched, because the same info can appear in each. The first match in each
      // tree gets fresh text, with the second argument telling GetInfoNodeText which tree it is
      // for.
      this.Invoke(() =>
      {
        foreach (var node in InfoTreeView.GetAllNodes())
        {
          if (node.Tag is InfoModel info && info.Id == command.InfoId)
          {
            node.Text = GetInfoNodeText(info, false);

            // The table is reopened only if the matching node is that tree's current node and that
            // tree's mode is active.
            if (InfoTreeView.CurrentNode == node && _isMbViewMode)
            {
              ReOpenInfoNode(node, InfoCellFileType.Table);
            }

            break;
          }
        }

        foreach (var node in PackageTreeView.GetAllNodes())
        {
          if (node.Tag is InfoModel info && info.Id == command.InfoId)
          {
            node.Text = GetInfoNodeText(info, true);

            if (PackageTreeView.CurrentNode == node && _isPackageMode)
            {
              ReOpenInfoNode(node, InfoCellFileType.Table);
            }

            break;
          }
        }
      });
    }

    #endregion

    #region 定向监听的领域事件

    void IEventHandler<ChangeUnitProjectEvent>.Handle(ChangeUnitProjectEvent @event)
    {
      // The event's new unit project is opened, with true passed as the second argument.
      OpenUnitProject(@event.NewUnitProject, true);
    }

    void IEventHandler<OpenUnitProjectEvent>.Handle(OpenUnitProjectEvent @event)
    {
      var permission = _commandSender.SendAndGetResult<UnitProjectPermissionModel,
        GetUnitProjectPermissionCommand>(new GetUnitProjectPermissionCommand { UnitProjectId = _unitProject.Id }, m => m.ReturnPermission);

      // A read-only permission disables both menus; otherwise both are re-enabled, so switching
      // projects restores them.
      if (permission.ReadOnly)
      {
        InfoMenu.Enabled = false;
        PackageMenu.Enabled = false;
      }
      else
      {
        InfoMenu.Enabled = true;
        PackageMenu.Enabled = true;
      }

      // Only the tree for the active mode is loaded.
      if (_isMbViewMode)
      {
        LoadInfoTreeNodes(false);
      }
      else
      {
        LoadPackageTreeNodes();
      }
    }

    void IEventHandler<ChangeMbNodeEvent>.Handle(ChangeMbNodeEvent @event)
    {
      // A reload happens only when the node's id or its OfficialMb flag changes; two null nodes
      // compare equal and cause none.
      if (_currentMbNode?.Id != @event.Node?.Id ||
          _currentMbNode?.OfficialMb != @event.Node?.OfficialMb)
      {
        _currentMbNode = @event.Node;
        LoadInfoTreeNodes(false);
      }
    }

    void IEventHandler<ChangePackageNodeEvent>.Handle(ChangePackageNodeEvent @event)
    {
      // Both values are stored before reloading, because LoadPackageTreeNodes and
      // ShowAddingProgressBar run after them.
      _currentTablePackage = @event.Package;
      _currentTablePackageMbNode = @event.MbNode;

      LoadPackageTreeNodes();
      ShowAddingProgressBar();
    }

    void IEventHandler<RefreshDataEvent>.Handle(RefreshDataEvent @event)
    {
      // The current unit project is opened again, with true passed as the second argument.
      OpenUnitProject(_unitProject, true);
    }

    void IEventHandler<UpdateInfoStateEvent>.Handle(UpdateInfoStateEvent @event)
    {
      // Events for another unit project, or with no unit project id, are ignored. So are events
      // arriving when neither view mode is active.
      if (@event.UnitProjectId == null || @event.UnitProjectId.Value != _unitProject.Id)
        return;

      MyTreeView treeView;
      if (_isMbViewMode)
      {
        treeView = InfoTreeView;
      }
      else if (_isPackageMode)
      {
        treeView = PackageTreeView;
      }
      else return;

      // The search finds the first node whose tag is an info with the event's id; folder and
      // package nodes never match.
      var infoNode = treeView.GetAllNodes().XFind(node =>
      {
        var info = node.Tag as InfoModel;
        if (info == null)
        {
          return false;
        }
        else if (info.Id == @event.InfoId)
        {
          return true;
        }
        else return false;
      });

      if (infoNode != null)
      {
        var info = infoNode.Tag as InfoModel;

        this.Invoke(() =>
        {
          // Node text is rebuilt on the UI thread. The table is reopened only when this node is
          // the one open in the center form.
          infoNode.Text = GetInfoNodeText(info, _isPackageMode);

          if (infoNode == _centerFormOpenNode)
          {
            ReOpenInfoNode(infoNode, InfoCellFileType.Table);
          }
        });
      }
    }

    #endregion
  }

}
