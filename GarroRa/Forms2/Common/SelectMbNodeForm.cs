using GarroRa.Models;
using SyroRex.WinForm.Dialogs;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace GarroRa.Forms2.Common
{
    /// <summary>
    /// 从几个模板表格中选一个：每项显示模板名称和选中节点中用到它的表格数量
    /// </summary>
    public class SelectMbNodeForm : DialogBase
    {
        private class ItemModel
        {
            public UniteMbNodeModel MbNode { get; set; }

            public int Amount { get; set; }

            public override string ToString()
            {
                return $"{MbNode.Title}（{Amount}）";
            }
        }

        private ListBox MbNodeListBox;
        private Button SubmitButton;

        /// <summary>
        /// mbNodes：模板表格和用到它的表格数量
        /// </summary>
        public SelectMbNodeForm(Dictionary<UniteMbNodeModel, int> mbNodes)
        {
            InitializeComponent();
            foreach (var item in mbNodes)
            {
                MbNodeListBox.Items.Add(new ItemModel { MbNode = item.Key, Amount = item.Value });
            }
            if (MbNodeListBox.Items.Count > 0)
            {
                MbNodeListBox.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// 选中的模板表格
        /// </summary>
        public UniteMbNodeModel SelectedMbNode { get; private set; }

        private void InitializeComponent()
        {
            this.MbNodeListBox = new ListBox { Location = new Point(12, 12), Size = new Size(360, 240) };
            this.SubmitButton = new Button { Location = new Point(297, 260), Width = 75, Text = "确定" };
            this.SubmitButton.Click += (s, e) => EnterHandler();
            this.MbNodeListBox.DoubleClick += (s, e) => EnterHandler();
            this.ClientSize = new Size(384, 295);
            this.Controls.AddRange(new Control[] { MbNodeListBox, SubmitButton });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
        }

        /// <summary>
        /// 没有选中项时不关闭
        /// </summary>
        protected override void EnterHandler()
        {
            if (!(MbNodeListBox.SelectedItem is ItemModel item))
            {
                return;
            }
            SelectedMbNode = item.MbNode;
            base.EnterHandler();
        }
    }
}
