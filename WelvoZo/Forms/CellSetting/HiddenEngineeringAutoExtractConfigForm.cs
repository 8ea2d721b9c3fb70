/*
 * Lets the user edit the header-keyword lists used by the automatic header extraction, one
 * multiline text box per list. The constructor loads the configuration once, and each row's text
 * box starts with that list's keywords, one per line. Saving first rewrites every list in place
 * from its box, then persists the configuration. The dialog closes with OK only after a successful
 * save; on an exception it shows the message and stays open, and the in-memory lists already hold
 * the edited values.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using BraroRia.HiddenEngineering;

namespace WelvoZo.Forms.CellSetting
{
    public class HiddenEngineeringAutoExtractConfigForm : Form
    {
        private readonly HiddenEngineeringAutoExtractConfig _config;
        /// <summary>
        /// Maps each list key to its text box. AddRow fills it, and Save reads it back by the same
        /// literal keys, so a key spelled differently in the two places would throw
        /// KeyNotFoundException on save.
        /// </summary>
        private readonly Dictionary<string, TextBox> _boxes = new Dictionary<string, TextBox>();

        public HiddenEngineeringAutoExtractConfigForm()
        {
            // The form keeps this single instance, and both GetValues and SetValues work on its
            // list objects directly.
            _config = HiddenEngineeringAutoExtractConfig.Load();
            Text = "自动提取表头规则设置";
            Size = new Size(620, 520);
            StartPosition = FormStartPosition.CenterParent;
            ShowIcon = false;
            Controls.Add(BuildPage());
        }

        private Control BuildPage()
        {
            Panel root = new Panel { Dock = DockStyle.Fill, Padding = new Padding(8) };
            // Nine rows: eight keyword rows (0–7) plus the tip row at index 8.
            TableLayoutPanel grid = new TableLayoutPanel
            {
                Dock = DockStyle.Fill,
                ColumnCount = 2,
                RowCount = 9
            };
            // The label column is a fixed 140 px; the text boxes take all the remaining width.
            grid.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 140));
            grid.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));

            AddRow(grid, 0, "主控项目分区", "PrimarySectionHeaders");
            AddRow(grid, 1, "一般项目分区", "GeneralSectionHeaders");
            AddRow(grid, 2, "项目名称表头", "NameHeaders");
            AddRow(grid, 3, "序号表头", "SequenceHeaders");
            AddRow(grid, 4, "检查依据表头", "BasisHeaders");
            AddRow(grid, 5, "检查结果表头", "ResultHeaders");
            AddRow(grid, 6, "检查记录表头", "MeasurementHeaders");
            AddRow(grid, 7, "允许偏差表头", "AllowableHeaders");

            Label tip = new Label
            {
                Text = "每行填写一个关键词，命中任意一个即可。保存后下一次点击“一键提取”生效。",
                Dock = DockStyle.Fill,
                Padding = new Padding(4, 6, 4, 4)
            };
            grid.Controls.Add(tip, 0, 8);
            grid.SetColumnSpan(tip, 2);

            FlowLayoutPanel button = new FlowLayoutPanel
            {
                Dock = DockStyle.Bottom,
                Height = 38,
                FlowDirection = FlowDirection.RightToLeft
            };
            Button ok = new Button { Text = "保存", Width = 85 };
            Button cancel = new Button { Text = "取消", Width = 85, DialogResult = DialogResult.Cancel };
            // OK has no DialogResult of its own, so the dialog stays open unless Save succeeds.
            ok.Click += (object s, EventArgs e) => Save();
            button.Controls.Add(ok);
            button.Controls.Add(cancel);
            // The bottom button strip is added last, so it is docked before the filling grid and
            // is not covered by it.
            root.Controls.Add(grid);
            root.Controls.Add(button);
            // The text boxes accept Return, so Enter inside a box inserts a new line instead of
            // triggering Save.
            AcceptButton = ok;
            CancelButton = cancel;
            return root;
        }

        private void AddRow(TableLayoutPanel grid, int row, string title, string key)
        {
            grid.Controls.Add(new Label { Text = title, Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleLeft }, 0, row);
            TextBox box = new TextBox
            {
                Dock = DockStyle.Fill,
                Multiline = true,
                AcceptsReturn = true,
                ScrollBars = ScrollBars.Vertical
            };
            // An empty list gives an empty box.
            box.Text = string.Join(Environment.NewLine, GetValues(key).ToArray());
            _boxes[key] = box;
            grid.Controls.Add(box, 1, row);
            // Each keyword row takes an 11% share, 88% across the eight rows.
            grid.RowStyles.Add(new RowStyle(SizeType.Percent, 11));
        }

        /// <summary>
        /// Returns the live list rather than a copy. Any key not matched here falls through to
        /// AllowableHeaders.
        /// </summary>
        private List<string> GetValues(string key)
        {
            if (key == "PrimarySectionHeaders") return _config.PrimarySectionHeaders;
            if (key == "GeneralSectionHeaders") return _config.GeneralSectionHeaders;
            if (key == "NameHeaders") return _config.NameHeaders;
            if (key == "SequenceHeaders") return _config.SequenceHeaders;
            if (key == "BasisHeaders") return _config.BasisHeaders;
            if (key == "ResultHeaders") return _config.ResultHeaders;
            if (key == "MeasurementHeaders") return _config.MeasurementHeaders;
            return _config.AllowableHeaders;
        }

        private void Save()
        {
            SetValues(_config.PrimarySectionHeaders, _boxes["PrimarySectionHeaders"]);
            SetValues(_config.GeneralSectionHeaders, _boxes["GeneralSectionHeaders"]);
            SetValues(_config.NameHeaders, _boxes["NameHeaders"]);
            SetValues(_config.SequenceHeaders, _boxes["SequenceHeaders"]);
            SetValues(_config.BasisHeaders, _boxes["BasisHeaders"]);
            SetValues(_config.ResultHeaders, _boxes["ResultHeaders"]);
            SetValues(_config.MeasurementHeaders, _boxes["MeasurementHeaders"]);
            SetValues(_config.AllowableHeaders, _boxes["AllowableHeaders"]);
            try
            {
                _config.Save();
                DialogResult = DialogResult.OK;
                Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, "保存表头规则失败：" + ex.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Clears the target list, then refills it from the box text. Removing "\r" makes CRLF and
        /// LF line breaks split the same way. Each line is trimmed, blank lines are dropped, and
        /// only the first copy of a duplicate is kept, matched case-sensitively. For example, "
        /// A\r\n\r\nA\nB " becomes ["A", "B"].
        /// </summary>
        private static void SetValues(List<string> values, TextBox box)
        {
            values.Clear();
            string[] lines = box.Text.Replace("\r", "").Split('\n');
            foreach (string line in lines)
            {
                string value = line.Trim();
                if (value.Length > 0 && !values.Contains(value)) values.Add(value);
            }
        }
    }
}
