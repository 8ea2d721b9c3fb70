/*
 * Prints the chosen sheets of an AxCell control. When the form is shown, it fills the printer
 * list, preselecting the default printer's name taken from a new PrintDocument, and lists every
 * sheet as a checked item. Clicking Submit checks the copy count, the printer and the sheet
 * selection, and throws BizException if any is missing. It then prints either copy by copy or with
 * the full count per sheet.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.Windows.Forms;
using NortaNia;
using SyroRex.Exceptions;
using SyroRex.Extensions;
using SyroRex.Utils;
using SyroRex.WinForm.Dialogs;

namespace WelvoZo.Forms.Common
{
    public partial class PrintForm : DialogBase
    {
        /// <summary>
        /// The control whose sheets are listed and printed; the form receives it and never creates
        /// it.
        /// </summary>
        private readonly AxCELL50LibU.AxCell _cell;

        public PrintForm(AxCELL50LibU.AxCell cell)
        {
            this.InitializeComponent();
            this._cell = cell;
        }

        #region 数据加载
        private void BindPrinter()
        {
            foreach (string name in PrinterSettings.InstalledPrinters)
            {
                this.PrinterComboBox.Items.Add(name);
            }

            PrintDocument doc = new PrintDocument();
            if (doc != null && doc.PrinterSettings != null)
            {
                this.PrinterComboBox.SelectedItem = doc.PrinterSettings.PrinterName;
            }
        }


        /// <summary>
        /// Pairs a sheet index with its label, and ToString returns the label so the CheckedListBox
        /// shows the sheet name.
        /// </summary>
        private class NodeCheckItem
        {
            public int SheetIndex { get; set; }
            public string LabelName { get; set; }

            public override string ToString()
            {
                return LabelName;
            }
        }

        /// <summary>
        /// Clears the list and then adds one item per sheet, indexes 0 to count-1, each item
        /// starting checked. Running inside Invoke keeps the control access on the UI thread.
        /// </summary>
        private void LoadPages()
        {
            this.Invoke(() =>
            {
                NodeCheckedListBox.Items.Clear();
                int count = _cell.GetTotalSheets();
                for (int i = 0; i < count; i++)
                {
                    string name = _cell.GetSheetLabel(i);
                    NodeCheckedListBox.Items.Add(new NodeCheckItem() { SheetIndex = i, LabelName = name }, true);

                }
            });
        }

        /// <summary>
        /// Reads CheckedItems in list order, so checking sheets 2 and 0 still yields [0, 2].
        /// </summary>
        private List<int> GetSelectPages()
        {
            List<int> result = new List<int>();
            for (int i = 0; i < NodeCheckedListBox.CheckedItems.Count; i++)
            {
                NodeCheckItem item = (NodeCheckItem)NodeCheckedListBox.CheckedItems[i];
                result.Add(item.SheetIndex);
            }
            return result;
        }

        #endregion

        #region 事件
        /// <summary>
        /// Fills the lists on Shown, when the window handle exists, which LoadPages' Invoke call
        /// needs.
        /// </summary>
        private void PrintForm_Shown(object sender, EventArgs e)
        {
            BindPrinter();
            LoadPages();
        }

        protected override bool HandleEnterKey => false;

        #region 筛选页面操作
        private void NodeGroupBoxPanelSelectAllButton_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < NodeCheckedListBox.Items.Count; i++)
            {
                NodeCheckedListBox.SetItemChecked(i, true);
            }
        }

        private void NodeGroupBoxPanelSelectInvertButton_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < NodeCheckedListBox.Items.Count; i++)
            {
                NodeCheckedListBox.SetItemChecked(i, !NodeCheckedListBox.GetItemChecked(i));
            }
        }

        private void NodeGroupBoxPanelUnSelectAllButton_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < NodeCheckedListBox.Items.Count; i++)
            {
                NodeCheckedListBox.SetItemChecked(i, false);
            }
        }
        #endregion


        private void SubmitButton_Click(object sender, EventArgs e)
        {
            // The up-down control limits the value to 1..99, so the num <= 0 check below only
            // guards values set some other way.
            int num = Convert.ToInt32(Math.Floor(this.PrintNumUpDown.Value));
            string printerName = this.PrinterComboBox.SelectedItem?.ToString();
            bool oneByone = OneByOneCheckBox.Checked;
            List<int> sheets = GetSelectPages();
            if (num <= 0)
            {
                throw new BizException("打印份数错误！");
            }

            if (string.IsNullOrEmpty(printerName))
            {
                throw new BizException("请选择打印机！");
            }

            // GetSelectPages never returns null, so this check rejects an empty selection.
            if ((sheets?.Count ?? 0) <= 0)
            {
                throw new BizException("请选择打印的表面！");
            }

            // Collated mode prints one copy per call from _cell itself. For 2 copies of sheets [0,
            // 2], the order is 0, 2, 0, 2.
            if (oneByone)
            {
                for (int i = 0; i < num; i++)
                {
                    foreach (int sheetIndex in sheets)
                    {
                        CellUtils.PrintSheet(_cell, sheetIndex, false, 1, printerName);
                    }
                }
            }
            else
            {
                // This path works on the cell returned by content.GetCell(), not on _cell. It
                // clears that cell's info with SkUtils.ClearCellSkInfo, sends each sheet once with
                // num copies, then releases that cell.
                var content = CellUtils.GetContent(_cell);
                var copyCell = content.GetCell();
                SkUtils.ClearCellSkInfo(copyCell);
                foreach (int sheetIndex in sheets)
                {
                    CellUtils.PrintSheet(copyCell, sheetIndex, false, num, printerName);
                }

                copyCell.Release();
                CellUtils.SetModified(_cell, true);
            }

            // Setting DialogResult closes the dialog with OK, and this only happens after every
            // print call has returned without throwing.
            DialogResult = DialogResult.OK;
        }
        #endregion
    }
}
