/*
 * Holds the unit-project form's menu handlers for exporting selected tree nodes to XML, Excel and
 * PDF, uploading space examples, reordering packages, and the owner-draw handler that paints an
 * attachment icon on info nodes. Most handlers first send SaveCellIfOpenCommand so a cell being
 * edited is saved before data is read. They then collect InfoModel nodes from the info tree or the
 * package tree and pass them to shared helpers such as OutputExcel, ExportXmlDialog,
 * LoadingTaskForm or ProgressTaskForm. The XML export sets shared TemplateUtils values before the
 * dialog opens and resets them after it closes, so those calls have to stay paired around the
 * dialog.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Security.Cryptography;
using System.Threading;
using System.Windows.Forms;
using SyroRex.Bus;
using SyroRex.Delegates;
using SyroRex.Exceptions;
using SyroRex.Extensions;
using SyroRex.Logging;
using SyroRex.WinForm.Forms;
using SyroRex.WinForm.UserControls;
using BraroRia.Utils;
using WelvoZo.Commands.CenterForms;
using WelvoZo.Commands.CenterForms.Cells;
using GarroRa.Commands.Apis.Info;
using GarroRa.Commands.Apis.SpaceSelfExample;
using GarroRa.Commands.AppSettings;
using GarroRa.Commands.InfoChangedCells;
using GarroRa.Commands.UnitProjects;
using GarroRa.Commands2.Commons;
using GarroRa.Commands2.InfoDatas;
using GarroRa.Commands2.Mains;
using GarroRa.Commands2.Stations;
using GarroRa.Commands2.UnitProjectDatas;
using GarroRa.Events.Mains;
using GarroRa.Events.Mbs;
using GarroRa.Events.Packages;
using GarroRa.Events2.Commons;
using GarroRa.Events2.InfoDatas;
using GarroRa.Events2.Projects;
using GarroRa.Events2.SpaceExamples;
using GarroRa.Forms.Common;
using GarroRa.Models;
using GarroRa.Utils;
using PrintCommand = GarroRa.Commands2.Commons.PrintCommand;

namespace GarroRa.Forms
{
    /// <summary>
    /// 项目Form
    /// </summary>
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
        #region private method

        /// <summary>
        /// 上传空间示例
        /// </summary>
        /// <param name="infos"></param>
        private void AddSpaceLi(List<InfoModel> infos)
        {
            // A null or empty list returns at once, so no loading form opens and no ChangeEvent is
            // published.
            if ((infos?.Count ?? 0) <= 0)
            {
                return;
            }

            // The delegate runs inside the loading form and gets a progress reporter. The second,
            // empty delegate means nothing extra runs once the work is done.
            LoadingTaskForm.Start("上传空间示例...", false, delegate (Action<string> progressReport, XFunc<bool> checkCancel, Form form)
            {
                // Holds the latest count from GetFileCountCommand. Its starting value is never
                // read, because the loop sleeps and queries before it tests the count.
                var c = 0;
                // Polls about once a second and leaves only when the reported file count is zero
                // or negative. Uploading starts only after that, and the loop has no count limit
                // or timeout of its own.
                while (true)
                {
                    //等待1秒
                    Thread.Sleep(1000);
                    //获得示例文件数量
                    c = _commandSender.SendAndGetResult<int, GetFileCountCommand>(new GetFileCountCommand(), m => m.ReturnAmount);
                    // A count of 3 keeps waiting; a count of 0 breaks out and starts the uploads.
                    if (c <= 0)
                    {
                        break;
                    }
                }

                //总数
                var total = infos.Count;

                // Counts successful uploads. It serves both the progress text and the test in the
                // finally block.
                var i = 0;

                // The try/finally lets a failed upload still publish the change event for the
                // uploads that went through before it.
                try
                {
                    // Uploads run one after another, in list order, with one
                    // AddSpaceSelfExampleCommand per info.
                    foreach (var info in infos)
                    {
                        // The returned example model is not used here; the call is made for its
                        // effect.
                        _commandSender.SendAndGetResult<SpaceSelfExampleModel, AddSpaceSelfExampleCommand>(new AddSpaceSelfExampleCommand()
                        {
                            InfoId = info.Id,
                        }, m => m.ReturnExample);
                        // The counter goes up only after the command returns. With 5 infos the
                        // text reads 1/5, 2/5 and so on up to 5/5.
                        i++;
                        //报告进度
                        progressReport($"上传空间示例({i}/{total})");
                    }
                }
                finally
                {
                    // The event goes out only if at least one upload finished. If the second of
                    // three uploads throws, i is 1, the event is still published, and the
                    // exception then propagates.
                    if (i > 0)
                    {
                        //发布变更通知事件
                        _eventPublisher.Publish(new ChangeEvent()
                        {
                            DateTime = DateTime.Now,
                        });
                    }
                }
            }, delegate (Form form)
            {
            }, log: _log);
        }

        /// <summary>
        /// 上传空间示例
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PackageUploadSpaceLiMenuItem_Click(object sender, EventArgs e)
        {
            // Uses the package tree's multi-selection, so one click can upload for several info
            // nodes.
            var selNodes = PackageTreeView.SelectedNodes;
            // Selecting nothing raises a BizException instead of returning quietly, so the handler
            // calling this one receives the message.
            if ((selNodes?.Count ?? 0) <= 0)
            {
                throw new BizException("请选择节点");
            }
            //保存单元格
            _commandSender.Send(new SaveCellIfOpenCommand());
            // Only nodes tagged with InfoModel are kept. Package nodes in the selection are
            // skipped, not expanded into their children.
            var infos = new List<InfoModel>();
            foreach (var selNode in selNodes)
            {
                if (selNode.Tag is InfoModel info)
                {
                    infos.Add(info);
                }
            }
            // If the selection held only package nodes, the list is empty and AddSpaceLi returns
            // without doing anything.
            AddSpaceLi(infos);
        }

        /// <summary>
        /// 输出xml
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OutputXmlMenu_Click(object sender, EventArgs e)
        {
            //保存单元格
            _commandSender.Send(new SaveCellIfOpenCommand());
            // Collects the ids of the selected info nodes as strings for the export dialog. Nodes
            // whose tag is not an InfoModel, such as folders, add nothing.
            var infoIds = new List<string>();
            foreach (var selNode in InfoTreeView.SelectedNodes)
            {
                if (selNode.Tag is InfoModel info)
                {
                    infoIds.Add(info.Id.ToString());
                }
            }
            //设置工程特定参数
            SetTemplateSpecialFixedParameter();
            // GetExportNodes supplies the full print-node tree. The filter below reduces it to
            // nodes that can produce XML.
            var nodes = GetExportNodes();
            var list = new List<PrintNodeModel>();
            //过滤有没有导出的
            foreach (var node in nodes)
            {
                // Branches that end up with no exportable table return null and are left out of
                // the list given to the dialog.
                var n = FilterXmlPrintNodes(node);
                if (n != null)
                {
                    list.Add(n);
                }
            }
            // The dialog gets the command sender, event publisher and log factory, plus
            // GetMbXmlTemplate and GetInfoSerialNumber as callbacks. The using block disposes it
            // once the modal dialog closes.
            using (var dialog = new ExportXmlDialog(_commandSender, _eventPublisher, _logFactory, list, infoIds, GetMbXmlTemplate, GetInfoSerialNumber))
            {
                dialog.StartPosition = FormStartPosition.CenterScreen;
                // ShowDialog blocks until the user closes the dialog, so the template reset below
                // runs only after the export is over.
                dialog.ShowDialog(this);
            }
            //重置模板的数据
            TemplateUtils.Reset();
        }

        /// <summary>
        /// 设置模板的特定参数
        /// </summary>
        private void SetTemplateSpecialFixedParameter()
        {
            // Loads the unit project's link values as a dictionary keyed by string codes. When the
            // result is null, every lookup below passes null into TemplateUtils through the
            // null-conditional operator.
            var linkDict = _commandSender.SendAndGetResult<Dictionary<string, string>, GetOrLoadLinksCommand>(new GetOrLoadLinksCommand()
            {
                UnitProjectId = _unitProject.Id
            }, m => m.ReturnLinks);
            // Sets the two unit-project values straight from the current _unitProject, not from
            // the link dictionary.
            TemplateUtils.SetValue("DWGCID", _unitProject.Id.ToString().ToGuid());
            TemplateUtils.SetValue("DWGCMC", _unitProject.Name);
            // 设置模板里面的特定填报数据
            TemplateUtils.SetValue("GCMC", linkDict?.GetValue("a100"));
            TemplateUtils.SetValue("SGXKZH", linkDict?.GetValue("a108"));
            TemplateUtils.SetValue("GCBM", linkDict?.GetValue("a122"));
            TemplateUtils.SetValue("DWGCBM", linkDict?.GetValue("a123"));
            TemplateUtils.SetValue("SGDW", linkDict?.GetValue("a201"));
            TemplateUtils.SetValue("JLDW", linkDict?.GetValue("a401"));
            TemplateUtils.SetValue("JSDW", linkDict?.GetValue("a501"));
            TemplateUtils.SetValue("KCDW", linkDict?.GetValue("a601"));
            TemplateUtils.SetValue("SJDW", linkDict?.GetValue("a701"));
        }

        /// <summary>
        /// 导出excel（无目录结构）
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OutputExcelSingleMenu_Click(object sender, EventArgs e)
        {
            // Builds a flat list with no folder levels. A selected folder adds only its direct
            // InfoModel children, and a selected info node adds itself.
            var nodes = new List<TreeNode>();
            foreach (var selNode in InfoTreeView.SelectedNodes)
            {
                if (selNode.Tag is FolderModel)
                {
                    foreach (TreeNode childNode in selNode.Nodes)
                    {
                        if (childNode.Tag is InfoModel)
                        {
                            // The Contains check stops duplicates when a folder and one of its
                            // children are both selected. Selecting folder F and its child A lists
                            // A only once.
                            if (!nodes.Contains(childNode))
                            {
                                nodes.Add(childNode);
                            }
                        }
                    }
                }
                else if (selNode.Tag is InfoModel)
                {
                    if (!nodes.Contains(selNode))
                    {
                        nodes.Add(selNode);
                    }
                }
            }
            // Returns without exporting when the selection holds no info nodes at all, for example
            // only empty folders.
            if (nodes.Count <= 0)
            {
                return;
            }
            // Sorts the collected nodes before OutputExcel receives them.
            SortInfoTreeNode(nodes);
            // The callback gets each exported node and moves the tree selection to it so the user
            // can see which item is being processed.
            OutputExcel(nodes, node =>
            {
                //回显所有到前面
                this.Invoke(() =>
                {
                    // Finds the node by its Name key anywhere in the tree, to make sure it is
                    // still present before it becomes the current node.
                    var ns = InfoTreeView.Nodes.Find(node.Name, true);
                    if (ns?.Length > 0)
                    {
                        // When the node is already current, clearing it first turns the next call
                        // into a real change of the current node, not a repeat of the same node.
                        if (InfoTreeView.CurrentNode == node)
                        {
                            InfoTreeView.SetCurrentNode(null, true);
                        }
                        InfoTreeView.SetCurrentNode(node, true);
                    }
                });
            });
        }

        /// <summary>
        /// 导出excel（同层级节点）
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OutputExcelSameLevelMenu_Click(object sender, EventArgs e)
        {
            // Gathers the siblings of the current node: every InfoModel under the same parent,
            // whether or not it is selected.
            var nodes = new List<TreeNode>();
            // Reads CurrentNode.Parent, so the handler expects the info tree to have a current
            // node.
            if (InfoTreeView.CurrentNode.Parent != null)
            {
                foreach (TreeNode childNode in InfoTreeView.CurrentNode.Parent.Nodes)
                {
                    if (childNode.Tag is InfoModel)
                    {
                        if (!nodes.Contains(childNode))
                        {
                            nodes.Add(childNode);
                        }
                    }
                }
            }
            else
            {
                //顶级没有目录了
                foreach (TreeNode selNode in InfoTreeView.Nodes)
                {
                    if (selNode.Tag is FolderModel)
                    {
                        foreach (TreeNode childNode in selNode.Nodes)
                        {
                            if (childNode.Tag is InfoModel)
                            {
                                if (!nodes.Contains(childNode))
                                {
                                    nodes.Add(childNode);
                                }
                            }
                        }
                    }
                    else if (selNode.Tag is InfoModel)
                    {
                        if (!nodes.Contains(selNode))
                        {
                            nodes.Add(selNode);
                        }
                    }
                }
            }
            // An empty result, for example a parent holding only folders, ends the handler without
            // calling OutputExcel.
            if (nodes.Count <= 0)
            {
                return;
            }
            SortInfoTreeNode(nodes);
            // Uses the same selection callback as the flat export, run on the UI thread through
            // Invoke.
            OutputExcel(nodes, node =>
            {
                //回显所有到前面
                this.Invoke(() =>
                {
                    var ns = InfoTreeView.Nodes.Find(node.Name, true);
                    if (ns?.Length > 0)
                    {
                        if (InfoTreeView.CurrentNode == node)
                        {
                            InfoTreeView.SetCurrentNode(null, true);
                        }
                        InfoTreeView.SetCurrentNode(node, true);
                    }
                });
            });
        }

        /// <summary>
        /// 【套餐】输出pdf
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PackageOutputPdfMenuItem_Click(object sender, EventArgs e)
        {
            //获得状态
            var state = _commandSender.SendAndGetResult<GetStationStateCommand.StateModel, GetStationStateCommand>(new GetStationStateCommand(), m => m.ReturnState);
            //判断是不是没有连接云端，并且处于试用期间或已过期
            if (state.IsNotLocalAndTrialOrExpired)
            {
                // Chooses the title of the tip dialog by whether the station is on a trial package
                // or has expired, then stops before any export dialog opens.
                string title = state.IsTrialPackage ? "试用期间" : "软件过期";
                new CannotPrintTipsDialog(title + "不能导出!").ShowDialog();
                return;
            }
            //当前选择的节点
            var selNode = PackageTreeView.CurrentNode;
            // Only the package tree's current node counts; the multi-selection is ignored for PDF
            // output.
            if (selNode == null)
            {
                return;
            }
            // Package nodes and other non-info nodes are ignored, because the PDF name and QR
            // content need an InfoModel.
            if (!(selNode.Tag is InfoModel))
            {
                return;
            }
            var info = selNode.Tag as InfoModel;//当前选中的分部分项
            // The settings are read only to decide whether a QR code goes into the PDF.
            var setting = _commandSender.SendAndGetResult<GetSettingsCommand.Setting, GetSettingsCommand>(new GetSettingsCommand(), m => m.ReturnSetting);//配置信息
            //保存单元格
            _commandSender.Send(new SaveCellIfOpenCommand());
            //显示导出Pdf弹窗
            _commandSender.Send(new ShowExportPdfCommand()
            {
                DefaultName = PathUtils.ClearFileNameInvalidChars(info.Title),
                SigleColor = true,//单色打印（默认选中）
                QrCodeContent = setting.AutoAddQrCodeToPdf ? $"{_projectId}|{_unitProject.Id}|{info.Id}" : null,//二维码内容
            });
        }

        /// <summary>
        /// 【套餐】输出Xml
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PackageOutputXmlMenuItem_Click(object sender, EventArgs e)
        {
            //保存单元格
            _commandSender.Send(new SaveCellIfOpenCommand());
            // Collects the ids of the selected InfoModel nodes, the same way as the XML menu of
            // the info tree.
            var infoIds = new List<string>();
            foreach (var selNode in InfoTreeView.SelectedNodes)
            {
                if (selNode.Tag is InfoModel info)
                {
                    infoIds.Add(info.Id.ToString());
                }
            }
            //设置工程特定参数
            SetTemplateSpecialFixedParameter();
            // From here on the steps match OutputXmlMenu_Click: set the template parameters,
            // filter the export nodes, show the dialog, then reset the template data.
            var nodes = GetExportNodes();
            var list = new List<PrintNodeModel>();
            //过滤有没有导出的
            foreach (var node in nodes)
            {
                var n = FilterXmlPrintNodes(node);
                if (n != null)
                {
                    list.Add(n);
                }
            }
            using (var dialog = new ExportXmlDialog(_commandSender, _eventPublisher, _logFactory, list, infoIds, GetMbXmlTemplate, GetInfoSerialNumber))
            {
                dialog.StartPosition = FormStartPosition.CenterScreen;
                dialog.ShowDialog(this);
            }
            //重置模板的数据
            TemplateUtils.Reset();
        }

        /// <summary>
        /// 过滤输出xml的节点
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        private PrintNodeModel FilterXmlPrintNodes(PrintNodeModel node)
        {
            // A null input gives a null result, so the recursion can pass child entries through
            // without a separate check.
            if (node == null)
            {
                return null;
            }
            // A table with no XmlTemplateId cannot produce XML and is dropped from the tree.
            if (node.IsTable && !node.XmlTemplateId.HasValue)
            {
                return null;
            }
            // Builds a new node instead of reusing the input. It wires this form's QR, refresh and
            // printed callbacks, keeps Id and Title, and starts with an empty child list filled
            // below.
            var result = new PrintNodeModel(node.Info, node.InfoMbNode,
                CreateInfoPrintQrCodeFunc, CreateInfoPdfQrCodeFunc,
                CreateRefreshPrimaryTableBeforeOpenNode, CreateRefreshBaoYanTableBeforeOpenNode, CreateRefreshYuanShiTableBeforeOpenNode,
                CreateInfoPrintedAction, node.Title)
            {
                Id = node.Id,
                Title = node.Title,
                ChildNodes = new List<PrintNodeModel>(),
            };
            // A table that passed the template check is returned with an empty ChildNodes list.
            // Only non-table nodes are filtered further.
            if (!node.IsTable)
            {
                //对象类型，需要过滤导出的子节点
                if (!(node.ChildNodes?.Count > 0))
                {
                    return null;
                }
                // Filters children recursively. A folder holding one table with a template and one
                // without keeps only the first.
                foreach (var childNode in node.ChildNodes)
                {
                    var cn = FilterXmlPrintNodes(childNode);
                    if (cn == null)
                    {
                        continue;
                    }
                    result.ChildNodes.Add(cn);
                }
                // A non-table node whose children were all filtered out is removed too, so empty
                // branches never reach the export dialog.
                if (!(result.ChildNodes.Count > 0))
                {
                    return null;
                }
            }
            return result;
        }

        /// <summary>
        /// 【套餐】输出excel（无目录结构）
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PackageOutputExcelSingleMenuItem_Click(object sender, EventArgs e)
        {
            // Same approach as the flat info-tree export, except that selected package nodes
            // contribute their direct InfoModel children.
            var nodes = new List<TreeNode>();
            foreach (var selNode in PackageTreeView.SelectedNodes)
            {
                if (selNode.Tag is InfoPackageModel)
                {
                    foreach (TreeNode childNode in selNode.Nodes)
                    {
                        if (childNode.Tag is InfoModel)
                        {
                            if (!nodes.Contains(childNode))
                            {
                                nodes.Add(childNode);
                            }
                        }
                    }
                }
                else if (selNode.Tag is InfoModel)
                {
                    if (!nodes.Contains(selNode))
                    {
                        nodes.Add(selNode);
                    }
                }
            }
            // Returns when the selection yields no info nodes, for example packages with no
            // children.
            if (nodes.Count <= 0)
            {
                return;
            }
            SortInfoTreeNode(nodes);
            // The callback moves the package tree's selection to each exported node, on the UI
            // thread through Invoke.
            OutputExcel(nodes, node =>
            {
                //回显所有到前面
                this.Invoke(() =>
                {
                    var ns = PackageTreeView.Nodes.Find(node.Name, true);
                    if (ns?.Length > 0)
                    {
                        // Clearing the node first, when it is already current, makes the next call
                        // a real change of the current node, as in the info-tree handlers.
                        if (PackageTreeView.CurrentNode == node)
                        {
                            PackageTreeView.SetCurrentNode(null, true);
                        }
                        PackageTreeView.SetCurrentNode(node, true);
                    }
                });
            });
        }

        /// <summary>
        /// 【套餐】导出excel（同层级节点）
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PackageOutputExcelSameLevelMenuItem_Click(object sender, EventArgs e)
        {
            var nodes = new List<TreeNode>();
            // Uses the siblings of the current package-tree node. Like the info-tree version, it
            // reads CurrentNode.Parent and so needs a current node.
            if (PackageTreeView.CurrentNode.Parent != null)
            {
                foreach (TreeNode childNode in PackageTreeView.CurrentNode.Parent.Nodes)
                {
                    if (childNode.Tag is InfoModel)
                    {
                        if (!nodes.Contains(childNode))
                        {
                            nodes.Add(childNode);
                        }
                    }
                }
            }
            else
            {
                // At the top level, only package nodes are expanded into their InfoModel children.
                // Top-level nodes of any other kind are not added.
                foreach (TreeNode selNode in PackageTreeView.Nodes)
                {
                    if (selNode.Tag is InfoPackageModel)
                    {
                        foreach (TreeNode childNode in selNode.Nodes)
                        {
                            if (childNode.Tag is InfoModel)
                            {
                                if (!nodes.Contains(childNode))
                                {
                                    nodes.Add(childNode);
                                }
                            }
                        }
                    }
                }
            }
            // Stops when no info nodes were found.
            if (nodes.Count <= 0)
            {
                return;
            }
            SortInfoTreeNode(nodes);
            // The selection callback matches the flat package export.
            OutputExcel(nodes, node =>
            {
                //回显所有到前面
                this.Invoke(() =>
                {
                    var ns = PackageTreeView.Nodes.Find(node.Name, true);
                    if (ns?.Length > 0)
                    {
                        if (PackageTreeView.CurrentNode == node)
                        {
                            PackageTreeView.SetCurrentNode(null, true);
                        }
                        PackageTreeView.SetCurrentNode(node, true);
                    }
                });
            });
        }

        #endregion

        #region draw method

        /// <summary>
        /// 绘制分部分项节点
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void InfoTreeView_DrawNode(object sender, DrawTreeNodeEventArgs e)
        {
            // Draws only for nodes tagged with InfoModel. Other nodes get no extra painting from
            // this handler.
            if (e.Node.Tag != null)
            {
                if (e.Node.Tag is InfoModel)
                {
                    var info = e.Node.Tag as InfoModel;
                    var view = e.Node.TreeView;
                    // Drawing needs the owning tree and its image list; without either, nothing is
                    // painted.
                    if (view == null || view.ImageList == null)
                    {
                        return;
                    }
                    var x = e.Bounds.Left;
                    var y = e.Bounds.Top;
                    // The icon is a square as tall as the node's row, placed at the left edge of
                    // the node's bounds.
                    var size = e.Bounds.Height;
                    if (info.HasAttachment)
                    {
                        // Looks up the image by the key "attachment". If the list has no image
                        // under that key, nothing is drawn.
                        var attachment = view.ImageList.Images["attachment"];
                        if (attachment != null)
                        {
                            var rect = new Rectangle(x, y, size, size);
                            e.Graphics.DrawImage(attachment, rect);
                        }
                        x += size;
                    }
                }
            }
        }

        #endregion

        // Lets the user reorder the top-level package nodes in a drag dialog, saves the new sort
        // numbers, patches the loaded package models and rebuilds the package tree.
        private void PackageAdjustSortMenuItem_Click(object sender, EventArgs e)
        {
            var curNode = PackageTreeView.CurrentNode;
            //具有含套餐的节点
            if (curNode?.Tag is InfoPackageModel)
            {
                var texts = new Dictionary<string, string>();
                // Walks every top-level node of the tree, not only the current one's siblings.
                // Each tag is cast to InfoPackageModel, and Dictionary.Add throws if two packages
                // share an id.
                foreach (TreeNode n in curNode.TreeView.Nodes)
                {
                    var tmpData = (InfoPackageModel)n.Tag;
                    texts.Add(tmpData.Id.ToString(), tmpData.Name);
                }
                var sortedIdList = new List<long>();//已经调整好的id
                // The dialog gets id-to-name pairs and returns the ids in the user's chosen order
                // through SortNoList.
                using (var dialog = new DragNode2AdjustSortNoForm(DragNode2AdjustSortNoForm.NodeStyle.Node, texts))
                {
                    dialog.StartPosition = FormStartPosition.CenterParent;
                    // Cancelling or closing the dialog leaves the order unchanged.
                    if (dialog.ShowDialog(this) != DialogResult.OK)
                    {
                        return;
                    }
                    foreach (var id in dialog.SortNoList)
                    {
                        // Ids come back as the strings used as dictionary keys and are converted
                        // back to long.
                        sortedIdList.Add(Convert.ToInt64(id));
                    }
                }
                // With one id or none there is nothing to reorder, so no command is sent.
                if (sortedIdList.Count <= 1)
                {
                    return;
                }
                ProgressTaskForm.Start("提交更新", false, delegate (XAction<int, string> progressReport, XFunc<bool> checkCancel, Form f)
                {
                    //正在检查数据
                    progressReport(-1, null);
                    // Maps each package id to its new sort number.
                    var newOrderList = new Dictionary<long, int>();
                    {
                        //生成新的id排序
                        var i = 1;
                        foreach (var id in sortedIdList)
                        {
                            newOrderList.Add(id, i++);
                        }
                    }
                    var cmd = new UpdatePackageSortNosCommand()
                    {
                        PackageIdAndSortNos = newOrderList,
                        UnitProjectId = _unitProject.Id,
                    };
                    // Sends every new sort number for this unit project in one command before the
                    // local models are touched.
                    _commandSender.Send(cmd);
                    //更新本地缓存
                    //加载数据源
                    var ps = _commandSender.SendAndGetResult<List<InfoPackageModel>, GetOrLoadPackagesCommand>(new GetOrLoadPackagesCommand()
                    {
                        UnitProjectId = _unitProject.Id,
                    }, m => m.ReturnPackages);
                    foreach (var id in newOrderList.Keys)
                    {
                        // Ids with no matching package in the loaded list are skipped rather than
                        // raising an error.
                        var p = ps.Find(m => m.Id == id);
                        if (p != null)
                        {
                            p.SortNo = newOrderList[id];
                        }
                    }
                    // Rebuilds the package tree after the SortNo values are updated, so the nodes
                    // show the new order.
                    LoadPackageTreeNodes();
                    progressReport(100, null);
                }, delegate (Form f)
                {
                }, log: _log, jobDelay: 500);
            }
        }
    }
}
