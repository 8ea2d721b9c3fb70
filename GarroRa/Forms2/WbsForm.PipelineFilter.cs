using AxCELL50LibU;
using Newtonsoft.Json;
using NLog;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using SyroRex;
using SyroRex.Bus;
using SyroRex.Delegates;
using SyroRex.Extensions;
using SyroRex.Exceptions;
using SyroRex.Utils;
using SyroRex.WinForm;
using SyroRex.WinForm.Dialogs;
using SyroRex.WinForm.Forms;
using WelvoZo.Commands.CenterForms;
using WelvoZo.Commands.CenterForms.Cells;
using GarroRa.Commands;
using GarroRa.Commands.AppSettings;
using GarroRa.Commands.Apis.SpaceSelfExample;
using GarroRa.Commands.Apis.Wbs;
using GarroRa.Commands.InfoChangedCells;
using GarroRa.Commands.PageUrls;
using GarroRa.Events.UnitProjects;
using GarroRa.Handlers;
using GarroRa.Models;
using GarroRa.Models.Wbs;
using GarroRa.Utils;
using Spring.Context;
using Spring.Context.Support;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Commands2 = GarroRa.Commands2;
using Events2 = GarroRa.Events2;

namespace GarroRa.Forms2
{
    /// <summary>
    ///     档案
    /// </summary>
    public partial class WbsForm : Form,
        ICommandHandler<Commands2.Commons.ShowCurrentNodePropertyEditCommand>
        , ICommandHandler<Commands2.WbsForms.CreateInfoCommand>
        , ICommandHandler<Commands2.Commons.ShowBuildBaoYanCommand>
        , ICommandHandler<Commands2.Commons.ShowBuildYuanShiCommand>
        , ICommandHandler<Commands2.Commons.ShowBuildCollectionCommand>
        , ICommandHandler<Commands2.Commons.GetQrCodeContentCommand>
        , ICommandHandler<Commands2.Commons.ShowWbsSelectorCommand>
        , ICommandHandler<Commands2.Commons.ShowUnitProjectSelectCommand>
        , ICommandHandler<Commands2.Commons.PrintCommand>
        , ICommandHandler<Commands2.Commons.OpenUnitProjectInfoCommand>
        , ICommandHandler<Commands2.Mains.ReplacePrimaryTableCellContentCommand>

        , IEventHandler<Events2.Projects.ChangeUnitProjectEvent>
        , IEventHandler<Events2.InfoDatas.UpdateInfoStateEvent>

    {
        /// <summary>
        ///     树子节点
        /// </summary>
        /// <param name="node">项节点</param>
        /// <returns>子节点</returns>
        private static IEnumerable<TreeNode> GetSortedChildren(TreeNode node)
        {
            // Despite the method name, this returns the children in the order Children() gives
            // them and does not sort them here.
            return node.Children();
        }

        /// <summary>
        /// 工序过滤条件，IsPass 用
        /// </summary>
        public List<string> Pipeline { get; set; }

        /// <summary>
        /// Returns true when there is nothing to filter on: an empty pipeline string, or a Pipeline
        /// that is null or has no entries. Otherwise every Pipeline step must be found in the
        /// string.
        /// </summary>
        public bool IsPass(string pipeline)
        {
            if (string.IsNullOrEmpty(pipeline) || Pipeline == null || Pipeline.Count < 1)
            {
                return true;
            }

            // This is a substring test, so each step only has to appear somewhere in the pipeline
            // text. For example, Pipeline ["A","B"] passes "A,B,C" but fails "A,C".
            return Pipeline.All(m => pipeline.Contains(m));
        }

        /// <summary>
        /// Creates the given folders in one call, under the parent of the first one, while a
        /// progress dialog is shown. The tree is reloaded only if the call succeeds.
        /// </summary>
        private void CreateWbsFolderBoth(List<WbsModel> wbsFolders)
        {
            ProgressTaskForm.Show(() =>
            {
                // A failure is thrown as BizException, so it reaches the completion callback as
                // ex rather than being lost inside the task.
                _commandSender.Send(new Commands2.InfoDatas.CreateWbsFoldersCommand
                {
                    UnitProjectId = _currentUnitProject.Id,
                    ParentNodeId = wbsFolders[0].ParentId,
                    Names = wbsFolders.Select(m => m.Name).ToList()
                });
            }, this as Control,
            (stat, ex) =>
                {
                    // On any exception the reload is skipped. Only BizException shows a message to
                    // the user; other exception types return without any message.
                    if (ex != null)
                    {
                        if (ex is BizException exception)
                        {
                            MessageBoxDialog.Show(this, exception.Message);
                        }

                        return;
                    }

                    // This runs only after the create step has succeeded, so the tree is rebuilt
                    // to show the new folders.
                    ReloadNodes();
                });
        }
    }
}
