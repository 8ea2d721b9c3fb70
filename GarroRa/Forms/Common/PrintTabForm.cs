using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using GarroRa.Models;
using SyroRex.Bus;
using SyroRex.Delegates;

namespace GarroRa.Forms.Common
{
    /// <summary>
    /// 打印（多选项卡）：每个选项卡是一个打印表格页（PrintForm），各自的表格树由 GetNodesFunc 提供，
    /// 例如“快速打印”（当前选择）与“批量打印”（全部表格）。
    /// </summary>
    public class PrintTabForm : Form
    {
        public class PrintTabModel
        {
            /// <summary>
            /// 选项卡标题
            /// </summary>
            public string Name { get; set; }

            /// <summary>
            /// 该页的表格树，在该页第一次显示时才调用
            /// </summary>
            public XFunc<List<PrintNodeModel>> GetNodesFunc { get; set; }

            /// <summary>
            /// 默认勾选的节点Id
            /// </summary>
            public List<string> CheckedIds { get; set; }

            /// <summary>
            /// 是否展开所有目录
            /// </summary>
            public bool ExpandAll { get; set; }

            /// <summary>
            /// 该页打印完成后执行
            /// </summary>
            public XAction BatchPrintedAction { get; set; }
        }

        private IContainer components = null;
        private TabControl PrintTabControl;

        /// <summary>
        /// showBaoYanDangYuanShiCheckbox false leaves only the main tables to print on every page.
        /// </summary>
        public PrintTabForm(ICommandSender commandSender, List<PrintTabModel> tabs, bool showBaoYanDangYuanShiCheckbox)
        {
            InitializeComponent();
            foreach (var tab in tabs)
            {
                var printForm = new PrintForm(tab.GetNodesFunc, tab.CheckedIds, commandSender, tab.ExpandAll, tab.BatchPrintedAction, showBaoYanDangYuanShiCheckbox)
                {
                    TopLevel = false,
                    FormBorderStyle = FormBorderStyle.None,
                    Dock = DockStyle.Fill
                };
                var page = new TabPage(tab.Name);
                page.Controls.Add(printForm);
                PrintTabControl.TabPages.Add(page);
            }
        }

        /// <summary>
        /// A page's print form is shown (and loads its table tree) the first time its tab is shown.
        /// </summary>
        private void ShowSelectedPage()
        {
            var page = PrintTabControl.SelectedTab;
            if (page != null && page.Controls.Count > 0 && !page.Controls[0].Visible)
            {
                page.Controls[0].Show();
            }
        }

        private void PrintTabForm_Shown(object sender, EventArgs e)
        {
            ShowSelectedPage();
        }

        private void PrintTabControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            ShowSelectedPage();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.PrintTabControl = new TabControl();
            this.SuspendLayout();
            // 
            // PrintTabControl
            // 
            this.PrintTabControl.Dock = DockStyle.Fill;
            this.PrintTabControl.Name = "PrintTabControl";
            this.PrintTabControl.TabIndex = 0;
            this.PrintTabControl.SelectedIndexChanged += new EventHandler(this.PrintTabControl_SelectedIndexChanged);
            // 
            // PrintTabForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(790, 540);
            this.Controls.Add(this.PrintTabControl);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PrintTabForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "打印表格";
            this.Shown += new EventHandler(this.PrintTabForm_Shown);
            this.ResumeLayout(false);
        }
    }
}
