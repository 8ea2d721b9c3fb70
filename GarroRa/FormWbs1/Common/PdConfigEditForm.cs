/*
 * Edits a settings object holding a result-group name and three named value lists, saves it as
 * indented JSON, and returns it to the caller. The constructor fills in any missing parts of the
 * supplied model, builds the layout in code, and then calls LoadModel, which joins each list into
 * one entry per line. On OK, ReadLines splits each box back into trimmed entries, and a new model
 * is serialized and written to the config path. If that write fails with an access or I/O error,
 * the file goes to a fallback path under the startup folder instead. Only after a successful write
 * does _model change and the dialog close with OK, so callers should read GetModel after the
 * dialog returns.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Newtonsoft.Json;
using SyroRex.WinForm.Dialogs;
using GarroRa.Models;

namespace GarroRa.FormWbs1.Common
{
    public class PdConfigEditForm : DialogBase
    {
        /// <summary>
        /// Holds the model shown in the form. Until OK succeeds it is the caller's instance
        /// (completed in place) or a new default. After OK succeeds it is the newly built instance.
        /// </summary>
        private PdConfigModel _model;
        /// <summary>
        /// Target file for the save. It is replaced by the fallback path when the first write
        /// throws one of the two caught exceptions.
        /// </summary>
        private string _configPath;

        /// <summary>
        /// Each of the three values has a single-line name box and a multiline list box holding one
        /// entry per line.
        /// </summary>
        private TextBox _resultNameTextBox;
        private TextBox _valueOneNameTextBox;
        private TextBox _valueOneListTextBox;
        private TextBox _valueTwoNameTextBox;
        private TextBox _valueTwoListTextBox;
        private TextBox _valueThreeNameTextBox;
        private TextBox _valueThreeListTextBox;
        private Button _okButton;
        private Button _cancelButton;

        public PdConfigEditForm(PdConfigModel model, string configPath)
        {
            // A null model is replaced by a full default tree, with PdSetting and all three values
            // given empty lists.
            _model = model == null ? new PdConfigModel { PdSetting = new PdSettingModel { ValueOne = new PdValueModel { List = new List<string>() }, ValueTwo = new PdValueModel { List = new List<string>() }, ValueThree = new PdValueModel { List = new List<string>() } } } : model;
            // A supplied model is completed in place, so the caller's object gains any missing
            // parts. This lets LoadModel read PdSetting and the three values without a null check.
            // A supplied value whose List is null keeps it null; BuildLines accepts that.
            if (_model.PdSetting == null) _model.PdSetting = new PdSettingModel();
            if (_model.PdSetting.ValueOne == null) _model.PdSetting.ValueOne = new PdValueModel { List = new List<string>() };
            if (_model.PdSetting.ValueTwo == null) _model.PdSetting.ValueTwo = new PdValueModel { List = new List<string>() };
            if (_model.PdSetting.ValueThree == null) _model.PdSetting.ValueThree = new PdValueModel { List = new List<string>() };
            _configPath = configPath;
            Text = "编辑配置";
            StartPosition = FormStartPosition.CenterParent;
            Size = new Size(720, 600);
            MinimumSize = new Size(640, 600);
            MaximizeBox = true;

            Panel buttonPanel = new Panel();
            buttonPanel.Dock = DockStyle.Bottom;
            buttonPanel.Height = 48;
            Controls.Add(buttonPanel);
            Panel contentPanel = new Panel();
            contentPanel.Dock = DockStyle.Fill;
            contentPanel.AutoScroll = true;
            Controls.Add(contentPanel);

            Label resultLabel = new Label();
            resultLabel.Text = "结果分组名称";
            resultLabel.Location = new Point(12, 12);
            resultLabel.Size = new Size(120, 24);
            contentPanel.Controls.Add(resultLabel);
            _resultNameTextBox = new TextBox();
            _resultNameTextBox.Location = new Point(140, 12);
            _resultNameTextBox.Size = new Size(540, 24);
            _resultNameTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            contentPanel.Controls.Add(_resultNameTextBox);

            Label v1NameLabel = new Label();
            v1NameLabel.Text = "检验结果名称";
            v1NameLabel.Location = new Point(12, 48);
            v1NameLabel.Size = new Size(120, 24);
            contentPanel.Controls.Add(v1NameLabel);
            _valueOneNameTextBox = new TextBox();
            _valueOneNameTextBox.Location = new Point(140, 48);
            _valueOneNameTextBox.Size = new Size(540, 24);
            _valueOneNameTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            contentPanel.Controls.Add(_valueOneNameTextBox);

            Label v1ListLabel = new Label();
            v1ListLabel.Text = "检验结果列(每行一个)";
            v1ListLabel.Location = new Point(12, 80);
            v1ListLabel.Size = new Size(180, 24);
            contentPanel.Controls.Add(v1ListLabel);
            _valueOneListTextBox = new TextBox();
            _valueOneListTextBox.Location = new Point(12, 108);
            _valueOneListTextBox.Size = new Size(668, 100);
            _valueOneListTextBox.Multiline = true;
            _valueOneListTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            contentPanel.Controls.Add(_valueOneListTextBox);

            Label v2NameLabel = new Label();
            v2NameLabel.Text = "设计值名称";
            v2NameLabel.Location = new Point(12, 216);
            v2NameLabel.Size = new Size(120, 24);
            contentPanel.Controls.Add(v2NameLabel);
            _valueTwoNameTextBox = new TextBox();
            _valueTwoNameTextBox.Location = new Point(140, 216);
            _valueTwoNameTextBox.Size = new Size(540, 24);
            _valueTwoNameTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            contentPanel.Controls.Add(_valueTwoNameTextBox);

            Label v2ListLabel = new Label();
            v2ListLabel.Text = "设计值列(每行一个)";
            v2ListLabel.Location = new Point(12, 248);
            v2ListLabel.Size = new Size(180, 24);
            contentPanel.Controls.Add(v2ListLabel);
            _valueTwoListTextBox = new TextBox();
            _valueTwoListTextBox.Location = new Point(12, 276);
            _valueTwoListTextBox.Size = new Size(668, 50);
            _valueTwoListTextBox.Multiline = true;
            _valueTwoListTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            contentPanel.Controls.Add(_valueTwoListTextBox);

            Label v3NameLabel = new Label();
            v3NameLabel.Text = "偏差值名称";
            v3NameLabel.Location = new Point(12, 384);
            v3NameLabel.Size = new Size(120, 24);
            contentPanel.Controls.Add(v3NameLabel);
            _valueThreeNameTextBox = new TextBox();
            _valueThreeNameTextBox.Location = new Point(140, 384);
            _valueThreeNameTextBox.Size = new Size(540, 24);
            _valueThreeNameTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            contentPanel.Controls.Add(_valueThreeNameTextBox);

            Label v3ListLabel = new Label();
            v3ListLabel.Text = "偏差值列(每行一个)";
            v3ListLabel.Location = new Point(12, 416);
            v3ListLabel.Size = new Size(180, 24);
            contentPanel.Controls.Add(v3ListLabel);
            _valueThreeListTextBox = new TextBox();
            _valueThreeListTextBox.Location = new Point(12, 444);
            _valueThreeListTextBox.Size = new Size(668, 50);
            _valueThreeListTextBox.Multiline = true;
            _valueThreeListTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            contentPanel.Controls.Add(_valueThreeListTextBox);

            _okButton = new Button();
            _okButton.Text = "确定";
            _okButton.Size = new Size(84, 28);
            // The buttons sit at the right edge of the client area, with OK 12 pixels in and
            // Cancel one button width plus 24 pixels in. The right anchor keeps that gap when the
            // form is resized.
            _okButton.Location = new Point(ButtonsRightX(_okButton.Width, 12), 10);
            _okButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            _okButton.Click += OkButton_Click;
            buttonPanel.Controls.Add(_okButton);

            _cancelButton = new Button();
            _cancelButton.Text = "取消";
            _cancelButton.Size = new Size(84, 28);
            _cancelButton.Location = new Point(ButtonsRightX(_cancelButton.Width, _okButton.Width + 24), 10);
            _cancelButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            _cancelButton.Click += CancelButton_Click;
            buttonPanel.Controls.Add(_cancelButton);

            // Enter clicks OK and Escape clicks Cancel, through the form's default button
            // properties.
            AcceptButton = _okButton;
            CancelButton = _cancelButton;

            // This must run after all text boxes exist, because it writes straight into them.
            LoadModel();
        }

        /// <summary>
        /// Returns the left x for a control of the given width whose right edge sits offset pixels
        /// from the client area's right edge. A width of 720 is used if the client area has no
        /// width yet, and the result never goes below 12. Example: with a client width of 704, OK
        /// gets 704 - 12 - 84 = 608 and Cancel gets 704 - 108 - 84 = 512.
        /// </summary>
        private int ButtonsRightX(int width, int offset)
        {
            int containerWidth = ClientSize.Width;
            if (containerWidth <= 0) containerWidth = 720;
            int x = containerWidth - offset - width;
            if (x < 12) x = 12;
            return x;
        }

        private void LoadModel()
        {
            // Null names show as empty text. The value null checks below repeat the constructor's
            // guarantee and cost nothing.
            _resultNameTextBox.Text = _model.PdSetting.ResultName ?? string.Empty;
            _valueOneNameTextBox.Text = _model.PdSetting.ValueOne == null ? string.Empty : (_model.PdSetting.ValueOne.Name ?? string.Empty);
            _valueTwoNameTextBox.Text = _model.PdSetting.ValueTwo == null ? string.Empty : (_model.PdSetting.ValueTwo.Name ?? string.Empty);
            _valueThreeNameTextBox.Text = _model.PdSetting.ValueThree == null ? string.Empty : (_model.PdSetting.ValueThree.Name ?? string.Empty);
            _valueOneListTextBox.Text = BuildLines(_model.PdSetting.ValueOne != null ? _model.PdSetting.ValueOne.List : null);
            _valueTwoListTextBox.Text = BuildLines(_model.PdSetting.ValueTwo != null ? _model.PdSetting.ValueTwo.List : null);
            _valueThreeListTextBox.Text = BuildLines(_model.PdSetting.ValueThree != null ? _model.PdSetting.ValueThree.List : null);
        }

        /// <summary>
        /// Joins non-empty entries with Environment.NewLine, and null gives an empty string. The
        /// separator is added when the entry is not the last index, so a skipped empty last entry
        /// leaves a trailing newline. For example, ["a", "b", ""] becomes "a", newline, "b",
        /// newline. ReadLines drops that trailing newline again.
        /// </summary>
        private string BuildLines(List<string> list)
        {
            StringBuilder builder = new StringBuilder();
            if (list != null)
            {
                for (int i = 0; i < list.Count; i++)
                {
                    if (!string.IsNullOrEmpty(list[i]))
                    {
                        builder.Append(list[i]);
                        if (i < list.Count - 1) builder.Append(Environment.NewLine);
                    }
                }
            }
            return builder.ToString();
        }

        /// <summary>
        /// Splits on CRLF or LF, trims each piece, and keeps only non-empty results, so null gives
        /// an empty list. Example: "a\r\n  b \n\n   " gives ["a", "b"]. Entries therefore lose
        /// their surrounding spaces after a round trip through the form.
        /// </summary>
        private List<string> ReadLines(string text)
        {
            List<string> list = new List<string>();
            if (text == null) return list;
            string[] items = text.Split(new string[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < items.Length; i++)
            {
                string value = items[i] != null ? items[i].Trim() : string.Empty;
                if (!string.IsNullOrEmpty(value)) list.Add(value);
            }
            return list;
        }

        private void OkButton_Click(object sender, EventArgs e)
        {
            // A fresh model is built from the form rather than editing _model. Only PdSetting, its
            // result name and the three values come from the boxes, so nothing else on the loaded
            // model is carried over.
            PdConfigModel model = new PdConfigModel();
            model.PdSetting = new PdSettingModel();
            model.PdSetting.ResultName = _resultNameTextBox.Text != null ? _resultNameTextBox.Text.Trim() : string.Empty;
            model.PdSetting.ValueOne = new PdValueModel();
            model.PdSetting.ValueOne.Name = _valueOneNameTextBox.Text != null ? _valueOneNameTextBox.Text.Trim() : string.Empty;
            model.PdSetting.ValueOne.List = ReadLines(_valueOneListTextBox.Text);
            model.PdSetting.ValueTwo = new PdValueModel();
            model.PdSetting.ValueTwo.Name = _valueTwoNameTextBox.Text != null ? _valueTwoNameTextBox.Text.Trim() : string.Empty;
            model.PdSetting.ValueTwo.List = ReadLines(_valueTwoListTextBox.Text);
            model.PdSetting.ValueThree = new PdValueModel();
            model.PdSetting.ValueThree.Name = _valueThreeNameTextBox.Text != null ? _valueThreeNameTextBox.Text.Trim() : string.Empty;
            model.PdSetting.ValueThree.List = ReadLines(_valueThreeListTextBox.Text);

            // Serialized before the write attempts, so both fallback branches write the same text.
            string json = JsonConvert.SerializeObject(model, Formatting.Indented);
            try
            {
                string dir0 = System.IO.Path.GetDirectoryName(_configPath);
                if (!System.IO.Directory.Exists(dir0))
                {
                    System.IO.Directory.CreateDirectory(dir0);
                }
                // UTF8Encoding(true) makes WriteAllText emit a byte-order mark at the start of the
                // file. The missing directory is created first so the write does not fail on a new
                // path.
                System.IO.File.WriteAllText(_configPath, json, new System.Text.UTF8Encoding(true));
            }
            catch (UnauthorizedAccessException)
            {
                // The fallback is fixed under the application's startup folder. Its directory is
                // created the same way before writing, and _configPath then follows it.
                string altPath = System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, System.IO.Path.Combine("data", System.IO.Path.Combine("Html", System.IO.Path.Combine("gonglu", "pdconfig.json"))));
                string dir1 = System.IO.Path.GetDirectoryName(altPath);
                if (!System.IO.Directory.Exists(dir1))
                {
                    System.IO.Directory.CreateDirectory(dir1);
                }
                System.IO.File.WriteAllText(altPath, json, new System.Text.UTF8Encoding(true));
                _configPath = altPath;
            }
            catch (System.IO.IOException)
            {
                string altPath2 = System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, System.IO.Path.Combine("data", System.IO.Path.Combine("Html", System.IO.Path.Combine("gonglu", "pdconfig.json"))));
                string dir2 = System.IO.Path.GetDirectoryName(altPath2);
                if (!System.IO.Directory.Exists(dir2))
                {
                    System.IO.Directory.CreateDirectory(dir2);
                }
                System.IO.File.WriteAllText(altPath2, json, new System.Text.UTF8Encoding(true));
                _configPath = altPath2;
            }
            // This is reached only after one of the writes succeeds, so GetModel reflects what is
            // on disk.
            _model = model;
            DialogResult = DialogResult.OK;
            Close();
        }

        private void CancelButton_Click(object sender, EventArgs e)
        {
            // _model is left untouched, so GetModel still returns the loaded or default model
            // after a cancel.
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Returns the current model, which is the newly saved one only when the dialog closed with
        /// OK.
        /// </summary>
        public PdConfigModel GetModel()
        {
            return _model;
        }
    }
}
