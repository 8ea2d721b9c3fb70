/*
 * Shows a checkable tree of one WBS subtree so the user can pick form (InfoModel) nodes and hand
 * them to a callback. On Shown, LoadWbs fetches the WBS through the command sender, keeps only the
 * node whose code matches the constructor code, fetches folders and parts, and builds the tree
 * with LoadWbsTree and LoadWbsTreeNode, attaching and checking only nodes whose code prefixes a
 * preselected WBS id. Expanding a node calls LoadDefaultPart, which queues LoadNodesPart on a
 * worker thread to fetch part nodes for child WBS nodes; the _hadPartWbsCodes and
 * _partLoadedWbsCodes lists keep a code from being fetched twice. AfterCheck maintains
 * _checkedNodes and the form counter shown on the submit button, and in single mode clears earlier
 * checks. SubmitButton_Click gathers the checked form nodes under the first root and passes them
 * to the callback.
 */
using SyroRex;
using SyroRex.Bus;
using SyroRex.Delegates;
using SyroRex.Extensions;
using SyroRex.Logging;
using SyroRex.Utils;
using SyroRex.WinForm;
using SyroRex.WinForm.Forms;
using SyroRex.WinForm.UserControls;
using GarroRa.Commands;
using GarroRa.Commands.Apis.Wbs1;
using GarroRa.Commands2;
using GarroRa.Commands2.Mbs;
using GarroRa.Commands2.Wbs1Datas;
using GarroRa.Models;
using GarroRa.Models.Wbs1;
using GarroRa.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Policy;
using System.Windows.Forms;

namespace GarroRa.FormWbs1.Common
{
    /// <summary>
    /// 表格选择窗口
    /// </summary>
    public partial class WbsInfoSelectorForm : Form
    {
        #region 变量定义

        /// <summary>
        /// Form中的编码值
        /// </summary>
        private string _code = "";

        /// <summary>
        /// WBS是否正在展开
        /// </summary>
        private bool _wbsLoading = false;
        /// <summary>
        /// Set to true by the LoadWbs completion handler; the error handler leaves it unchanged.
        /// </summary>
        private bool _wbsLoaded = false;
        /// <summary>
        /// 取消树节点的收缩和展开时触发的事件
        /// </summary>
        private bool _cancelExpandOrCollapse;
        /// <summary>
        /// 默认展开层级
        /// </summary>
        private int _defaultExpandLevel = 6;
        /// <summary>
        /// 有【分项工程】的【WBS编码】
        /// </summary>
        private List<string> _hadPartWbsCodes = new List<string>();
        /// <summary>
        /// 已经加载过【分项工程】的【WBS编码】
        /// </summary>
        private List<string> _partLoadedWbsCodes = new List<string>();
        /// <summary>
        /// 有【文件夹】的【WBS编码】
        /// </summary>
        private List<string> _hadFolderWbsCodes = new List<string>();
        /// <summary>
        /// 已经加载过【文件夹】的【WBS编码】
        /// </summary>
        private List<string> _folderLoadedWbsCodes = new List<string>();
        /// <summary>
        /// 被打开过的结点编码，这样可以让打开过的结点在重新加载树之后，可自动保持打开
        /// </summary>
        private List<string> _openedNodeIds = new List<string>();
        /// <summary>
        /// WBS目录
        /// </summary>
        private List<WbsNodeModel> _wbs;
        /// <summary>
        /// WBS母版数据集
        /// </summary>
        private WbsMbDataSetModel _mbDataSet;
        /// <summary>
        /// WBS文件夹
        /// </summary>
        private List<WbsNodeFolder> _wbsFolders;
        /// <summary>
        /// 命令发送器
        /// </summary>
        private ICommandSender _commandSender;
        /// <summary>
        /// 选择表格后要执行的回调
        /// </summary>
        private Action<List<InfoModel>> _selectCallback;

        #endregion

