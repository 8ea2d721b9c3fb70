/*
 * Loads the WBS tree and its supporting data for the form, and keeps track of which WBS codes have
 * parts or folders loaded. LoadWbs fetches the WBS nodes, the editable-node data, the table data
 * set, folders, link settings and parts through _commandSender inside an inline loading task, then
 * builds the tree and re-expands remembered nodes. ReloadWbs and LoadWbsIfNot gate LoadWbs through
 * the _wbsLoading and _wbsLoaded flags. The lookup helpers walk up from a tree node to find
 * unit-project settings or an ancestor of a given type. StartCreatePart resolves the tables
 * configured for a node and then opens the batch dialog.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using SyroRex.Bus;
using SyroRex.Extensions;
using SyroRex.WinForm.Forms;
using SyroRex.WinForm.Forms.ToastNotifications;
using GarroRa.Commands.Apis.Wbs1;
using GarroRa.Commands2.Commons;
using GarroRa.Commands2.Wbs1Datas;
using GarroRa.FormWbs1.Common;
using GarroRa.Models;
using GarroRa.Models.Wbs1;
using GarroRa.Utils;

namespace GarroRa.FormWbs1
{
    public partial class WbsForm
    {
        #region 加载WBS相关方法

        /// <summary>
        /// 载入WBS
        /// </summary>
        /// <param name="mustRefresh"></param>
        private void LoadWbs(bool mustRefresh = false)
        {
            // _wbsLoading blocks a second load while one is running; it is cleared only by the
            // completion or error callback below.
            if (_wbsLoading) return;
            _wbsLoading = true;

            // Any pending copy selection is dropped, because the nodes it points at are about to
            // be replaced.
            _copyingParts = null;
            _copyingInfos = null;
            _copyingFolders = null;
            // The tree is hidden and refresh disabled until the load ends; both callbacks turn
            // them back on.
            this.Invoke(() =>
                        {
                            WbsTreeView.Visible = false;
                            RefreshToolButton.Enabled = false;
                        });
            // The first lambda does the loading work, the second runs on completion and the third
            // receives an error; the work lambda reaches controls only through Invoke.
            LoadingTaskForm.StartInline(WbsPanel,
                                        "加载WBS",
                                        false,
                                        (setMessage, isCancelled, form) =>
                                        {
                                            // mustRefresh is forwarded to the WBS node command and
                                            // the part command; the folder command below always
                                            // asks for a refresh.
                                            _wbs = _commandSender.SendAndGetResult<List<WbsNodeModel>, GetOrLoadWbsCommand>(new GetOrLoadWbsCommand
                                                                                                                            {
                                                                                                                                MustRefresh = mustRefresh
                                                                                                                            },
                                                                                                                            m => m.ReturnList);

                                            // 在此初始化WBS用户能编辑的节点数据，每次载入时都要强行获取
                                            _WbsUserProjectUserNodes=_commandSender.SendAndGetResult<GetWbsProjectsUserNode,GetWbsProjectsUserNodeCommand>(new GetWbsProjectsUserNodeCommand
                                                                                                                            {
                                                                                                                            },
                                                                                                                            m => m.returnValue);
                                            
                                            // Table data set used by StartCreatePart to map
                                            // processes and WBS codes to table nodes.
                                            _mbDataSet =
                                                _commandSender.SendAndGetResult<WbsMbDataSetModel, GetWbsMbDataSetCommand>(new GetWbsMbDataSetCommand(), m => m.ReturnData);

                                            // Folders are requested with MustRefresh set to true
                                            // on every load, whatever mustRefresh is.
                                            _wbsFolders =
                                                _commandSender.SendAndGetResult<List<WbsNodeFolder>, GetOrLoadFolderCommand>(new GetOrLoadFolderCommand() { MustRefresh = true },
                                                                                                                             m => m.ReturnList);

                                            // Link settings keyed by unit-project WBS code, each
                                            // an inner key/value dictionary; the lookup helpers
                                            // and the settings accessor read and write this field.
                                            _wbsUnitProjectSettings =
                                                _commandSender.SendAndGetResult<Dictionary<string, Dictionary<string, string>>, GetWbsLinkSettingsCommand>(
                                                                                                                                                            new GetWbsLinkSettingsCommand(),
                                                                                                                                                            m => m.ReturnWbsLinkSettings);

                                            // A null result is replaced by an empty dictionary, so
                                            // _defaultSettings is never null after a successful
                                            // load.
                                            _defaultSettings =
                                                _commandSender.SendAndGetResult<Dictionary<string, string>, GetDefaultLinkSettingCommand>(new GetDefaultLinkSettingCommand(),
                                                                                                                                          m => m.ReturnLinkSetting) ?? new Dictionary<string, string>();

                                            var parts_0 = _commandSender.SendAndGetResult<List<PartModel>, GetOrLoadPartCommand>(new GetOrLoadPartCommand { MustRefresh = mustRefresh },
                                                                                                                                 m => m.ReturnList);
                                            // 修改排序方法：将所有PartModel类中的Infos集合的排序实现改为仅在此处排序一次，后续方法不必再排
                                            List<PartModel> partsArr = new List<PartModel>();
                                            // Each part is added to a fresh list after its Infos
                                            // are reordered, so _parts holds the same part objects
                                            // in their returned order.
                                            foreach (PartModel part in parts_0)
                                            {
                                                // A part with null Infos keeps null because of the
                                                // null-conditional call.
                                                part.Infos = part.Infos?.OrderBy(m => m.SortNo, true);
                                                partsArr.Add(part);
                                            }

                                            parts_0 = partsArr;
                                            _parts = parts_0;
                                            // Codes of all loaded parts, collected with Mapping
                                            // and XDistinct; a null part list gives an empty list.
                                            this._hadPartWbsCodes = _parts?.Mapping(m => m.WbsCode).XDistinct() ?? new List<string>();
                                            // Reset on each load, so no WBS code counts as having
                                            // its part children loaded until
                                            // AppendPartLoadedWbsCodes records it again.
                                            _partLoadedWbsCodes = new List<string>();
                                            // 辨别正在载入的文件夹与已载入的文件夹的WBS编号集合
                                            this._hadFolderWbsCodes = _wbsFolders?.Mapping(m => m.WbsCode).XDistinct() ?? new List<string>();
                                           // Parent codes are merged into _hadFolderWbsCodes, so a
                                           // node whose only folders sit below it still counts as
                                           // having folders; for example, a folder with code F2
                                           // under parent F1 adds both F2 and F1.
                                           List<string> allFolderParentWbsCodes = _wbsFolders?.Mapping(m => m.ParentWbsCode).XDistinct() ?? new List<string>();
                                            foreach (var code in allFolderParentWbsCodes)
                                            {
                                                if (!this._hadFolderWbsCodes.Contains(code)) this._hadFolderWbsCodes.Add(code);
                                            }
                                            // Reset on each load, like _partLoadedWbsCodes, so
                                            // folder children are reloaded into the new tree.
                                            _folderLoadedWbsCodes = new List<string>();

                                            // Runs last because it reads every field filled above.
                                            LoadWbsTree();
                                        },
                                        (form) =>
                                        {
                                            // Only the completion path sets _wbsLoaded; after an
                                            // error it keeps its old value, so LoadWbsIfNot can
                                            // try again.
                                            _wbsLoading = false;
                                            _wbsLoaded = true;
                                            // Restoring expansion has to wait until LoadWbsTree
                                            // has built the nodes, which is why it happens in the
                                            // completion callback.
                                            this.Invoke(() =>
                                                        {
                                                            WbsTreeView.Visible = true;
                                                            RefreshToolButton.Enabled = true;

                                                            // 根据记忆数组还原WBS树状图操作，展开原来已经展开的节点
                                                            if (_openedNodeIds.Count > 0)
                                                            {
                                                                // Each remembered id is searched as a node key
                                                                // across all levels; ids with no match are skipped
                                                                // and, for duplicates, only the first match is
                                                                // expanded.
                                                                foreach (string nodeName in _openedNodeIds)
                                                                {
                                                                    var findedNodes = WbsTreeView.Nodes.Find(nodeName, true);
                                                                    if (findedNodes != null && findedNodes.Length != 0)
                                                                    {
                                                                        TreeNode findOne = findedNodes[0];
                                                                        findOne.Expand();
                                                                    }
                                                                }
                                                            }
                                                        });
                                        },
                                        (error, form) =>
                                        {
                                            // The error path restores the controls but leaves the
                                            // expanded-node memory unapplied.
                                            this._wbsLoading = false;
                                            this.Invoke(() =>
                                                        {
                                                            WbsTreeView.Visible = true;
                                                            RefreshToolButton.Enabled = true;
                                                        });
                                        });
        }

        /// <summary>
        /// 将新添加的文档零件描述添加入存储载入已装配零件的WBS编号集合/(根据加载后的零件对象载入新的WBS编号集合)
        /// </summary>
        /// <param name="parts"></param>
        private void AppendHadPartWbsCodes(List<PartModel> parts)
        {
            // Only codes not yet present are added, so repeated calls with the same parts leave
            // the list unchanged.
            List<string> codes = parts.Mapping(m => m.WbsCode).XDistinct();
            foreach (string code in codes)
            {
                if (!_hadPartWbsCodes.Contains(code)) _hadPartWbsCodes.Add(code);
            }
        }
        /// <summary>
        /// Single-part overload wraps the part in a one-item list and reuses the list version.
        /// </summary>
        private void AppendHadPartWbsCodes(PartModel part)
        {
            AppendHadPartWbsCodes(new List<PartModel> { part });
        }

        /// <summary>
        /// 将新添加的文档零件描述与其子节点零件的WBS编号添加入存储已载入零件的WBS编号集合
        /// </summary>
        /// <param name="wbsCode"></param>
        private void AppendPartLoadedWbsCodes(string wbsCode)
        {
            // Marks a WBS code whose part children are in the tree; CheckWbsPartHadLoaded reads
            // this list.
            if (!_partLoadedWbsCodes.Contains(wbsCode)) _partLoadedWbsCodes.Add(wbsCode);
        }
        /// <summary>
        /// List overload: each part's WbsCode is recorded through the single-code method, so
        /// duplicates are still ignored.
        /// </summary>
        private void AppendPartLoadedWbsCodes(List<PartModel> parts)
        {
            List<string> codes = parts.Mapping(m => m.WbsCode).XDistinct();
            foreach (string code in codes)
            {
                AppendPartLoadedWbsCodes(code);
            }
        }

        /// <summary>
        /// 将新添加的文件夹添加入存储载入已装配文件夹的WBS编号集合/(根据加载后的文件夹对象载入新的WBS编号集合)
        /// </summary>
        /// <param name="folders"></param>
        private void AppendHadFolderWbsCodes(List<WbsNodeFolder> folders)
        {
            // Same merge as AppendHadPartWbsCodes, applied to folder codes.
            List<string> codes = folders.Mapping(m => m.WbsCode).XDistinct();
            foreach (string code in codes)
            {
                if (!_hadFolderWbsCodes.Contains(code)) _hadFolderWbsCodes.Add(code);
            }
        }
        /// <summary>
        /// Single-folder overload delegating to the list version.
        /// </summary>
        private void AppendHadFolderWbsCodes(WbsNodeFolder folder)
        {
            AppendHadFolderWbsCodes(new List<WbsNodeFolder> { folder });
        }

        /// <summary>
        /// 将新添加的文件夹与其子节点文件夹的WBS编号添加入存储已载入文件夹的WBS编号集合
        /// </summary>
        /// <param name="wbsCode"></param>
        private void AppendFolderLoadedWbsCodes(string wbsCode)
        {
            // Marks a WBS code whose folder children are in the tree; CheckWbsFolderHadLoaded
            // reads this list.
            if (!_folderLoadedWbsCodes.Contains(wbsCode)) _folderLoadedWbsCodes.Add(wbsCode);
        }

        /// <summary>
        /// 获取指定的wbsCode，对应的文档零件描述子节点是否已载入，是则返回true，不是则返回false
        /// </summary>
        /// <param name="wbsCode"></param>
        /// <returns></returns>
        private bool CheckWbsPartHadLoaded(string wbsCode)
        {
            // True only after AppendPartLoadedWbsCodes has recorded the code since the last
            // LoadWbs.
            if (_partLoadedWbsCodes.Contains(wbsCode)) return true;
            return false;
        }

        /// <summary>
        /// 获取指定的wbsCode，对应的文件夹子节点是否已载入，是则返回true，不是则返回false
        /// </summary>
        /// <param name="wbsCode"></param>
        /// <returns></returns>
        private bool CheckWbsFolderHadLoaded(string wbsCode)
        {
            // True only after AppendFolderLoadedWbsCodes has recorded the code since the last
            // LoadWbs.
            if (_folderLoadedWbsCodes.Contains(wbsCode)) return true;
            return false;
        }
        #endregion

        /// <summary>
        /// 重新加载wbs结构
        /// </summary>
        private void ReloadWbs()
        {
            // A reload requested during a load is ignored rather than queued.
            if (_wbsLoading) return;
            // Clearing _wbsLoaded first means LoadWbsIfNot will not treat the old tree as current
            // while the reload runs.
            _wbsLoaded = false;
            // Nodes are cleared on the UI thread before loading so that LoadWbsTree starts from an
            // empty tree.
            this.Invoke(() =>
            {
                WbsTreeView.Visible = false;
                WbsTreeView.Nodes.Clear();
                WbsTreeView.Visible = true;
            });
            // true makes the WBS and part commands refresh instead of reusing earlier results.
            LoadWbs(true);
        }

        /// <summary>
        /// 如果没有载入，则载入wbs结构
        /// </summary>
        private void LoadWbsIfNot()
        {
            // Loads at most once: it does nothing while a load runs or after a load has completed
            // successfully.
            if (_wbsLoading) return;
            if (_wbsLoaded) return;
            LoadWbs();
        }

        /// <summary>
        /// 获取指定树节点的最近的单位工程的编号
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        private string GetNearUnitProjectSettingWbsCode(TreeNode node)
        {
            // Walks from the node itself up to the root and returns the first WbsNodeModel code
            // that has an entry in _wbsUnitProjectSettings; nodes with other tags are passed over.
            while (node != null)
            {
                if (node.Tag is WbsNodeModel)
                {
                    var n = (WbsNodeModel)node.Tag;
                    if (_wbsUnitProjectSettings.ContainsKey(n.Code))
                    {
                        return n.Code;
                    }
                }
                // At the root Parent is null, which ends the loop and gives null.
                node = node.Parent;
            }
            return null;
        }
        /// <summary>
        /// 获取指定树节点最近的指定类型的上级WBS树节点
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        private TreeNode GetNearFolderUnitWbsNode(TreeNode node, string typeName)
        {
            // The search starts at the parent, so the node itself is never returned even when its
            // TypeName matches; a null node gives null.
            TreeNode curr = node?.Parent;
            while (curr != null)
            {
                if (curr.Tag is WbsNodeModel n && n.TypeName == typeName)
                {
                    return curr;
                }
                curr = curr.Parent;
            }
            return null;
        }

        /// <summary>
        /// 获取指定树节点的最近的单位工程的设置
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        private Dictionary<string, string> GetNearUnitProjectSetting(TreeNode node)
        {
            // A node with no ancestor-or-self that has settings gives null here, and so does a
            // code that has no entry.
            var wbsCode = GetNearUnitProjectSettingWbsCode(node);
            if (string.IsNullOrEmpty(wbsCode)) return null;
            if (_wbsUnitProjectSettings.TryGetValue(wbsCode, out var outValue))
            {
                return outValue;
            }
            return null;
        }

        /// <summary>
        /// 获取指定单位工程wbsCode的设置访问器
        /// </summary>
        /// <param name="unitProjectWbsCode"></param>
        /// <returns></returns>
        private IUnitProjectSettingAccess CreateUnitProjectSettingAccess(string unitProjectWbsCode)
        {
            // A null or empty code gives no accessor at all.
            if (string.IsNullOrEmpty(unitProjectWbsCode)) return null;
            else return new WbsUnitProjectSettingAccess(key =>
                    {
                        // Each delegate looks up _wbsUnitProjectSettings when it is called instead
                        // of holding the inner dictionary, so it sees the dictionary that a later
                        // reload puts in place.
                        if (_wbsUnitProjectSettings.TryGetValue(unitProjectWbsCode, out var outValue))
                        {
                            if (outValue.TryGetValue(key, out var outValue2))
                            {
                                return outValue2;
                            }
                        }
                        return null;
                    },
                    (key, value) =>
                    {
                        // Setting one key edits the stored inner dictionary in place, or creates
                        // one for the code if it has none.
                        if (_wbsUnitProjectSettings.TryGetValue(unitProjectWbsCode, out var outValue))
                        {
                            outValue[key] = value;
                        }
                        else
                        {
                            outValue = new Dictionary<string, string>();
                            outValue[key] = value;
                            _wbsUnitProjectSettings[unitProjectWbsCode] = outValue;
                        }
                        // The whole inner dictionary for the code is sent to be saved, not just
                        // the changed key.
                        _commandSender.Send(new SaveWbsLinkSettingCommand
                        {
                            WbsCode = unitProjectWbsCode,
                            LinkSettings = outValue
                        });
                    },
                    () =>
                    {
                        // Returns the live inner dictionary, so changes made by the caller are
                        // visible to the form without being saved.
                        if (_wbsUnitProjectSettings.TryGetValue(unitProjectWbsCode, out var outValue))
                        {
                            return outValue;
                        }
                        return null;
                    },
                    items =>
                    {
                        // The replace-all delegate stores the given dictionary as the code's
                        // settings and then saves it.
                        if (_wbsUnitProjectSettings.ContainsKey(unitProjectWbsCode))
                        {
                            _wbsUnitProjectSettings[unitProjectWbsCode] = items;
                        }
                        else
                        {
                            _wbsUnitProjectSettings.Add(unitProjectWbsCode, items);
                        }
                        _commandSender.Send(new SaveWbsLinkSettingCommand
                        {
                            WbsCode = unitProjectWbsCode,
                            LinkSettings = items
                        });
                    });
        }

        /// <summary>
        /// 开始创建工序零件
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        private bool StartCreatePart(TreeNode node)
        {
            // false means the node is not a WBS node or has no table configuration; true means a
            // warning was shown or the dialog was opened.
            if (node?.Tag == null || !(node.Tag is WbsNodeModel)) return false;
            var wbsNode = (WbsNodeModel)node.Tag;
            var processCode = wbsNode.ProcessCode;
            List<MbNodeModel> mbNodes = new List<MbNodeModel>();
            // A node with a ProcessCode is looked up in Processes by that code; otherwise
            // WbsProcesses is searched by the node's own Code.
            if (!string.IsNullOrEmpty(processCode))
            {
                // A missing entry or an empty MbNodeIds list counts as not configured and returns
                // false.
                if (_mbDataSet.Processes.TryGetValue(processCode, out var process) && process?.MbNodeIds?.Count > 0)
                {
                    foreach (var mbNodeId in process.MbNodeIds)
                    {
                        MbNodeModel mbNode = _mbDataSet.MbNodes.Find(m => m.Id == mbNodeId);
                        if (mbNode != null)
                        {
                            mbNodes.Add(mbNode);
                        }
                    }
                }
                else
                {
                    // Returns with no notification, unlike the case where ids are configured but
                    // none resolve.
                    return false;
                }
            }
            else
            {
                if (_mbDataSet.WbsProcesses.TryGetValue(wbsNode.Code, out var process) && process?.MbNodeIds?.Count > 0)
                {
                    foreach (var mbNodeId in process.MbNodeIds)
                    {
                        MbNodeModel mbNode = _mbDataSet.MbNodes.Find(m => m.Id == mbNodeId);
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
            // Reached when ids are configured but none match an entry in MbNodes, for example a
            // process listing two ids neither of which exists.
            if (mbNodes.Count == 0)
            {
                _commandSender.Send(new ShowNotifyCommand
                {
                    Content = !string.IsNullOrEmpty(processCode) ? "该工序未配置表格" : "该节点未配置表格",
                    IconType = IconType.Warning
                });
                // Returns true because the node is configured and the user has been told why
                // nothing opens.
                return true;
            }
            else
            {
                // One table model per resolved table node, in the order of the configured ids.
                CreateBatchForm.TableModel[] tables = new CreateBatchForm.TableModel[mbNodes.Count];

                for (int i = 0; i < mbNodes.Count; i++)
                {
                    int _i=i;    // 为了传出委托方法，捕获该循环值的局部变量
                    var mbNode = mbNodes[i];
                    tables[_i] = new CreateBatchForm.TableModel
                    {
                        Id = mbNode.Id,
                        NodeType = mbNode.NodeType,
                        Name = mbNode.Title,   // 此处采用.Title才是对的
                        GetCellDataFunc = () =>
                        {
                            // The cell data is fetched only when GetCellDataFunc is called; mbNode
                            // is declared inside the loop, so each delegate fetches its own table.
                            var cellUrl = _commandSender.SendAndGetResult(new Commands2.Mbs.GetMbNodeCellDataCommand
                            {
                                OfficialMb = true,
                                MbNodeId = mbNode.Id
                            }, m => m.ReturnCellData);
                            return cellUrl;
                        }
                    };
                }

                {
                    // The parent's tag is taken as a WbsNodeModel; the root node has no parent and
                    // leaves this null.
                    WbsNodeModel parentWbsNode = null;
                    if (node.Parent != null)
                    {
                        parentWbsNode = (WbsNodeModel)node.Parent.Tag;
                    }
                    string partName;
                    // A process node takes its parent's name when it has a parent, otherwise its
                    // own name.
                    if (!string.IsNullOrEmpty(wbsNode.ProcessCode))
                    {
                        partName = parentWbsNode?.Name ?? wbsNode.Name;
                    }
                    else
                    {
                        partName = wbsNode.Name;
                    }
                    var unitProjectWbsCode = GetNearUnitProjectSettingWbsCode(node);

                    // Code format is process code, name, serial number joined by hyphens;
                    // ProcessCode "P1", a null table name, part name "Pier" and serial 3 give
                    // "P1-Pier-3", and with no process code the result is "-Pier-3".
                    Func<int, string, string> getCodeFunc = (serialNumber, tableName) => $"{(!string.IsNullOrEmpty(wbsNode.ProcessCode) ? wbsNode.ProcessCode : "")}-{(tableName ?? partName)}-{serialNumber}";

                    int maxSerialNumber = 0;
                    // Highest SerialNumber among the node's existing parts; a null result gives 0.
                    maxSerialNumber = _commandSender.SendAndGetResult<List<PartModel>, GetPartByWbsCommand>(new GetPartByWbsCommand { WbsCode = wbsNode.Code },
                                                 m => m.ReturnParts)?.XMax(m => m.SerialNumber) ?? 0;

                    // The dialog is opened on the UI thread through Invoke.
                    this.Invoke(() =>
                                {
                                    // The batch dialog of this form creates the parts under the current WBS node.
                                    OnBatchCreateBtnClick(this, EventArgs.Empty);
                                });
                }
            }
            // Reached only after the batch dialog has been requested for a configured node.
            return true;
        }
    }
}
