/*
 * Collects the settings for generating an original record. These are the chosen table (its title
 * and cell content bytes), the output mode for repeated items, number-cell splitting, an optional
 * fill date and an axis list for each capacity type. One shared text box edits the CapacityModel
 * held in its Tag, and UpdateCapacityAxise writes the text back before the grid selection moves
 * and before submit. Submit loads or asks for the table content, builds ResultModel and sets
 * DialogResult to OK. Two companion windows, the axes builder and the common-axes manager, are
 * tracked in fields that are reset when they close, and both are closed with this form.
 */
using BraroRia.Models;
using WelvoZo.Models;
using SyroRex;
using SyroRex.Delegates;
using SyroRex.Exceptions;
using SyroRex.Extensions;
using SyroRex.Logging;
using SyroRex.Utils;
using SyroRex.WinForm;
using SyroRex.WinForm.Dialogs;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
namespace WelvoZo.Forms.Common
{
    public partial class SelectOriginalRecordInfoForm : DialogBase
    {
        private ILogFactory _logFactory;
        /// <summary>
        /// Tables offered to SelectTableForm; on submit, the entry whose Title matches _tableName
        /// supplies cell content through GetCellFunc.
        /// </summary>
        private List<SelectTableModel> _tables;
        /// <summary>
        /// Rows bound to the grid; index 0 is the default entry with an empty name, and each
        /// Content holds the raw text box text for that row.
        /// </summary>
        private List<CapacityModel> _capacityList;

        /// <summary>
        /// Title shown in TableNameLabel; _tableCellContent stays null until a table is picked in
        /// SelectTableForm or loaded on submit.
        /// </summary>
        private string _tableName;
        private byte[] _tableCellContent;
        private bool _random;
        /// <summary>
        /// Called to create the common-axes window when the link is clicked or when saving while no
        /// such window is held.
        /// </summary>
        private XFunc<AxesManageForm> _createAxisesManageFormFunc;
        /// <summary>
        /// Each holds the open companion window or null; FormClosed handlers reset them so a later
        /// click creates a new one.
        /// </summary>
        private AxisesBuilderForm _axisesBuilderForm;
        private AxesManageForm _axesManageForm;
        public SelectOriginalRecordInfoForm(ILogFactory logFactory, List<SelectTableModel> tables, string[] capacityTypes, bool random,
            bool numberCellSplit,
            YuanSameProjectOutputMode sameProjectOutputMode,
            DateTime? dateTime,
            string defaultTableName, XFunc<AxesManageForm> createAxisesManageFormFunc = null)
        {
            this._logFactory = logFactory;
            _tables = tables;
            _random = random;
            // Keeps the default name only if some table has that exact Title; otherwise null, so
            // the label shows the placeholder text.
            _tableName = tables?.Find(m => m.Title == defaultTableName)?.Title;
            _createAxisesManageFormFunc = createAxisesManageFormFunc;
            // Blank type names are dropped and a null array gives an empty list; e.g. {"x", ""}
            // yields one row "x" before the default row is inserted at index 0.
            _capacityList = capacityTypes?.XFindAll(m => !string.IsNullOrEmpty(m))?.Mapping(m => new CapacityModel()
            {
                Name = m
            }) ?? new List<CapacityModel>();
            // The empty-name row is the default entry; the grid displays it as "(默认)" and its axes
            // go under the key "" in the result dictionary.
            _capacityList.Insert(0, new CapacityModel() { Name = string.Empty });
            // Controls exist only after InitializeComponent, so the radio buttons and picker below
            // are set after this call.
            InitializeComponent();
            if (numberCellSplit)
            {
                NumberCellSplitRadioButton.Checked = true;
            }
            else
            {
                NumberCellNotSplitRadioButton.Checked = true;
            }
            // Overrides the designer's default choice; a mode outside the three handled values
            // throws.
            switch (sameProjectOutputMode)
            {
                case YuanSameProjectOutputMode.MergeCell:
                    SamePrjectMergeCellRadioButton.Checked = true;
                    break;
                case YuanSameProjectOutputMode.WriteTongShang:
                    SamePrjectOutputTSRadioButton.Checked = true;
                    break;
                case YuanSameProjectOutputMode.WriteOriginal:
                    SamePrjectSameNameRadioButton.Checked = true;
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(sameProjectOutputMode));
            }
            // With no date the picker still shows the current time but stays hidden and unchecked,
            // so FillDateTime remains null unless the user checks the box.
            YuanDateTimePicker.Value = dateTime ?? DateTime.Now;
            WithDateTimeCheckBox.Checked = dateTime != null;
            YuanDateTimePicker.Visible = dateTime != null;
            // Only the designer's Name column is shown; this must be set before the DataSource is
            // assigned in the Shown handler.
            CapacityTypeGridView.AutoGenerateColumns = false;
        }

