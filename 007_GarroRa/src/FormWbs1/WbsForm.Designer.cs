using System.Windows.Forms;
using SyroRex.WinForm.UserControls;

namespace GarroRa.FormWbs1
{
    partial class WbsForm : Form
    {

        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WbsForm));
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.WbsPanel = new System.Windows.Forms.Panel();
            this.WbsTreeView = new SyroRex.WinForm.UserControls.MyTreeView();
            this.NodeMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolEditTitle = new System.Windows.Forms.ToolStripMenuItem();
            this.toolMbEditTitle = new System.Windows.Forms.ToolStripMenuItem();
            this.SearchMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.AddPartMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.addFloder = new System.Windows.Forms.ToolStripMenuItem();
            this.CopyMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.PasteMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.ShowHadInfoNodeMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.AddInfoMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.AddFolderInfoMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.InfoSortMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ImportPartMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.ImportExcelMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.PartsSortMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.RemoveMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.OutputExcel2MenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this.ReplaceTextMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolSetPdConfig = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolGetResult = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolSjbRules = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolGetResultView = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolGetPdView = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolBatchGetResult = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolGetResult2 = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolBatchGetResultG = new System.Windows.Forms.ToolStripMenuItem();
            this.InfoSubmitSignMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.updateSignState = new System.Windows.Forms.ToolStripMenuItem();
            this.InfoSubmitFileMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.InfoSubmitFilterSignMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.InfoVerHistoryList = new System.Windows.Forms.ToolStripMenuItem();
            this.BatchPingDing = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolExportSummary = new System.Windows.Forms.ToolStripMenuItem();
            this.BatchUpdateResult = new System.Windows.Forms.ToolStripMenuItem();
            this.WbsChannelTableOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.ExpandMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.CollapseMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.RenameMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.DeleteMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.DeleteMenuTwo = new System.Windows.Forms.ToolStripMenuItem();
            this.UnitProjectInfoSetMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.UnitProjectInfoAddMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.UnitProjectInfoRemoveMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.ConfigureInspectionNodesMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.TreeViewNodeImageList = new System.Windows.Forms.ImageList(this.components);
            this.TopTool = new System.Windows.Forms.ToolStrip();
            this.RefreshToolButton = new System.Windows.Forms.ToolStripButton();
            this.NodeMenu.SuspendLayout();
            this.TopTool.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Image = global::GarroRa.Properties.Resources.icons_16_18_04;
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(52, 20);
            this.toolStripMenuItem1.Text = "刷新";
            // 
            // WbsPanel
            // 
            this.WbsPanel.BackColor = System.Drawing.SystemColors.Control;
            this.WbsPanel.BackgroundImage = global::GarroRa.Properties.Resources.ccp_watermark;
            this.WbsPanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.WbsPanel.Location = new System.Drawing.Point(218, 228);
            this.WbsPanel.Name = "WbsPanel";
            this.WbsPanel.Size = new System.Drawing.Size(50, 50);
            this.WbsPanel.TabIndex = 4;
            // 
            // WbsTreeView
            // 
            this.WbsTreeView.BackColor = System.Drawing.SystemColors.Window;
            this.WbsTreeView.ContextMenuStrip = this.NodeMenu;
            this.WbsTreeView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.WbsTreeView.DrawMode = System.Windows.Forms.TreeViewDrawMode.OwnerDrawText;
            this.WbsTreeView.Location = new System.Drawing.Point(0, 25);
            this.WbsTreeView.Name = "WbsTreeView";
            this.WbsTreeView.Size = new System.Drawing.Size(284, 236);
            this.WbsTreeView.TabIndex = 2;
            // 
            // NodeMenu
            // 
            this.NodeMenu.BackColor = System.Drawing.SystemColors.MenuBar;
            this.NodeMenu.Font = new System.Drawing.Font("微软雅黑", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.NodeMenu.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.NodeMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolEditTitle,
            this.toolMbEditTitle,
            this.SearchMenu,
            this.toolStripSeparator4,
            this.AddPartMenu,
            this.addFloder,
            this.CopyMenu,
            this.PasteMenu,
            this.ShowHadInfoNodeMenu,
            this.toolStripSeparator1,
            this.AddInfoMenu,
            this.AddFolderInfoMenu,
            this.InfoSortMenuItem,
            this.ImportPartMenu,
            this.ImportExcelMenuItem,
            this.PartsSortMenuItem,
            this.RemoveMenu,
            this.toolStripSeparator3,
            this.OutputExcel2MenuItem,
            this.toolStripMenuItem2,
            this.ReplaceTextMenuItem,
            this.ToolSetPdConfig,
            this.ToolGetResult,
            this.ToolSjbRules,
            this.ToolGetResultView,
            this.ToolGetPdView,
            this.ToolBatchGetResult,
            this.ToolGetResult2,
            this.ToolBatchGetResultG,
            this.InfoSubmitSignMenuItem,
            this.updateSignState,
            this.InfoSubmitFileMenuItem,
            this.InfoSubmitFilterSignMenuItem,
            this.InfoVerHistoryList,
            this.BatchPingDing,
            this.ToolExportSummary,
            this.BatchUpdateResult,
            this.WbsChannelTableOpen,
            this.toolStripSeparator2,
            this.ExpandMenu,
            this.CollapseMenu,
            this.RenameMenu,
            this.DeleteMenu,
            this.DeleteMenuTwo,
            this.UnitProjectInfoSetMenu,
            this.UnitProjectInfoAddMenu,
            this.UnitProjectInfoRemoveMenu,
            this.ConfigureInspectionNodesMenu});
            this.NodeMenu.Name = "NodeMenu";
            this.NodeMenu.Size = new System.Drawing.Size(207, 674);
            this.NodeMenu.Opened += new System.EventHandler(this.NodeMenu_Opened);
            // 
            // toolEditTitle
            // 
            this.toolEditTitle.Name = "toolEditTitle";
            this.toolEditTitle.Size = new System.Drawing.Size(206, 32);
            this.toolEditTitle.Text = "数据标题编辑";
            // 
            // toolMbEditTitle
            // 
            this.toolMbEditTitle.Name = "toolMbEditTitle";
            this.toolMbEditTitle.Size = new System.Drawing.Size(206, 32);
            this.toolMbEditTitle.Text = "模板编辑";
            // 
            // SearchMenu
            // 
            this.SearchMenu.Name = "SearchMenu";
            this.SearchMenu.Size = new System.Drawing.Size(206, 32);
            this.SearchMenu.Text = "搜索";
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(203, 6);
            // 
            // AddPartMenu
            // 
            this.AddPartMenu.Name = "AddPartMenu";
            this.AddPartMenu.Size = new System.Drawing.Size(206, 32);
            this.AddPartMenu.Text = "添加分部";
            // 
            // addFloder
            // 
            this.addFloder.Name = "addFloder";
            this.addFloder.Size = new System.Drawing.Size(206, 32);
            this.addFloder.Text = "添加文件夹";
            // 
            // CopyMenu
            // 
            this.CopyMenu.Name = "CopyMenu";
            this.CopyMenu.Size = new System.Drawing.Size(206, 32);
            this.CopyMenu.Text = "复制";
            // 
            // PasteMenu
            // 
            this.PasteMenu.Name = "PasteMenu";
            this.PasteMenu.Size = new System.Drawing.Size(206, 32);
            this.PasteMenu.Text = "粘贴";
            // 
            // ShowHadInfoNodeMenu
            // 
            this.ShowHadInfoNodeMenu.Name = "ShowHadInfoNodeMenu";
            this.ShowHadInfoNodeMenu.Size = new System.Drawing.Size(206, 32);
            this.ShowHadInfoNodeMenu.Text = "显示已添加验评数据的节点";
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(203, 6);
            // 
            // AddInfoMenu
            // 
            this.AddInfoMenu.Name = "AddInfoMenu";
            this.AddInfoMenu.Size = new System.Drawing.Size(206, 32);
            this.AddInfoMenu.Text = "添加文档";
            // 
            // AddFolderInfoMenu
            // 
            this.AddFolderInfoMenu.Name = "AddFolderInfoMenu";
            this.AddFolderInfoMenu.Size = new System.Drawing.Size(206, 32);
            this.AddFolderInfoMenu.Text = "导入文件夹中的文档";
            // 
            // InfoSortMenuItem
            // 
            this.InfoSortMenuItem.Name = "InfoSortMenuItem";
            this.InfoSortMenuItem.Size = new System.Drawing.Size(206, 32);
            this.InfoSortMenuItem.Text = "编辑";
            // 
            // ImportPartMenu
            // 
            this.ImportPartMenu.Name = "ImportPartMenu";
            this.ImportPartMenu.Size = new System.Drawing.Size(206, 32);
            this.ImportPartMenu.Text = "导入分部工程一的wbs";
            // 
            // ImportExcelMenuItem
            // 
            this.ImportExcelMenuItem.Name = "ImportExcelMenuItem";
            this.ImportExcelMenuItem.Size = new System.Drawing.Size(206, 32);
            this.ImportExcelMenuItem.Text = "从Excel文件导入WBS";
            // 
            // PartsSortMenuItem
            // 
            this.PartsSortMenuItem.Name = "PartsSortMenuItem";
            this.PartsSortMenuItem.Size = new System.Drawing.Size(206, 32);
            this.PartsSortMenuItem.Text = "排序";
            // 
            // RemoveMenu
            // 
            this.RemoveMenu.Name = "RemoveMenu";
            this.RemoveMenu.Size = new System.Drawing.Size(206, 32);
            this.RemoveMenu.Text = "移除";
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(203, 6);
            // 
            // OutputExcel2MenuItem
            // 
            this.OutputExcel2MenuItem.Name = "OutputExcel2MenuItem";
            this.OutputExcel2MenuItem.Size = new System.Drawing.Size(206, 32);
            this.OutputExcel2MenuItem.Text = "导出验评内容";
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(203, 6);
            // 
            // ReplaceTextMenuItem
            // 
            this.ReplaceTextMenuItem.Name = "ReplaceTextMenuItem";
            this.ReplaceTextMenuItem.Size = new System.Drawing.Size(206, 32);
            this.ReplaceTextMenuItem.Text = "查询替换报验资料文号";
            // 
            // ToolSetPdConfig
            // 
            this.ToolSetPdConfig.BackColor = System.Drawing.SystemColors.MenuBar;
            this.ToolSetPdConfig.Name = "ToolSetPdConfig";
            this.ToolSetPdConfig.Size = new System.Drawing.Size(206, 32);
            this.ToolSetPdConfig.Text = "设置提取结论配置文件";
            this.ToolSetPdConfig.Click += new System.EventHandler(this.SetPdConfig_MenuItemClick);
            // 
            // ToolGetResult
            // 
            this.ToolGetResult.BackColor = System.Drawing.SystemColors.MenuBar;
            this.ToolGetResult.Name = "ToolGetResult";
            this.ToolGetResult.Size = new System.Drawing.Size(206, 32);
            this.ToolGetResult.Text = "分户自动结论";
            // 
            // ToolSjbRules
            // 
            this.ToolSjbRules.Name = "ToolSjbRules";
            this.ToolSjbRules.Size = new System.Drawing.Size(206, 32);
            this.ToolSjbRules.Text = "四级表规则验评";
            this.ToolSjbRules.Click += new System.EventHandler(this.ToolSjbRules_Click);
            // 
            // ToolGetResultView
            // 
            this.ToolGetResultView.BackColor = System.Drawing.SystemColors.MenuBar;
            this.ToolGetResultView.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.ToolGetResultView.Name = "ToolGetResultView";
            this.ToolGetResultView.Size = new System.Drawing.Size(206, 32);
            this.ToolGetResultView.Text = "查看分户自动结论结果";
            // 
            // ToolGetPdView
            // 
            this.ToolGetPdView.BackColor = System.Drawing.SystemColors.MenuBar;
            this.ToolGetPdView.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.ToolGetPdView.Name = "ToolGetPdView";
            this.ToolGetPdView.Size = new System.Drawing.Size(206, 32);
            this.ToolGetPdView.Text = "查看判断数据";
            // 
            // ToolBatchGetResult
            // 
            this.ToolBatchGetResult.BackColor = System.Drawing.SystemColors.MenuBar;
            this.ToolBatchGetResult.Name = "ToolBatchGetResult";
            this.ToolBatchGetResult.Size = new System.Drawing.Size(206, 32);
            this.ToolBatchGetResult.Text = "批量提取验评";
            this.ToolBatchGetResult.Visible = false;
            // 
            // ToolGetResult2
            // 
            this.ToolGetResult2.BackColor = System.Drawing.SystemColors.MenuBar;
            this.ToolGetResult2.Name = "ToolGetResult2";
            this.ToolGetResult2.Size = new System.Drawing.Size(206, 32);
            this.ToolGetResult2.Text = "提取结论";
            // 
            // ToolBatchGetResultG
            // 
            this.ToolBatchGetResultG.BackColor = System.Drawing.SystemColors.MenuBar;
            this.ToolBatchGetResultG.Name = "ToolBatchGetResultG";
            this.ToolBatchGetResultG.Size = new System.Drawing.Size(206, 32);
            this.ToolBatchGetResultG.Text = "批量提取结论";
            this.ToolBatchGetResultG.Visible = false;
            // 
            // InfoSubmitSignMenuItem
            // 
            this.InfoSubmitSignMenuItem.Name = "InfoSubmitSignMenuItem";
            this.InfoSubmitSignMenuItem.Size = new System.Drawing.Size(206, 32);
            this.InfoSubmitSignMenuItem.Text = "提交(签名)";
            this.InfoSubmitSignMenuItem.Click += new System.EventHandler(this.ToolWbsSubmit_Click);
            // 
            // updateSignState
            // 
            this.updateSignState.Name = "updateSignState";
            this.updateSignState.Size = new System.Drawing.Size(206, 32);
            this.updateSignState.Text = "更新审批信息";
            // 
            // InfoSubmitFileMenuItem
            // 
            this.InfoSubmitFileMenuItem.Name = "InfoSubmitFileMenuItem";
            this.InfoSubmitFileMenuItem.Size = new System.Drawing.Size(206, 32);
            this.InfoSubmitFileMenuItem.Text = "批量提交";
            this.InfoSubmitFileMenuItem.Click += new System.EventHandler(this.InfoSubmitFileMenuItem_Click);
            // 
            // InfoSubmitFilterSignMenuItem
            // 
            this.InfoSubmitFilterSignMenuItem.Name = "InfoSubmitFilterSignMenuItem";
            this.InfoSubmitFilterSignMenuItem.Size = new System.Drawing.Size(206, 32);
            this.InfoSubmitFilterSignMenuItem.Text = "过滤提交";
            this.InfoSubmitFilterSignMenuItem.Visible = false;
            this.InfoSubmitFilterSignMenuItem.Click += new System.EventHandler(this.InfoSubmitFilterSignMenuItem_Click);
            // 
            // InfoVerHistoryList
            // 
            this.InfoVerHistoryList.BackColor = System.Drawing.SystemColors.MenuBar;
            this.InfoVerHistoryList.Name = "InfoVerHistoryList";
            this.InfoVerHistoryList.Size = new System.Drawing.Size(206, 32);
            this.InfoVerHistoryList.Text = "查看历史版本";
            // 
            // BatchPingDing
            // 
            this.BatchPingDing.Name = "BatchPingDing";
            this.BatchPingDing.Size = new System.Drawing.Size(206, 32);
            this.BatchPingDing.Text = "批量评定";
            this.BatchPingDing.Visible = false;
            // 
            // ToolExportSummary
            // 
            this.ToolExportSummary.BackColor = System.Drawing.SystemColors.MenuBar;
            this.ToolExportSummary.Name = "ToolExportSummary";
            this.ToolExportSummary.Size = new System.Drawing.Size(206, 32);
            this.ToolExportSummary.Text = "导出汇总";
            // 
            // BatchUpdateResult
            // 
            this.BatchUpdateResult.Name = "BatchUpdateResult";
            this.BatchUpdateResult.Size = new System.Drawing.Size(206, 32);
            this.BatchUpdateResult.Text = "批量导入结论";
            // 
            // WbsChannelTableOpen
            // 
            this.WbsChannelTableOpen.BackColor = System.Drawing.SystemColors.MenuBar;
            this.WbsChannelTableOpen.Name = "WbsChannelTableOpen";
            this.WbsChannelTableOpen.Size = new System.Drawing.Size(206, 32);
            this.WbsChannelTableOpen.Text = "一户表";
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(203, 6);
            // 
            // ExpandMenu
            // 
            this.ExpandMenu.Name = "ExpandMenu";
            this.ExpandMenu.Size = new System.Drawing.Size(206, 32);
            this.ExpandMenu.Text = "全部展开";
            // 
            // CollapseMenu
            // 
            this.CollapseMenu.Name = "CollapseMenu";
            this.CollapseMenu.Size = new System.Drawing.Size(206, 32);
            this.CollapseMenu.Text = "全部收起";
            // 
            // RenameMenu
            // 
            this.RenameMenu.Name = "RenameMenu";
            this.RenameMenu.Size = new System.Drawing.Size(206, 32);
            this.RenameMenu.Text = "重命名";
            // 
            // DeleteMenu
            // 
            this.DeleteMenu.BackColor = System.Drawing.SystemColors.Control;
            this.DeleteMenu.Name = "DeleteMenu";
            this.DeleteMenu.Size = new System.Drawing.Size(206, 32);
            this.DeleteMenu.Text = "导出目录";
            // 
            // DeleteMenuTwo
            // 
            this.DeleteMenuTwo.Name = "DeleteMenuTwo";
            this.DeleteMenuTwo.Size = new System.Drawing.Size(206, 32);
            this.DeleteMenuTwo.Text = "删除";
            // 
            // UnitProjectInfoSetMenu
            // 
            this.UnitProjectInfoSetMenu.Name = "UnitProjectInfoSetMenu";
            this.UnitProjectInfoSetMenu.Size = new System.Drawing.Size(206, 32);
            this.UnitProjectInfoSetMenu.Text = "设置参建单位";
            this.UnitProjectInfoSetMenu.Visible = false;
            // 
            // UnitProjectInfoAddMenu
            // 
            this.UnitProjectInfoAddMenu.Name = "UnitProjectInfoAddMenu";
            this.UnitProjectInfoAddMenu.Size = new System.Drawing.Size(206, 32);
            this.UnitProjectInfoAddMenu.Text = "加入参建单位";
            this.UnitProjectInfoAddMenu.Visible = false;
            // 
            // UnitProjectInfoRemoveMenu
            // 
            this.UnitProjectInfoRemoveMenu.Name = "UnitProjectInfoRemoveMenu";
            this.UnitProjectInfoRemoveMenu.Size = new System.Drawing.Size(206, 32);
            this.UnitProjectInfoRemoveMenu.Text = "移除参建单位";
            this.UnitProjectInfoRemoveMenu.Visible = false;
            // 
            // ConfigureInspectionNodesMenu
            // 
            this.ConfigureInspectionNodesMenu.Name = "ConfigureInspectionNodesMenu";
            this.ConfigureInspectionNodesMenu.Size = new System.Drawing.Size(206, 32);
            this.ConfigureInspectionNodesMenu.Text = "设置质量验收节点";
            this.ConfigureInspectionNodesMenu.Visible = false;
            // 
            // TreeViewNodeImageList
            // 
            this.TreeViewNodeImageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.TreeViewNodeImageList.ImageSize = new System.Drawing.Size(16, 16);
            this.TreeViewNodeImageList.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // TopTool
            // 
            this.TopTool.BackColor = System.Drawing.SystemColors.Control;
            this.TopTool.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.TopTool.ImageScalingSize = new System.Drawing.Size(16, 16);
            this.TopTool.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.RefreshToolButton});
            this.TopTool.Location = new System.Drawing.Point(0, 0);
            this.TopTool.Name = "TopTool";
            this.TopTool.Size = new System.Drawing.Size(284, 25);
            this.TopTool.TabIndex = 3;
            // 
            // RefreshToolButton
            // 
            this.RefreshToolButton.Image = ((System.Drawing.Image)(resources.GetObject("RefreshToolButton.Image")));
            this.RefreshToolButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.RefreshToolButton.Name = "RefreshToolButton";
            this.RefreshToolButton.Size = new System.Drawing.Size(52, 22);
            this.RefreshToolButton.Text = "刷新";
            // 
            // WbsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.ClientSize = new System.Drawing.Size(284, 261);
            this.Controls.Add(this.WbsTreeView);
            this.Controls.Add(this.TopTool);
            this.Controls.Add(this.WbsPanel);
            this.ForeColor = System.Drawing.Color.Black;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Name = "WbsForm";
            this.Text = "WbsForm";
            this.NodeMenu.ResumeLayout(false);
            this.TopTool.ResumeLayout(false);
            this.TopTool.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private ImageList TreeViewNodeImageList;
        private ToolStrip TopTool;
        private ToolStripButton RefreshToolButton;
        private ToolStripMenuItem toolStripMenuItem1;
        private Panel WbsPanel;
        private MyTreeView WbsTreeView;
        private ContextMenuStrip NodeMenu;
        private ToolStripMenuItem ExpandMenu;
        private ToolStripMenuItem CollapseMenu;
        private ToolStripMenuItem RenameMenu;
        private ToolStripMenuItem DeleteMenu;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem InfoSubmitSignMenuItem;
        private ToolStripMenuItem UnitProjectInfoSetMenu;
        private ToolStripMenuItem UnitProjectInfoRemoveMenu;
        private ToolStripMenuItem UnitProjectInfoAddMenu;
        private ToolStripMenuItem ConfigureInspectionNodesMenu;
        private ToolStripMenuItem CopyMenu;
        private ToolStripMenuItem PasteMenu;
        private ToolStripMenuItem ShowHadInfoNodeMenu;
        private ToolStripMenuItem DeleteMenuTwo;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem AddPartMenu;
        private ToolStripMenuItem RemoveMenu;
        private ToolStripMenuItem AddInfoMenu;
        private ToolStripMenuItem SearchMenu;
        private ToolStripMenuItem OutputExcel2MenuItem;
        private ToolStripMenuItem ImportExcelMenuItem;
        private ToolStripMenuItem ImportPartMenu;
        private ToolStripMenuItem PartsSortMenuItem;
        private ToolStripMenuItem InfoSortMenuItem;
        private ToolStripMenuItem WbsChannelTableOpen;
        private ToolStripMenuItem InfoSubmitFileMenuItem;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripMenuItem InfoSubmitFilterSignMenuItem;
        private ToolStripMenuItem updateSignState;
        private ToolStripMenuItem addFloder;
        private ToolStripMenuItem AddFolderInfoMenu;
        private ToolStripMenuItem toolEditTitle;
        private ToolStripMenuItem toolMbEditTitle;
        private ToolStripMenuItem ReplaceTextMenuItem;
        private ToolStripSeparator toolStripMenuItem2;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripMenuItem ToolGetResult;
        private ToolStripMenuItem ToolGetResultView;
        private ToolStripMenuItem ToolSetPdConfig;
        private ToolStripMenuItem ToolBatchGetResult;
        private ToolStripMenuItem InfoVerHistoryList;
        private ToolStripMenuItem ToolSjbRules;
        private ToolStripMenuItem ToolExportSummary;
        private ToolStripMenuItem BatchPingDing;
        private ToolStripMenuItem ToolGetResult2;
        private ToolStripMenuItem BatchUpdateResult;
        private ToolStripMenuItem ToolBatchGetResultG;
        private ToolStripMenuItem ToolGetPdView;
    }
}