        /// <summary>
        /// WBS树的构成就是按照【施工节点、工艺、表格、文件夹】来的，
        /// 于是有了所谓【表格】的节点
        /// </summary>
        private List<PartModel> _parts = new List<PartModel>();
        /// <summary>
        /// 原先勾选的节点Id（自动回填）Wbs
        /// </summary>
        private List<string> _defaultWbsIds = new List<string>();
        /// <summary>
        /// 原先勾选的节点Id（自动回填）Parts
        /// </summary>
        private List<long> _defaultPartIds = new List<long>();
        /// <summary>
        /// 原先勾选的节点Id（自动回填）用来区分是不是存在那个分部工程
        /// </summary>
        private List<long> _defaultInfoIds = new List<long>();
        /// <summary>
        /// 原先勾选的节点Id（自动回填）这个可以直接定位到唯一个节点（WbsCode）
        /// </summary>
        private List<long> _defaultCheckedWbsNodeIds = new List<long>();
        /// <summary>
        /// 当前选中的结点
        /// </summary>
        private List<TreeNode> _checkedNodes = new List<TreeNode>();
        /// <summary>
        /// 当前选中结点的数量
        /// </summary>
        private int _checkedAmount = 0;
        /// <summary>
        /// 单选模式
        /// </summary>
        private bool _singleMode;
        #region 用于判断当前节点是否可以被统计
        /// <summary>
        /// 判断当前节点是否可以被统计
        /// 只有InfoType的节点可以被统计；
        /// </summary>
        private bool IsCountableCheckedNode(TreeNode node)
        {
            // Only nodes tagged with an InfoModel count; a null node yields false through the
            // null-conditional, so folder, WBS and part nodes never move the counter.
            return node?.Tag is InfoModel;
        }
     

        /// <summary>
        /// 获取被选中的表格节点
        /// </summary>
        /// <param name="treeNode">当前节点</param>
        /// <returns>返回已被选中的子节点</returns>
        private List<InfoModel> FindCheckedNodes(TreeNode treeNode)
        {
            // Collects depth-first: the node itself first if it is checked and holds an InfoModel,
            // then each child's results in order. Children are searched even when the parent is
            // unchecked, so a checked form under an unchecked WBS node is still returned.
            var ret = new List<InfoModel>();
            if (treeNode.Checked)
            {
                if (treeNode.Tag is InfoModel)
                {
                    var info = treeNode.Tag as InfoModel;
                    ret.Add(info);
                }
            }
            foreach (TreeNode node in treeNode.Nodes)
            {
                var nds = FindCheckedNodes(node);
                if (nds?.Count > 0)
                {
                    ret.AddRange(nds);
                }
            }
            return ret;
        }
        #endregion
        /// <summary>
        /// 限制Wbs下的文件夹
        /// </summary>
        private bool? _limitedWbsFolder
             = null;

        #region 全选和不全选方法
        /// <summary>
        /// 用户选择下级全部字点的选择
        /// </summary>
        /// <param name="check"></param>
        private void SelectChild(bool check)
        {
            // Acts on CurrentNode of the custom tree view; when there is no current node nothing
            // changes.
            var currentNode = WbsTreeView.CurrentNode;
            if (currentNode != null)
            {
                currentNode.EachChildsDo(m => m.Nodes, m =>
                {
                    // Assigning only when the state differs keeps AfterCheck, which moves the
                    // counter and _checkedNodes, from running for nodes already in the wanted
                    // state.
                    if (m.Checked != check)
                    {
                        m.Checked = check;
                    }
                });
            }
        }
        /// <summary>
        /// 用户选择当前字点的全选
        /// </summary>
        /// <param name="check"></param>
        private void SelectAll(bool check)
        {
            // Each top-level node is walked through EachChildsDo over its Nodes, then the
            // top-level node itself is set separately.
            foreach (TreeNode node in WbsTreeView.Nodes)
            {
                node.EachChildsDo(m => m.Nodes, m =>
                {
                    if (m.Checked != check)
                    {
                        m.Checked = check;
                    }
                });
                if (node.Checked != check)
                {
                    node.Checked = check;
                }
            }
        }
        #endregion
        #region 创建节点

