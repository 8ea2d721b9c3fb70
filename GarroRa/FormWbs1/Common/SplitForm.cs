/*
 * Edits which split type each inspection-sheet title maps to, keeping both lists in one
 * configuration record fetched through the command sender. The record's SjbDataType holds a JSON
 * array of available split types (mode plus display text), which fill the list box, and its
 * SjbValue holds a JSON array of rules, each pairing a mode with the titles assigned to it. Typing
 * a title looks up the modes assigned to it and selects the first one in the list. Adding or
 * removing changes the in-memory _rules, writes the whole array back, then refreshes the label.
 * Managers also get a raw JSON editor, after which the rules are reloaded from the record.
 */
using Newtonsoft.Json.Linq;
using GarroRa.Commands.Apis.Sjbconfig;
using GarroRa.Commands2.Identities;
using GarroRa.Models;
using SyroRex;
using AppContext = SyroRex.AppContext;
using SyroRex.Bus;
using SyroRex.WinForm.Dialogs;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace GarroRa.FormWbs1.Common
{
    //施检表分割配置界面
    public class SplitForm : DialogBase
    {
        /// <summary>
        /// Not cached: each access asks the application container for the sender again.
        /// </summary>
        private ICommandSender _commandSender => AppContext.Container.GetObject<ICommandSender>();
        private TextBox _titleTextBox;
        private Label _currentModeLabel;
        private ListBox _modeListBox;
        private Button _addButton;
        private Button _removeButton;
        private Button _configButton;
        private Button _closeButton;
        /// <summary>
        /// The parsed rule array from SjbValue, shaped like [{"mode": ..., "titles": [...]}]; it
        /// stays null until LoadRules runs in the constructor.
        /// </summary>
        private JArray _rules;
        /// <summary>
        /// Split types in the sorted order shown by the list box, so an index in this list is also
        /// a list box index.
        /// </summary>
        private List<SplitTypeItem> _splitTypes;
        public SplitForm(string initialTitle)
        {
            Text = "施检表分割类型选择";
            ShowIcon = false;
            StartPosition = FormStartPosition.CenterParent;
            Size = new Size(720, 480);
            MinimumSize = new Size(640, 420);
            MaximizeBox = true;
            InitializeLayout();
            // Setting the text here already fires TextChanged while _rules is still null, so the
            // label first reads as unconfigured; the call on the last line of the constructor
            // recomputes it once the rules are loaded.
            _titleTextBox.Text = initialTitle ?? string.Empty;
            var sjbconfigModel = _commandSender.SendAndGetResult<SjbconfigModel, GetSjbconfigCommand>(new GetSjbconfigCommand() { SjbCode = "sjbconfig" }, m => m.returnModel);
            // With no record both values become "{}", which is not a JSON array, so LoadSplitTypes
            // shows its read error and leaves the list empty, while LoadRules quietly falls back
            // to an empty array.
            string json = sjbconfigModel == null ? "{}" : sjbconfigModel.SjbDataType;
            string jsonValue = sjbconfigModel == null ? "{}" : sjbconfigModel.SjbValue;
            LoadSplitTypes(json);
            LoadRules(jsonValue);
            UpdateCurrentModeLabel();
        }
        //布局界面
        private void InitializeLayout()
        {
            Panel buttonPanel = new Panel();
            buttonPanel.Dock = DockStyle.Bottom;
            buttonPanel.Height = 56;
            Controls.Add(buttonPanel);
            Panel topPanel = new Panel();
            topPanel.Dock = DockStyle.Fill;
            Controls.Add(topPanel);
            int leftMargin = 16;
            Label titleLabel = new Label();
            titleLabel.Text = "施检表标题：";
            titleLabel.Location = new Point(leftMargin, 12);
            titleLabel.Size = new Size(90, 24);
            topPanel.Controls.Add(titleLabel);
            _modeListBox = new ListBox();
            _modeListBox.Location = new Point(leftMargin, 104);
            // 680 minus both 16 px margins gives 648 px; the widths of the label and text box
            // above are derived from this.
            _modeListBox.Size = new Size(680 - leftMargin * 2, 280);
            _modeListBox.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            _modeListBox.IntegralHeight = false;
            _modeListBox.DrawMode = DrawMode.OwnerDrawFixed;
            _modeListBox.ItemHeight = 26;
            _modeListBox.DrawItem += ModeListBox_DrawItem;
            topPanel.Controls.Add(_modeListBox);
            _titleTextBox = new TextBox();
            _titleTextBox.Location = new Point(leftMargin + 90 + 8, 10);
            // The text box starts at 16 + 90 + 8 = 114 and is 648 - 98 = 550 wide, so its right
            // edge at 664 lines up with the list box's right edge.
            _titleTextBox.Size = new Size(_modeListBox.Width - 8 - 90, 24);
            _titleTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            _titleTextBox.TextChanged += (s, e) => UpdateCurrentModeLabel();
            topPanel.Controls.Add(_titleTextBox);
            _currentModeLabel = new Label();
            _currentModeLabel.Location = new Point(leftMargin, 44);
            _currentModeLabel.Size = new Size(_modeListBox.Width, 24);
            _currentModeLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            topPanel.Controls.Add(_currentModeLabel);
            Label modeLabel = new Label();
            modeLabel.Text = "分割类型：";
            modeLabel.Location = new Point(leftMargin, 76);
            modeLabel.Size = new Size(90, 24);
            topPanel.Controls.Add(modeLabel);
            _addButton = new Button();
            _addButton.Text = "添加分割类型";
            _addButton.Size = new Size(120, 28);
            // Offsets 12, 144 and 276 place the three left buttons at x = 12, 144 and 276, leaving
            // a 12 px gap after each 120 px button.
            _addButton.Location = new Point(ButtonsLeftX(120, 12), 10);
            _addButton.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            _addButton.FlatStyle = FlatStyle.Flat;
            _addButton.BackColor = Color.SteelBlue;
            _addButton.ForeColor = Color.White;
            _addButton.Click += AddButton_Click;
            buttonPanel.Controls.Add(_addButton);
            _removeButton = new Button();
            _removeButton.Text = "移除分割类型";
            _removeButton.Size = new Size(120, 28);
            _removeButton.Location = new Point(ButtonsLeftX(120, 144), 10);
            _removeButton.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            _removeButton.FlatStyle = FlatStyle.Flat;
            _removeButton.BackColor = Color.IndianRed;
            _removeButton.ForeColor = Color.White;
            _removeButton.Click += RemoveButton_Click;
            buttonPanel.Controls.Add(_removeButton);
            _configButton = new Button();
            _configButton.Text = "配置";
            _configButton.Size = new Size(84, 28);
            _configButton.Location = new Point(ButtonsLeftX(84, 276), 10);
            _configButton.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            _configButton.Click += ConfigButton_Click;
            // The configure button is always created and wired, but it only becomes visible when
            // the current user's permission reports manager rights.
            var permission = _commandSender.SendAndGetResult<PermissionModel, GetPermissionCommand>(new GetPermissionCommand(), m => m.ReturnPermission);
            if (permission.IsManager)
            {
                buttonPanel.Controls.Add(_configButton);
            }
            _closeButton = new Button();
            _closeButton.Text = "关闭";
            _closeButton.Size = new Size(84, 28);
            // Positioned from the client width at construction time; the right anchor then keeps
            // it 56 px from the right edge as the form resizes.
            _closeButton.Location = new Point(ButtonsRightX(84, 56), 10);
            _closeButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            _closeButton.Click += (s, e) => Close();
            buttonPanel.Controls.Add(_closeButton);
            // Pressing Enter runs the add action and Escape closes the dialog.
            AcceptButton = _addButton;
            CancelButton = _closeButton;
        }
        //计算按钮在窗体右侧的横坐标位置
        private int ButtonsRightX(int width, int offset)
        {
            // Before the form has a client area the width reads as 0, so 720 is used instead; e.g.
            // a 704 px client width gives 704 - 56 - 84 = 564.
            int total = ClientSize.Width;
            if (total <= 0) total = 720;
            int left = total - offset - width;
            // The result is never less than 12, so on a very narrow form the button sticks to the
            // left margin.
            if (left < 12) left = 12;
            return left;
        }
        //计算按钮在窗体左侧的横坐标位置
        private int ButtonsLeftX(int width, int offset)
        {
            // The offset is used directly as x; only values below 12 are raised to 12.
            int left = offset;
            if (left < 12) left = 12;
            return left;
        }
        //加载"分割类型"配置
        private void LoadSplitTypes(string sjbconfig)
        {
            // The list is reset on every call, so on empty or unparsable input the list box ends
            // up with no items.
            _splitTypes = new List<SplitTypeItem>();
            if (string.IsNullOrEmpty(sjbconfig))
            {
                _modeListBox.DataSource = null;
                return;
            }
            JArray array;
            try
            {
                array = JArray.Parse(sjbconfig);
            }
            catch (Exception ex)
            {
                _modeListBox.DataSource = null;
                MessageBox.Show(this, "读取分割类型配置失败: " + ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            foreach (var item in array)
            {
                var obj = item as JObject;
                if (obj == null)
                    continue;
                // Entries that are not objects or have no mode are skipped; a missing Text is kept
                // as an empty string.
                string mode = obj.Value<string>("mode") ?? string.Empty;
                string text = obj.Value<string>("Text") ?? string.Empty;
                if (string.IsNullOrEmpty(mode))
                    continue;
                _splitTypes.Add(new SplitTypeItem { Mode = mode, Text = text });
            }
            // Shorter texts come first and equal lengths fall back to a case-insensitive ordinal
            // compare; e.g. "AB" sorts before "ABC", and "a" before "B".
            _splitTypes.Sort((x, y) =>
            {
                string a = x?.Text ?? string.Empty;
                string b = y?.Text ?? string.Empty;
                int lenCompare = a.Length.CompareTo(b.Length);
                if (lenCompare != 0)
                    return lenCompare;
                return string.Compare(a, b, StringComparison.OrdinalIgnoreCase);
            });
            // Binding replaces the items, so any earlier selection is lost and
            // UpdateCurrentModeLabel has to select again.
            _modeListBox.DataSource = _splitTypes;
            _modeListBox.DisplayMember = "Text";
        }
        //加载拆分规则配置
        private void LoadRules(string sjbconfig)
        {
            if (string.IsNullOrEmpty(sjbconfig))
            {
                _rules = new JArray();
                return;
            }
            try
            {
                // Any parse failure, including a JSON object instead of an array, leaves an empty
                // rule set without telling the user.
                _rules = JArray.Parse(sjbconfig);
            }
            catch
            {
                _rules = new JArray();
            }
        }
        //保存拆分规则到配置
        private void SaveRules()
        {
            // The record is fetched again so the latest stored fields are used rather than the
            // copy read when the form opened.
            var sjbconfigModel = _commandSender.SendAndGetResult<SjbconfigModel, GetSjbconfigCommand>(new GetSjbconfigCommand() { SjbCode = "sjbconfig" }, m => m.returnModel);
            if (sjbconfigModel != null)
            {
                string json = _rules.ToString(Newtonsoft.Json.Formatting.Indented);
                sjbconfigModel.SjbValue = json;
                // SaveJson fetches the record once more and sends both fields, so only SjbValue
                // changes and SjbDataType is written back as stored; if no record comes back
                // nothing is saved, though _rules keeps the change.
                SaveJson(sjbconfigModel.SjbValue, "SjbValue");
            }
        }
        //更新当前"施检表标题"对应的"分割类型"标签
        private void UpdateCurrentModeLabel()
        {
            // The title is trimmed here, and stored titles are trimmed before comparing, so
            // surrounding spaces never prevent a match.
            string title = (_titleTextBox.Text ?? string.Empty).Trim();
            if (string.IsNullOrEmpty(title))
            {
                _currentModeLabel.Text = "当前：未选择施检表标题";
                return;
            }
            var modes = new List<string>();
            if (_rules != null)
            {
                // Every rule is checked, so one title may collect several modes; e.g. rules {mode
                // "x", titles ["T1"]} and {mode "y", titles ["t1 "]} give "x，y" for title "T1".
                foreach (var item in _rules)
                {
                    var obj = item as JObject;
                    if (obj == null) continue;
                    string mode = obj.Value<string>("mode") ?? string.Empty;
                    var titlesArr = obj["titles"] as JArray;
                    if (titlesArr == null) continue;
                    foreach (var t in titlesArr)
                    {
                        string tt = t.Value<string>();
                        if (string.Equals(tt.Trim(), title, StringComparison.OrdinalIgnoreCase))
                        {
                            bool exists = false;
                            foreach (string existMode in modes)
                            {
                                if (string.Equals(existMode, mode, StringComparison.OrdinalIgnoreCase))
                                {
                                    exists = true;
                                    break;
                                }
                            }
                            // Modes are kept in first-seen order, duplicates compared
                            // case-insensitively, and rules with an empty mode add nothing to the
                            // label.
                            if (!string.IsNullOrEmpty(mode) && !exists)
                            {
                                modes.Add(mode);
                            }
                        }
                    }
                }
            }
            // Clearing the selection here keeps a type from an earlier title from looking like the
            // current one.
            if (modes.Count == 0)
            {
                _currentModeLabel.Text = "当前：未配置分割类型";
                _modeListBox.ClearSelected();
            }
            else
            {
                _currentModeLabel.Text = "当前分割类型：" + string.Join("，", modes.ToArray());
                // Only the first matching mode can be selected, because the list box allows one
                // selection.
                UpdateModeSelection(modes[0]);
            }
        }
        private void UpdateModeSelection(string mode)
        {
            if (string.IsNullOrEmpty(mode) || _splitTypes == null || _splitTypes.Count == 0)
            {
                _modeListBox.ClearSelected();
                return;
            }
            // Matching is by Mode, not by the displayed text, and the first matching entry in
            // sorted order wins.
            for (int i = 0; i < _splitTypes.Count; i++)
            {
                var item = _splitTypes[i];
                if (item == null) continue;
                if (string.Equals(item.Mode, mode, StringComparison.OrdinalIgnoreCase))
                {
                    _modeListBox.SelectedIndex = i;
                    // Scrolls the selected type to the top of the visible area.
                    _modeListBox.TopIndex = i;
                    return;
                }
            }
            _modeListBox.ClearSelected();
        }
        //显示配置规则界面
        private void ConfigButton_Click(object sender, EventArgs e)
        {
            // The editor works on the stored record, not on _rules, so the fields it shows are the
            // latest saved ones.
            var sjbconfigModel = _commandSender.SendAndGetResult<SjbconfigModel, GetSjbconfigCommand>(new GetSjbconfigCommand() { SjbCode = "sjbconfig" }, m => m.returnModel);
            if (sjbconfigModel != null)
            {
                ShowSplitRulesConfigDialog(this, sjbconfigModel, _commandSender);
                // Runs after the modal editor closes, whether it saved or was cancelled, so _rules
                // always matches the stored record before the label is recomputed.
                var refreshModel = _commandSender.SendAndGetResult<SjbconfigModel, GetSjbconfigCommand>(new GetSjbconfigCommand() { SjbCode = "sjbconfig" }, m => m.returnModel);
                if (refreshModel != null)
                {
                    LoadRules(refreshModel.SjbValue);
                    UpdateCurrentModeLabel();
                }
            }
        }
        private void ModeListBox_DrawItem(object sender, DrawItemEventArgs e)
        {
            // The list box is owner-drawn, so this handler draws the background, text and focus
            // rectangle for each item itself.
            e.DrawBackground();
            if (e.Index >= 0)
            {
                var lb = sender as ListBox;
                // Index -1 occurs when the list box has no items; then only the background and
                // focus rectangle are drawn.
                object item = lb != null ? lb.Items[e.Index] : null;
                string text = item != null ? lb.GetItemText(item) : string.Empty;
                using (var brush = new SolidBrush(e.ForeColor))
                {
                    SizeF textSize = e.Graphics.MeasureString(text, e.Font);
                    int x = e.Bounds.Left + 2;
                    // Centers the text vertically; e.g. a 26 px item with 18 px high text starts 4
                    // px below the item's top.
                    float fy = e.Bounds.Top + (e.Bounds.Height - textSize.Height) / 2f;
                    e.Graphics.DrawString(text, e.Font, brush, x, fy);
                }
            }
            e.DrawFocusRectangle();
        }
        //显示拆分规则编辑对话框
        public static void ShowSplitRulesConfigDialog(IWin32Window owner, SjbconfigModel sjbconfig, ICommandSender commandSender)
        {
            // Static and public, so it can be shown without a SplitForm; it only needs an owner
            // window, the record and a sender.
            string json = string.Empty;
            if (sjbconfig != null && !string.IsNullOrEmpty(sjbconfig.SjbValue))
            {
                json = sjbconfig.SjbValue;
            }
            JArray rules;
            try
            {
                // An empty value opens the editor with no rules, while invalid JSON reports the
                // error and returns without showing the editor.
                if (string.IsNullOrEmpty(json))
                    rules = new JArray();
                else
                    rules = JArray.Parse(json);
            }
            catch (Exception ex)
            {
                MessageBox.Show(owner, "读取配置文件失败: " + ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            using (var form = new Form())
            {
                form.Text = "施检表拆分规则配置";
                form.StartPosition = FormStartPosition.CenterParent;
                form.Size = new Size(900, 600);
                form.MinimumSize = new Size(600, 400);
                var tabControl = new TabControl();
                tabControl.Dock = DockStyle.Fill;
                // Rules are grouped into one tab per mode; the case-insensitive key merges "A" and
                // "a" into one tab named after the spelling seen first.
                var legacyGroups = new Dictionary<string, List<JObject>>(StringComparer.OrdinalIgnoreCase);
                foreach (var item in rules)
                {
                    var obj = item as JObject;
                    if (obj == null)
                        continue;
                    string mode = obj.Value<string>("mode") ?? string.Empty;
                    if (!legacyGroups.ContainsKey(mode))
                        legacyGroups[mode] = new List<JObject>();
                    legacyGroups[mode].Add(obj);
                }
                // With no rules a single tab with an empty array is shown, so new rules can still
                // be typed in.
                if (legacyGroups.Count == 0)
                {
                    var tabPage = new TabPage("全部");
                    var txtBox = new TextBox();
                    txtBox.Multiline = true;
                    txtBox.ScrollBars = ScrollBars.Both;
                    txtBox.Dock = DockStyle.Fill;
                    txtBox.Font = new Font("Consolas", 10f);
                    txtBox.AcceptsReturn = true;
                    txtBox.AcceptsTab = true;
                    txtBox.WordWrap = false;
                    txtBox.Text = "[]";
                    tabPage.Controls.Add(txtBox);
                    tabControl.TabPages.Add(tabPage);
                }
                else
                {
                    foreach (var kv in legacyGroups)
                    {
                        string mode = kv.Key;
                        List<JObject> groupRules = kv.Value;
                        // Rules with no mode are grouped under an empty key and shown on a tab
                        // with a placeholder caption.
                        string tabText = string.IsNullOrEmpty(mode) ? "未设置mode" : mode;
                        var tabPage = new TabPage(tabText);
                        var txtBox = new TextBox();
                        txtBox.Multiline = true;
                        txtBox.ScrollBars = ScrollBars.Both;
                        txtBox.Dock = DockStyle.Fill;
                        txtBox.Font = new Font("Consolas", 10f);
                        txtBox.AcceptsReturn = true;
                        txtBox.AcceptsTab = true;
                        txtBox.WordWrap = false;
                        var groupArr = new JArray();
                        foreach (var r in groupRules)
                        {
                            groupArr.Add(r);
                        }
                        // Each tab holds only its own group's rules, as an indented JSON array the
                        // user can edit freely.
                        txtBox.Text = groupArr.ToString(Newtonsoft.Json.Formatting.Indented);
                        txtBox.Tag = mode;
                        tabPage.Controls.Add(txtBox);
                        tabControl.TabPages.Add(tabPage);
                    }
                }
                var panel = new FlowLayoutPanel();
                panel.Dock = DockStyle.Bottom;
                panel.Height = 40;
                // Laid out right to left, so the save button, added first, sits at the far right
                // with cancel to its left.
                panel.FlowDirection = FlowDirection.RightToLeft;
                panel.Padding = new Padding(10, 5, 10, 5);
                var btnOk = new Button();
                btnOk.Text = "保存";
                btnOk.DialogResult = DialogResult.OK;
                btnOk.AutoSize = true;
                var btnCancel = new Button();
                btnCancel.Text = "取消";
                btnCancel.DialogResult = DialogResult.Cancel;
                btnCancel.AutoSize = true;
                panel.Controls.Add(btnOk);
                panel.Controls.Add(btnCancel);
                form.Controls.Add(tabControl);
                form.Controls.Add(panel);
                form.AcceptButton = btnOk;
                form.CancelButton = btnCancel;
                // The same form is shown again after a parse error, so everything typed on every
                // tab is kept; closing or cancelling leaves the loop without saving.
                while (form.ShowDialog(owner) == DialogResult.OK)
                {
                    // The tabs are joined in tab order into one array, so a rule whose mode was
                    // changed in the text is simply saved as typed and regrouped the next time the
                    // editor opens.
                    var allRules = new JArray();
                    bool parseFailed = false;
                    foreach (TabPage tab in tabControl.TabPages)
                    {
                        if (tab.Controls.Count == 0)
                            continue;
                        var txtBox = tab.Controls[0] as TextBox;
                        if (txtBox == null)
                            continue;
                        string text = txtBox.Text;
                        // A tab emptied completely is skipped, which drops all of its rules from
                        // the saved result.
                        if (string.IsNullOrEmpty(text))
                            continue;
                        JArray tabArr;
                        try
                        {
                            tabArr = JArray.Parse(text);
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show(owner, "标签 \"" + tab.Text + "\" 中 JSON 格式错误: " + ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            // One bad tab stops the save and reopens the dialog on that tab, so
                            // the edits on all tabs can be corrected before saving again.
                            tabControl.SelectedTab = tab;
                            parseFailed = true;
                            break;
                        }
                        foreach (var r in tabArr)
                        {
                            allRules.Add(r);
                        }
                    }
                    if (parseFailed)
                        continue;
                    // Even with no rules this yields "[]", so an update is always sent when a
                    // record was passed in.
                    string resultJson = allRules.ToString(Newtonsoft.Json.Formatting.Indented);
                    if (!string.IsNullOrEmpty(resultJson))
                    {
                        // The data type field is written back as passed in, so only the rule list
                        // is changed by this editor.
                        if (sjbconfig != null)
                            commandSender.Send(new UpdateSjbconfigCommand() { SjbName = sjbconfig.SjbName, SjbCode = "sjbconfig", SjbDataType = sjbconfig.SjbDataType, SjbValue = resultJson });
                    }
                    MessageBox.Show(owner, "保存成功", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    break;
                }
            }
        }
        //添加分割类型
        private void AddButton_Click(object sender, EventArgs e)
        {
            // Stored titles keep this trimmed form, so later lookups, which trim both sides, find
            // them again.
            string title = (_titleTextBox.Text ?? string.Empty).Trim();
            if (string.IsNullOrEmpty(title))
            {
                MessageBox.Show(this, "请输入施检表标题，例如：施检表330", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            // Titles with neither known prefix are still allowed once the user confirms with Yes.
            if (!title.StartsWith("施检表", StringComparison.Ordinal) && !title.StartsWith("抽检表", StringComparison.Ordinal))
            {
                var result = MessageBox.Show(this, "标题不是以“施检表”或“抽检表”开头，确定要继续吗？", "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (result != DialogResult.Yes)
                    return;
            }
            var selectedItem = _modeListBox.SelectedItem as SplitTypeItem;
            if (selectedItem == null || string.IsNullOrEmpty(selectedItem.Mode))
            {
                MessageBox.Show(this, "请选择分割类型", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            // Defensive: _rules is normally set by LoadRules in the constructor.
            if (_rules == null)
            {
                _rules = new JArray();
            }
            JObject target = null;
            // The title goes into the first rule whose mode matches case-insensitively; other
            // rules with the same mode are left alone.
            foreach (var item in _rules)
            {
                var obj = item as JObject;
                if (obj == null) continue;
                string ruleMode = obj.Value<string>("mode") ?? string.Empty;
                if (string.Equals(ruleMode, selectedItem.Mode, StringComparison.OrdinalIgnoreCase))
                {
                    target = obj;
                    break;
                }
            }
            // A mode with no rule yet gets a new rule with an empty titles array appended to the
            // end.
            if (target == null)
            {
                target = new JObject();
                target["mode"] = selectedItem.Mode;
                target["titles"] = new JArray();
                _rules.Add(target);
            }
            // A rule that exists but has no titles array, or a non-array titles value, gets a
            // fresh array before the title is added.
            var titlesArr = target["titles"] as JArray;
            if (titlesArr == null)
            {
                titlesArr = new JArray();
                target["titles"] = titlesArr;
            }
            // A title already present, compared case-insensitively, saves nothing and only
            // refreshes the label.
            foreach (var t in titlesArr)
            {
                string tt = t.Value<string>();
                if (string.Equals(tt, title, StringComparison.OrdinalIgnoreCase))
                {
                    UpdateCurrentModeLabel();
                    return;
                }
            }
            // The whole rule set is saved after each single addition.
            titlesArr.Add(title);
            SaveRules();
            UpdateCurrentModeLabel();
        }
        //移除分割类型
        private void RemoveButton_Click(object sender, EventArgs e)
        {
            // The trimmed title is compared, case-insensitively, with the stored titles as they
            // are, so only titles stored without surrounding spaces match.
            string title = (_titleTextBox.Text ?? string.Empty).Trim();
            if (string.IsNullOrEmpty(title))
            {
                MessageBox.Show(this, "请输入施检表标题", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            var selectedItem = _modeListBox.SelectedItem as SplitTypeItem;
            if (selectedItem == null || string.IsNullOrEmpty(selectedItem.Mode))
            {
                MessageBox.Show(this, "请选择要移除的分割类型", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            // With no rules there is nothing to remove, and no message is shown.
            if (_rules == null || _rules.Count == 0)
                return;
            bool removed = false;
            // Rules that end up empty are collected first and removed after the loop, so _rules is
            // not changed while it is being enumerated.
            var tokensToRemove = new List<JToken>();
            foreach (var item in _rules)
            {
                var obj = item as JObject;
                if (obj == null) continue;
                string mode = obj.Value<string>("mode") ?? string.Empty;
                if (!string.Equals(mode, selectedItem.Mode, StringComparison.OrdinalIgnoreCase))
                    continue;
                var titlesArr = obj["titles"] as JArray;
                if (titlesArr == null || titlesArr.Count == 0)
                    continue;
                // Every rule with the selected mode is rebuilt, so the title is removed from all
                // of them, not just the first.
                var newTitles = new JArray();
                foreach (var t in titlesArr)
                {
                    string tt = t.Value<string>();
                    if (!string.Equals(tt, title, StringComparison.OrdinalIgnoreCase))
                    {
                        newTitles.Add(tt);
                    }
                    else
                    {
                        removed = true;
                    }
                }
                // A rule whose only titles were this one is dropped entirely instead of being kept
                // with an empty list.
                if (newTitles.Count == 0)
                {
                    tokensToRemove.Add(obj);
                }
                else
                {
                    obj["titles"] = newTitles;
                }
            }
            foreach (var token in tokensToRemove)
            {
                _rules.Remove(token);
            }
            // Nothing is saved when the title was not assigned to the selected mode.
            if (removed)
            {
                SaveRules();
                UpdateCurrentModeLabel();
            }
        }
        //保存json到sjbconfig表
        private void SaveJson(string json, string fieldName)
        {
            var sjbconfigModel = _commandSender.SendAndGetResult<SjbconfigModel, GetSjbconfigCommand>(new GetSjbconfigCommand() { SjbCode = "sjbconfig" }, m => m.returnModel);
            if (sjbconfigModel != null)
            {
                // The field name picks which column to replace; any other name sends the record
                // back unchanged.
                if (fieldName == "SjbDataType")
                {
                    sjbconfigModel.SjbDataType = json;
                }
                else if (fieldName == "SjbValue")
                {
                    sjbconfigModel.SjbValue = json;
                }
                // Both fields are always sent, so the column not named keeps the value it has in
                // the freshly fetched record.
                _commandSender.Send(new UpdateSjbconfigCommand() { SjbName = sjbconfigModel.SjbName, SjbCode = "sjbconfig", SjbDataType = sjbconfigModel.SjbDataType, SjbValue = sjbconfigModel.SjbValue });
            }
        }
        /// <summary>
        /// One split type from the SjbDataType array; the list box shows its Text through
        /// DisplayMember and matches selections by Mode.
        /// </summary>
        private class SplitTypeItem
        {
            public string Mode { get; set; }
            public string Text { get; set; }
            /// <summary>
            /// Gives a combined form, e.g. Text "Row" and Mode "r" give "Row (r)"; if one part is
            /// empty only the other is returned.
            /// </summary>
            public override string ToString()
            {
                if (string.IsNullOrEmpty(Text))
                    return Mode ?? string.Empty;
                if (string.IsNullOrEmpty(Mode))
                    return Text;
                return Text + " (" + Mode + ")";
            }
        }
    }
}
