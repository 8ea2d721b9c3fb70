namespace GarroRa.FormWbs1
{
    public partial class WbsForm : System.Windows.Forms.Form, SyroRex.Bus.ICommandHandler<GarroRa.Commands2.Commons.RefreshCommand>, SyroRex.Bus.ICommandHandler<GarroRa.Commands2.Commons.SearchCommand>, SyroRex.Bus.ICommandHandler<GarroRa.Commands2.Commons.PrintCommand>, SyroRex.Bus.ICommandHandler<GarroRa.Commands2.Commons.GetQrCodeContentCommand>, SyroRex.Bus.ICommandHandler<GarroRa.Commands2.Commons.ShowWbstwoSelectorCommand>, SyroRex.Bus.ICommandHandler<GarroRa.Commands2.Commons.ShowWbsthreeSelectorCommand>, SyroRex.Bus.ICommandHandler<GarroRa.Commands2.Commons.ExportSummaryCommand>, SyroRex.Bus.ICommandHandler<GarroRa.Commands2.Commons.ExportCommand>, SyroRex.Bus.ICommandHandler<GarroRa.Commands2.Commons.OpenUnitProjectInfoCommand>, SyroRex.Bus.IEventHandler<GarroRa.Events2.InfoDatas.UpdateInfoStateEvent>
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WbsForm));
            this.TopTool = new System.Windows.Forms.ToolStrip();
            this.RefreshToolButton = new System.Windows.Forms.ToolStripButton();
            this.WbsPanel = new System.Windows.Forms.Panel();
            this.WbsTreeView = new WbsTreeView();
            this.NodeMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.UnitProjectInfoSetMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.ConfigureInspectionNodesMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.AddPartMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.ImportPartMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.addFloder = new System.Windows.Forms.ToolStripMenuItem();
            this.AddInfoMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.AddFolderInfoMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.SearchMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.ShowHadInfoNodeMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.ExpandMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.CollapseMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.PartsSortMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.InfoSubmitFileMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.InfoSubmitSignMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolEditTitle = new System.Windows.Forms.ToolStripMenuItem();
            this.toolMbEditTitle = new System.Windows.Forms.ToolStripMenuItem();
            this.ReplaceTextMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.InfoSortMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.InfoSubmitFilterSignMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.updateSignState = new System.Windows.Forms.ToolStripMenuItem();
            this.InfoVerHistoryList = new System.Windows.Forms.ToolStripMenuItem();
            this.BatchUpdateResult = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolBatchGetResult = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolBatchGetResultG = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolGetResult = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolGetResult2 = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolGetResultView = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolGetPdView = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolSetPdConfig = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolSjbRules = new System.Windows.Forms.ToolStripMenuItem();
            this.BatchPingDing = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolExportSummary = new System.Windows.Forms.ToolStripMenuItem();
            this.OutputExcel2MenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ImportExcelMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.CopyMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.PasteMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.RenameMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.DeleteMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.DeleteMenuTwo = new System.Windows.Forms.ToolStripMenuItem();
            this.UnitProjectInfoAddMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.UnitProjectInfoRemoveMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.RemoveMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.WbsChannelTableOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.TreeViewNodeImageList = new System.Windows.Forms.ImageList(this.components);
            this.TopTool.SuspendLayout();
            this.WbsPanel.SuspendLayout();
            this.NodeMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // TopTool
            // 
            this.TopTool.Dock = System.Windows.Forms.DockStyle.None;
            this.TopTool.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.TopTool.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.TopTool.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.RefreshToolButton});
            this.TopTool.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.TopTool.Location = new System.Drawing.Point(430, 63);
            this.TopTool.Name = "TopTool";
            this.TopTool.Size = new System.Drawing.Size(27, 27);
            this.TopTool.TabIndex = 7;
            this.TopTool.Text = "toolStrip1";
            this.TopTool.Visible = false;
            // 
            // RefreshToolButton
            // 
            this.RefreshToolButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.RefreshToolButton.Image = ((System.Drawing.Image)(resources.GetObject("RefreshToolButton.Image")));
            this.RefreshToolButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.RefreshToolButton.Name = "RefreshToolButton";
            this.RefreshToolButton.Size = new System.Drawing.Size(24, 24);
            this.RefreshToolButton.Text = "刷新资料";
            this.RefreshToolButton.Click += new System.EventHandler(this.RefreshToolButton_Click);
            // 
            // WbsPanel
            // 
            this.WbsPanel.Controls.Add(this.TopTool);
            this.WbsPanel.Controls.Add(this.WbsTreeView);
            this.WbsPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.WbsPanel.Location = new System.Drawing.Point(0, 0);
            this.WbsPanel.Name = "WbsPanel";
            this.WbsPanel.Size = new System.Drawing.Size(694, 440);
            this.WbsPanel.TabIndex = 11;
            // 
            // WbsTreeView
            // 
            this.WbsTreeView.ContextMenuStrip = this.NodeMenu;
            this.WbsTreeView.CurrentNodeBackColor = System.Drawing.SystemColors.Highlight;
            this.WbsTreeView.CurrentNodeFontStyle = System.Drawing.FontStyle.Regular;
            this.WbsTreeView.DrawMode = System.Windows.Forms.TreeViewDrawMode.OwnerDrawText;
            this.WbsTreeView.HideSelection = false;
            this.WbsTreeView.ImageIndex = 0;
            this.WbsTreeView.ImageList = this.TreeViewNodeImageList;
            this.WbsTreeView.Location = new System.Drawing.Point(82, 25);
            this.WbsTreeView.Name = "WbsTreeView";
            this.WbsTreeView.SelectedImageIndex = 0;
            this.WbsTreeView.Size = new System.Drawing.Size(162, 156);
            this.WbsTreeView.TabIndex = 6;
            this.WbsTreeView.TreeNodeDoubleClick += new SyroRex.WinForm.UserControls.MyTreeView.TreeNodeDoubleClickHandle(this.WbsTreeView_TreeNodeDoubleClick);
            this.WbsTreeView.TreeNodeChanged += new SyroRex.WinForm.UserControls.MyTreeView.TreeNodeChangedHandle(this.WbsTreeView_TreeNodeChanged);
            this.WbsTreeView.BeforeCollapse += new System.Windows.Forms.TreeViewCancelEventHandler(this.WbsTreeView_BeforeCollapse);
            this.WbsTreeView.BeforeExpand += new System.Windows.Forms.TreeViewCancelEventHandler(this.WbsTreeView_BeforeExpand);
            // 
            // NodeMenu
            // 
            this.NodeMenu.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.NodeMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.UnitProjectInfoSetMenu,
            this.ConfigureInspectionNodesMenu,
            this.AddPartMenu,
            this.ImportPartMenu,
            this.addFloder,
            this.AddInfoMenu,
            this.AddFolderInfoMenu,
            this.toolStripSeparator1,
            this.SearchMenu,
            this.ShowHadInfoNodeMenu,
            this.ExpandMenu,
            this.CollapseMenu,
            this.PartsSortMenuItem,
            this.toolStripSeparator4,
            this.InfoSubmitFileMenuItem,
            this.InfoSubmitSignMenuItem,
            this.toolEditTitle,
            this.toolMbEditTitle,
            this.ReplaceTextMenuItem,
            this.InfoSortMenuItem,
            this.InfoSubmitFilterSignMenuItem,
            this.updateSignState,
            this.InfoVerHistoryList,
            this.BatchUpdateResult,
            this.ToolBatchGetResult,
            this.ToolBatchGetResultG,
            this.ToolGetResult,
            this.ToolGetResult2,
            this.ToolGetResultView,
            this.ToolGetPdView,
            this.ToolSetPdConfig,
            this.ToolSjbRules,
            this.BatchPingDing,
            this.ToolExportSummary,
            this.OutputExcel2MenuItem,
            this.ImportExcelMenuItem,
            this.toolStripSeparator3,
            this.CopyMenu,
            this.PasteMenu,
            this.RenameMenu,
            this.toolStripSeparator2,
            this.DeleteMenu,
            this.DeleteMenuTwo,
            this.UnitProjectInfoAddMenu,
            this.toolStripMenuItem1,
            this.UnitProjectInfoRemoveMenu,
            this.RemoveMenu,
            this.WbsChannelTableOpen});
            this.NodeMenu.Name = "ProjectContextMenuStrip";
            this.NodeMenu.Size = new System.Drawing.Size(209, 1168);
            this.NodeMenu.Closed += new System.Windows.Forms.ToolStripDropDownClosedEventHandler(this.NodeMenu_Closed);
            this.NodeMenu.Opening += new System.ComponentModel.CancelEventHandler(this.NodeMenu_Opening);
            // 
            // UnitProjectInfoSetMenu
            // 
            this.UnitProjectInfoSetMenu.Image = global::NYCCPApp.Properties.Resources.article;
            this.UnitProjectInfoSetMenu.Name = "UnitProjectInfoSetMenu";
            this.UnitProjectInfoSetMenu.Size = new System.Drawing.Size(208, 26);
            this.UnitProjectInfoSetMenu.Text = "工程概况";
            this.UnitProjectInfoSetMenu.Click += new System.EventHandler(this.UnitProjectInfoSetMenu_Click);
            // 
            // ConfigureInspectionNodesMenu
            // 
            this.ConfigureInspectionNodesMenu.Image = global::NYCCPApp.Properties.Resources.account_tree;
            this.ConfigureInspectionNodesMenu.Name = "ConfigureInspectionNodesMenu";
            this.ConfigureInspectionNodesMenu.Size = new System.Drawing.Size(208, 26);
            this.ConfigureInspectionNodesMenu.Text = "配置抽查WBS节点";
            this.ConfigureInspectionNodesMenu.Click += new System.EventHandler(this.ConfigureInspectionNodesMenu_Click);
            // 
            // AddPartMenu
            // 
            this.AddPartMenu.Image = global::NYCCPApp.Properties.Resources.create_new_folder;
            this.AddPartMenu.Name = "AddPartMenu";
            this.AddPartMenu.Size = new System.Drawing.Size(208, 26);
            this.AddPartMenu.Text = "新建批次";
            this.AddPartMenu.Click += new System.EventHandler(this.AddPartMenu_Click);
            // 
            // ImportPartMenu
            // 
            this.ImportPartMenu.Image = global::NYCCPApp.Properties.Resources.create_new_folder;
            this.ImportPartMenu.Name = "ImportPartMenu";
            this.ImportPartMenu.Size = new System.Drawing.Size(208, 26);
            this.ImportPartMenu.Text = "导入批次";
            this.ImportPartMenu.Click += new System.EventHandler(this.ImportPartMenu_Click);
            // 
            // addFloder
            // 
            this.addFloder.Image = global::NYCCPApp.Properties.Resources.create_new_folder;
            this.addFloder.Name = "addFloder";
            this.addFloder.Size = new System.Drawing.Size(208, 26);
            this.addFloder.Text = "新建文件夹";
            this.addFloder.Click += new System.EventHandler(this.addFloder_Click);
            // 
            // AddInfoMenu
            // 
            this.AddInfoMenu.Image = global::NYCCPApp.Properties.Resources.add;
            this.AddInfoMenu.Name = "AddInfoMenu";
            this.AddInfoMenu.Size = new System.Drawing.Size(208, 26);
            this.AddInfoMenu.Text = "添加表格";
            this.AddInfoMenu.Click += new System.EventHandler(this.AddInfoMenu_Click);
            // 
            // AddFolderInfoMenu
            // 
            this.AddFolderInfoMenu.Image = global::NYCCPApp.Properties.Resources.add;
            this.AddFolderInfoMenu.Name = "AddFolderInfoMenu";
            this.AddFolderInfoMenu.Size = new System.Drawing.Size(208, 26);
            this.AddFolderInfoMenu.Text = "添加表格";
            this.AddFolderInfoMenu.Click += new System.EventHandler(this.AddFolderInfoMenu_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(205, 6);
            // 
            // SearchMenu
            // 
            this.SearchMenu.Image = global::NYCCPApp.Properties.Resources.search2;
            this.SearchMenu.Name = "SearchMenu";
            this.SearchMenu.Size = new System.Drawing.Size(208, 26);
            this.SearchMenu.Text = "搜索";
            this.SearchMenu.Click += new System.EventHandler(this.SearchMenu_Click);
            // 
            // ShowHadInfoNodeMenu
            // 
            this.ShowHadInfoNodeMenu.Image = global::NYCCPApp.Properties.Resources.account_tree;
            this.ShowHadInfoNodeMenu.Name = "ShowHadInfoNodeMenu";
            this.ShowHadInfoNodeMenu.Size = new System.Drawing.Size(208, 26);
            this.ShowHadInfoNodeMenu.Text = "展开已做";
            this.ShowHadInfoNodeMenu.Click += new System.EventHandler(this.ShowHadInfoNodeMenu_Click);
            // 
            // ExpandMenu
            // 
            this.ExpandMenu.Image = global::NYCCPApp.Properties.Resources.expand_all;
            this.ExpandMenu.Name = "ExpandMenu";
            this.ExpandMenu.Size = new System.Drawing.Size(208, 26);
            this.ExpandMenu.Text = "展开节点";
            this.ExpandMenu.Click += new System.EventHandler(this.ExpandMenu_Click);
            // 
            // CollapseMenu
            // 
            this.CollapseMenu.Image = global::NYCCPApp.Properties.Resources.collapse_all;
            this.CollapseMenu.Name = "CollapseMenu";
            this.CollapseMenu.Size = new System.Drawing.Size(208, 26);
            this.CollapseMenu.Text = "折叠节点";
            this.CollapseMenu.Click += new System.EventHandler(this.CollapseMenu_Click);
            // 
            // PartsSortMenuItem
            // 
            this.PartsSortMenuItem.Image = global::NYCCPApp.Properties.Resources.swap_vert;
            this.PartsSortMenuItem.Name = "PartsSortMenuItem";
            this.PartsSortMenuItem.Size = new System.Drawing.Size(208, 26);
            this.PartsSortMenuItem.Text = "顺序调整";
            this.PartsSortMenuItem.Click += new System.EventHandler(this.PartsSortMenuItem_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(205, 6);
            // 
            // InfoSubmitFileMenuItem
            // 
            this.InfoSubmitFileMenuItem.Image = global::NYCCPApp.Properties.Resources.send;
            this.InfoSubmitFileMenuItem.Name = "InfoSubmitFileMenuItem";
            this.InfoSubmitFileMenuItem.Size = new System.Drawing.Size(208, 26);
            this.InfoSubmitFileMenuItem.Text = "提交文件";
            this.InfoSubmitFileMenuItem.Click += new System.EventHandler(this.InfoSubmitFileMenuItem_Click);
            // 
            // InfoSubmitSignMenuItem
            // 
            this.InfoSubmitSignMenuItem.Image = global::NYCCPApp.Properties.Resources.approval;
            this.InfoSubmitSignMenuItem.Name = "InfoSubmitSignMenuItem";
            this.InfoSubmitSignMenuItem.Size = new System.Drawing.Size(208, 26);
            this.InfoSubmitSignMenuItem.Text = "提交签章";
            this.InfoSubmitSignMenuItem.Click += new System.EventHandler(this.InfoSubmitSignMenuItem_Click);
            // 
            // toolEditTitle
            // 
            this.toolEditTitle.Image = global::NYCCPApp.Properties.Resources.edit;
            this.toolEditTitle.Name = "toolEditTitle";
            this.toolEditTitle.Size = new System.Drawing.Size(208, 26);
            this.toolEditTitle.Text = "修改部位名称";
            this.toolEditTitle.Click += new System.EventHandler(this.toolEditTitle_Click);
            // 
            // toolMbEditTitle
            // 
            this.toolMbEditTitle.Image = global::NYCCPApp.Properties.Resources.edit_note;
            this.toolMbEditTitle.Name = "toolMbEditTitle";
            this.toolMbEditTitle.Size = new System.Drawing.Size(208, 26);
            this.toolMbEditTitle.Text = "修改模版部位";
            this.toolMbEditTitle.Click += new System.EventHandler(this.toolMbEditTitle_Click);
            // 
            // ReplaceTextMenuItem
            // 
            this.ReplaceTextMenuItem.Image = global::NYCCPApp.Properties.Resources.article;
            this.ReplaceTextMenuItem.Name = "ReplaceTextMenuItem";
            this.ReplaceTextMenuItem.Size = new System.Drawing.Size(208, 26);
            this.ReplaceTextMenuItem.Text = "替换表格内容";
            this.ReplaceTextMenuItem.Click += new System.EventHandler(this.ReplaceTextMenuItem_Click);
            // 
            // InfoSortMenuItem
            // 
            this.InfoSortMenuItem.Image = global::NYCCPApp.Properties.Resources.swap_vert;
            this.InfoSortMenuItem.Name = "InfoSortMenuItem";
            this.InfoSortMenuItem.Size = new System.Drawing.Size(208, 26);
            this.InfoSortMenuItem.Text = "表格调整顺序";
            this.InfoSortMenuItem.Click += new System.EventHandler(this.InfoSortMenuItem_Click);
            // 
            // InfoSubmitFilterSignMenuItem
            // 
            this.InfoSubmitFilterSignMenuItem.Image = global::NYCCPApp.Properties.Resources.approval;
            this.InfoSubmitFilterSignMenuItem.Name = "InfoSubmitFilterSignMenuItem";
            this.InfoSubmitFilterSignMenuItem.Size = new System.Drawing.Size(208, 26);
            this.InfoSubmitFilterSignMenuItem.Text = "提交签章筛选";
            this.InfoSubmitFilterSignMenuItem.Click += new System.EventHandler(this.InfoSubmitFilterSignMenuItem_Click);
            // 
            // updateSignState
            // 
            this.updateSignState.Image = global::NYCCPApp.Properties.Resources.source_notes;
            this.updateSignState.Name = "updateSignState";
            this.updateSignState.Size = new System.Drawing.Size(208, 26);
            this.updateSignState.Text = "更新签章状态";
            this.updateSignState.Click += new System.EventHandler(this.updateSignState_Click);
            // 
            // InfoVerHistoryList
            // 
            this.InfoVerHistoryList.Image = global::NYCCPApp.Properties.Resources.format_list_numbered;
            this.InfoVerHistoryList.Name = "InfoVerHistoryList";
            this.InfoVerHistoryList.Size = new System.Drawing.Size(208, 26);
            this.InfoVerHistoryList.Text = "查看历史版本";
            this.InfoVerHistoryList.Click += new System.EventHandler(this.InfoVerHistoryList_Click);
            // 
            // BatchUpdateResult
            // 
            this.BatchUpdateResult.Image = global::NYCCPApp.Properties.Resources.data_check;
            this.BatchUpdateResult.Name = "BatchUpdateResult";
            this.BatchUpdateResult.Size = new System.Drawing.Size(208, 26);
            this.BatchUpdateResult.Text = "批量修改type";
            this.BatchUpdateResult.Click += new System.EventHandler(this.BatchUpdateResult_Click);
            // 
            // ToolBatchGetResult
            // 
            this.ToolBatchGetResult.Image = global::NYCCPApp.Properties.Resources.data_check;
            this.ToolBatchGetResult.Name = "ToolBatchGetResult";
            this.ToolBatchGetResult.Size = new System.Drawing.Size(208, 26);
            this.ToolBatchGetResult.Text = "批量提取检验结果A4A5";
            this.ToolBatchGetResult.Click += new System.EventHandler(this.ToolBatchGetResult_Click);
            // 
            // ToolBatchGetResultG
            // 
            this.ToolBatchGetResultG.Image = global::NYCCPApp.Properties.Resources.data_check;
            this.ToolBatchGetResultG.Name = "ToolBatchGetResultG";
            this.ToolBatchGetResultG.Size = new System.Drawing.Size(208, 26);
            this.ToolBatchGetResultG.Text = "批量提取检验结果G1G2";
            this.ToolBatchGetResultG.Click += new System.EventHandler(this.ToolBatchGetResultG_Click);
            // 
            // ToolGetResult
            // 
            this.ToolGetResult.Image = global::NYCCPApp.Properties.Resources.data_check;
            this.ToolGetResult.Name = "ToolGetResult";
            this.ToolGetResult.Size = new System.Drawing.Size(208, 26);
            this.ToolGetResult.Text = "提取检验结果数据A4A5";
            this.ToolGetResult.Click += new System.EventHandler(this.ToolGetResult_Click);
            // 
            // ToolGetResult2
            // 
            this.ToolGetResult2.Image = global::NYCCPApp.Properties.Resources.data_check;
            this.ToolGetResult2.Name = "ToolGetResult2";
            this.ToolGetResult2.Size = new System.Drawing.Size(208, 26);
            this.ToolGetResult2.Text = "提取检验结果数据G1G2";
            this.ToolGetResult2.Click += new System.EventHandler(this.ToolGetResult2_Click);
            // 
            // ToolGetResultView
            // 
            this.ToolGetResultView.Image = global::NYCCPApp.Properties.Resources.article;
            this.ToolGetResultView.Name = "ToolGetResultView";
            this.ToolGetResultView.Size = new System.Drawing.Size(208, 26);
            this.ToolGetResultView.Text = "查看检验结果数据";
            this.ToolGetResultView.Click += new System.EventHandler(this.ToolGetResultView_Click);
            // 
            // ToolGetPdView
            // 
            this.ToolGetPdView.Image = global::NYCCPApp.Properties.Resources.article;
            this.ToolGetPdView.Name = "ToolGetPdView";
            this.ToolGetPdView.Size = new System.Drawing.Size(208, 26);
            this.ToolGetPdView.Text = "查看提取评定数据";
            this.ToolGetPdView.Click += new System.EventHandler(this.ToolGetPdView_Click);
            // 
            // ToolSetPdConfig
            // 
            this.ToolSetPdConfig.Image = global::NYCCPApp.Properties.Resources.edit_note;
            this.ToolSetPdConfig.Name = "ToolSetPdConfig";
            this.ToolSetPdConfig.Size = new System.Drawing.Size(208, 26);
            this.ToolSetPdConfig.Text = "提取内容参数设置";
            this.ToolSetPdConfig.Click += new System.EventHandler(this.ToolSetPdConfig_Click);
            // 
            // ToolSjbRules
            // 
            this.ToolSjbRules.Image = global::NYCCPApp.Properties.Resources.article;
            this.ToolSjbRules.Name = "ToolSjbRules";
            this.ToolSjbRules.Size = new System.Drawing.Size(208, 26);
            this.ToolSjbRules.Text = "提取分割参数配置";
            this.ToolSjbRules.Click += new System.EventHandler(this.ToolSjbRules_Click);
            // 
            // BatchPingDing
            // 
            this.BatchPingDing.Image = global::NYCCPApp.Properties.Resources.checklist_rtl;
            this.BatchPingDing.Name = "BatchPingDing";
            this.BatchPingDing.Size = new System.Drawing.Size(208, 26);
            this.BatchPingDing.Text = "批量提取评定数据";
            this.BatchPingDing.Click += new System.EventHandler(this.BatchPingDing_Click);
            // 
            // ToolExportSummary
            // 
            this.ToolExportSummary.Image = global::NYCCPApp.Properties.Resources.account_tree;
            this.ToolExportSummary.Name = "ToolExportSummary";
            this.ToolExportSummary.Size = new System.Drawing.Size(208, 26);
            this.ToolExportSummary.Text = "分部分项评定汇总";
            this.ToolExportSummary.Click += new System.EventHandler(this.ToolExportSummary_Click);
            // 
            // OutputExcel2MenuItem
            // 
            this.OutputExcel2MenuItem.Image = global::NYCCPApp.Properties.Resources.arrow_forward;
            this.OutputExcel2MenuItem.Name = "OutputExcel2MenuItem";
            this.OutputExcel2MenuItem.Size = new System.Drawing.Size(208, 26);
            this.OutputExcel2MenuItem.Text = "导出Excel";
            this.OutputExcel2MenuItem.Click += new System.EventHandler(this.OutputExcel2MenuItem_Click);
            // 
            // ImportExcelMenuItem
            // 
            this.ImportExcelMenuItem.Image = global::NYCCPApp.Properties.Resources.arrow_back;
            this.ImportExcelMenuItem.Name = "ImportExcelMenuItem";
            this.ImportExcelMenuItem.Size = new System.Drawing.Size(208, 26);
            this.ImportExcelMenuItem.Text = "导入Excel";
            this.ImportExcelMenuItem.Click += new System.EventHandler(this.ImportExcelMenuItem_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(205, 6);
            // 
            // CopyMenu
            // 
            this.CopyMenu.Image = global::NYCCPApp.Properties.Resources.content_copy;
            this.CopyMenu.Name = "CopyMenu";
            this.CopyMenu.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C)));
            this.CopyMenu.Size = new System.Drawing.Size(208, 26);
            this.CopyMenu.Text = "复制";
            this.CopyMenu.Click += new System.EventHandler(this.CopyMenu_Click);
            // 
            // PasteMenu
            // 
            this.PasteMenu.Image = global::NYCCPApp.Properties.Resources.content_paste;
            this.PasteMenu.Name = "PasteMenu";
            this.PasteMenu.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.V)));
            this.PasteMenu.Size = new System.Drawing.Size(208, 26);
            this.PasteMenu.Text = "粘贴";
            this.PasteMenu.Click += new System.EventHandler(this.PasteMenu_Click);
            // 
            // RenameMenu
            // 
            this.RenameMenu.Image = global::NYCCPApp.Properties.Resources.edit;
            this.RenameMenu.Name = "RenameMenu";
            this.RenameMenu.ShortcutKeys = System.Windows.Forms.Keys.F2;
            this.RenameMenu.Size = new System.Drawing.Size(208, 26);
            this.RenameMenu.Text = "属性";
            this.RenameMenu.Click += new System.EventHandler(this.RenameMenu_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(205, 6);
            // 
            // DeleteMenu
            // 
            this.DeleteMenu.Image = global::NYCCPApp.Properties.Resources.delete;
            this.DeleteMenu.Name = "DeleteMenu";
            this.DeleteMenu.ShortcutKeys = System.Windows.Forms.Keys.Delete;
            this.DeleteMenu.Size = new System.Drawing.Size(208, 26);
            this.DeleteMenu.Text = "删除";
            this.DeleteMenu.Click += new System.EventHandler(this.DeleteMenu_Click);
            // 
            // DeleteMenuTwo
            // 
            this.DeleteMenuTwo.Image = global::NYCCPApp.Properties.Resources.delete;
            this.DeleteMenuTwo.Name = "DeleteMenuTwo";
            this.DeleteMenuTwo.Size = new System.Drawing.Size(208, 26);
            this.DeleteMenuTwo.Text = "删除表格";
            this.DeleteMenuTwo.Click += new System.EventHandler(this.DeleteMenuTwo_Click);
            // 
            // UnitProjectInfoAddMenu
            // 
            this.UnitProjectInfoAddMenu.Name = "UnitProjectInfoAddMenu";
            this.UnitProjectInfoAddMenu.Size = new System.Drawing.Size(208, 26);
            this.UnitProjectInfoAddMenu.Text = "添加工程概况";
            this.UnitProjectInfoAddMenu.Click += new System.EventHandler(this.UnitProjectInfoAddMenu_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(208, 26);
            this.toolStripMenuItem1.Text = "导出目录树";
            this.toolStripMenuItem1.Click += new System.EventHandler(this.toolStripMenuItem1_Click);
            // 
            // UnitProjectInfoRemoveMenu
            // 
            this.UnitProjectInfoRemoveMenu.Name = "UnitProjectInfoRemoveMenu";
            this.UnitProjectInfoRemoveMenu.Size = new System.Drawing.Size(208, 26);
            this.UnitProjectInfoRemoveMenu.Text = "移除工程概况";
            this.UnitProjectInfoRemoveMenu.Click += new System.EventHandler(this.UnitProjectInfoRemoveMenu_Click);
            // 
            // RemoveMenu
            // 
            this.RemoveMenu.Name = "RemoveMenu";
            this.RemoveMenu.Size = new System.Drawing.Size(208, 26);
            this.RemoveMenu.Text = "移除节点";
            this.RemoveMenu.Click += new System.EventHandler(this.RemoveMenu_Click);
            // 
            // WbsChannelTableOpen
            // 
            this.WbsChannelTableOpen.Image = global::NYCCPApp.Properties.Resources.account_tree;
            this.WbsChannelTableOpen.Name = "WbsChannelTableOpen";
            this.WbsChannelTableOpen.Size = new System.Drawing.Size(208, 26);
            this.WbsChannelTableOpen.Text = "已做表格遍历";
            this.WbsChannelTableOpen.Click += new System.EventHandler(this.WbsChannelTableOpen_Click);
            // 
            // TreeViewNodeImageList
            // 
            this.TreeViewNodeImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("TreeViewNodeImageList.ImageStream")));
            this.TreeViewNodeImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.TreeViewNodeImageList.Images.SetKeyName(0, "Bu");
            this.TreeViewNodeImageList.Images.SetKeyName(1, "Zhi");
            this.TreeViewNodeImageList.Images.SetKeyName(2, "Xiang");
            this.TreeViewNodeImageList.Images.SetKeyName(3, "Jian");
            this.TreeViewNodeImageList.Images.SetKeyName(4, "Shi");
            this.TreeViewNodeImageList.Images.SetKeyName(5, "UnitProject");
            this.TreeViewNodeImageList.Images.SetKeyName(6, "Folder");
            this.TreeViewNodeImageList.Images.SetKeyName(7, "Process");
            this.TreeViewNodeImageList.Images.SetKeyName(8, "Part");
            // 
            // WbsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(694, 440);
            this.Controls.Add(this.WbsPanel);
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "WbsForm";
            this.Text = "WbsForm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.WbsForm_FormClosing);
            this.Load += new System.EventHandler(this.WbsForm_Load);
            this.Shown += new System.EventHandler(this.WbsForm_Shown);
            this.TopTool.ResumeLayout(false);
            this.TopTool.PerformLayout();
            this.WbsPanel.ResumeLayout(false);
            this.WbsPanel.PerformLayout();
            this.NodeMenu.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
        private static readonly object _lockObj = new object();
    }
}
