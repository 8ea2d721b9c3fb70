/*
 * Handles the WBS form's tool-menu clicks. Most handlers read the tree's current node, check the
 * type of its Tag, and either open a modal dialog or send commands through _commandSender and read
 * back one field of the result. Batch assessment resets the form fields infoModels, success_id,
 * error_id and list_measuredproject_add, then passes WorkWithoutResult to ProgressTaskForm.Start.
 * After Start returns, it reports the counts held in success_id and error_id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using System.Web;
using System.Windows.Forms;
using GarroRa.Commands;
using GarroRa.Commands.Apis;
using GarroRa.Commands.Apis.FolderUnit;
using GarroRa.Commands.Apis.Mb;
using GarroRa.Commands2.Commons;
using GarroRa.Commands2.Mbs;
using GarroRa.Events2.InfoDatas;
using GarroRa.FormWbs1.Common;
using GarroRa.Models;
using GarroRa.Models.Wbs1;
using NYCCPApp.Properties;
using GarroRa.Utils;
using SyroRex;
using SyroRex.Bus;
using SyroRex.Delegates;
using SyroRex.Extensions;
using SyroRex.Logging;
using SyroRex.WinForm.Dialogs;
using SyroRex.WinForm.Forms;
using GarroRa.Forms;

namespace GarroRa.FormWbs1
{
    /// <summary>
    /// wbs主窗口
    /// </summary>
    public partial class WbsForm : Form
        , ICommandHandler<RefreshCommand>
        , ICommandHandler<SearchCommand>
        , ICommandHandler<PrintCommand>
        , ICommandHandler<GetQrCodeContentCommand>
        , ICommandHandler<ShowWbstwoSelectorCommand>
        , ICommandHandler<ShowWbsthreeSelectorCommand>
        , ICommandHandler<ExportSummaryCommand>
        , ICommandHandler<ExportCommand>
        , ICommandHandler<OpenUnitProjectInfoCommand>
        , IEventHandler<UpdateInfoStateEvent>
    {
        /// <summary>
        /// 资料版本历史
        /// </summary>
        private void InfoVerHistoryList_Click(object sender, EventArgs e)
        {
            var currentNode = WbsTreeView.CurrentNode;
            if (currentNode == null) return;
            // Only data nodes have a version history, so folder nodes and untagged nodes are
            // ignored.
            if (!(currentNode.Tag is InfoModel)) return;
            var infoModel = (InfoModel)currentNode.Tag;
            using (var f = new InfoVersionHistoryForm(infoModel.Id))
            {
                f.ShowDialog(this);
            }
        }

        /// <summary>
        /// 切块表规则
        /// </summary>
        private void ToolSjbRules_Click(object sender, EventArgs e)
        {
            var currentNode = WbsTreeView.CurrentNode;
            if (currentNode == null)
            {
                return;
            }
            var nodeText = currentNode.Text;
            if (string.IsNullOrEmpty(nodeText))
            {
                return;
            }
            // This trims the node text down to the keyword plus the digits right after it. For
            // example, "分项施检表12(a)" becomes "施检表12". If the keyword is absent, the full node text
            // is passed unchanged.
            var keyword = "施检表";
            var pos = nodeText.IndexOf(keyword, StringComparison.Ordinal);

            if (pos >= 0)
            {
                var sb = new StringBuilder();
                sb.Append(keyword);
                var next = pos + keyword.Length;
                // The bounds check comes first, so text ending in the keyword stops cleanly. In
                // that case the keyword alone is kept.
                while (next < nodeText.Length && char.IsDigit(nodeText[next]))
                {
                    sb.Append(nodeText[next]);
                    next++;
                }
                nodeText = sb.ToString();
            }

            using (var f = new SplitForm(nodeText))
            {
                f.ShowDialog(this);
            }
        }

        /// <summary>
        /// 导出汇总表
        /// </summary>
        private void ToolExportSummary_Click(object sender, EventArgs e)
        {
            byte[] buff = null;
            // The template node id is a fixed constant rather than something read from the tree.
            // If no node comes back, the user is told that no template is configured.
            var mbNode = _commandSender.SendAndGetResult(new GetMbNodeCommand
            {
                NodeId = 2001898412274098176//固定死，和省处沟通了，规则就是这样的
            }, m => m.ReturnNode);
            if (mbNode != null)
            {
                // A null CellInfoId is treated as 0, so the URL lookup is skipped without any
                // message.
                var cellInfoId = mbNode.CellInfoId ?? 0;
                if (cellInfoId > 0)
                {
                    var cellFileUrl = _commandSender.SendAndGetResult(new GetMbCellFileUrlCommand
                    {
                        CellInfoId = cellInfoId
                    }, m => m.ReturnCellFileUrl);
                    if (cellFileUrl != null)
                    {
                        // DownloadData blocks the UI thread until the file arrives, and it throws
                        // if the request fails.
                        using (var webClient = new WebClient())
                        {
                            buff = webClient.DownloadData(cellFileUrl);
                        }
                    }
                }
            }
            else
            {
                MessageBoxDialog.Show("未配置评定表附表模板");
            }
        }

        /// <summary>
        /// 批量评定
        /// </summary>
        private void BatchPingDing_Click(object sender, EventArgs e)
        {
            var currentNode = WbsTreeView.CurrentNode;
            if (currentNode == null)
            {
                return;
            }
            var allChildNodes = TreeNodeUtils.GetChildNodes(currentNode);
            // A node is kept if its tag is an InfoModel and its parent's tag is a WbsNodeFolder.
            // Every kept node's tag is an InfoModel, so the cast in Mapping holds.
            infoModels = allChildNodes.XFindAll(n => n.Tag is InfoModel && n.Parent.Tag is WbsNodeFolder)
                .Mapping(n => (InfoModel)n.Tag);//获取所有当前文件夹所有资料信息
            // When a single assessment-table data node is selected, it is handled as a batch of
            // one. Any other selection that yields no data nodes leaves the handler without doing
            // anything.
            if (infoModels.Count == 0)
            {
                if (currentNode.Tag is InfoModel && currentNode.Parent.Tag is WbsNodeFolder && currentNode.Text.Contains("评定表"))
                {//如果提取点是单个
                    infoModels.Add((InfoModel)currentNode.Tag);
                }
                else
                {
                    return;//如果提取的不是文件夹，按照原来评定流程走
                }

            }
            var str = "成功获取{0}条，失败{1}条";
            // The result lists are recreated on every click. This stops counts from an earlier run
            // from carrying into this report.
            success_id = new List<long>();
            error_id = new List<string>();
            list_measuredproject_add = new List<MeasuredProjectModel>();
            // The folder id is the selected folder's own id, or the parent folder's id when a data
            // node is selected. It stays 0 for any other tag.
            long singleOrMultiple = 0;//单点还是多点提取标识
            if (currentNode.Tag is WbsNodeFolder)
            {
                singleOrMultiple = ((WbsNodeFolder)currentNode.Tag).Id;//文件夹下按钮多点
            }
            else if (currentNode.Tag is InfoModel)
            {
                singleOrMultiple = ((WbsNodeFolder)currentNode.Parent.Tag).Id;//资料树按钮单点
            }
            var folderUnitPropertyModel = _commandSender.SendAndGetResult(new GetFolderUnitPropertyCommand
            {
                FolderId = singleOrMultiple
            }, m => m.ReturnFolderUnitPropertyModel); //根据文件夹ID查询特殊整体工程信息
            // Per-item success and failure ids are filled in by WorkWithoutResult. The success and
            // error callbacks passed here are empty.
            ProgressTaskForm.Start("批量提取评定数据", false, WorkWithoutResult, f =>
              {
              }, (ex, f) =>
              {
              }, null, _log);

            // With no failures, "无" is logged in place of an empty id list.
            var errorIdStr = error_id.XAny() ? string.Join(",", error_id.ToArray()) : "无";
            _log.Error($"提取失败的资料ID：{errorIdStr}");

            _commandSender.Send(new ShowNotifyCommand()
            {
                Content = string.Format(str, success_id.Count.ToString(), error_id.Count.ToString()),
                IconType=SyroRex.WinForm.Forms.ToastNotifications.IconType.Success,
                DurationSecond = 3
            });
        }
    }
}