        #region 获取结点编码
        /// <summary>
        /// Node names carry a kind prefix so a search by name can tell kinds apart, e.g. part Id 15
        /// gives "part15", info Id 15 gives "info15" and WBS code "0102" gives "wbs0102".
        /// </summary>
        private string GetPartNodeId(PartModel part)
        {
            return "part" + part.Id.ToString();
        }
        private string GetInfoNodeId(InfoModel info)
        {
            return GetInfoNodeId(info.Id);
        }
        private string GetInfoNodeId(long infoId)
        {
            return "info" + infoId.ToString();
        }
        private string GetWbsNodeId(WbsNodeModel model)
        {
            return GetWbsNodeId(model.Code);
        }
        private string GetWbsNodeId(string code)
        {
            return "wbs" + code;
        }
        #endregion
        #region 获取结点标题
        private string GetPartNodeTitle(PartModel part)
        {
            // Example: SerialNumber 3 with PilePart "A" gives "第3批(A)"; PilePart wins over Pile,
            // and with both empty the title is just "第3批".
            string title = "第" + part.SerialNumber + "批";
            if (!String.IsNullOrEmpty(part.PilePart))
            {
                title += "(" + part.PilePart + ")";
            }
            else if (!String.IsNullOrEmpty(part.Pile))
            {
                title += "(" + part.Pile + ")";
            }
            return title;
        }
        /// <summary>
        /// 根据特定的规则获取类型	
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        private string GetWbsNodeImage(WbsNodeModel model)
        {
            // A WBS node with any process code gets the Process image key; every other WBS node
            // gets Folder.
            if (!String.IsNullOrEmpty(model.ProcessCode))
            {
                return NodeImages.Process;
            }
            return NodeImages.Folder;
        }
        #endregion
        #region 结点创建
        /// <summary>
        /// 创建【分项工程sum】结点
        /// </summary>
        private TreeNode CreatePartNode(PartModel part)
        {
            // Part nodes use the NodeImages.Shi key and are tagged with the PartModel, which
            // IsCountableCheckedNode does not count.
            var node = new TreeNode();
            node.Text = GetPartNodeTitle(part);
            node.Tag = part;
            node.Name = GetPartNodeId(part);
            node.ImageKey = NodeImages.Shi;
            node.SelectedImageKey = node.ImageKey;
            return node;
        }
        /// <summary>
        /// 创建【文件夹、表格目录】结点
        /// </summary>
        private TreeNode CreateFolderNode(WbsNodeFolder folder)
        {
            // Unlike the other node kinds, a folder node's Name is the bare folder name with no
            // prefix.
            var node = new TreeNode();
            node.Text = folder.Name;
            node.Tag = folder;
            node.Name = folder.Name;
            node.ImageKey = NodeImages.Folder;
            node.SelectedImageKey = node.ImageKey;
            return node;
        }
        /// <summary>
        /// 传入 InfoModel 与 UniteMbNodeModel 输出 树节点的 Text
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>
        private string GetInfoNodeTitle(InfoModel info, UniteMbNodeModel mbNode)
        {
            // Example: a state whose display is S, master title M and info title T give "[S]M(T)";
            // when mbNode is null the middle part is empty, giving "[S](T)".
            return "[" + info.State.GetDisplay() + "]" + mbNode?.Title + "(" + info.Title + ")";
        }
        /// <summary>
        /// 创建【WBS目录节点】结点
        /// </summary>
        private TreeNode CreateWbsNode(WbsNodeModel model)
        {
            var node = new TreeNode();
            node.Text = model.Name;
            node.Tag = model;
            node.Name = GetWbsNodeId(model);
            node.ImageKey = GetWbsNodeImage(model);
            node.SelectedImageKey = node.ImageKey;
            return node;
        }
        /// <summary>
        /// 创建【表格】结点
        /// </summary>
        private TreeNode CreateInfoNode(InfoModel info)
        {
            // Each form node costs one GetUniteMbNodeCommand round trip to look up its master node
            // by OfficialMb and MbNodeId; the result may be null.
            var mbNode = _commandSender.SendAndGetResult<UniteMbNodeModel, GetUniteMbNodeCommand>(
                new GetUniteMbNodeCommand
                {
                    OfficialMb = info.OfficialMb,
                    MbNodeId = info.MbNodeId,
                },
                m => m.ReturnInfo
            );
            var node = new TreeNode();
            node.Text = GetInfoNodeTitle(info, mbNode);
            node.Tag = info;
            node.Name = GetInfoNodeId(info);
            // The image key is the name of the master node's type, falling back to NodeImages.Shi
            // when no master node came back.
            node.ImageKey = mbNode?.NodeType.ToString() ?? NodeImages.Shi;
            node.SelectedImageKey = node.ImageKey;
            return node;
        }
        #endregion