        /// <summary>
        /// Appends content on a new line when the box already has text that does not end in a
        /// newline.
        /// </summary>
        private void AddInText(string content)
        {
            if (!string.IsNullOrEmpty(AxiseTextBox.Text) && !AxiseTextBox.Text.EndsWith(Environment.NewLine))
            {
                AxiseTextBox.AppendText(Environment.NewLine);
            }
            AxiseTextBox.AppendText(content);
        }

        private void UpdateTableName(string tableName)
        {
            if (!string.IsNullOrEmpty(tableName))
            {
                TableNameLabel.Text = tableName;
            }
            else
            {
                TableNameLabel.Text = "(请选择原始记录表格)";
            }
            // The label auto-sizes to its text, so the link is moved to 5 pixels past the label's
            // right edge each time the text changes.
            ChangeTableLinkLabel.Location = new System.Drawing.Point(TableNameLabel.Location.X + TableNameLabel.Width + 5, ChangeTableLinkLabel.Location.Y);
        }

        /// <summary>
        /// Copies the text box back into the CapacityModel in Tag; before any row has been selected
        /// Tag is null and nothing is written.
        /// </summary>
        private void UpdateCapacityAxise()
        {
            if (AxiseTextBox.Tag != null)
            {
                var capaccity = (CapacityModel)AxiseTextBox.Tag;
                if (AxiseTextBox.Text != capaccity.Content)
                    capaccity.Content = AxiseTextBox.Text;
            }
        }

