/*
 * Shows a check-box tree built from one WBS node and its descendants, with folders and their
 * records loaded lazily, plus a grid of evaluation text fields, and hands the checked records and
 * field texts to a callback on submit. When the form is shown, LoadWbs fetches the WBS, narrows it
 * to the node matching the given code and fetches all folders to build the code sets that decide
 * which branches appear. LoadWbsTree and LoadWbsTreeNode then add nodes on the UI thread and
 * expand them. Each expand raises BeforeExpand, which queues LoadNodesFolder to insert folder and
 * record nodes. AfterCheck, together with the pre-check paths, keeps _checkedNodes and
 * _checkedAmount in step, and all code lists are compared in the PD-prefixed key form.
 */
using SyroRex;
using SyroRex.Bus;
using SyroRex.Delegates;
using SyroRex.Extensions;
using SyroRex.Logging;
using SyroRex.Utils;
using SyroRex.WinForm.Forms;
using SyroRex.WinForm.UserControls;
using GarroRa.Commands2.Wbs1Datas;
using GarroRa.Commands2.Mbs;
using GarroRa.Models;
using GarroRa.Models.Wbs1;
using GarroRa.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using GarroRa.Commands.Apis.Wbs1;
using NPOI.Util.Collections;

namespace GarroRa.FormWbs1.Common
{
  /// <summary>
  /// 表格选择器
  /// </summary>
  public class WbsFolderInfoSelectorForm : Form
  {
    /// <summary>
    /// Code passed by the caller. LoadWbs narrows the tree to the first node matching it after any
    /// PD prefix is removed from both sides.
    /// </summary>
    private string _code = "";
    // 加载状态标识
    private bool _wbsLoading = false;
    private bool _wbsLoaded = false;
    // 默认展开层级
    private int _defaultExpandLevel = 6;
    // 文件夹有信息的WBS完整编码纯集合
    private NPOI.Util.Collections.HashSet<string> _folderWbsCodesSet = new NPOI.Util.Collections.HashSet<string>();
    // 文件夹有信息的WBS编码纯集合
    private List<string> _hadFolderWbsCodes = new List<string>();
    // 已加载过的文件夹信息的WBS编码
    private List<string> _folderLoadedWbsCodes = new List<string>();
    // 打开的节点Id
    private List<string> _openedNodeIds = new List<string>();

    /// <summary>
    /// Image keys used when nodes are built. Folder, UnitProject and Process match keys registered
    /// on TreeViewNodeImageList in InitializeComponent.
    /// </summary>
    private class NodeImages
    {
      public const string Folder = "Folder";
      public const string UnitProject = "UnitProject";
      public const string Process = "Process";
      public const string Part = "无";
      public const string Shi = "无";
    }
    // 部位
    private List<PartModel> _parts = new List<PartModel>();

    // WBS
    private List<WbsNodeModel> _wbs;
    // 默认WBSIds
    private List<string> _defaultWbsIds = new List<string>();
    // 默认InfoIds
    private List<long> _defaultInfoIds = new List<long>();
    // 默认选择的WBS节点id
    private List<long> _defaultCheckedWbsNodeIds = new List<long>();

    // 选择的节点
    private List<TreeNode> _checkedNodes = new List<TreeNode>();
    // 选择的表格数量
    private int _checkedAmount = 0;
    private WbsMbDataSetModel _mbDataSet;
    /// <summary>
    /// Full folder list fetched on each load. It seeds _folderWbsCodesSet and _hadFolderWbsCodes,
    /// while the folder nodes themselves come from the per-code fetches in LoadNodesFolder.
    /// </summary>
    private List<WbsNodeFolder> _wbsFolders;
    /// <summary>
    /// Sends every remote command and returns results synchronously, including calls made from the
    /// loading task and from worker threads.
    /// </summary>
    private ICommandSender _commandSender;
    private System.Action<WbsFolderInfoSelectResult> _selectCallback;

    /// <summary>
    /// When true, AfterCheck keeps at most one tracked node checked, and the constructor hides the
    /// bulk-select buttons and the context menu.
    /// </summary>
    private bool _singleMode;
    private bool? _limitedWbsFolder;

    #region Windows 窗体设计器生成的代码

    /// <summary>
    /// Node Tags hold WbsNodeModel, WbsNodeFolder or InfoModel. Only nodes tagged with InfoModel
    /// are returned on submit or counted.
    /// </summary>
    private MyTreeView WbsTreeView;
    private ContextMenuStrip InfoTreeMenu;
    private ToolStripMenuItem SelectChildMenuItem;
    private ToolStripMenuItem UnSelectChildMenuItem;
    private ToolStripSeparator MenuItemSeparator;
    private ToolStripMenuItem SelectAllMenuItem;
    private ToolStripMenuItem UnSelectAllMenuItem;

    private Button SelectChildButton;
    private Button SelectAllButton;
    private Button UnSelectAllButton;
    private Panel SelectButtonPanel;
    private Button UnSelectChildButton;
    private Button SubmitButton;
    private Panel SubmitButtonPanel;
    private Panel ToolPanel;
    private Panel panel1;
    private ImageList TreeViewNodeImageList;

    private System.ComponentModel.IContainer components = null;

    #endregion

    /// <summary>
    /// The seven trailing strings prefill the field text boxes, which exist only after
    /// InitializeComponent runs. No loading happens here, because the tree is built when the form
    /// is shown.
    /// </summary>
    public WbsFolderInfoSelectorForm(bool singleMode, string Code, ICommandSender commandSender, System.Action<WbsFolderInfoSelectResult> selectCallback, List<string> WbsIds, List<long> checkedWbsNodeIds, List<long> InfoIds = null, string appearanceDefectScore = null, string dataDeductionScore = null, string appearanceQuality = null, string evaluationData = null, string qualityLevel = null, string evaluationOpinion = null, string signature = null)
    {
      InitializeComponent();
      _singleMode = singleMode;
      _code = Code;

      _commandSender = commandSender;

      // Entries are compared with GetFolderWbsCodeKey output, which always starts with "PD". An
      // entry "PD1.2" matches nodes coded "1.2" or "PD1.2", but an entry "1.2" matches nothing.
      _defaultWbsIds = WbsIds;
      // Compared with InfoModel.Id in LoadNodesFolder to pre-check record nodes as their folders
      // load.
      _defaultCheckedWbsNodeIds = checkedWbsNodeIds;
      _defaultInfoIds = InfoIds;
      _selectCallback = selectCallback;

      txtAppearanceDefectScore.Text = appearanceDefectScore;
      txtDataDeductionScore.Text = dataDeductionScore;
      txtAppearanceQuality.Text = appearanceQuality;
      txtEvaluationData.Text = evaluationData;
      txtQualityLevel.Text = qualityLevel;
      txtEvaluationOpinion.Text = evaluationOpinion;
      txtSignature.Text = signature;

      // 单选时隐藏工具按钮
      if (_singleMode)
      {
        SelectButtonPanel.Visible = false;
        WbsTreeView.ContextMenuStrip = null;
      }
    }

    /// <summary>
    /// A null node gives false. Folder and WBS nodes also give false, so they never change
    /// _checkedAmount.
    /// </summary>
    private bool IsCountableCheckedNode(TreeNode node)
    {
      return node?.Tag is InfoModel;
    }

    private TableLayoutPanel FieldsTableLayoutPanel;
    private Label lblAppearanceDefectScore;
    private Label lblDataDeductionScore;
    private TextBox txtDataDeductionScore;
    private Label lblAppearanceQuality;
    private Label lblEvaluationData;
    private TextBox txtEvaluationData;
    private Label lblQualityLevel;
    private TextBox txtQualityLevel;
    private Label lblEvaluationOpinion;
    private TextBox txtEvaluationOpinion;
    private Label lblSignature;
    private TextBox txtSignature;
    private TextBox txtAppearanceDefectScore;
    private TextBox txtAppearanceQuality;