        #endregion
        #region 将【结点类型】或【WBS编码】加载或不加载
        /// <summary>
        /// 检查【WBS编码】下的【分项工程】是否已加载
        /// </summary>
        /// <param name="wbsCode"></param>
        /// <returns></returns>
        private bool CheckWbsPartHadLoaded(string wbsCode)
        {
            // True only after AppendPartLoadedWbsCodes has recorded the code; LoadNodesPart uses
            // it to skip codes already fetched.
            if (_partLoadedWbsCodes.Contains(wbsCode))
            {
                return true;
            }
            return false;
        }
        private void AppendHadPartWbsCodes(List<PartModel> parts)
        {
            // Codes are de-duplicated within the batch through XDistinct and against the existing
            // list, so _hadPartWbsCodes holds each code once.
            var wbsCodes = parts
                .Mapping(m => m.WbsCode)
                .XDistinct()
                .ToList();
            foreach (var wbsCode in wbsCodes)
            {
                if (!_hadPartWbsCodes.Contains(wbsCode))
                {
                    _hadPartWbsCodes.Add(wbsCode);
                }
            }
        }
        private void AppendHadPartWbsCodes(PartModel part)
        {
            AppendHadPartWbsCodes(new List<PartModel> { part });
        }
        private void AppendPartLoadedWbsCodes(string wbsCode)
        {
            if (!_partLoadedWbsCodes.Contains(wbsCode))
            {
                _partLoadedWbsCodes.Add(wbsCode);
            }
        }
        private void AppendPartLoadedWbsCodes(List<PartModel> parts)
        {
            var wbsCodes = parts
                .Mapping(m => m.WbsCode)
                .XDistinct()
                .ToList();
            foreach (var wbsCode in wbsCodes)
            {
                AppendPartLoadedWbsCodes(wbsCode);
            }
        }
        /// <summary>
        /// 加载【WBS编码】下的下级【分项工程】
        /// </summary>
        /// <param name="nodes"></param>
        private void LoadNodesPart(List<TreeNode> nodes)
        {
            // Runs on a worker thread queued by LoadDefaultPart; only nodes tagged with
            // WbsNodeModel are handled, and every tree change is marshalled to the UI thread
            // through Invoke.
            foreach (var node in nodes)
            {
                if (node.Tag is WbsNodeModel)
                {
                    var model = node.Tag as WbsNodeModel;
                    if (CheckWbsPartHadLoaded(model.Code))
                    {//已经加载过
                        continue;
                    }
                    //将code加入加载过【分项工程】结点的编码集中
                    AppendPartLoadedWbsCodes(model.Code);
                    //根据【WBS编码】获取下级【分项工程】
                    var parts = _commandSender.SendAndGetResult<List<PartModel>, GetPartByWbsCommand>(
                        new GetPartByWbsCommand
                        {
                            WbsCode = model.Code,
                        },
                        m => m.ReturnParts
                    ).OrderBy(m => m.SerialNumber, true);
                    // The code was marked as loaded before the fetch, so another expand while this
                    // request runs does not fetch the same parts again; an empty result leaves the
                    // node unchanged.
                    if (parts?.Count > 0)
                    {
                        this.Invoke(() =>
                        {
                            // Parts are inserted from index 0 upward, so they come before the
                            // existing child WBS nodes, in fetched order; e.g. three new parts
                            // land at positions 0, 1 and 2.
                            var index = 0;
                            foreach (var part in parts)
                            {
                                //跳过已经存在的【分项工程】结点
                                var has = false;
                                // A part whose Id already appears among this node's part children
                                // is skipped, so repeated loads add no duplicates.
                                foreach (TreeNode n in node.Nodes)
                                {
                                    if (n.Tag is PartModel)
                                    {
                                        var nnp = n.Tag as PartModel;
                                        if (nnp.Id == part.Id)
                                        {
                                            has = true;
                                            break;
                                        }
                                    }
                                }
                                if (has)
                                {
                                    continue;
                                }
                                var partNode = CreatePartNode(part);
                                // A part whose Id is among the preselected part ids is checked and
                                // tracked; it is checked before insertion, while no AfterCheck can
                                // fire for it.
                                var ids = _defaultPartIds.FindAll(m => m == part.Id);
                                if (ids.Count > 0)
                                {
                                    _checkedNodes.Add(partNode);
                                    partNode.Checked = true;
                                }
                                node.Nodes.Insert(index, partNode);
                                index++;
                                //将WbsCode加入已有【分项工程】结点的编码集中
                                AppendHadPartWbsCodes(part);
                                // Only forms whose Id is among the preselected info ids become
                                // nodes here; the part's other forms get no node.
                                foreach (InfoModel info in part.Infos)
                                {
                                    var idx = _defaultInfoIds.FindAll(m => m == info.Id);
                                    if (idx.Count > 0)
                                    {
                                        var tn = CreateInfoNode(info);
                                        tn.Checked = true;
                                        // Checked is set before the node joins the tree, so
                                        // AfterCheck does not run and the counter is raised here
                                        // by hand to match.
                                        _checkedAmount++;
                                        _checkedNodes.Add(tn);
                                        partNode.Nodes.Add(tn);
                                        //展开以选择的表格
                                        this.Invoke(() =>
                                        {
                                            partNode.Expand();
                                        });
                                    }
                                }
                            }
                        });
                    }
                }
            }
        }
        #endregion
        #region 加载WBS目录树

