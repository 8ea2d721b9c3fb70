using BraroRia.Models;
using SyroRex.WinForm.Dialogs;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace GarroRa.FormWbs1.Common
{
    /// <summary>
    /// 单位工程链接设置：左边是链接树，右边是选中链接的内容；保存时写回改过的链接
    /// </summary>
    public class UnitProjectLinksSettingDialog : DialogBase
    {
        private readonly Func<string, string> _getLinkContentFunc;
        private readonly Action<string, string> _saveLinkContentAction;
        private readonly Action _savedAction;
        private readonly Dictionary<string, string> _changedContents = new Dictionary<string, string>();
        private TreeView _linkTreeView;
        private TextBox _contentTextBox;
        private string _currentLinkId;

        /// <param name="editable">为 false 时只能查看</param>
        /// <param name="links">链接节点（节点类型的是目录）</param>
        /// <param name="getLinkContentFunc">按链接Id取内容</param>
        /// <param name="saveLinkContentAction">按链接Id保存内容</param>
        /// <param name="savedAction">保存后调用；可为 null</param>
        public UnitProjectLinksSettingDialog(bool editable, List<LinkNodeModel> links, Func<string, string> getLinkContentFunc,
            Action<string, string> saveLinkContentAction, Action savedAction)
        {
            _getLinkContentFunc = getLinkContentFunc;
            _saveLinkContentAction = saveLinkContentAction;
            _savedAction = savedAction;
            Text = "单位工程链接设置";
            ShowIcon = false;
            ShowInTaskbar = false;
            Size = new Size(760, 520);
            _linkTreeView = new TreeView { Dock = DockStyle.Left, Width = 280, HideSelection = false };
            _contentTextBox = new TextBox { Dock = DockStyle.Fill, Multiline = true, ScrollBars = ScrollBars.Both, ReadOnly = !editable, AcceptsReturn = true };
            var buttonPanel = new Panel { Dock = DockStyle.Bottom, Height = 44 };
            var saveButton = new Button { Text = "保存", Size = new Size(80, 28), Location = new Point(560, 8), Anchor = AnchorStyles.Top | AnchorStyles.Right, Enabled = editable };
            var closeButton = new Button { Text = "关闭", Size = new Size(80, 28), Location = new Point(650, 8), Anchor = AnchorStyles.Top | AnchorStyles.Right, DialogResult = DialogResult.Cancel };
            saveButton.Click += (s, e) => Save();
            buttonPanel.Controls.Add(saveButton);
            buttonPanel.Controls.Add(closeButton);
            Controls.Add(_contentTextBox);
            Controls.Add(_linkTreeView);
            Controls.Add(buttonPanel);
            CancelButton = closeButton;
            _linkTreeView.BeforeSelect += (s, e) => KeepCurrentContent();
            _linkTreeView.AfterSelect += (s, e) => ShowLinkContent(e.Node);
            LoadLinkTree(links ?? new List<LinkNodeModel>());
        }

        protected override bool HandleEnterKey { get { return false; } }

        private void LoadLinkTree(List<LinkNodeModel> links)
        {
            var sorted = new List<LinkNodeModel>(links);
            sorted.Sort((a, b) => a.SortNo.CompareTo(b.SortNo));
            var nodes = new Dictionary<string, TreeNode>();
            foreach (var link in sorted)
            {
                nodes[link.Id ?? string.Empty] = new TreeNode(link.Name) { Tag = link };
            }
            foreach (var link in sorted)
            {
                var node = nodes[link.Id ?? string.Empty];
                // A node whose parent is not in the list is shown at the top level.
                if (link.ParentId != null && nodes.TryGetValue(link.ParentId, out var parentNode) && parentNode != node)
                {
                    parentNode.Nodes.Add(node);
                }
                else
                {
                    _linkTreeView.Nodes.Add(node);
                }
            }
            _linkTreeView.ExpandAll();
        }

        private void KeepCurrentContent()
        {
            if (_currentLinkId != null && !_contentTextBox.ReadOnly)
            {
                var old = _changedContents.TryGetValue(_currentLinkId, out var changed) ? changed : _getLinkContentFunc(_currentLinkId);
                if ((old ?? string.Empty) != _contentTextBox.Text)
                {
                    _changedContents[_currentLinkId] = _contentTextBox.Text;
                }
            }
        }

        private void ShowLinkContent(TreeNode node)
        {
            var link = node?.Tag as LinkNodeModel;
            // Folder nodes have no content of their own.
            if (link == null || link.Type != LinkNodeType.Link)
            {
                _currentLinkId = null;
                _contentTextBox.Text = string.Empty;
                _contentTextBox.Enabled = false;
                return;
            }
            _currentLinkId = link.Id;
            _contentTextBox.Enabled = true;
            _contentTextBox.Text = _changedContents.TryGetValue(link.Id, out var changed) ? changed : (_getLinkContentFunc(link.Id) ?? string.Empty);
        }

        private void Save()
        {
            KeepCurrentContent();
            foreach (var item in _changedContents)
            {
                _saveLinkContentAction(item.Key, item.Value);
            }
            _changedContents.Clear();
            _savedAction?.Invoke();
            DialogResult = DialogResult.OK;
        }
    }
}