    /// <summary>
    /// These read the current box text at call time. SubmitButton_Click copies all seven into the
    /// result.
    /// </summary>
    public string AppearanceDefectScore => txtAppearanceDefectScore.Text;
    public string DataDeductionScore => txtDataDeductionScore.Text;
    public string AppearanceQuality => txtAppearanceQuality.Text;
    public string EvaluationData => txtEvaluationData.Text;
    public string QualityLevel => txtQualityLevel.Text;
    public string EvaluationOpinion => txtEvaluationOpinion.Text;
    public string Signature => txtSignature.Text;

    /// <summary>
    /// Depth-first collection of checked record nodes. Checked WBS and folder nodes add nothing
    /// themselves, but their subtrees are still searched.
    /// </summary>
    private List<InfoModel> FindCheckedNodes(TreeNode treeNode)
    {
      List<InfoModel> infos = new List<InfoModel>();
      if (treeNode.Checked)
      {
        if (treeNode.Tag is InfoModel)
        {
          InfoModel info = (InfoModel)treeNode.Tag;
          infos.Add(info);
        }
      }
      // Children are searched whether or not the parent is checked, so a checked record under an
      // unchecked folder is still returned.
      foreach (TreeNode childNode in treeNode.Nodes)
      {
        List<InfoModel> nodes = FindCheckedNodes(childNode);
        if (nodes?.Count > 0)
        {
          infos.AddRange(nodes);
        }
      }
      return infos;
    }

    // 下级全选
    private void SelectChild(bool check)
    {
      // With no current node, the call changes nothing.
      TreeNode currentNode = WbsTreeView.CurrentNode;
      if (currentNode != null)
      {
        // Only the current node's descendants are changed here. The node itself is not touched.
        CollectionUtils.EachChildsDo<TreeNode>(currentNode, m => m.Nodes,
          m =>
          {
            // Each change raises AfterCheck, which updates _checkedNodes and, for record nodes,
            // the count and the button text.
            if (m.Checked != check)
            {
              m.Checked = check;
            }
          });
      }
    }

    // 选择全部
    private void SelectAll(bool check)
    {
      foreach (TreeNode node in WbsTreeView.Nodes)
      {
        CollectionUtils.EachChildsDo<TreeNode>(node, m => m.Nodes,
          m =>
          {
            if (m.Checked != check)
            {
              m.Checked = check;
            }
          });
        // The roots are changed after their descendants. The comparison avoids raising AfterCheck,
        // and so changing the count, for nodes that are already in the target state.
        if (node.Checked != check)
        {
          node.Checked = check;
        }
      }
    }

    // 获取去掉PD前缀的编码
    private static string GetBaseWbsCode(string wbsCode)
    {
      if (string.IsNullOrEmpty(wbsCode))
      {
        return wbsCode;
      }
      // The prefix test ignores case, so "pd12" and "PD12" both become "12". Null or empty input
      // comes back unchanged.
      return wbsCode.StartsWith("PD", StringComparison.OrdinalIgnoreCase)
        ? wbsCode.Substring(2)
        : wbsCode;
    }

    // 判断节点或子节点是否有文件夹
    private bool HasFolderInSubtree(WbsNodeModel node, NPOI.Util.Collections.HashSet<string> folderWbsCodes)
    {
      if (node == null || folderWbsCodes == null) return false;
      
      // Both sides have PD removed before the comparison, so "PD1.2" in the set matches a node
      // coded "1.2". An empty node code skips straight to the children.
      string nodeCode = GetBaseWbsCode(node.Code);
      if (!string.IsNullOrEmpty(nodeCode))
      {
        foreach (var folderCode in folderWbsCodes)
        {
          if (GetBaseWbsCode(folderCode) == nodeCode)
          {
            return true;
          }
        }
      }
      // A node with no direct match is still kept if any descendant matches.
      if (node.Children != null)
      {
        foreach (var child in node.Children)
        {
          if (HasFolderInSubtree(child, folderWbsCodes))
          {
            return true;
          }
        }
      }
      return false;
    }

    // 判断WBS节点是否应该显示
    private bool ShouldShowWbsNode(WbsNodeModel node)
    {
      if (node == null) return false;
      // Null or empty defaults mean no filtering, so every node is shown.
      if (_defaultWbsIds == null || _defaultWbsIds.Count == 0) return true;
      
      string nodeCode = GetFolderWbsCodeKey(node.Code);
      if (string.IsNullOrEmpty(nodeCode)) return false;
      
      foreach (var defaultId in _defaultWbsIds)
      {
        if (defaultId == nodeCode) return true;
      }
      if (node.Children != null)
      {
        foreach (var child in node.Children)
        {
          if (ShouldShowWbsNode(child)) return true;
        }
      }
      return false;
    }

    #region 生成节点

    // 节点id
    private string GetInfoNodeId(InfoModel info) => GetInfoNodeId(info.Id);
    /// <summary>
    /// Record node names are "info" plus the id and WBS node names are "wbs" plus the code, so the
    /// two kinds never share a Name for Nodes.Find.
    /// </summary>
    private string GetInfoNodeId(long infoId) => $"info{infoId}";
    // wbs节点
    private string GetWbsNodeId(WbsNodeModel model) => GetWbsNodeId(model.Code);
    /// <summary>
    /// The code is used as given, so a node coded "PD1" gets the Name "wbsPD1" and a node coded "1"
    /// gets "wbs1".
    /// </summary>
    private string GetWbsNodeId(string code) => $"wbs{code}";
    // wbs节点图片判断
    private string GetWbsNodeImage(WbsNodeModel model)
    {
      // Nodes with a ProcessCode show the Process image. Every other WBS node shows Folder, the
      // same image that folder nodes use.
      if (!string.IsNullOrEmpty(model.ProcessCode))
      {
        return NodeImages.Process;
      }
      else
      {
        return NodeImages.Folder;
      }
    }

    // 生成表格文件夹节点
    private TreeNode CreateFolderNode(WbsNodeFolder folder)
    {
      var node = new TreeNode();
      node.Text = folder.Name;
      // LoadNodesFolder reads the folder's WbsCode back from the Tag to skip folders already under
      // a node.
      node.Tag = folder;
      node.Name = folder.Name;
      node.ImageKey = NodeImages.Folder;
      node.SelectedImageKey = node.ImageKey;
      return node;
    }

    // 生成信息的节点标题
    private string GetInfoNodeTitle(InfoModel info, UniteMbNodeModel mbNode)
    {
      // With state display X, template title T and record title R, the text is "[X]T(R)". Without
      // a template it becomes "[X](R)".
      return "[" + EnumUtils.GetDisplay(info.State) + "]" + mbNode?.Title + $"({info.Title})";
    }

    // 生成WBS节点
    private TreeNode CreateWbsNode(WbsNodeModel model)
    {
      var node = new TreeNode();
      node.Text = model.Name;
      // BeforeExpand and LoadNodesFolder read the WbsNodeModel from the Tag to get the node's
      // code.
      node.Tag = model;
      node.Name = GetWbsNodeId(model);
      node.ImageKey = GetWbsNodeImage(model);
      node.SelectedImageKey = node.ImageKey;
      return node;
    }