        #region 辅助方法
        /// <summary>
        /// 根据节点在计划JSON中的wbs的code，返回匹配的那个节点
        /// </summary>
        /// <param name="wbsNodes"></param>
        /// <param name="targetCode"></param>
        /// <returns></returns>
        public WbsNodeModel FindNodeByCode(List<WbsNodeModel> wbsNodes, string targetCode)
        {
            // Tests every node of the current level first, then searches each node's children
            // depth-first and returns the first match; e.g. with roots A and B, both are compared
            // before A's subtree is searched, then B's. Returns null when nothing matches.
            var node = ListExtensions.FirstOrDefault(wbsNodes.FindAll(n => n.Code == targetCode));
            if (node != null)
            { return node; }
            else
            {
                foreach (var nn in wbsNodes)
                {
                    if (nn.Children != null && nn.Children.Count > 0)
                    {
                        node = FindNodeByCode(nn.Children, targetCode);
                        if (node != null)
                            return node;
                    }
                }
                return null;
            }
        }
        /// <summary>
        /// 递归获取所有有流程code的wbsCode, 并将结果存入partWbsCode
        /// </summary>
        /// <param name="partWbsCode"></param>
        /// <param name="childNodes"></param>
        public void GetAllWbsCode(List<Dictionary<string, WbsNodeModel>> partWbsCode, List<string> partWbsCodes, List<WbsNodeModel> childNodes)
        {
            // Every node with a non-empty ProcessCode is added, and the walk continues into the
            // children of every node, including those that matched; a null child list ends that
            // branch.
            if (childNodes != null)
            {
                foreach (var chidnode in childNodes)
                {
                    //判断这个节点是不是分步工程节点，如果是则加入到partWbsCode
                    if (!String.IsNullOrEmpty(chidnode.ProcessCode))
                    {
                        //加入到编码列表中
                        Dictionary<string, WbsNodeModel> dic = new Dictionary<string, WbsNodeModel>();
                        // Each dictionary holds a single code-to-node entry; the same code can
                        // still appear in several dictionaries and several times in partWbsCodes.
                        dic.Add(chidnode.Code, chidnode);
                        partWbsCode.Add(dic);
                        partWbsCodes.Add(chidnode.Code);
                    }

                    GetAllWbsCode(partWbsCode, partWbsCodes, chidnode.Children);
                }
            }
        }
        #endregion
        /// <summary>
        /// 逐个加载【目录树】
        /// </summary>
        private void LoadWbsTreeNode(TreeNode parentNode, List<WbsNodeModel> children, int level)
        {
            string parentId = parentNode.Name;
            foreach (var wbs in children)
            {
                // The node is built on the UI thread and returned from Invoke; it is attached to
                // parentNode and checked only when some preselected WBS id starts with its trimmed
                // code, e.g. code "01" matches id "0102".
                var node = this.Invoke(() =>
                {
                    var wn = CreateWbsNode(wbs);
                    var ids = _defaultWbsIds.FindAll(m => m.StartsWith(wbs.Code.Trim()));
                    if (ids.Count > 0)
                    {
                        wn.Checked = true;
                        _checkedNodes.Add(wn);
                        parentNode.Nodes.Add(wn);
                        // At this point wn has no child nodes yet, so this call only records its
                        // Name in _openedNodeIds, which the LoadWbs completion handler later
                        // re-expands.
                        this.LoadDefaultPart(wn);
                    }
                    return wn;
                });
                // Recursion also runs for nodes that were not attached, building their children
                // under that unattached node.
                if (wbs.Children?.Count > 0)
                {
                    // 递归加载下级
                    LoadWbsTreeNode(node, wbs.Children, level + 1);
                }
            }
            // level is the depth of the children, so the parent is expanded when that depth is at
            // most _defaultExpandLevel: with 6, children at level 6 expand their parent, while
            // children at level 7 do not.
            if (_defaultExpandLevel >= level)
            {
                this.Invoke(() =>
                {
                    parentNode.Expand();
                });
            }
        }
        /// <summary>
        /// 加载【目录树】并绘制
        /// </summary>
        private void LoadWbsTree()
        {
            // _wbs holds the single subtree root chosen in LoadWbs; the root joins the view only
            // when a preselected WBS id starts with its code.
            foreach (var wbs in _wbs)
            {
                var node = this.Invoke(() =>
                {
                    var wn = CreateWbsNode(wbs);
                    var ids = _defaultWbsIds.FindAll(m => m.StartsWith(wbs.Code.Trim()));
                    if (ids.Count > 0)
                    {
                        wn.Checked = true;
                        _checkedNodes.Add(wn);
                        WbsTreeView.Nodes.Add(wn);
                    }
                    return wn;
                });
                if (wbs.Children?.Count > 0)
                {
                    // The root's children start at level 2, matching the depth rule in
                    // LoadWbsTreeNode.
                    LoadWbsTreeNode(node, wbs.Children, 2);
                }
                if (_defaultExpandLevel >= 1)
                {//设置目录树默认展开为1
                    this.Invoke(() =>
                    {
                        node.Expand();
                    });
                }
            }
        }
        /// <summary>
        /// 加载【母版、WBS、Work、表格】
        /// </summary>
        private void LoadWbs(string Code, bool mustRefresh = false)
        {
            // Re-entry guard: a call made while a load is running returns at once; both the
            // completion handler and the error handler clear the flag.
            if (_wbsLoading)
            {
                return;
            }
            this._wbsLoading = true;
            // The tree stays hidden while it is rebuilt and is shown again by either handler.
            this.Invoke(() => { WbsTreeView.Visible = false; });
            LoadingTaskForm.StartInline(panel1, "加载WBS", false,
                (SetHint, Continue, form) =>
                {
                    List<WbsNodeModel> tempWbs = _commandSender.SendAndGetResult<List<WbsNodeModel>, GetOrLoadWbsCommand>(
                       new GetOrLoadWbsCommand
                       {
                           MustRefresh = mustRefresh,
                       },
                       m => m.ReturnList
                   );
                    // Only the node whose code equals Code is kept, wrapped as the single root of
                    // _wbs.
                    var ParentWbsCode = FindNodeByCode(tempWbs, Code);

                    _wbs = new List<WbsNodeModel>() { ParentWbsCode };

                    _mbDataSet = _commandSender.SendAndGetResult<WbsMbDataSetModel, GetWbsMbDataSetCommand>(
                        new GetWbsMbDataSetCommand(),
                        m => m.ReturnData
                    );
                    // Folders are always fetched with MustRefresh true, whatever mustRefresh says.
                    _wbsFolders = _commandSender.SendAndGetResult<List<WbsNodeFolder>, GetOrLoadFolderCommand>(
                        new GetOrLoadFolderCommand
                        {
                            MustRefresh = true,
                        },
                        m => m.ReturnList
                    );

                    // The process-node codes under the chosen root decide which parts belong to
                    // this tree; the root node itself is not tested.
                    var partWbsCode = new List<Dictionary<string, WbsNodeModel>>();
                    List<string> partWbsCodes = new List<string>();


                    //递归获取所有的节点的code
                    GetAllWbsCode(partWbsCode, partWbsCodes, ParentWbsCode.Children);
                    //获取所有【分项工程】
                    var parts1 = _commandSender.SendAndGetResult<List<PartModel>, GetOrLoadPartCommand>(
                        new GetOrLoadPartCommand
                        {
                            MustRefresh = mustRefresh,
                        },
                        m => m.ReturnList
                    );
                    // All parts are fetched, then only those whose WbsCode is one of the collected
                    // process codes are kept.
                    var parts = parts1.FindAll(m => partWbsCodes.Contains(m.WbsCode));
                    List<PartModel> PartList = new List<PartModel>();
                    foreach (var item in parts)
                    {
                        var tmpPart = item;
                        // Each part's Infos list is replaced by one ordered on SortNo before the
                        // part is collected.
                        tmpPart.Infos = item.Infos?.OrderBy(m => m.SortNo, true);
                        PartList.Add(item);
                    }
                    parts = PartList;
                    // The tracking lists are rebuilt for the new tree: had-part codes come from
                    // the filtered parts, and loaded-part codes are emptied so later expands fetch
                    // again.
                    this._hadPartWbsCodes = parts?.Mapping(m => m.WbsCode)?.XDistinct() ?? new List<string>();
                    this._partLoadedWbsCodes = new List<string>();

                    // Folder codes are the distinct union of every folder's WbsCode and
                    // ParentWbsCode.
                    this._hadFolderWbsCodes = _wbsFolders?.Mapping(m => m.WbsCode)?.XDistinct() ?? new List<string>();
                    this._hadFolderWbsCodes.AddRange(_wbsFolders?.Mapping(m => m.ParentWbsCode)?.XDistinct() ?? new List<string>());
                    this._hadFolderWbsCodes = this._hadFolderWbsCodes.XDistinct().ToList();
                    this._folderLoadedWbsCodes = new List<string>();



                    LoadWbsTree();
                },
                new LoadingTaskForm.WithoutResultCompleteHandler(form =>
                {
                    _wbsLoading = false;
                    _wbsLoaded = true;
                    this.Invoke(() =>
                    {
                        WbsTreeView.Visible = true;
                        // Re-expands nodes whose Name was recorded by LoadDefaultPart, using the
                        // first hit of a full-depth Find; names that no longer exist are skipped.
                        if (_openedNodeIds.Count > 0)
                        {
                            foreach (var id in _openedNodeIds)
                            {
                                var nodes = WbsTreeView.Nodes.Find(id, true);
                                if (nodes != null && nodes.Length > 0)
                                {
                                    var node = nodes[0];
                                    node.Expand();
                                }
                            }
                        }
                    });
                }),
                (error, form) =>
                {
                    // On failure only the loading flag and the visibility are restored, so a later
                    // LoadWbs call can run again.
                    _wbsLoading = false;
                    this.Invoke(() => { WbsTreeView.Visible = true; });
                }
            );
        }
        #endregion

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="commandSender">命令发送器</param>
        /// <param name="selectCallback">选择表格后要执行的回调接口，回调函数的参数为已经选择的表格</param>
        public WbsInfoSelectorForm(bool singleMode, string Code, ICommandSender commandSender, Action<List<InfoModel>> selectCallback,
            List<string> WbsIds, List<long> PartIds, List<long> checkedWbsNodeIds, List<long> InfoIds = null)
        {
            InitializeComponent();
            _singleMode = singleMode;
            _code = Code;
            _commandSender = commandSender;
            _defaultWbsIds = WbsIds;
            _defaultPartIds = PartIds;
            _defaultCheckedWbsNodeIds = checkedWbsNodeIds;
            // InfoIds may be null and is then replaced by an empty list; the other id lists are
            // stored as passed.
            _defaultInfoIds = InfoIds ?? new List<long>();
            _selectCallback = selectCallback;
            // Single mode removes the bulk selection buttons and the context menu, since
            // AfterCheck keeps only one node checked.
            if (_singleMode)
            {
                SelectButtonPanel.Visible = false;
                WbsTreeView.ContextMenuStrip = null;
            }

        }

