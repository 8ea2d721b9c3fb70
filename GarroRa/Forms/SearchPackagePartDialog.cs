using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using GarroRa.Models;
using SyroRex.Delegates;
using SyroRex.Extensions;

namespace GarroRa.Forms
{
    /// <summary>
    /// 搜索工序部位：输入关键词，由调用方在后台线程里逐个返回名称匹配的工序；双击结果定位到该工序。
    /// </summary>
    public class SearchPackagePartDialog : Form
    {
        /// <summary>
        /// 一次搜索交给调用方的回调：ReturnItemAction 返回一个结果，CheckCancelFunc 为 true 时应停止。
        /// </summary>
        public class SearchData
        {
            public Action<ItemModel> ReturnItemAction { get; set; }

            public Func<bool> CheckCancelFunc { get; set; }
        }

        public class ItemModel
        {
            public InfoPackageModel Package { get; set; }

            public override string ToString()
            {
                return Package?.Name;
            }
        }

        private readonly XAction<string, SearchData> _searchAction;
        private readonly Action<ItemModel> _selectAction;
        private readonly XFunc<List<string>> _getKeywordsFunc;
        private readonly Action<string> _appendKeywordAction;
        private volatile bool _cancel;
        private bool _searching;

        private ComboBox KeywordComboBox;
        private Button SearchButton;
        private ListBox ResultListBox;
        private Label StateLabel;

        public SearchPackagePartDialog(
            XAction<string, SearchData> searchAction,
            Action<ItemModel> selectAction,
            XFunc<List<string>> getKeywordsFunc,
            Action<string> appendKeywordAction)
        {
            _searchAction = searchAction;
            _selectAction = selectAction;
            _getKeywordsFunc = getKeywordsFunc;
            _appendKeywordAction = appendKeywordAction;
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.KeywordComboBox = new ComboBox { Location = new Point(12, 12), Width = 280 };
            this.SearchButton = new Button { Location = new Point(300, 11), Width = 72, Text = "搜索" };
            this.ResultListBox = new ListBox { Location = new Point(12, 42), Size = new Size(360, 300) };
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
                if (ResultListBox.SelectedItem is ItemModel item)
                {
                    _selectAction(item);
                }
            };
            this.ClientSize = new Size(384, 372);
            this.Controls.AddRange(new Control[] { KeywordComboBox, SearchButton, ResultListBox, StateLabel });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.Text = "搜索部位";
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
                ReturnItemAction = item => this.Invoke(() =>
                {
                    ResultListBox.Items.Add(item);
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