    // 生成信息节点
    private TreeNode CreateInfoNode(InfoModel info)
    {
      // One command per record, used to fetch its template node for the title and image key. A
      // null result leaves the title without a template part and gives the image key "无".
      var mbNode = _commandSender.SendAndGetResult(new GetUniteMbNodeCommand()
      {
        OfficialMb = info.OfficialMb,
        MbNodeId = info.MbNodeId
      }, m => m.ReturnInfo);
      var node = new TreeNode();
      node.Text = GetInfoNodeTitle(info, mbNode);
      node.Tag = info;
      node.Name = GetInfoNodeId(info);
      // The template's NodeType name serves as the ImageKey and is looked up among the keys
      // registered on TreeViewNodeImageList.
      node.ImageKey = mbNode?.NodeType.ToString() ?? "无";
      node.SelectedImageKey = node.ImageKey;
      return node;
    }

    #endregion

    // Wbs递归
    public WbsNodeModel FindNodeByCode(List<WbsNodeModel> wbsNodes, string targetCode)
    {
      if (wbsNodes == null || string.IsNullOrEmpty(targetCode))
      {
        return null;
      }
      // 去掉前缀后的编码
      string baseTarget = GetBaseWbsCode(targetCode);
      // Returns the first match in depth-first order. Codes are compared after the PD prefix is
      // removed.
      foreach (var node in wbsNodes)
      {
        if (GetBaseWbsCode(node.Code) == baseTarget)
        {
          return node;
        }
        if (node.Children?.Count > 0)
        {
          var found = FindNodeByCode(node.Children, targetCode);
          if (found != null)
          {
            return found;
          }
        }
      }
      return null;
    }

    // 展开还是折叠
    private bool _cancelExpandOrCollapse;

    private bool ShouldWbsNodeChecked(WbsNodeModel node)
    {
      if (node == null) return false;
      // Null or empty defaults mean nothing is pre-checked. A node counts as checked if it or any
      // descendant has a code in _defaultWbsIds.
      if (_defaultWbsIds == null || _defaultWbsIds.Count == 0) return false;
      
      // The code is trimmed before it is keyed, so " PD1.2 " matches an entry "PD1.2". A match
      // deep in the tree also checks the root and every WBS node on its path.
      string nodeCode = GetFolderWbsCodeKey(node.Code.Trim());
      
      foreach (var id in _defaultWbsIds)
      {
        if (id == nodeCode) return true;
      }
      
      if (node.Children != null)
      {
        foreach (var child in node.Children)
        {
          if (ShouldWbsNodeChecked(child)) return true;
        }
      }
      
      return false;
    }

    // 加载WBS和表格
    private void LoadWbsTreeNode(TreeNode parentNode, List<WbsNodeModel> children, int level)
    {
      // Level is the depth of the children being added here. LoadWbsTree passes 2 for a root's
      // children.
      foreach (var wbs in children)
      {
        if (wbs == null)
        {
          continue;
        }
        // A branch is pruned unless it or some descendant owns a folder with records, so the tree
        // only shows paths that lead to selectable tables.
        if (!HasFolderInSubtree(wbs, _folderWbsCodesSet)) continue;

        // This runs on the loading task, so node creation and tree changes are marshalled to the
        // UI thread.
        TreeNode wbsNode = this.Invoke(() =>
        {
          var node = CreateWbsNode(wbs);
          // The node is checked before it is added to the tree, so AfterCheck does not fire for
          // it. It is added to _checkedNodes here by hand and is not counted, because only record
          // nodes count.
          if (ShouldWbsNodeChecked(wbs))
          {
            node.Checked = true;
            _checkedNodes.Add(node);
          }
          parentNode.Nodes.Add(node);
          return node;
        });

        // The recursion runs on the loading thread, and only node creation and insertion cross to
        // the UI thread, with one Invoke for each node.
        if (wbs.Children?.Count > 0)
        {
          LoadWbsTreeNode(wbsNode, wbs.Children, level + 1);
        }
      }
      // Level 1 is a root, so with _defaultExpandLevel at 6 every branch down to depth 6 opens on
      // load. Expanding raises BeforeExpand, which starts the lazy folder load for those children.
      if (_defaultExpandLevel >= level)
      {
        this.Invoke(() => parentNode.Expand());
      }
    }

    // 加载WBS树
    private void LoadWbsTree()
    {
      // After LoadWbs has run, _wbs holds at most one root.
      if (_wbs == null) return;
      foreach (var wbs in _wbs)
      {
        if (wbs == null)
        {
          continue;
        }
        if (!HasFolderInSubtree(wbs, _folderWbsCodesSet)) continue;

        var node = this.Invoke(() =>
        {
          var newNode = CreateWbsNode(wbs);
          if (ShouldWbsNodeChecked(wbs))
          {
            newNode.Checked = true;
            _checkedNodes.Add(newNode);
          }
          WbsTreeView.Nodes.Add(newNode);
          return newNode;
        });
        if (wbs.Children?.Count > 0)
        {
          LoadWbsTreeNode(node, wbs.Children, 2);
        }
        // With _defaultExpandLevel at 6 this holds, so each root opens after its whole subtree is
        // built and raises BeforeExpand for its own folders.
        if (_defaultExpandLevel >= 1)
        {
          this.Invoke(() => node.Expand());
        }
      }
      // This count covers only pre-checks done so far. Record pre-checks happen later in
      // LoadNodesFolder, which rewrites the button text.
      this.Invoke(() =>
      {
        SubmitButton.Text = _checkedAmount > 0
            ? string.Format("确定({0})", _checkedAmount)
            : "确定";
      });
    }

    // 更新TreeView
    private void LoadWbs(string Code, bool mustRefresh = false)
    {
      // 上次加载还未完成，退出
      if (_wbsLoading)
      {
        return;
      }
      // Set before any work is done. The completion and error delegates both clear it, so a failed
      // load does not block the next one.
      _wbsLoading = true;
      this.Invoke(() =>
      {
        WbsTreeView.Visible = false;
      });
      // The first delegate does all fetching and tree building. The second shows the tree, marks
      // loading done and re-expands remembered nodes. The third only clears the flag and shows the
      // tree.
      LoadingTaskForm.StartInline(panel1, "加载WBS", false,
        (done, canceled, form) =>
        {
          // 根据当前WBS编码加载节点
          _wbs = _commandSender.SendAndGetResult(new GetOrLoadWbsCommand() { MustRefresh = mustRefresh }, m => m.ReturnList);
          // 筛选
          var node = FindNodeByCode(_wbs, Code);
          // The tree is narrowed to the single node matching Code, compared without the PD prefix.
          // No match gives an empty tree rather than the whole WBS.
          _wbs = node != null ? new List<WbsNodeModel>() { node } : new List<WbsNodeModel>();
          _mbDataSet = _commandSender.SendAndGetResult(new GetWbsMbDataSetCommand(), m => m.ReturnData);
          // 首先加载当前WBS节点文件夹
          _wbsFolders = _commandSender.SendAndGetResult(new GetOrLoadFolderCommand() { MustRefresh = true }, m => m.ReturnList);
          _folderWbsCodesSet = new NPOI.Util.Collections.HashSet<string>();
          if (_wbsFolders != null)
          {
            foreach (var folder in _wbsFolders)
            {
              // The set stores ParentWbsCode, not WbsCode, and only for folders that hold at least
              // one record. HasFolderInSubtree matches tree nodes against these parent codes.
              if (!string.IsNullOrEmpty(folder.WbsCode) && folder.Infos?.Count > 0)
              {
                _folderWbsCodesSet.Add(folder.ParentWbsCode);
              }
            }
          }

          // 初始化 _hadFolderWbsCodes
          _hadFolderWbsCodes = new List<string>();
          // Unlike _folderWbsCodesSet, this list keys both WbsCode and ParentWbsCode and includes
          // folders with no records. A folder with WbsCode "1.2.3" and ParentWbsCode "PD1.2" adds
          // "PD1.2.3" and "PD1.2".
          if (_wbsFolders?.Count > 0)
          {
            foreach (var folder in _wbsFolders)
            {
              // 父节点 + 本节点都认为“拥有文件夹”
              var nodeKey = GetFolderWbsCodeKey(folder?.WbsCode);
              if (!string.IsNullOrEmpty(nodeKey) && !_hadFolderWbsCodes.Contains(nodeKey))
              {
                _hadFolderWbsCodes.Add(nodeKey);
              }

              var parentKey = GetFolderWbsCodeKey(folder?.ParentWbsCode);
              if (!string.IsNullOrEmpty(parentKey) && !_hadFolderWbsCodes.Contains(parentKey))
              {
                _hadFolderWbsCodes.Add(parentKey);
              }
            }
          }
          // Reset before the tree is rebuilt so that every node's folders load again after a
          // refresh.
          _folderLoadedWbsCodes = new List<string>();
          LoadWbsTree();
        }, (form) =>
        {
          _wbsLoading = false;
          _wbsLoaded = true;

          // Each entry is searched across the whole tree, and only the first match is expanded.
          this.Invoke(() =>
          {
            WbsTreeView.Visible = true;
            // Nodes are found by Name, which is "wbs" + code, so the entries must be in that form.
            if (_openedNodeIds.Count > 0)
            {
              foreach (var wbsCode in _openedNodeIds)
              {
                var nodes = WbsTreeView.Nodes.Find(wbsCode, true);
                if (nodes != null && nodes.Length != 0)
                {
                  var node = nodes[0];
                  node.Expand();
                }
              }
            }
          });
        }, (error, form) =>
        {
          _wbsLoading = false;
          this.Invoke(() =>
          {
            WbsTreeView.Visible = true;
          });
        }, null, null);
    }