        /// <summary>
        /// 选择本级及下级全部表格
        /// </summary>
        private void SelectChildButton_Click(object sender, EventArgs e)
        {
            SelectChild(true);
        }

        /// <summary>
        /// 取消选择本级及下级全部表格
        /// </summary>
        private void UnSelectChildButton_Click(object sender, EventArgs e)
        {
            SelectChild(false);
        }

        /// <summary>
        /// 选择所有全部表格
        /// </summary>
        private void SelectAllButton_Click(object sender, EventArgs e)
        {
            SelectAll(true);
        }

        /// <summary>
        /// 取消选择所有全部表格
        /// </summary>
        private void UnSelectAllButton_Click(object sender, EventArgs e)
        {
            SelectAll(false);
        }

        /// <summary>
        /// 点击确认按钮，回传选择值
        /// </summary>
        private void SubmitButton_Click(object sender, EventArgs e)
        {
            List<InfoModel> ret = new List<InfoModel>();

            // Only the children of the first root node are searched, so the root's own check is
            // ignored; forms are returned in tree order.
            if (WbsTreeView.Nodes.Count > 0)
            {
                foreach (TreeNode node in WbsTreeView.Nodes[0].Nodes)
                {
                    var nds = FindCheckedNodes(node);
                    if (nds?.Count > 0)
                    {
                        ret.AddRange(nds);
                    }
                }
            }
            // The callback receives the list even when it is empty; the form is not closed here.
            _selectCallback.Invoke(ret);
        }

