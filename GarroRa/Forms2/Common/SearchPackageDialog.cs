using SyroRex.Extensions;
using GarroRa.Models;
using GarroRa.Utils;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace GarroRa.Forms2.Common
{
    /// <summary>
    /// 查找工序包和工序包中的表格：搜索由调用方在后台线程上执行，找到一项就通过
    /// SearchData.ReturnItemAction 交回，列在结果中；双击结果交给 selectAction 定位。
    /// 关键字历史由 getKeywordsFunc 读取、每次查找后由 appendKeywordAction 追加。
    /// </summary>
    public class SearchPackageDialog : Form
    {
        /// <summary>
        /// 查找结果：工序包，或工序包中的模板节点
        /// </summary>
        public class ItemModel
        {
            public TablePackageModel Package { get; set; }

            public UniteMbNodeModel MbNode { get; set; }
        }

        /// <summary>
        /// 交给搜索方法的回调：交回一项结果、查询是否已取消
        /// </summary>
        public class SearchData
        {
            public Action<ItemModel> ReturnItemAction { get; set; }

            public Func<bool> CheckCancelFunc { get; set; }
        }

        private readonly Action<string, SearchData> _searchAction;
        private readonly Action<ItemModel> _selectAction;
        private readonly Func<List<string>> _getKeywordsFunc;
        private readonly Action<string> _appendKeywordAction;
        private volatile bool _cancel;
        private bool _searching;

        private ComboBox KeywordComboBox;
        private Button SearchButton;
        private ListBox ResultListBox;
        private Label StateLabel;

        public SearchPackageDialog(Action<string, SearchData> searchAction, Action<ItemModel> selectAction, Func<List<string>> getKeywordsFunc, Action<string> appendKeywordAction)
        {
            _searchAction = searchAction;
            _selectAction = selectAction;
            _getKeywordsFunc = getKeywordsFunc;
            _appendKeywordAction = appendKeywordAction;
            InitializeComponent();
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
        /// 查找中再点按钮为取消；空关键字不查找
        /// </summary>
        private void Search()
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
            LoadKeywords();
            KeywordComboBox.Text = keyword;

            ResultListBox.Items.Clear();
            _cancel = false;
            _searching = true;
            SearchButton.Text = "取消";
            StateLabel.Text = "正在查找...";
            var searchData = new SearchData()
            {
                ReturnItemAction = item =>
                {
                    if (!this.IsDisposed)
                    {
                        this.Invoke(() => ResultListBox.Items.Add(new ResultItem(item)));
                    }
                },
                CheckCancelFunc = () => _cancel
            };
            ThreadUtils.QueueUserWorkItem(state =>
            {
                _searchAction(keyword, searchData);
                if (!this.IsDisposed)
                {
                    this.Invoke(() => SearchCompleted(null));
                }
            }, ex =>
            {
                if (!this.IsDisposed)
                {
                    this.Invoke(() => SearchCompleted(ex));
                }
            });
        }

        private void SearchCompleted(Exception ex)
        {
            _searching = false;
            SearchButton.Text = "查找";
            StateLabel.Text = ex != null ? "查找出错：" + ex.Message : string.Format("找到 {0} 项", ResultListBox.Items.Count);
        }

        private void SearchPackageDialog_Shown(object sender, EventArgs e)
        {
            LoadKeywords();
        }

        private void SearchButton_Click(object sender, EventArgs e)
        {
            Search();
        }

        private void KeywordComboBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                Search();
            }
        }

        private void ResultListBox_DoubleClick(object sender, EventArgs e)
        {
            var item = ResultListBox.SelectedItem as ResultItem;
            if (item != null)
            {
                _selectAction(item.Item);
            }
        }

        /// <summary>
        /// 关闭时取消正在进行的查找
        /// </summary>
        private void SearchPackageDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            _cancel = true;
        }

        /// <summary>
        /// 结果列表中的一项：工序包显示其名称，表格显示“工序包名称/表格标题”
        /// </summary>
        private class ResultItem
        {
            public ResultItem(ItemModel item)
            {
                Item = item;
            }

            public ItemModel Item { get; private set; }

            public override string ToString()
            {
                return Item.MbNode == null ? Item.Package.Name : Item.Package.Name + "/" + Item.MbNode.Title;
            }
        }

        private void InitializeComponent()
        {
            this.KeywordComboBox = new ComboBox();
            this.SearchButton = new Button();
            this.ResultListBox = new ListBox();
            this.StateLabel = new Label();
            this.SuspendLayout();
            // 
            // KeywordComboBox
            // 
            this.KeywordComboBox.Location = new Point(12, 12);
            this.KeywordComboBox.Name = "KeywordComboBox";
            this.KeywordComboBox.Size = new Size(280, 20);
            this.KeywordComboBox.TabIndex = 0;
            this.KeywordComboBox.KeyDown += new KeyEventHandler(this.KeywordComboBox_KeyDown);
            // 
            // SearchButton
            // 
            this.SearchButton.Location = new Point(300, 10);
            this.SearchButton.Name = "SearchButton";
            this.SearchButton.Size = new Size(72, 24);
            this.SearchButton.TabIndex = 1;
            this.SearchButton.Text = "查找";
            this.SearchButton.Click += new EventHandler(this.SearchButton_Click);
            // 
            // ResultListBox
            // 
            this.ResultListBox.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.ResultListBox.IntegralHeight = false;
            this.ResultListBox.Location = new Point(12, 42);
            this.ResultListBox.Name = "ResultListBox";
            this.ResultListBox.Size = new Size(360, 290);
            this.ResultListBox.TabIndex = 2;
            this.ResultListBox.DoubleClick += new EventHandler(this.ResultListBox_DoubleClick);
            // 
            // StateLabel
            // 
            this.StateLabel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.StateLabel.Location = new Point(12, 338);
            this.StateLabel.Name = "StateLabel";
            this.StateLabel.Size = new Size(360, 18);
            this.StateLabel.TabIndex = 3;
            // 
            // SearchPackageDialog
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(384, 362);
            this.Controls.Add(this.KeywordComboBox);
            this.Controls.Add(this.SearchButton);
            this.Controls.Add(this.ResultListBox);
            this.Controls.Add(this.StateLabel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SearchPackageDialog";
            this.ShowInTaskbar = false;
            this.Text = "查找工序包";
            this.FormClosing += new FormClosingEventHandler(this.SearchPackageDialog_FormClosing);
            this.Shown += new EventHandler(this.SearchPackageDialog_Shown);
            this.ResumeLayout(false);
        }
    }
}