    #region 数字框处理

    /// <summary>
    /// Typing accepts digits, control keys and one '.' that is not in the first position. Pasted
    /// text is not caught here and is cleaned in TextChanged.
    /// </summary>
    private void DecimalTextBox_KeyPress(object sender, KeyPressEventArgs e)
    {
      // Backspace and other control keys pass through unchanged.
      if (char.IsControl(e.KeyChar))
        return;

      if (char.IsDigit(e.KeyChar))
        return;

      // Both score boxes share this handler, and sender is the box being typed into.
      var tb = sender as TextBox;

      // With the text "12", a '.' is refused when the caret is at 0 and accepted when it is at 2.
      if (e.KeyChar == '.')
      {
        if (tb.Text.IndexOf('.') >= 0)
        {
          e.Handled = true;
        }
        else if (tb.SelectionStart == 0)
        {
          e.Handled = true;
        }
        else
        {
          // 允许输入 '.'
        }
      }
      else
      {
        // Any other printable character, including '-' and ',', is dropped, so a minus sign cannot
        // be typed.
        e.Handled = true;
      }
    }

    private void DecimalTextBox_TextChanged(object sender, EventArgs e)
    {
      var tb = sender as TextBox;
      string txt = tb.Text;

      // 过滤掉非数字和超过1个的小数点
      var sb = new StringBuilder();
      bool dotFound = false;
      // Keeps digits and the first '.' that follows at least one digit. For example, "a1.2.3"
      // becomes "1.23" and ".5" becomes "5".
      foreach (char c in txt)
      {
        if (char.IsDigit(c))
        {
          sb.Append(c);
        }
        else if (c == '.' && !dotFound)
        {
          if (sb.Length == 0)
          {
            // 不允许只有 '.' 而无数字前缀
            continue;
          }
          dotFound = true;
          sb.Append(c);
        }
      }

      string filtered = sb.ToString();
      // The text is written back only when something was removed. That assignment raises
      // TextChanged again, and the second pass finds nothing to change, so the recursion stops.
      if (filtered != txt)
      {
        // 替换并尽量保持光标位置
        int pos = tb.SelectionStart;
        tb.Text = filtered;
        // The caret is clamped because the filtered text can be shorter than the old position.
        tb.SelectionStart = Math.Min(pos, tb.Text.Length);
      }
    }
    #endregion

    // 加载触发下级文件夹与信息
    private void LoadNodesFolder(List<TreeNode> nodes)
    {
      // Runs on a worker thread queued by BeforeExpand. The fetches run here, and the tree changes
      // are marshalled with Invoke.
      foreach (var node in nodes)
      {
        // Folder and record nodes in the list are skipped, so only WBS nodes load folders.
        if (!(node.Tag is WbsNodeModel)) continue;

        WbsNodeModel wbs = node.Tag as WbsNodeModel;

        // Marked as loaded before the remote fetch. A second expand that arrives while this fetch
        // is running then skips the node instead of adding the same folders twice.
        if (CheckWbsFolderHadLoaded(wbs.Code)) continue;

        // 标记已加载
        AppendFolderLoadedWbsCodes(wbs.Code);

        // The fetch uses the code without PD, and the folders are sorted by ascending SortNo
        // before they are inserted.
        var folders = _commandSender.SendAndGetResult(new GetFolderByWbsCommand() { WbsCode = GetBaseWbsCode(wbs.Code) }, m => m.ReturnFolders)?.OrderByAsc(m => m.SortNo);
        if (folders?.Count > 0)
        {
          this.Invoke(() =>
          {
            // Each folder goes in ahead of the existing WBS children, and the index moves forward
            // each time. Folders therefore stay in SortNo order and sit above the sub-nodes. For
            // example, folders A and B end up at positions 0 and 1.
            int insertIndex = 0;

            foreach (var folder in folders)
            {
              // 已存在相同WbsCode的文件夹节点，跳过
              bool exists = false;
              // Folders are de-duplicated by WbsCode against the folders already under this node.
              foreach (TreeNode n in node.Nodes)
              {
                if (n.Tag is WbsNodeFolder)
                {
                  WbsNodeFolder templateFolder = n.Tag as WbsNodeFolder;
                  if (templateFolder.WbsCode == folder.WbsCode)
                  {
                    exists = true;
                    break;
                  }
                }
              }
              
              if (exists) continue;

              var folderNode = CreateFolderNode(folder);

              // Adds this folder's WbsCode key to _hadFolderWbsCodes, so a later BeforeExpand
              // treats a WBS child with that code as owning folders.
              AppendHadFolderWbsCodes(folder);

              bool folderHasCheckedInfo = false;

              foreach (var info in folder.Infos)
              {
                // Record nodes are built inside the Invoke, so each template fetch also runs on
                // the UI thread.
                var infoNode = CreateInfoNode(info);
                // A pre-checked record is set before it is attached, so AfterCheck never sees it.
                // The count is raised here instead, and this keeps _checkedAmount equal to the
                // number of checked record nodes.
                if(_defaultCheckedWbsNodeIds != null && _defaultCheckedWbsNodeIds.Contains(info.Id))
                {
                  infoNode.Checked = true;
                  _checkedNodes.Add(infoNode);
                  _checkedAmount++;
                  folderHasCheckedInfo = true;
                }

                folderNode.Nodes.Add(infoNode);
              }

              // 统一处理文件夹选中状态
              if (folderHasCheckedInfo || (_defaultWbsIds != null && _defaultWbsIds.Contains(GetFolderWbsCodeKey(folder.WbsCode))))
              {
                // Checking the folder does not check its records. Only records listed in
                // _defaultCheckedWbsNodeIds were checked above.
                if (!folderNode.Checked)
                {
                  folderNode.Checked = true;
                  _checkedNodes.Add(folderNode);
                }
              }
              // 将文件夹节点插入到最前面，保持排序
              node.Nodes.Insert(insertIndex, folderNode);
              insertIndex++;
              // The button text is refreshed after each inserted folder, so the shown count grows
              // as folders appear.
              SubmitButton.Text = _checkedAmount > 0
              ? string.Format("确定({0})", _checkedAmount)
              : "确定";
            }
          });
        }
      }
    }

