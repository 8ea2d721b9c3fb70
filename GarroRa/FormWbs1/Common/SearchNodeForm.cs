using GarroRa.Models;
using SyroRex.Delegates;
using SyroRex.Extensions;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace GarroRa.FormWbs1.Common
{
    /// <summary>
    /// 节点搜索窗口：输入关键词，由调用方在后台线程里逐个返回匹配的节点；双击结果定位到该节点。
    /// </summary>
    public class SearchNodeForm : Form
    {
        /// <summary>
        /// 搜索结果节点
        /// </summary>
        public class NodeModel
        {
            public string NodeId { get; set; }

            public string Title { get; set; }

            public MbNodeType NodeType { get; set; }
        }

        /// <summary>
        /// 一次搜索交给调用方的回调：IsAllNodeSearch 为 true 时搜索全部节点，否则只搜当前节点之下；
        /// ReturnNodeAction 返回一个结果，CheckCancelFunc 为 true 时应停止。
        /// </summary>
        public class SearchData
        {
            public bool IsAllNodeSearch { get; set; }

            public Action<NodeModel> ReturnNodeAction { get; set; }

            public Func<bool> CheckCancelFunc { get; set; }
        }

        private readonly XAction<string, SearchData> _searchAction;
        private readonly Action<NodeModel> _selectAction;
        private readonly XFunc<List<string>> _getKeywordsFunc;
        private readonly Action<string> _appendKeywordAction;
        private volatile bool _cancel;
        private bool _searching;

        private ComboBox KeywordComboBox;
        private Button SearchButton;
        private CheckBox AllNodeCheckBox;
        private ListBox ResultListBox;
        private Label StateLabel;

        public SearchNodeForm(
            XAction<string, SearchData> searchAction,
            Action<NodeModel> selectAction,
            XFunc<List<string>> getKeywordsFunc,
            Action<string> appendKeywordAction,
            bool searchAll = true)
        {
            _searchAction = searchAction;
            _selectAction = selectAction;
            _getKeywordsFunc = getKeywordsFunc;
            _appendKeywordAction = appendKeywordAction;
            InitializeComponent();
            AllNodeCheckBox.Checked = searchAll;
        }

        private void InitializeComponent()
        {
            this.KeywordComboBox = new ComboBox { Location = new Point(12, 12), Width = 280 };
            this.SearchButton = new Button { Location = new Point(300, 11), Width = 72, Text = "搜索" };
            this.AllNodeCheckBox = new CheckBox { Location = new Point(12, 40), AutoSize = true, Text = "搜索全部节点（不勾选时只搜索当前节点之下）" };
            this.ResultListBox = new ListBox { Location = new Point(12, 66), Size = new Size(360, 276), DisplayMember = "Title" };
            this.StateLabel = new Label { Location = new Point(12, 348), AutoSize = true };
            this.SearchButton.Click += (s, e) => StartOrStopSearch();
            this.KeywordComboBox.KeyDown += (s, e) =>
            {
                if (e.KeyCode == Keys.Enter)
                {
                    StartOrStopSearch();
                }
            };
            this.ResultListBox.DoubleClick += (s, e) =>
            {
                if (ResultListBox.SelectedItem is NodeModel node)
                {
                    _selectAction(node);
                }
            };
            this.ClientSize = new Size(384, 372);
            this.Controls.AddRange(new Control[] { KeywordComboBox, SearchButton, AllNodeCheckBox, ResultListBox, StateLabel });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.Text = "搜索节点";
            this.Load += (s, e) => LoadKeywords();
            this.FormClosing += (s, e) => _cancel = true;
        }

        private void LoadKeywords()
        {
            KeywordComboBox.Items.Clear();
            var keywords = _getKeywordsFunc();
            if (keywords != null)
            {
                foreach (var keyword in keywords)
                {
                    KeywordComboBox.Items.Add(keyword);
                }
            }
        }

        /// <summary>
        /// A second click while a search runs asks it to stop; the caller sees that through
        /// CheckCancelFunc.
        /// </summary>
        private void StartOrStopSearch()
        {
            if (_searching)
            {
                _cancel = true;
                return;
            }
            var keyword = KeywordComboBox.Text.Trim();
            if (keyword.Length == 0)
            {
                return;
            }
            _appendKeywordAction(keyword);
            ResultListBox.Items.Clear();
            _cancel = false;
            _searching = true;
            SearchButton.Text = "停止";
            StateLabel.Text = "正在搜索...";
            var searchData = new SearchData
            {
                IsAllNodeSearch = AllNodeCheckBox.Checked,
                ReturnNodeAction = node => this.Invoke(() =>
                {
                    ResultListBox.Items.Add(node);
                }),
                CheckCancelFunc = () => _cancel
            };
            var thread = new Thread(() =>
            {
                try
                {
                    _searchAction(keyword, searchData);
                }
                finally
                {
                    if (!this.IsDisposed)
                    {
                        this.Invoke(() =>
                        {
                            _searching = false;
                            SearchButton.Text = "搜索";
                            StateLabel.Text = $"找到 {ResultListBox.Items.Count} 个结果";
                            LoadKeywords();
                        });
                    }
                }
            });
            thread.IsBackground = true;
            thread.Start();
        }
    }
}
