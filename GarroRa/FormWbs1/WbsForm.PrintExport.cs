/*
 * Builds the print dialog for the WBS form and the trees of printable items behind its three tabs.
 * The print handler saves any open table, collects the ids of selected info nodes, and opens a
 * PrintTabForm whose tabs each get a callback that builds nodes on demand. Those callbacks cover
 * the current folder, every WBS, and only signature-completed results. The batch builders group
 * folders by normalized WBS code, recurse through WBS children, and give each info node callbacks
 * for QR content, refresh before opening and print notification.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using SyroRex.Bus;
using SyroRex.Delegates;
using SyroRex.Extensions;
using WelvoZo.Commands.CenterForms;
using GarroRa.Commands.AppSettings;
using GarroRa.Commands2.Commons;
using GarroRa.Commands2.Mbs;
using GarroRa.Commands2.Wbs1Datas;
using GarroRa.Events2.InfoDatas;
using GarroRa.Forms.Common;
using GarroRa.Models;
using GarroRa.Models.Wbs1;

namespace GarroRa.FormWbs1 {

public partial class WbsForm : Form,
    ICommandHandler<RefreshCommand>,
    ICommandHandler<SearchCommand>,
    ICommandHandler<PrintCommand>,
    ICommandHandler<GetQrCodeContentCommand>,
    ICommandHandler<ShowWbstwoSelectorCommand>,
    ICommandHandler<ShowWbsthreeSelectorCommand>,
    ICommandHandler<ExportSummaryCommand>,
    ICommandHandler<ExportCommand>,
    ICommandHandler<OpenUnitProjectInfoCommand>,
    IEventHandler<UpdateInfoStateEvent>
{
    /// <summary>
    /// Settings are read once when the callback is created, not each time it runs. With
    /// AutoAddQrCodeToPdf on, project 7 and info 42 give "7|42"; otherwise the callback returns
    /// null.
    /// </summary>
    private XFunc<string> CreateInfoPdfQrCodeFunc(InfoModel info)
    {
        var setting = _commandSender.SendAndGetResult(new GetSettingsCommand(), m => m.ReturnSetting);
        return () =>
        {
            if (setting.AutoAddQrCodeToPdf)
            {
                return $"{_projectId}|{info.Id}";
            }

            return null;
        };
    }

    /// <summary>
    /// The callback refreshes the info's Table-type cell before the node is opened and returns the
    /// bytes that RefreshBeforeOpenNode produces.
    /// </summary>
    private XFunc<byte[]> CreateRefreshPrimaryTableBeforeOpenNode(InfoModel info) =>
        () => RefreshBeforeOpenNode(info, InfoCellFileType.Table);

    /// <summary>
    /// This is the PDF counterpart, used only by result prints so that signed output is what gets
    /// opened.
    /// </summary>
    private XFunc<byte[]> CreateRefreshPdfBeforeOpenNode(InfoModel info) => () => RefreshBeforeOpenNodePdf(info);

    void ICommandHandler<RefreshCommand>.Handle(RefreshCommand command)
    {
        this.ReloadWbs();
    }

    void ICommandHandler<PrintCommand>.Handle(PrintCommand command)
    {
        //保存当前打开的表格资料
        this._commandSender.Send(new SaveCellIfOpenCommand());
        //当前选中的内容
        var nodeCheckedIds = new List<string>();
        // Only selected nodes whose Tag is an InfoModel count. The single id list built here is
        // shared as CheckedIds by all three tabs.
        if (WbsTreeView.SelectedNodes != null)
        {
            foreach (TreeNode node in WbsTreeView.SelectedNodes)
            {
                if (node.Tag is InfoModel info)
                {
                    nodeCheckedIds.Add(info.Id.ToString());
                }
            }
        }


        // Quick print is built only when the tab asks for it. If the current node is an info, its
        // parent folder is used instead. Only direct children that are infos are collected, so
        // subfolders are skipped. It returns null when there is no current node or no infos, and
        // otherwise wraps the infos in one root named after the folder.
        XFunc<List<PrintNodeModel>> getCurrentNodesFunc = () =>
        {
            var node = this.WbsTreeView.CurrentNode;
            if (node == null)
            {
                return null;
            }

            if (node.Tag is InfoModel)
            {
                node = node.Parent;
            }

            var nodes = node.Nodes.Mapping(m => (TreeNode)m).XFindAll(m => m.Tag is InfoModel)
                .Mapping(m => (InfoModel)m.Tag);

            if (nodes.Count == 0)
            {
                return null;
            }

            var all = new PrintNodeModel(node.Text);
            all.ChildNodes = new List<PrintNodeModel>();
            foreach (var model in nodes)
            {
                var printNode = CreateInfoPrintModel(model);
                all.ChildNodes.Add(printNode);
            }

            return new List<PrintNodeModel>() { all };
        };

        // The three tabs differ only in their node source. The dialog is modal over this form, and
        // the using statement disposes it after it closes.
        FormExtensions.Invoke(this, () =>
        {
            using var form = new PrintTabForm(_commandSender, new List<GarroRa.Forms.Common.PrintTabForm.PrintTabModel>
            {
                new GarroRa.Forms.Common.PrintTabForm.PrintTabModel()
                {
                    Name = "快速打印",
                    GetNodesFunc = getCurrentNodesFunc,
                    CheckedIds = nodeCheckedIds,
                    ExpandAll = true, // 默认展开所有目录
                },
                new GarroRa.Forms.Common.PrintTabForm.PrintTabModel()
                {
                    Name = "批量打印",
                    GetNodesFunc = () => GetExportNodes(),
                    CheckedIds = nodeCheckedIds,
                    ExpandAll = true, // 默认展开所有目录
                },
                new GarroRa.Forms.Common.PrintTabForm.PrintTabModel()
                {
                    Name = "批量打印成果",
                    GetNodesFunc = () => GetExportNodesResult(),
                    CheckedIds = nodeCheckedIds,
                    ExpandAll = true, // 默认展开所有目录
                }
            }, false);
            form.StartPosition = FormStartPosition.CenterParent;
            form.ShowDialog(this);
        });
    }

    /// <summary>
    /// The template node supplies the title, and the info id is the fallback when no template is
    /// found. Table printing refreshes the primary table before opening, and the two null arguments
    /// leave those callbacks unset.
    /// </summary>
    private PrintNodeModel CreateInfoPrintModel(InfoModel info)
    {
        // 查找模板信息（用于标题）
        var mbNode = _commandSender.SendAndGetResult(new GetUniteMbNodeCommand
        {
            OfficialMb = info.OfficialMb,
            MbNodeId = info.MbNodeId,
        }, m => m.ReturnInfo);
        return new PrintNodeModel(info, mbNode, CreateInfoPrintQrCodeFunc, CreateInfoPdfQrCodeFunc,
            CreateRefreshPrimaryTableBeforeOpenNode, null, null, CreateInfoPrintedAction,
            mbNode?.Title ?? info.Id.ToString());
    }

    /// <summary>
    /// This matches CreateInfoPrintModel except for the PDF refresh callback, so batch result
    /// printing opens the PDF instead of the table.
    /// </summary>
    private PrintNodeModel CreateInfoResultPrintModel(InfoModel info)
    {
        // 查找模板信息（用于标题）
        var mbNode = _commandSender.SendAndGetResult(new GetUniteMbNodeCommand
        {
            OfficialMb = info.OfficialMb,
            MbNodeId = info.MbNodeId,
        }, m => m.ReturnInfo);
        return new PrintNodeModel(info, mbNode, CreateInfoPrintQrCodeFunc, CreateInfoPdfQrCodeFunc,
            CreateRefreshPdfBeforeOpenNode, null, null, CreateInfoPrintedAction,
            mbNode?.Title ?? info.Id.ToString());
    }

    /// <summary>
    /// A leading "PD" is removed regardless of case, so "pd1.2" and "1.2" give the same key. Null
    /// or empty input is returned unchanged.
    /// </summary>
    private static string GetFolderQueryWbsCode(string wbsCode)
    {
        if (string.IsNullOrEmpty(wbsCode))
        {
            return wbsCode;
        }

        return wbsCode.StartsWith("PD", StringComparison.OrdinalIgnoreCase)
            ? wbsCode.Substring(2)
            : wbsCode;
    }

    /// <summary>
    /// Folders are grouped under their normalized parent WBS code, keeping their input order within
    /// each group. Folders whose code is empty after normalization are dropped, and a null list
    /// gives an empty dictionary.
    /// </summary>
    private System.Collections.Generic.Dictionary<string, List<WbsNodeFolder>> BuildWbsFolderDict(
        List<WbsNodeFolder> folders)
    {
        var dict = new System.Collections.Generic.Dictionary<string, List<WbsNodeFolder>>();
        if (folders == null)
        {
            return dict;
        }

        foreach (var folder in folders)
        {
            var queryWbsCode = GetFolderQueryWbsCode(folder.ParentWbsCode);
            if (string.IsNullOrEmpty(queryWbsCode))
            {
                continue;
            }

            if (!dict.ContainsKey(queryWbsCode))
            {
                dict[queryWbsCode] = new List<WbsNodeFolder>();
            }

            dict[queryWbsCode].Add(folder);
        }

        return dict;
    }

    /// <summary>
    /// Child nodes are built in a fixed order: batches from parts, then folders, then child WBS
    /// nodes recursively. Parts are fetched only for codes listed in _hadPartWbsCodes, sorted by
    /// SerialNumber, and titled "第N批". A null infoFilter accepts every info.
    /// </summary>
    private List<PrintNodeModel> BuildWbsExportChildNodes(WbsNodeModel wbs, Func<InfoModel, bool> infoFilter,
        Func<InfoModel, PrintNodeModel> createInfoNode, System.Collections.Generic.Dictionary<string, List<WbsNodeFolder>> folderDict)
    {
        var results = new List<PrintNodeModel>();
        var hasPart = _hadPartWbsCodes?.Contains(wbs.Code) ?? false;

        if (hasPart)
        {
            var parts =
                _commandSender
                    .SendAndGetResult(new GetPartByWbsCommand() { WbsCode = wbs.Code },
                        m => m.ReturnParts)
                    ?.OrderByAsc(m => m.SerialNumber);
            foreach (var part in parts)
            {
                if (!(part.Infos?.Count > 0))
                {
                    continue;
                }

                var partNode = new PrintNodeModel($"第{part.SerialNumber}批") { ChildNodes = new List<PrintNodeModel>() };

                foreach (var info in part.Infos)
                {
                    if (infoFilter != null && !infoFilter(info))
                    {
                        continue;
                    }

                    var childNode = createInfoNode(info);
                    partNode.ChildNodes.Add(childNode);
                }

                results.Add(partNode);
            }
        }

        // The WBS code is normalized the same way as the dictionary keys, so a "PD" prefix on
        // either side still matches.
        var queryWbsCode = GetFolderQueryWbsCode(wbs.Code);
        if (folderDict != null && folderDict.TryGetValue(queryWbsCode, out var folders) && folders?.Count > 0)
        {
            foreach (var folder in folders.OrderByAsc(m => m.SortNo))
            {
                if (!(folder.Infos?.Count > 0))
                {
                    continue;
                }

                // A folder node is kept only if the filter left at least one info in it.
                var folderNode = new PrintNodeModel(folder.Name) { ChildNodes = new List<PrintNodeModel>() };
                foreach (var info in folder.Infos)
                {
                    if (infoFilter != null && !infoFilter(info))
                    {
                        continue;
                    }

                    var childNode = createInfoNode(info);
                    folderNode.ChildNodes.Add(childNode);
                }

                if (folderNode.ChildNodes.Count > 0)
                {
                    results.Add(folderNode);
                }
            }
        }

        // Each child WBS that yields anything is wrapped in a node named after it. Branches that
        // produce nothing disappear entirely.
        if (wbs.Children?.Count > 0)
        {
            foreach (var childWbs in wbs.Children)
            {
                var childNodes = BuildWbsExportChildNodes(childWbs, infoFilter, createInfoNode, folderDict);
                if (childNodes?.Count > 0)
                {
                    var childNode = new PrintNodeModel(childWbs.Name)
                        { ChildNodes = new List<PrintNodeModel>(childNodes) };
                    results.Add(childNode);
                }
            }
        }

        // It returns null instead of an empty list, which lets callers drop empty branches with a
        // single Count check.
        return results.Count > 0 ? results : null;
    }

    /// <summary>
    /// The cached _wbsFolders list is used when present and is otherwise loaded through the command
    /// bus. Every info is included with table-refresh nodes, and each top-level WBS that yields
    /// nothing is omitted.
    /// </summary>
    private System.Collections.Generic.List<PrintNodeModel> GetExportNodes()
    {
        var folders = this._wbsFolders;
        folders ??= _commandSender.SendAndGetResult(new GetOrLoadFolderCommand(), m => m.ReturnList);
        var folderDict = BuildWbsFolderDict(folders);

        var results = new List<PrintNodeModel>();
        foreach (var wbs in _wbs)
        {
            var childNodes = BuildWbsExportChildNodes(wbs, null, CreateInfoPrintModel, folderDict);
            if (childNodes?.Count > 0)
            {
                var parent = new PrintNodeModel(wbs.Name) { ChildNodes = new List<PrintNodeModel>(childNodes) };

                results.Add(parent);
            }
        }

        return results;
    }

    /// <summary>
    /// Only infos in the SigntrueCompleted state are kept, and a null info fails the filter. The
    /// nodes use the PDF refresh callback, and the tree structure matches GetExportNodes.
    /// </summary>
    private System.Collections.Generic.List<PrintNodeModel> GetExportNodesResult()
    {
        var folders = this._wbsFolders;
        folders ??= _commandSender.SendAndGetResult(new GetOrLoadFolderCommand(), m => m.ReturnList);
        var folderDict = BuildWbsFolderDict(folders);

        var results = new List<PrintNodeModel>();
        foreach (var wbs in _wbs)
        {
            var childNodes = BuildWbsExportChildNodes(wbs,
                info => info?.State == InfoState.SigntrueCompleted,
                CreateInfoResultPrintModel,
                folderDict);
            if (childNodes?.Count > 0)
            {
                var parent = new PrintNodeModel(wbs.Name) { ChildNodes = new List<PrintNodeModel>(childNodes) };

                results.Add(parent);
            }
        }

        return results;
    }
}
}