    // 添加有文件夹的WBS编码
    private void AppendHadFolderWbsCodes(WbsNodeFolder folder) => AppendHadFolderWbsCodes(new List<WbsNodeFolder>() { folder });
    private void AppendHadFolderWbsCodes(List<WbsNodeFolder> folders)
    {
      // Codes are de-duplicated before they are keyed. Empty keys are skipped, and an existing key
      // is never added twice.
      var wbsCodes = folders.Mapping(m => m.WbsCode).XDistinct();
      foreach (var wbsCode in wbsCodes)
      {
        string key = GetFolderWbsCodeKey(wbsCode);
        if (string.IsNullOrEmpty(key)) continue;
        
        if (!_hadFolderWbsCodes.Contains(key))
        {
          _hadFolderWbsCodes.Add(key);
        }
      }
    }

    // 已加载文件夹
    private void AppendFolderLoadedWbsCodes(string wbsCode)
    {
      // Because the key form is used, "1.2" and "PD1.2" count as the same node.
      string key = GetFolderWbsCodeKey(wbsCode);
      if (string.IsNullOrEmpty(key)) return;
      
      if (!_folderLoadedWbsCodes.Contains(key))
        _folderLoadedWbsCodes.Add(key);
    }
    private bool CheckWbsFolderHadLoaded(string wbsCode)
    {
      // An empty key is never recorded as loaded, so a node with an empty code gives false on
      // every call.
      string key = GetFolderWbsCodeKey(wbsCode);
      if (string.IsNullOrEmpty(key)) return false;
      if (_folderLoadedWbsCodes.Contains(key)) return true;
      return false;
    }
    /// <summary>
    /// Canonical key for every code list in this form: "1.2" and "PD1.2" both map to "PD1.2". Null
    /// or empty stays null or empty, and callers treat that as "no key".
    /// </summary>
    private static string GetFolderWbsCodeKey(string wbsCode)
    {
      string baseCode = GetBaseWbsCode(wbsCode);
      if (string.IsNullOrEmpty(baseCode)) return baseCode;
      return "PD" + baseCode;
    }

    #region 按钮操作

    /// <summary>
    /// The buttons and the matching context-menu items all call the same two helpers with true or
    /// false.
    /// </summary>
    private void SelectChildButton_Click(object sender, EventArgs e)
    {
      SelectChild(true);
    }

    private void UnSelectChildButton_Click(object sender, EventArgs e)
    {
      SelectChild(false);
    }

    private void SelectAllButton_Click(object sender, EventArgs e)
    {
      SelectAll(true);
    }

    private void UnSelectAllButton_Click(object sender, EventArgs e)
    {
      SelectAll(false);
    }

    private void SubmitButton_Click(object sender, EventArgs e)
    {
      List<InfoModel> infos = new List<InfoModel>();
      // Roots are walked in order, so records come back in tree order, depth first.
      foreach (TreeNode treeNode in WbsTreeView.Nodes)
      {
        List<InfoModel> nodes = FindCheckedNodes(treeNode);
        if (nodes?.Count > 0)
        {
          infos.AddRange(nodes);
        }
      }

      // Returns the checked records and the text of all fields through the callback.
      _selectCallback.Invoke(new WbsFolderInfoSelectResult()
      {
        SelectedInfos = infos,
        AppearanceDefectScore = this.AppearanceDefectScore,
        DataDeductionScore = this.DataDeductionScore,
        AppearanceQuality = this.AppearanceQuality,
        EvaluationData = this.EvaluationData,
        QualityLevel = this.QualityLevel,
        EvaluationOpinion = this.EvaluationOpinion,
        Signature = this.Signature
      });
    }

    #endregion

    #region WBS事件