        /// <summary>
        /// Used by the builder and common-axes callbacks; e.g. box "A1" plus text "B2" becomes "A1"
        /// newline "B2", and empty text is ignored.
        /// </summary>
        private void AppendAxises(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return;
            }
            if (!string.IsNullOrEmpty(AxiseTextBox.Text) && !AxiseTextBox.Text.EndsWith(Environment.NewLine))
            {
                text = Environment.NewLine + text;
            }
            AxiseTextBox.Focus();
            AxiseTextBox.AppendText(text);
        }

        /// <summary>
        /// Focuses the text box first; when StringUtils.CurosorInsertText returns false, the text
        /// is appended at the end instead.
        /// </summary>
        private void AppendSpecial(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return;
            }
            AxiseTextBox.Focus();
            if (!StringUtils.CurosorInsertText(text))
                AxiseTextBox.AppendText(text);
        }

        #region Events

        /// <summary>
        /// Binding is done here rather than in the constructor, along with the random flag and the
        /// table label.
        /// </summary>
        private void SelectOriginalRecordInfoForm_Shown(object sender, EventArgs e)
        {
            CapacityTypeGridView.DataSource = _capacityList;
            RandomCheckBox.Checked = _random;
            UpdateTableName(_tableName);
        }

        /// <summary>
        /// Only one builder window at a time; a second click just focuses the open one.
        /// </summary>
        private void BuildAxises1LinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (_axisesBuilderForm != null)
            {
                _axisesBuilderForm.Focus();
                return;
            }

            _axisesBuilderForm = new AxisesBuilderForm((form, text) =>
            {
                AppendAxises(text);
            });
            _axisesBuilderForm.StartPosition = FormStartPosition.CenterParent;
            _axisesBuilderForm.Show(this);


            // Clearing the field lets the next click open a fresh builder.
            _axisesBuilderForm.FormClosed += (a, b) =>
            {
                _axisesBuilderForm = null;
            };
        }

        /// <summary>
        /// Opens a new modeless dialog on each click; chosen characters go through AppendSpecial.
        /// </summary>
        private void InsertChar1LinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            var dialog = new SpecialCharDialog(content =>
            {
                AppendSpecial(content);
            });
            dialog.StartPosition = FormStartPosition.CenterScreen;
            dialog.Show(this);
        }

        /// <summary>
        /// Header cells have RowIndex -1 and are skipped; the default row's empty name is displayed
        /// as "(默认)" without changing the model.
        /// </summary>
        private void CapacityTypeGridView_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (e.RowIndex < 0)
            {
                return;
            }
            var dataGridView = (DataGridView)sender;
            var row = dataGridView.Rows[e.RowIndex];
            var model = (CapacityModel)row.DataBoundItem;
            if (e.ColumnIndex == row.Cells[this.CapacityTypeGridView_Name.Name].ColumnIndex)
            {
                if (string.IsNullOrEmpty(model.Name))
                {
                    e.Value = "(默认)";
                }
                else
                {
                    e.Value = model.Name;
                }
            }
        }

        /// <summary>
        /// The order matters: the text is first saved into the previously selected model, then the
        /// box is loaded from the new one. E.g. text typed for row "x" is stored in "x" before the
        /// default row's content replaces it.
        /// </summary>
        private void CapacityTypeGridView_SelectionChanged(object sender, EventArgs e)
        {
            if (CapacityTypeGridView.SelectedCells?.Count > 0)
            {
                UpdateCapacityAxise();
                var selectModel = (CapacityModel)CapacityTypeGridView.SelectedCells[0].OwningRow.DataBoundItem;
                AxiseTextBox.Text = selectModel.Content;
                AxiseTextBox.Tag = selectModel;
            }
        }

        /// <summary>
        /// Ctrl+A selects the whole text of the axis box.
        /// </summary>
        private void AxiseTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Modifiers == Keys.Control && e.KeyCode == Keys.A)
            {
                ((TextBox)sender).SelectAll();
            }
        }

        private void AxisesListContentTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Modifiers == Keys.Control && e.KeyCode == Keys.A)
            {
                ((TextBox)sender).SelectAll();
            }
        }


        /// <summary>
        /// Preselects the current table by Title; on OK both the name and cell content are
        /// replaced, and on cancel nothing changes.
        /// </summary>
        private void ChangeTableLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            using (SelectTableForm dialog = new SelectTableForm(_logFactory, _tables, _tables?.XFind(m => !string.IsNullOrEmpty(_tableName) && m.Title == _tableName)?.Id, null, null))
            {
                dialog.StartPosition = FormStartPosition.CenterParent;
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    var model = dialog.ReturnResult;
                    _tableName = model.TableName;
                    _tableCellContent = model.CellContent;
                    UpdateTableName(_tableName);
                }
            }
        }

        private void SubmitButton_Click(object sender, EventArgs e)
        {
            // Flushes the text box so the row being edited is included in the result.
            UpdateCapacityAxise();
            // A table known only by name, such as the constructor's default, has its content
            // loaded here without asking the user.
            if (_tableCellContent == null && !string.IsNullOrEmpty(_tableName))
            {
                var item = _tables.XFind(m => m.Title == _tableName);
                if (item != null)
                {
                    _tableCellContent = item.GetCellFunc();
                }
            }
            // If there is still no content the user must pick a table; cancelling returns and
            // leaves this dialog open.
            if (_tableCellContent == null)
            {
                using (SelectTableForm dialog = new SelectTableForm(_logFactory, _tables, _tables?.XFind(m => !string.IsNullOrEmpty(_tableName) && m.Id == _tableName)?.Id, null, null))
                {
                    dialog.StartPosition = FormStartPosition.CenterParent;
                    if (dialog.ShowDialog(this) == DialogResult.OK)
                    {
                        var model = dialog.ReturnResult;
                        _tableName = model.TableName;
                        _tableCellContent = model.CellContent;
                        UpdateTableName(_tableName);
                    }
                    else
                    {
                        return;
                    }
                }
            }
            ReturnResult = new ResultModel()
            {
                TableName = _tableName,
                CellContent = _tableCellContent,
                Random = RandomCheckBox.Checked,
                NumberCellSplited = NumberCellSplitRadioButton.Checked,
                CapacityAndPartNames = new Dictionary<string, string[]>()
            };

            if (SamePrjectMergeCellRadioButton.Checked)
            {
                ReturnResult.SameProjectOutputMode = YuanSameProjectOutputMode.MergeCell;
            }
            else if (SamePrjectOutputTSRadioButton.Checked)
            {
                ReturnResult.SameProjectOutputMode = YuanSameProjectOutputMode.WriteTongShang;
            }
            else
            {
                ReturnResult.SameProjectOutputMode = YuanSameProjectOutputMode.WriteOriginal;
            }

            if (WithDateTimeCheckBox.Checked)
            {
                ReturnResult.FillDateTime = YuanDateTimePicker.Value;
            }

            // Content is split on CR and LF characters and whitespace-only lines are dropped, so
            // "A1\r\n \r\nB2" gives ["A1","B2"] and null content gives an empty array. If two rows
            // share a name, only the first is kept.
            foreach (var capcityItem in _capacityList)
            {
                if (!ReturnResult.CapacityAndPartNames.ContainsKey(capcityItem.Name))
                {
                    List<string> list = new List<string>(capcityItem.Content?.Split(Environment.NewLine.ToCharArray(), StringSplitOptions.RemoveEmptyEntries) ?? new string[0]);
                    ReturnResult.CapacityAndPartNames.Add(capcityItem.Name, list.FindAll(m => !m.IsNullOrWhiteSpace()).ToArray());
                }
            }
            // Setting DialogResult closes the form when it was shown with ShowDialog.
            DialogResult = DialogResult.OK;
        }

        protected override bool HandleEnterKey => false;
        #endregion

        /// <summary>
        /// Null until a submit completes.
        /// </summary>
        public ResultModel ReturnResult { get; private set; }

        private void WithDateTimeCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            YuanDateTimePicker.Visible = WithDateTimeCheckBox.Checked;
        }
        /// <summary>
        /// Upper limit on a common-axis name as measured by StringUtils.GetCharLen.
        /// </summary>
        const int CHARLENGTH_MAX = 100;
        /// <summary>
        /// Toggles the common-axes window. A visible window is closed, and its FormClosed handler
        /// clears the field and restores the arrow text. Otherwise the window is created if needed,
        /// matched to this form's height and placed against its right edge; LocationChanged keeps
        /// it there.
        /// </summary>
        private void ShowCommonAxisesLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            LinkLabel linkLable = (LinkLabel)sender;
            if (_axesManageForm != null && _axesManageForm.Visible)
            {
                _axesManageForm.Close();
            }
            else
            {
                if (_axesManageForm == null)
                {
                    _axesManageForm = _createAxisesManageFormFunc();
                }
                _axesManageForm.ReturnAxisesContentAction = (text) =>
                {
                    AppendAxises(text);
                };
                _axesManageForm.Height = this.Height;
                _axesManageForm.StartPosition = FormStartPosition.Manual;
                _axesManageForm.Location = new System.Drawing.Point(this.Location.X + this.Width, this.Location.Y);
                _axesManageForm.Show(this);
                _axesManageForm.Shown += (a, b) =>
                {
                    linkLable.Text = "常用轴线<<";
                };
                _axesManageForm.FormClosed += (a, b) =>
                {
                    _axesManageForm = null;
                    linkLable.Text = "常用轴线>>";
                };
                _axesManageForm.Visible = true;
            }

        }

        /// <summary>
        /// Empty text raises BizException before any dialog opens. The callback rejects empty names
        /// and names longer than CHARLENGTH_MAX, showing a message for each.
        /// </summary>
        private void SaveToCommonAxisesLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (string.IsNullOrEmpty(AxiseTextBox.Text))
            {
                throw new BizException("内容为空");
            }
            using (EditTextDialog dialog = new EditTextDialog("存为常用轴线", "名称", "请输入名称", text =>
             {
                 if (string.IsNullOrEmpty(text))
                 {
                     MessageBoxDialog.Show(this, "请输入名称", "提示", MessageBoxButtons.OK, MessageBoxIcon.None);
                     return false;
                 }
                 if (StringUtils.GetCharLen(text) > CHARLENGTH_MAX)
                 {
                     MessageBoxDialog.Show(this, $"字符长度超过{100}, 请重新输入", "提示", MessageBoxButtons.OK, MessageBoxIcon.None);
                     return false;
                 }
                 return true;
             }))
            {
                dialog.StartPosition = FormStartPosition.CenterScreen;
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    string name = dialog.Content;
                    string axtions = AxiseTextBox.Text;

                    // Reuses the held window; otherwise one is created, the entry is saved, and
                    // the window is kept hidden in the field so the next show click displays it.
                    if (_axesManageForm != null)
                    {
                        _axesManageForm.AddAndSaveAxisContent(name, axtions);
                        _axesManageForm.ReloadAxesList();
                    }
                    else
                    {
                        _axesManageForm = _createAxisesManageFormFunc();
                        _axesManageForm.AddAndSaveAxisContent(name, axtions);
                        _axesManageForm.ReloadAxesList();
                        _axesManageForm.Visible = false;
                    }
                }
            }
        }

        #region Child Models
        /// <summary>
        /// One grid row: a capacity type name (empty for the default) and its axis text.
        /// </summary>
        class CapacityModel
        {
            public string Name { get; set; }

            public string Content { get; set; }
        }

        /// <summary>
        /// Settings handed back to the caller once submit has completed.
        /// </summary>
        public class ResultModel
        {
            public string TableName { get; set; }

            public byte[] CellContent { get; set; }

            public bool NumberCellSplited { get; set; }

            public YuanSameProjectOutputMode SameProjectOutputMode { get; set; }

            public DateTime? FillDateTime { get; set; }

            /// <summary>
            /// Keyed by capacity name, including "" for the default row; each value holds the
            /// non-blank axis lines.
            /// </summary>
            public Dictionary<string, string[]> CapacityAndPartNames { get; set; }

            public bool Random { get; set; }
        }
        #endregion

        /// <summary>
        /// Closes both companion windows together with this form.
        /// </summary>
        private void SelectOriginalRecordInfoForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (_axesManageForm != null)
            {
                _axesManageForm.Close();
            }
            if (_axisesBuilderForm != null)
            {
                _axisesBuilderForm.Close();
            }
        }

        /// <summary>
        /// Keeps the common-axes window aligned to this form's right edge while the form moves.
        /// </summary>
        private void SelectOriginalRecordInfoForm_LocationChanged(object sender, EventArgs e)
        {
            if (_axesManageForm == null) return;
            this._axesManageForm.Location = new System.Drawing.Point(this.Location.X + this.Width, this.Location.Y);
        }
    }
}
