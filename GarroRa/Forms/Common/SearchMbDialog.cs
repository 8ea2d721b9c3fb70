using SyroRex.Bus;
using SyroRex.Extensions;
using SyroRex.Logging;
using GarroRa.Commands.AppDatas;
using GarroRa.Commands.Mbs;
using GarroRa.Models;
using GarroRa.Utils;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace GarroRa.Forms.Common
{
    /// <summary>
    /// 模板查找对话框：查找由模板树窗体处理（SearchMbCommand，在后台线程上执行），
    /// 找到的表格节点列在结果中，双击结果在模板树中定位（LocateMbNodeCommand）。
    /// 关键字历史由 GetSearchKeywordsCommand 读取，每次查找后由 AppendSearchKeywordCommand 追加。
    /// </summary>
    public class SearchMbDialog : Form
    {
        private readonly ICommandSender _commandSender;
        private readonly IEventPublisher _eventPublisher;
        private readonly ILog _log;
        private volatile bool _cancel;
        private bool _searching;

        private ComboBox KeywordComboBox;
        private Button SearchButton;
        private ListBox ResultListBox;
        private Label StateLabel;

        public SearchMbDialog(ICommandSender commandSender, IEventPublisher eventPublisher, ILogFactory logFactory)
        {
            _commandSender = commandSender;
            _eventPublisher = eventPublisher;
            _log = logFactory.Create<SearchMbDialog>();
            InitializeComponent();
        }

        private void LoadKeywords()
        {
            KeywordComboBox.Items.Clear();
            var keywords = _commandSender.SendAndGetResult(new GetSearchKeywordsCommand(), m => m.ReturnKeywordList);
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
            _commandSender.Send(new AppendSearchKeywordCommand() { Keywords = keyword });
            LoadKeywords();
            KeywordComboBox.Text = keyword;

            ResultListBox.Items.Clear();
            _cancel = false;
            _searching = true;
            SearchButton.Text = "取消";
            StateLabel.Text = "正在查找...";
            ThreadUtils.QueueUserWorkItem(state =>
            {
                _commandSender.Send(new SearchMbCommand()
                {
                    Keywords = keyword,
                    ReceiveSearchedMbCallback = mbNode => AddResult(UniteMbNodeModel.FromOfficialMbNode(mbNode)),
                    ReceiveSearchedSelMbCallback = mbNode => AddResult(UniteMbNodeModel.FromSelfMbNode(mbNode)),
                    CheckContinueFunc = () => !_cancel
                });
                if (!this.IsDisposed)
                {
                    this.Invoke(() => SearchCompleted(null));
                }
            }, ex =>
            {
                _log.Error(ex);
                if (!this.IsDisposed)
                {
                    this.Invoke(() => SearchCompleted(ex));
                }
            });
        }

        private void AddResult(UniteMbNodeModel mbNode)
        {
            if (!this.IsDisposed)
            {
                this.Invoke(() => ResultListBox.Items.Add(new ResultItem(mbNode)));
            }
        }

        private void SearchCompleted(Exception ex)
        {
            _searching = false;
            SearchButton.Text = "查找";
            StateLabel.Text = ex != null ? "查找出错：" + ex.Message : string.Format("找到 {0} 项", ResultListBox.Items.Count);
        }

        private void SearchMbDialog_Shown(object sender, EventArgs e)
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

        /// <summary>
        /// 在模板树中定位；没有找到时提示
        /// </summary>
        private void ResultListBox_DoubleClick(object sender, EventArgs e)
        {
            var item = ResultListBox.SelectedItem as ResultItem;
            if (item == null)
            {
                return;
            }
            _commandSender.Send(new LocateMbNodeCommand()
            {
                IsSel = !item.MbNode.OfficialMb,
                NodeId = item.MbNode.Id,
                NotFoundAction = () => StateLabel.Text = "模板树中没有找到：" + item.MbNode.Title
            });
        }

        /// <summary>
        /// 关闭时取消正在进行的查找
        /// </summary>
        private void SearchMbDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            _cancel = true;
        }

        /// <summary>
        /// 结果列表中的一项，显示表格标题
        /// </summary>
        private class ResultItem
        {
            public ResultItem(UniteMbNodeModel mbNode)
            {
                MbNode = mbNode;
            }

            public UniteMbNodeModel MbNode { get; private set; }

            public override string ToString()
            {
                return MbNode.Title;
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
            // SearchMbDialog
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
            this.Name = "SearchMbDialog";
            this.ShowInTaskbar = false;
            this.Text = "查找模板";
            this.FormClosing += new FormClosingEventHandler(this.SearchMbDialog_FormClosing);
            this.Shown += new EventHandler(this.SearchMbDialog_Shown);
            this.ResumeLayout(false);
        }
    }
}