    /// <summary>
    /// Runs for user clicks and for programmatic changes to nodes already in the tree, including
    /// those made by SelectChild and SelectAll.
    /// </summary>
    private void WbsTreeView_AfterCheck(object sender, TreeViewEventArgs e)
    {
      if(_singleMode)
      {
        // In single mode, checking any node unchecks every other tracked node, leaving at most one
        // selection.
        if (_checkedNodes.Count > 0)
        {
          for (int i = 0; i < _checkedNodes.Count; i++)
          {
            var treeNode = _checkedNodes[i];
            if (treeNode != e.Node && treeNode.Checked)
            {
              treeNode.Checked = false;
            }
          }
          _checkedNodes.Clear();
        }
      }
      if (e.Node.Checked)
      {
        _checkedNodes.Add(e.Node);
      }
      else
      {
        _checkedNodes.Remove(e.Node);
      }

      lock(this)
      {
        // Only record nodes change the count. Checking WBS or folder nodes only updates
        // _checkedNodes.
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

      // Three checked records show "确定(3)". A count of zero or less shows plain "确定".
      SubmitButton.Text = _checkedAmount > 0
        ? string.Format("确定({0})", _checkedAmount)
        : "确定";
    }

    private void WbsTreeView_BeforeExpand(object sender, TreeViewCancelEventArgs e)
    {
      // When the flag is set, this one expand is cancelled and the flag is reset. The folder
      // loading below still runs.
      if (_cancelExpandOrCollapse)
      {
        e.Cancel = true;
        _cancelExpandOrCollapse = false;
      }

        var node = e.Node;

        // Only direct WBS children are considered, and only those whose code is known to own
        // folders and whose folders are not yet loaded. The fetch runs on a worker thread so the
        // expand does not wait on it.
        List<TreeNode> willLoadFolderChildNodes = node.Nodes.Mapping(m => (TreeNode)m)
            .XFindAll(m =>
            {
              if (!(m.Tag is WbsNodeModel)) return false;
              WbsNodeModel w = (WbsNodeModel)m.Tag;

              string wbsCode = w.Code;
              string key = GetFolderWbsCodeKey(wbsCode);
              if (string.IsNullOrEmpty(key)) return false;

              if (!_hadFolderWbsCodes.Contains(key)) return false;

              if (_folderLoadedWbsCodes.Contains(key)) return false;

              return true;
            });

      // A root has no parent whose expand would load its folders, so the root itself goes first in
      // the list when its folders are not yet loaded.
      if (node.Parent == null && node.Tag is WbsNodeModel && !CheckWbsFolderHadLoaded(((WbsNodeModel)node.Tag).Code))
      {
        willLoadFolderChildNodes = willLoadFolderChildNodes ?? new List<TreeNode>();
        willLoadFolderChildNodes.Insert(0, node);
      }

      if (willLoadFolderChildNodes?.Count > 0)
      {
        ThreadUtils.QueueUserWorkItem(() =>
        {
          LoadNodesFolder(willLoadFolderChildNodes);
        });
      }
    }
    #endregion

    private void WbsInfoSelectorForm_Shown(object sender, EventArgs e)
    {
      // The tree is docked to fill panel1 here, so the designer's fixed location and size do not
      // apply once the form is shown.
      WbsTreeView.Visible = true;
      WbsTreeView.Dock = DockStyle.Fill;
      // Each time the form is shown it forces a refresh of the WBS from the source. Folders are
      // always refreshed as well.
      LoadWbs(_code, true);
      SubmitButton.Text = _checkedAmount > 0
          ? string.Format("确定({0})", _checkedAmount)
          : "确定";
    }

    #region 菜单选项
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

    #region Windows 窗体设计器生成的代码

    /// <summary>
    /// Disposes the designer container, which owns the context menu and the image list.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// The tree fills panel1 above a bottom ToolPanel that holds the field grid, the bulk-select
    /// buttons and the submit button. Only the two score boxes get the decimal filters, and the
    /// signature label and box start hidden. Default image index 6 is the Folder key.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WbsFolderInfoSelectorForm));
      this.WbsTreeView = new SyroRex.WinForm.UserControls.MyTreeView();
      this.InfoTreeMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
      this.SelectChildMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.UnSelectChildMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.MenuItemSeparator = new System.Windows.Forms.ToolStripSeparator();
      this.SelectAllMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.UnSelectAllMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.TreeViewNodeImageList = new System.Windows.Forms.ImageList(this.components);
      this.SelectChildButton = new System.Windows.Forms.Button();
      this.SelectAllButton = new System.Windows.Forms.Button();
      this.UnSelectAllButton = new System.Windows.Forms.Button();
      this.SelectButtonPanel = new System.Windows.Forms.Panel();
      this.UnSelectChildButton = new System.Windows.Forms.Button();
      this.SubmitButton = new System.Windows.Forms.Button();
      this.SubmitButtonPanel = new System.Windows.Forms.Panel();
      this.ToolPanel = new System.Windows.Forms.Panel();
      this.FieldsTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
      this.lblAppearanceQuality = new System.Windows.Forms.Label();
      this.txtAppearanceQuality = new System.Windows.Forms.TextBox();
      this.lblAppearanceDefectScore = new System.Windows.Forms.Label();
      this.txtAppearanceDefectScore = new System.Windows.Forms.TextBox();
      this.lblEvaluationData = new System.Windows.Forms.Label();
      this.txtEvaluationData = new System.Windows.Forms.TextBox();
      this.lblDataDeductionScore = new System.Windows.Forms.Label();
      this.txtDataDeductionScore = new System.Windows.Forms.TextBox();
      this.lblQualityLevel = new System.Windows.Forms.Label();
      this.txtQualityLevel = new System.Windows.Forms.TextBox();
      this.lblEvaluationOpinion = new System.Windows.Forms.Label();
      this.txtEvaluationOpinion = new System.Windows.Forms.TextBox();
      this.lblSignature = new System.Windows.Forms.Label();
      this.txtSignature = new System.Windows.Forms.TextBox();
      this.panel1 = new System.Windows.Forms.Panel();
      this.InfoTreeMenu.SuspendLayout();
      this.SelectButtonPanel.SuspendLayout();
      this.SubmitButtonPanel.SuspendLayout();
      this.ToolPanel.SuspendLayout();
      this.FieldsTableLayoutPanel.SuspendLayout();
      this.panel1.SuspendLayout();
      this.SuspendLayout();
      // 
      // WbsTreeView
      // 
      this.WbsTreeView.CheckBoxes = true;
      this.WbsTreeView.ContextMenuStrip = this.InfoTreeMenu;
      this.WbsTreeView.CurrentNodeBackColor = System.Drawing.SystemColors.Highlight;
      this.WbsTreeView.CurrentNodeFontStyle = System.Drawing.FontStyle.Regular;
      this.WbsTreeView.DrawMode = System.Windows.Forms.TreeViewDrawMode.OwnerDrawText;
      this.WbsTreeView.ImageIndex = 6;
      this.WbsTreeView.ImageList = this.TreeViewNodeImageList;
      this.WbsTreeView.Location = new System.Drawing.Point(47, 66);
      this.WbsTreeView.Name = "WbsTreeView";
      this.WbsTreeView.SelectedImageIndex = 6;
      this.WbsTreeView.Size = new System.Drawing.Size(163, 158);
      this.WbsTreeView.TabIndex = 52;
      this.WbsTreeView.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.WbsTreeView_AfterCheck);
      this.WbsTreeView.BeforeExpand += new System.Windows.Forms.TreeViewCancelEventHandler(this.WbsTreeView_BeforeExpand);
      // 
      // InfoTreeMenu
      // 
      this.InfoTreeMenu.ImageScalingSize = new System.Drawing.Size(20, 20);
      this.InfoTreeMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.SelectChildMenuItem,
            this.UnSelectChildMenuItem,
            this.MenuItemSeparator,
            this.SelectAllMenuItem,
            this.UnSelectAllMenuItem});
      this.InfoTreeMenu.Name = "Menu";
      this.InfoTreeMenu.Size = new System.Drawing.Size(149, 98);
      // 
      // SelectChildMenuItem
      // 
      this.SelectChildMenuItem.Name = "SelectChildMenuItem";
      this.SelectChildMenuItem.Size = new System.Drawing.Size(148, 22);
      this.SelectChildMenuItem.Text = "下级全选";
      this.SelectChildMenuItem.Click += new System.EventHandler(this.SelectChildMenuItem_Click);
      // 
      // UnSelectChildMenuItem
      // 
      this.UnSelectChildMenuItem.Name = "UnSelectChildMenuItem";
      this.UnSelectChildMenuItem.Size = new System.Drawing.Size(148, 22);
      this.UnSelectChildMenuItem.Text = "取消下级选择";
      this.UnSelectChildMenuItem.Click += new System.EventHandler(this.UnSelectChildMenuItem_Click);
      // 
      // MenuItemSeparator
      // 
      this.MenuItemSeparator.Name = "MenuItemSeparator";
      this.MenuItemSeparator.Size = new System.Drawing.Size(145, 6);
      // 
      // SelectAllMenuItem
      // 
      this.SelectAllMenuItem.Name = "SelectAllMenuItem";
      this.SelectAllMenuItem.Size = new System.Drawing.Size(148, 22);
      this.SelectAllMenuItem.Text = "全选";
      this.SelectAllMenuItem.Click += new System.EventHandler(this.SelectAllMenuItem_Click);
      // 
      // UnSelectAllMenuItem
      // 
      this.UnSelectAllMenuItem.Name = "UnSelectAllMenuItem";
      this.UnSelectAllMenuItem.Size = new System.Drawing.Size(148, 22);
      this.UnSelectAllMenuItem.Text = "取消选择";
      this.UnSelectAllMenuItem.Click += new System.EventHandler(this.UnSelectAllMenuItem_Click);
      // 
      // TreeViewNodeImageList
      // 
      this.TreeViewNodeImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("TreeViewNodeImageList.ImageStream")));
      this.TreeViewNodeImageList.TransparentColor = System.Drawing.Color.Transparent;
      this.TreeViewNodeImageList.Images.SetKeyName(0, "Bu");
      this.TreeViewNodeImageList.Images.SetKeyName(1, "Zhi");
      this.TreeViewNodeImageList.Images.SetKeyName(2, "Xiang");
      this.TreeViewNodeImageList.Images.SetKeyName(3, "Jian");
      this.TreeViewNodeImageList.Images.SetKeyName(4, "Shi");
      this.TreeViewNodeImageList.Images.SetKeyName(5, "UnitProject");
      this.TreeViewNodeImageList.Images.SetKeyName(6, "Folder");
      this.TreeViewNodeImageList.Images.SetKeyName(7, "Process");
      this.TreeViewNodeImageList.Images.SetKeyName(8, "Part");
      // 
      // SelectChildButton
      // 
      this.SelectChildButton.Location = new System.Drawing.Point(4, 8);
      this.SelectChildButton.Name = "SelectChildButton";
      this.SelectChildButton.Size = new System.Drawing.Size(62, 22);
      this.SelectChildButton.TabIndex = 57;
      this.SelectChildButton.Text = "下级全选";
      this.SelectChildButton.UseVisualStyleBackColor = true;
      this.SelectChildButton.Click += new System.EventHandler(this.SelectChildButton_Click);
      // 
      // SelectAllButton
      // 
      this.SelectAllButton.Location = new System.Drawing.Point(187, 8);
      this.SelectAllButton.Name = "SelectAllButton";
      this.SelectAllButton.Size = new System.Drawing.Size(60, 22);
      this.SelectAllButton.TabIndex = 61;
      this.SelectAllButton.Text = "全选";
      this.SelectAllButton.UseVisualStyleBackColor = true;
      this.SelectAllButton.Click += new System.EventHandler(this.SelectAllButton_Click);
      // 
      // UnSelectAllButton
      // 
      this.UnSelectAllButton.AutoSize = true;
      this.UnSelectAllButton.Location = new System.Drawing.Point(254, 8);
      this.UnSelectAllButton.Name = "UnSelectAllButton";
      this.UnSelectAllButton.Size = new System.Drawing.Size(77, 22);
      this.UnSelectAllButton.TabIndex = 62;
      this.UnSelectAllButton.Text = "取消选择";
      this.UnSelectAllButton.UseVisualStyleBackColor = true;
      this.UnSelectAllButton.Click += new System.EventHandler(this.UnSelectAllButton_Click);
      // 
      // SelectButtonPanel
      // 
      this.SelectButtonPanel.Controls.Add(this.SelectChildButton);
      this.SelectButtonPanel.Controls.Add(this.SelectAllButton);
      this.SelectButtonPanel.Controls.Add(this.UnSelectAllButton);
      this.SelectButtonPanel.Controls.Add(this.UnSelectChildButton);
      this.SelectButtonPanel.Dock = System.Windows.Forms.DockStyle.Fill;
      this.SelectButtonPanel.Location = new System.Drawing.Point(0, 112);
      this.SelectButtonPanel.Name = "SelectButtonPanel";
      this.SelectButtonPanel.Size = new System.Drawing.Size(449, 38);
      this.SelectButtonPanel.TabIndex = 63;
      // 
      // UnSelectChildButton
      // 
      this.UnSelectChildButton.AutoSize = true;
      this.UnSelectChildButton.Location = new System.Drawing.Point(73, 8);
      this.UnSelectChildButton.Name = "UnSelectChildButton";
      this.UnSelectChildButton.Size = new System.Drawing.Size(107, 22);
      this.UnSelectChildButton.TabIndex = 58;
      this.UnSelectChildButton.Text = "取消下级选择";
      this.UnSelectChildButton.UseVisualStyleBackColor = true;
      this.UnSelectChildButton.Click += new System.EventHandler(this.UnSelectChildButton_Click);
      // 
      // SubmitButton
      // 
      this.SubmitButton.Location = new System.Drawing.Point(6, 6);
      this.SubmitButton.Name = "SubmitButton";
      this.SubmitButton.Size = new System.Drawing.Size(94, 26);
      this.SubmitButton.TabIndex = 31;
      this.SubmitButton.Text = "确认";
      this.SubmitButton.UseVisualStyleBackColor = true;
      this.SubmitButton.Click += new System.EventHandler(this.SubmitButton_Click);
      // 
      // SubmitButtonPanel
      // 
      this.SubmitButtonPanel.Controls.Add(this.SubmitButton);
      this.SubmitButtonPanel.Dock = System.Windows.Forms.DockStyle.Right;
      this.SubmitButtonPanel.Location = new System.Drawing.Point(449, 112);
      this.SubmitButtonPanel.Name = "SubmitButtonPanel";
      this.SubmitButtonPanel.Size = new System.Drawing.Size(104, 38);
      this.SubmitButtonPanel.TabIndex = 64;
      // 
      // ToolPanel
      // 
      this.ToolPanel.Controls.Add(this.SelectButtonPanel);
      this.ToolPanel.Controls.Add(this.SubmitButtonPanel);
      this.ToolPanel.Controls.Add(this.FieldsTableLayoutPanel);
      this.ToolPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
      this.ToolPanel.Location = new System.Drawing.Point(0, 422);
      this.ToolPanel.Name = "ToolPanel";
      this.ToolPanel.Size = new System.Drawing.Size(553, 150);
      this.ToolPanel.TabIndex = 69;
      // 
      // FieldsTableLayoutPanel
      // 
      this.FieldsTableLayoutPanel.ColumnCount = 4;
      this.FieldsTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
      this.FieldsTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
      this.FieldsTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
      this.FieldsTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
      this.FieldsTableLayoutPanel.Controls.Add(this.lblAppearanceQuality, 0, 0);
      this.FieldsTableLayoutPanel.Controls.Add(this.txtAppearanceQuality, 1, 0);
      this.FieldsTableLayoutPanel.Controls.Add(this.lblAppearanceDefectScore, 2, 0);
      this.FieldsTableLayoutPanel.Controls.Add(this.txtAppearanceDefectScore, 3, 0);
      this.FieldsTableLayoutPanel.Controls.Add(this.lblEvaluationData, 0, 1);
      this.FieldsTableLayoutPanel.Controls.Add(this.txtEvaluationData, 1, 1);
      this.FieldsTableLayoutPanel.Controls.Add(this.lblDataDeductionScore, 2, 1);
      this.FieldsTableLayoutPanel.Controls.Add(this.txtDataDeductionScore, 3, 1);
      this.FieldsTableLayoutPanel.Controls.Add(this.lblQualityLevel, 0, 2);
      this.FieldsTableLayoutPanel.Controls.Add(this.txtQualityLevel, 1, 2);
      this.FieldsTableLayoutPanel.Controls.Add(this.lblEvaluationOpinion, 2, 2);
      this.FieldsTableLayoutPanel.Controls.Add(this.txtEvaluationOpinion, 3, 2);
      this.FieldsTableLayoutPanel.Controls.Add(this.lblSignature, 0, 3);
      this.FieldsTableLayoutPanel.Controls.Add(this.txtSignature, 1, 3);
      this.FieldsTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Top;
      this.FieldsTableLayoutPanel.Location = new System.Drawing.Point(0, 0);
      this.FieldsTableLayoutPanel.Name = "FieldsTableLayoutPanel";
      this.FieldsTableLayoutPanel.RowCount = 4;
      this.FieldsTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 28F));
      this.FieldsTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 28F));
      this.FieldsTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 28F));
      this.FieldsTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 28F));
      this.FieldsTableLayoutPanel.Size = new System.Drawing.Size(553, 112);
      this.FieldsTableLayoutPanel.TabIndex = 70;
      // 
      // lblAppearanceQuality
      // 
      this.lblAppearanceQuality.Anchor = System.Windows.Forms.AnchorStyles.Right;
      this.lblAppearanceQuality.AutoSize = true;
      this.lblAppearanceQuality.Location = new System.Drawing.Point(44, 8);
      this.lblAppearanceQuality.Name = "lblAppearanceQuality";
      this.lblAppearanceQuality.Size = new System.Drawing.Size(53, 12);
      this.lblAppearanceQuality.TabIndex = 4;
      this.lblAppearanceQuality.Text = "外观质量";
      // 
      // txtAppearanceQuality
      // 
      this.txtAppearanceQuality.Dock = System.Windows.Forms.DockStyle.Fill;
      this.txtAppearanceQuality.Location = new System.Drawing.Point(103, 3);
      this.txtAppearanceQuality.Name = "txtAppearanceQuality";
      this.txtAppearanceQuality.Size = new System.Drawing.Size(170, 21);
      this.txtAppearanceQuality.TabIndex = 5;
      // 
      // lblAppearanceDefectScore
      // 
      this.lblAppearanceDefectScore.Anchor = System.Windows.Forms.AnchorStyles.Right;
      this.lblAppearanceDefectScore.AutoSize = true;
      this.lblAppearanceDefectScore.Location = new System.Drawing.Point(296, 8);
      this.lblAppearanceDefectScore.Name = "lblAppearanceDefectScore";
      this.lblAppearanceDefectScore.Size = new System.Drawing.Size(77, 12);
      this.lblAppearanceDefectScore.TabIndex = 0;
      this.lblAppearanceDefectScore.Text = "外观缺陷减分";
      // 
      // txtAppearanceDefectScore
      // 
      this.txtAppearanceDefectScore.Dock = System.Windows.Forms.DockStyle.Fill;
      this.txtAppearanceDefectScore.Location = new System.Drawing.Point(379, 3);
      this.txtAppearanceDefectScore.Name = "txtAppearanceDefectScore";
      this.txtAppearanceDefectScore.Size = new System.Drawing.Size(171, 21);
      this.txtAppearanceDefectScore.TabIndex = 1;
      this.txtAppearanceDefectScore.TextChanged += new System.EventHandler(this.DecimalTextBox_TextChanged);
      this.txtAppearanceDefectScore.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.DecimalTextBox_KeyPress);
      // 
      // lblEvaluationData
      // 
      this.lblEvaluationData.Anchor = System.Windows.Forms.AnchorStyles.Right;
      this.lblEvaluationData.AutoSize = true;
      this.lblEvaluationData.Location = new System.Drawing.Point(44, 36);
      this.lblEvaluationData.Name = "lblEvaluationData";
      this.lblEvaluationData.Size = new System.Drawing.Size(53, 12);
      this.lblEvaluationData.TabIndex = 6;
      this.lblEvaluationData.Text = "评定资料";
      // 
      // txtEvaluationData
      // 
      this.txtEvaluationData.Dock = System.Windows.Forms.DockStyle.Fill;
      this.txtEvaluationData.Location = new System.Drawing.Point(103, 31);
      this.txtEvaluationData.Name = "txtEvaluationData";
      this.txtEvaluationData.Size = new System.Drawing.Size(170, 21);
      this.txtEvaluationData.TabIndex = 7;
      // 
      // lblDataDeductionScore
      // 
      this.lblDataDeductionScore.Anchor = System.Windows.Forms.AnchorStyles.Right;
      this.lblDataDeductionScore.AutoSize = true;
      this.lblDataDeductionScore.Location = new System.Drawing.Point(320, 36);
      this.lblDataDeductionScore.Name = "lblDataDeductionScore";
      this.lblDataDeductionScore.Size = new System.Drawing.Size(53, 12);
      this.lblDataDeductionScore.TabIndex = 2;
      this.lblDataDeductionScore.Text = "资料扣分";
      // 
      // txtDataDeductionScore
      // 
      this.txtDataDeductionScore.Dock = System.Windows.Forms.DockStyle.Fill;
      this.txtDataDeductionScore.Location = new System.Drawing.Point(379, 31);
      this.txtDataDeductionScore.Name = "txtDataDeductionScore";
      this.txtDataDeductionScore.Size = new System.Drawing.Size(171, 21);
      this.txtDataDeductionScore.TabIndex = 3;
      this.txtDataDeductionScore.TextChanged += new System.EventHandler(this.DecimalTextBox_TextChanged);
      this.txtDataDeductionScore.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.DecimalTextBox_KeyPress);
      // 
      // lblQualityLevel
      // 
      this.lblQualityLevel.Anchor = System.Windows.Forms.AnchorStyles.Right;
      this.lblQualityLevel.AutoSize = true;
      this.lblQualityLevel.Location = new System.Drawing.Point(44, 64);
      this.lblQualityLevel.Name = "lblQualityLevel";
      this.lblQualityLevel.Size = new System.Drawing.Size(53, 12);
      this.lblQualityLevel.TabIndex = 8;
      this.lblQualityLevel.Text = "质量等级";
      // 
      // txtQualityLevel
      // 
      this.txtQualityLevel.Dock = System.Windows.Forms.DockStyle.Fill;
      this.txtQualityLevel.Location = new System.Drawing.Point(103, 59);
      this.txtQualityLevel.Name = "txtQualityLevel";
      this.txtQualityLevel.Size = new System.Drawing.Size(170, 21);
      this.txtQualityLevel.TabIndex = 9;
      // 
      // lblEvaluationOpinion
      // 
      this.lblEvaluationOpinion.Anchor = System.Windows.Forms.AnchorStyles.Right;
      this.lblEvaluationOpinion.AutoSize = true;
      this.lblEvaluationOpinion.Location = new System.Drawing.Point(320, 64);
      this.lblEvaluationOpinion.Name = "lblEvaluationOpinion";
      this.lblEvaluationOpinion.Size = new System.Drawing.Size(53, 12);
      this.lblEvaluationOpinion.TabIndex = 10;
      this.lblEvaluationOpinion.Text = "评定意见";
      // 
      // txtEvaluationOpinion
      // 
      this.txtEvaluationOpinion.Dock = System.Windows.Forms.DockStyle.Fill;
      this.txtEvaluationOpinion.Location = new System.Drawing.Point(379, 59);
      this.txtEvaluationOpinion.Name = "txtEvaluationOpinion";
      this.txtEvaluationOpinion.Size = new System.Drawing.Size(171, 21);
      this.txtEvaluationOpinion.TabIndex = 11;
      // 
      // lblSignature
      // 
      this.lblSignature.Anchor = System.Windows.Forms.AnchorStyles.Right;
      this.lblSignature.AutoSize = true;
      this.lblSignature.Location = new System.Drawing.Point(68, 92);
      this.lblSignature.Name = "lblSignature";
      this.lblSignature.Size = new System.Drawing.Size(29, 12);
      this.lblSignature.TabIndex = 12;
      this.lblSignature.Text = "签名";
      this.lblSignature.Visible = false;
      // 
      // txtSignature
      // 
      this.txtSignature.Dock = System.Windows.Forms.DockStyle.Fill;
      this.txtSignature.Location = new System.Drawing.Point(103, 87);
      this.txtSignature.Name = "txtSignature";
      this.txtSignature.Size = new System.Drawing.Size(170, 21);
      this.txtSignature.TabIndex = 13;
      this.txtSignature.Visible = false;
      // 
      // panel1
      // 
      this.panel1.Controls.Add(this.WbsTreeView);
      this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.panel1.Location = new System.Drawing.Point(0, 0);
      this.panel1.Margin = new System.Windows.Forms.Padding(3, 3, 3, 40);
      this.panel1.Name = "panel1";
      this.panel1.Padding = new System.Windows.Forms.Padding(0, 0, 0, 50);
      this.panel1.Size = new System.Drawing.Size(553, 572);
      this.panel1.TabIndex = 70;
      // 
      // WbsFolderInfoSelectorForm
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(553, 572);
      this.Controls.Add(this.ToolPanel);
      this.Controls.Add(this.panel1);
      this.Name = "WbsFolderInfoSelectorForm";
      this.ShowIcon = false;
      this.Text = "选择表格";
      this.Shown += new System.EventHandler(this.WbsInfoSelectorForm_Shown);
      this.InfoTreeMenu.ResumeLayout(false);
      this.SelectButtonPanel.ResumeLayout(false);
      this.SelectButtonPanel.PerformLayout();
      this.SubmitButtonPanel.ResumeLayout(false);
      this.ToolPanel.ResumeLayout(false);
      this.FieldsTableLayoutPanel.ResumeLayout(false);
      this.FieldsTableLayoutPanel.PerformLayout();
      this.panel1.ResumeLayout(false);
      this.ResumeLayout(false);

    }
    #endregion
  }
}
