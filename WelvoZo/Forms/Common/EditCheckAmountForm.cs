/*
 * Lets the user choose between checking the full count and entering a count per part, and returns
 * that choice as a ResultModel. The constructor builds one editable row per part, binds the grid
 * to that list and picks the starting radio button from the cell text, while UpdateUIState enables
 * the grid only in per-part mode. SubmitButton_Click closes with OK only when per-part mode has a
 * positive amount, and the caller then reads GetAmoutResult, which turns the rows into a
 * dictionary.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using SyroRex.Extensions;
using SyroRex.Models;
using SyroRex.WinForm.Dialogs;

namespace WelvoZo.Forms.Common
{
    /// <summary>
    ///     编辑实际检查数
    /// </summary>
    public partial class EditCheckAmountForm : DialogBase
    {
        /// <summary>
        /// One entry per part, in the order given; a null value means the part has no positive
        /// amount. The grid edits these same items.
        /// </summary>
        private readonly List<XKeyValuePair<string, int?>> _partsAmount;

        /// <param name="parts">部位列表</param>
        /// <param name="partAmount">默认各部位抽检数量</param>
        public EditCheckAmountForm(List<string> parts, Dictionary<string, int> partAmount, string cellContent)
        {
            InitializeComponent();
            // An empty list is rejected the same way as a null one.
            if (parts == null || parts.Count == 0)
            {
                throw new ArgumentNullException(nameof(parts));
            }
            _partsAmount = new List<XKeyValuePair<string, int?>>();
            foreach (var part in parts)
            {
                int? amount;
                // partAmount may be null, and a part missing from it gets no amount.
                if (partAmount?.ContainsKey(part) ?? false)
                {
                    amount = partAmount[part];
                }
                else
                {
                    amount = null;
                }

                // The comparison is lifted, so null, 0 and negatives all become null. With
                // partAmount {A:3, B:0} and parts [A, B, C], the rows are A=3, B=null and C=null.
                _partsAmount.Add(new XKeyValuePair<string, int?>(part, amount > 0 ? amount : null));
            }
            // Only the designer columns are shown, bound to Key and Value.
            PartsAmountGridView.AutoGenerateColumns = false;
            PartsAmountGridView.DataSource = _partsAmount;
            // Cell text that starts with this prefix after trimming selects full-check mode; null,
            // empty or any other text selects per-part mode.
            if (cellContent?.Trim()?.StartsWith("全") == true)
            {
                FullCheckRadioButton.Checked = true;
            }
            else
            {
                PartsAmountRadioButton.Checked = true;
            }
            // Called directly once so the grid's enabled state matches the chosen mode.
            UpdateUIState();
        }

        private void UpdateUIState()
        {
            if (!PartsAmountRadioButton.Checked)
            {
                PartsAmountGridView.Enabled = false;
            }
            else
            {
                PartsAmountGridView.Enabled = true;
            }
        }

        protected override bool HandleEnterKey => false;

        /// <summary>
        /// Meant to be read after the dialog closes with OK. Full mode gives IsFull true and
        /// PartsAmount null. Per-part mode keeps only positive amounts, so rows A=3 and B=null give
        /// {A:3}. Throws if neither button is checked.
        /// </summary>
        public ResultModel GetAmoutResult()
        {
            if (FullCheckRadioButton.Checked)
            {
                return new ResultModel { IsFull = true };
            }

            if (PartsAmountRadioButton.Checked)
            {
                var dict = new Dictionary<string, int>();
                foreach (var kv in _partsAmount)
                {
                    if (kv.Value > 0)
                    {
                        dict.Add(kv.Key, kv.Value.Value);
                    }
                }
                return new ResultModel { IsFull = false, PartsAmount = dict };
            }
            throw new InvalidOperationException();
        }

        private void FullCheckRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            UpdateUIState();
        }

        private void DefaultPartAmountRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            UpdateUIState();
        }

        private void PartsAmountsRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            UpdateUIState();
        }

        private void SubmitButton_Click(object sender, EventArgs e)
        {
            if (PartsAmountRadioButton.Checked)
            {
                // Without a positive amount the message is shown and the dialog stays open. The
                // cancel button closes through the DialogResult set on it in the designer.
                var hasParts = _partsAmount.XAny(m => m.Value > 0);
                if (!hasParts)
                {
                    MessageBoxDialog.Show(this, "请输入数量", "提示", MessageBoxButtons.OK, MessageBoxIcon.None);
                    return;
                }
            }
            DialogResult = DialogResult.OK;
        }

        private void PartsAmountGridView_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            // Header cells have a negative row index and no bound item.
            if (e.RowIndex < 0)
            {
                return;
            }
            var grid = (DataGridView)sender;
            var row = grid.Rows[e.RowIndex];
            var item = (XKeyValuePair<string, int?>)row.DataBoundItem;
            if (e.ColumnIndex == row.Cells[GridView_Name.Name].ColumnIndex)
            {
                // Only the displayed text changes; an empty or null key keeps its value in the
                // list.
                e.Value = string.IsNullOrEmpty(item.Key) ? "(默认部位)" : item.Key;
            }
        }

        public class ResultModel
        {
            public bool IsFull { get; set; }
            public Dictionary<string, int> PartsAmount { get; set; }
        }
    }
}
