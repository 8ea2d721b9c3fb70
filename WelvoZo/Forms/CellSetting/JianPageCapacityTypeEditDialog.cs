/*
 * Shows one check box for each capacity type in a single row, with the given types already
 * checked, and returns the checked names in SelectedCapacityTypes. The OK button, the hidden
 * select-all button and the Enter key from DialogBase all end in Submit, which sets DialogResult
 * to OK.
 */
using SyroRex.WinForm.Dialogs;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace WelvoZo.Forms.CellSetting
{
    public partial class JianPageCapacityTypeEditDialog : DialogBase
    {
        public string[] SelectedCapacityTypes { get; private set; }
        private List<CheckBox> _checkboxs;
        public JianPageCapacityTypeEditDialog(List<string> allCapacityTypes, List<string> selectedCapacityTypes)
        {
            InitializeComponent();

            _checkboxs = new List<CheckBox>();
            int left = 20;
            // Boxes are laid out from x = 20, each 6 pixels after the last. For widths 50 and 60:
            // boxes at 20 and 76, OK at 148, form width 148 + 75 + 30 = 253.
            foreach (var type in allCapacityTypes)
            {
                CheckBox checkBox = new CheckBox();
                checkBox.Text = type;
                checkBox.AutoSize = true;
                checkBox.Location = new Point(left, 15);
                // With a null selected list, no box is checked.
                checkBox.Checked = selectedCapacityTypes?.Contains(type) ?? false;
                this.Controls.Add(checkBox);
                left += checkBox.Width + 6;
                _checkboxs.Add(checkBox);
            }

            OKButton.Location = new Point(left + 6, OKButton.Location.Y);
            Width = OKButton.Location.X + OKButton.Width + 30;
        }

        private void Submit()
        {
            List<string> names = new List<string>();
            foreach (var checkBox in _checkboxs)
            {
                if (checkBox.Checked)
                {
                    names.Add(checkBox.Text);
                }
            }
            // The names keep the order of allCapacityTypes. Setting DialogResult closes a modal
            // dialog.
            SelectedCapacityTypes = names.ToArray();
            this.DialogResult = DialogResult.OK;
        }

        private void OKButton_Click(object sender, EventArgs e)
        {
            Submit();
        }

        private void SelectAllButton_Click(object sender, EventArgs e)
        {
            foreach (var checkBox in _checkboxs)
            {
                checkBox.Checked = true;
            }
            Submit();
        }

        protected override void EnterHandler()
        {
            Submit();
        }
    }
}