        #region 根据选择的工序判断是否需要选择【文件夹,表格】
        private void WbsTreeView_AfterCheck(object sender, TreeViewEventArgs e)
        {
            TreeNode node = e.Node;
            // In single mode every other tracked node is unchecked before this one is recorded;
            // each such uncheck raises AfterCheck again, which updates the counter for form nodes,
            // and the list is then cleared so only e.Node remains tracked.
            if (_singleMode)
            {
                if (_checkedNodes.Count > 0)
                {
                    for (int i = 0; i < _checkedNodes.Count; i++)
                    {
                        var item = _checkedNodes[i];
                        if (item != e.Node)
                        {
                            if (item.Checked)
                            {
                                item.Checked = false;
                            }
                        }
                    }
                    _checkedNodes.Clear();
                }
            }
            //若是节点被选中就加入到列表中，否则从列表中删除
            if (e.Node.Checked)
            {
                _checkedNodes.Add(e.Node);
            }
            else
            {
                _checkedNodes.Remove(e.Node);
            }
            // The counter counts only form nodes: e.g. checking two forms and one WBS node shows
            // "确定(2)", and unchecking one of the forms drops it to 1.
            lock (this)
            {
                if (IsCountableCheckedNode(e.Node))
                {
                    if (e.Node.Checked)
                    {
                        _checkedAmount++;
                    }
                    else
                    {
                        _checkedAmount--;
                    }
                }
            }
            SubmitButton.Text = _checkedAmount > 0
                ? "确定(" + _checkedAmount + ")"
                : "确定";
        }
        /// <summary>
        /// 主要是为了手动展开结点到分部工程实现树懒加载
        /// </summary>
        private void WbsTreeView_BeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            // A pending cancel flag cancels this one expand and is then reset, yet the part
            // loading below still runs.
            if (_cancelExpandOrCollapse)
            {
                e.Cancel = true;
                _cancelExpandOrCollapse = false;
            }
            TreeNode node = e.Node;
            LoadDefaultPart(node);
          
        }
        /// <summary>
        /// 手动打开结点，自动加载下级树节点的【分项工程】
        /// </summary>
        private void LoadDefaultPart(TreeNode node)
        {
            var nodeId = node.Name;
            // Recording the Name lets the LoadWbs completion handler re-expand this node after a
            // reload.
            if (!_openedNodeIds.Contains(nodeId))
            {
                _openedNodeIds.Add(nodeId);
            }
            if (node.Nodes.Count > 0)
            {//有下级节点
                if (!(node.Tag is WbsNodeModel))
                {//节点不是WBS编码节点
                    return;
                }
                // Picks child WBS nodes whose code is known to have parts that are not yet loaded,
                // so expanding a node prepares the part nodes one level down.
                var willLoadPartChildNodes = node.Nodes.Mapping(m => (TreeNode)m).XFindAll(m =>
                {
                    if (m.Tag is WbsNodeModel)
                    {//是WBS编码节点
                        var childWbsModel = (WbsNodeModel)m.Tag;
                        var wbsCode = childWbsModel.Code;
                        if (!_hadPartWbsCodes.Contains(wbsCode))
                        {//该编码下没有【分项工程】
                            return false;
                        }
                        if (_partLoadedWbsCodes.Contains(wbsCode))
                        {//该编码下的【分项工程】已经加载过
                            return false;
                        }
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                });//返回满足条件项
                if (willLoadPartChildNodes?.Count > 0)
                {
                    // Fetching runs on a worker thread; LoadNodesPart marshals its tree changes
                    // back through Invoke.
                    ThreadUtils.QueueUserWorkItem(
                        () =>
                        {
                            LoadNodesPart(willLoadPartChildNodes);
                        },
                        null
                    );
                }                
            }
        }
        #endregion

        private void WbsInfoSelectorForm_Shown(object sender, EventArgs e)
        {
            // The tree is made visible and docked to fill panel1 before LoadWbs starts with a
            // forced refresh of the WBS and the parts.
            WbsTreeView.Visible = true;
            WbsTreeView.Dock = DockStyle.Fill;
            LoadWbs(_code, true);
            // The caption shows the counter as it stands at this point.
            SubmitButton.Text = _checkedAmount > 0
                ? "确定(" + _checkedAmount + ")"
                : "确定";
        }

        #region 全选和取消本级及下级全部选择/全部选择和取消全部选择
        /// <summary>
        /// The context menu items mirror the buttons: the child items act on CurrentNode, the
        /// others on the whole tree.
        /// </summary>
        private void SelectChildMenuItem_Click(object sender, EventArgs e)
        {
            SelectChild(true);
        }

        private void UnSelectChildMenuItem_Click(object sender, EventArgs e)
        {
            SelectChild(false);
        }

        private void SelectAllMenuItem_Click(object sender, EventArgs e)
        {
            SelectAll(true);
        }

        private void UnSelectAllMenuItem_Click(object sender, EventArgs e)
        {
            SelectAll(false);
        }
        #endregion

    }
}
