/*
 * Edits a mapping from part name to unit. The constructor turns the incoming dictionary into a
 * list whose row 0 is always the default entry with an empty name, carrying the unit stored under
 * the empty key. The grid is bound only after Shown. Adding or deleting rows changes the list,
 * unbinds the grid and rebinds it through ReloadJianCapacityTypes. PartData rebuilds a dictionary
 * from the list when the caller asks for it.
 */
using SyroRex.Extensions;
using SyroRex.Utils;
using System;
using System.Collections.Generic;

namespace WelvoZo.Forms.CellSetting
{
    public partial class JianV4PartManagerForm : System.Windows.Forms.Form
    {
        private Action<Dictionary<string, string>> _okAction;

        /// <summary>
        /// Binds the grid to _list and locks and greys row 0's name cell. Row 0 is never removed,
        /// so after construction the list always has at least that row.
        /// </summary>
        private void ReloadJianCapacityTypes()
        {
            if (_list?.Count > 0)
            {
                // _list is a plain List, so the grid does not see adds or removes on its own.
                // Callers set DataSource to null first so that assigning the same list here
                // rebinds.
                PartGridView.DataSource = _list;
                PartGridView.Rows[0].Cells[0].ReadOnly = true;
                PartGridView.Rows[0].Cells[0].Style.BackColor = System.Drawing.Color.WhiteSmoke;
            }
            else
            {
                PartGridView.DataSource = null;
            }
            PartGridView.Refresh();
        }

        private System.Collections.Generic.List<JianCapacityTypeViewModel> _list = new System.Collections.Generic.List<JianCapacityTypeViewModel>();
        public JianV4PartManagerForm(Dictionary<string, string> data)
        {
            InitializeComponent();

            // 处理默认单位
            string defaultUnit;
            // A null dictionary, or one without the empty key, gives an empty default unit.
            if(data?.ContainsKey(string.Empty) ?? false)
            {
                defaultUnit = data[string.Empty];
            }
            else
            {
                defaultUnit = string.Empty;
            }
            _list = new List<JianCapacityTypeViewModel>();
            _list.Add(new JianCapacityTypeViewModel { Name = string.Empty, Unit = defaultUnit });
            if (data != null)
            {
                foreach (var item in data)
                {
                    // The empty key is skipped because it is already row 0. Dictionary keys cannot
                    // be null.
                    if (!string.IsNullOrEmpty(item.Key))
                    {
                        _list.Add(new JianCapacityTypeViewModel { Name = item.Key, Unit = item.Value});
                    }                      
                }
            }

            // Only the two designer columns are shown, not one per view-model property.
            PartGridView.AutoGenerateColumns = false;
            // Adds one unit choice to the combo column for each character of the literal.
            foreach (char c in "㎡\uE02A樘个间件")
            {
                PartGridView_Unit.Items.Add(c.ToString());
            }
        }

        /// <summary>
        /// [容量名, 单位]
        /// </summary>
        public Dictionary<string, string> PartData
        {
            get
            {
                var result = new Dictionary<string, string>();

                // A Name that is null is skipped, such as a newly added row that was never typed
                // into. For duplicate names, the first row wins. For example, rows ("", m), ("A",
                // x), ("A", y) give {"": m, "A": x}.
                foreach (var item in _list)
                {
                    if (item.Name != null)
                    {
                        if (!result.ContainsKey(item.Name))
                        {
                            result.Add(item.Name, item.Unit);
                        }
                    }
                }
                return result;
            }
        }

        private void OkButton_Click(object sender, EventArgs e)
        {
            // Setting DialogResult closes the form when it is shown modally.
            DialogResult = System.Windows.Forms.DialogResult.OK;
        }

        private void AddPartLinkLabel_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            PartGridView.DataSource = null;

            // The new row starts with a null Name and a null Unit.
            _list.Add(new JianCapacityTypeViewModel());

            ReloadJianCapacityTypes();

            // Moves to the name cell of the new last row and opens it for editing.
            PartGridView.CurrentCell = PartGridView.Rows[PartGridView.Rows.Count - 1].Cells[0];

            PartGridView.BeginEdit(false);
        }

        private void JianV4PartManagerForm_Shown(object sender, System.EventArgs e)
        {
            ReloadJianCapacityTypes();
        }

        private void PartGridView_CellFormatting(object sender, System.Windows.Forms.DataGridViewCellFormattingEventArgs e)
        {
            // Negative row indexes are header cells.
            if (e.RowIndex < 0) { return; }

            System.Windows.Forms.DataGridView gv = (System.Windows.Forms.DataGridView)sender;

            var row = gv.Rows[e.RowIndex];

            var item = (JianCapacityTypeViewModel)row.DataBoundItem;
            if (item == null)
            {
                return;
            }

            // Only the displayed text of row 0's name changes; the bound Name stays empty.
            if (e.ColumnIndex == row.Cells[PartGridView_Name.Name].ColumnIndex)
            {
                if (e.RowIndex == 0)
                {
                    e.Value = "(默认)";
                }
            }        
        }

        private void PartGridView_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Delete)
            {
                // 删除选中
                List<JianCapacityTypeViewModel> selectedItems = new List<JianCapacityTypeViewModel>();

                // Collects the bound items of the selected rows, without duplicates.
                foreach (System.Windows.Forms.DataGridViewRow item in PartGridView.SelectedRows)
                {
                    var vm = ((JianCapacityTypeViewModel)item.DataBoundItem);
                    if (!selectedItems.Contains(vm))
                    {
                        selectedItems.Add(vm);
                    }
                }

                if (selectedItems.HasLength())
                {
                    PartGridView.DataSource = null;
                    foreach (var item in selectedItems)
                    {
                        // An index greater than 0 keeps the default row 0, and items no longer in
                        // the list (-1) are skipped.
                        if (_list.IndexOf(item) > 0)
                        {
                            _list.Remove(item);
                        }
                    }

                    ReloadJianCapacityTypes();
                }

                PartGridView.Refresh();
            }
        }

        private class JianCapacityTypeViewModel
        {
            public string Name { get; set; }

            public string Unit { get; set; }
}

}
}
