namespace GarroRa.Forms
{
    partial class UnitProjectForm
    {
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UnitProjectForm));
            this.InfoMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.CreateTableMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.CopyTableMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.CollectionMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.BaoYanMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.InfoMenuBaoSelectedNodes = new System.Windows.Forms.ToolStripMenuItem();
            this.InfoMenuBaoSameLevelNodes = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.InfoDeleteBaoMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.InfoDeleteSameLevelBaoMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.YuanShiMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.InfoMenuYuanSelectedNodes = new System.Windows.Forms.ToolStripMenuItem();
            this.InfoMenuYuanSameLevelNodes = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.InfoDeleteYuanMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.InfoDeleteSameLevelYuanMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.HiddenEngineeringMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.HiddenEngineeringCreateMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.HiddenEngineeringRefreshMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.HiddenEngineeringClearMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.InfoNumberMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.AdjustSortMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.MoveInfoToolMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.CopyToUnitProjectMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ReplaceTextMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.SetDateMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator11 = new System.Windows.Forms.ToolStripSeparator();
            this.OutputPdfMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.OutputXmlMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.OutputExcelMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.OutputExcelSingleMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.OutputExcelSameLevelMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.UploadSpaceLiMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator12 = new System.Windows.Forms.ToolStripSeparator();
            this.InfoSubmitSignMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.InfoSubmitFileMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.InfoSignatureSettingMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.InfoSubmitSignatureMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.RenameMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.DeleteMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.HandleMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.InfoTreeViewImageList = new System.Windows.Forms.ImageList(this.components);
            this.TopPanel = new System.Windows.Forms.Panel();
            this.TopTool = new System.Windows.Forms.ToolStrip();
            this.SwitchUnitProjectToolButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.AddInfoToolButton = new System.Windows.Forms.ToolStripButton();
            this.AddPackageToolButton = new System.Windows.Forms.ToolStripButton();
            this.AddFolderToolButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.SearchPackagePartButton = new System.Windows.Forms.ToolStripButton();
            this.RefreshToolButton = new System.Windows.Forms.ToolStripButton();
            this.PackageMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.CheckPackageUpdateOrNotAndUpdateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator13 = new System.Windows.Forms.ToolStripSeparator();
            this.ExpandNodeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.CollapseNodeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ExpandNodeAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.CollapseNodeAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator14 = new System.Windows.Forms.ToolStripSeparator();
            this.PackagePrintMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.PackageLoadPreInspectionMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.PackageCopyMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.Wbs1PackageCopyMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.PackageCollectMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.PackageBaoMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.PackageBaoBuildMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.GenerateSameLevelBydToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.PackageDeleteBaoMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.PackageYuanMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.PackageYuanBuildMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.PackageDeleteYuanMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.PackageReNumberMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.PackageAdjustSortMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.PackageRemoveItemToolMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.PackageCopyToUnitProjectMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.PackageReplaceTextMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.PackageSetDateMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.PackageSetPlannedCompletionDateMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this.PackageOutputPdfMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.PackageOutputXmlMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.PackageOutputExcelMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.PackageOutputExcelSingleMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.PackageOutputExcelSameLevelMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.PackageUploadSpaceLiMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
            this.PackageSubmitSignMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.PackageSubmitFileMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.PackageSignatureSettingMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.PackageSubmitSignatureMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator10 = new System.Windows.Forms.ToolStripSeparator();
            this.PackageRenameMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.PackageDeleteMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.MBTreeViewNodeImageList = new System.Windows.Forms.ImageList(this.components);
            this.AddingProgressBar = new System.Windows.Forms.ProgressBar();
            this.PackageTreeView = new SyroRex.WinForm.UserControls.MyTreeView();
            this.InfoTreeView = new SyroRex.WinForm.UserControls.MyTreeView();
            this.InfoMenu.SuspendLayout();
            this.TopPanel.SuspendLayout();
            this.TopTool.SuspendLayout();
            this.PackageMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // InfoMenu
            // 
            this.InfoMenu.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.InfoMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.CreateTableMenu,
            this.CopyTableMenu,
            this.CollectionMenu,
            this.BaoYanMenu,
            this.YuanShiMenu,
            this.HiddenEngineeringMenu,
            this.toolStripSeparator6,
            this.InfoNumberMenuItem,
            this.AdjustSortMenuItem,
            this.MoveInfoToolMenu,
            this.CopyToUnitProjectMenuItem,
            this.ReplaceTextMenuItem,
            this.SetDateMenuItem,
            this.toolStripSeparator11,
            this.OutputPdfMenuItem,
            this.OutputXmlMenuItem,
            this.OutputExcelMenuItem,
            this.UploadSpaceLiMenuItem,
            this.toolStripSeparator12,
            this.InfoSubmitSignMenuItem,
            this.InfoSubmitFileMenuItem,
            this.InfoSignatureSettingMenuItem,
            this.InfoSubmitSignatureMenuItem,
            this.toolStripSeparator5,
            this.RenameMenu,
            this.DeleteMenu,
            this.HandleMenu});
            this.InfoMenu.Name = "ProjectContextMenuStrip";
            this.InfoMenu.Size = new System.Drawing.Size(185, 648);
            this.InfoMenu.Opening += new System.ComponentModel.CancelEventHandler(this.InfoMenu_Opening);
            // 
            // CreateTableMenu
            // 
            this.CreateTableMenu.Image = ((System.Drawing.Image)(resources.GetObject("CreateTableMenu.Image")));
            this.CreateTableMenu.Name = "CreateTableMenu";
            this.CreateTableMenu.Size = new System.Drawing.Size(184, 26);
            this.CreateTableMenu.Text = "新建表格";
            this.CreateTableMenu.Click += new System.EventHandler(this.InfoMenuCreateTable_Click);
            // 
            // CopyTableMenu
            // 
            this.CopyTableMenu.Image = global::NYCCPApp.Properties.Resources.content_copy;
            this.CopyTableMenu.Name = "CopyTableMenu";
            this.CopyTableMenu.Size = new System.Drawing.Size(184, 26);
            this.CopyTableMenu.Text = "复制表格";
            this.CopyTableMenu.Click += new System.EventHandler(this.InfoMenuCopy_Click);
            // 
            // CollectionMenu
            // 
            this.CollectionMenu.Image = ((System.Drawing.Image)(resources.GetObject("CollectionMenu.Image")));
            this.CollectionMenu.Name = "CollectionMenu";
            this.CollectionMenu.Size = new System.Drawing.Size(184, 26);
            this.CollectionMenu.Text = "生成汇总";
            this.CollectionMenu.Click += new System.EventHandler(this.InfoMenuReCollection_Click);
            // 
            // BaoYanMenu
            // 
            this.BaoYanMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.InfoMenuBaoSelectedNodes,
            this.InfoMenuBaoSameLevelNodes,
            this.toolStripSeparator7,
            this.InfoDeleteBaoMenuItem,
            this.InfoDeleteSameLevelBaoMenuItem});
            this.BaoYanMenu.Image = ((System.Drawing.Image)(resources.GetObject("BaoYanMenu.Image")));
            this.BaoYanMenu.Name = "BaoYanMenu";
            this.BaoYanMenu.Size = new System.Drawing.Size(184, 26);
            this.BaoYanMenu.Text = "报验单";
            // 
            // InfoMenuBaoSelectedNodes
            // 
            this.InfoMenuBaoSelectedNodes.Name = "InfoMenuBaoSelectedNodes";
            this.InfoMenuBaoSelectedNodes.Size = new System.Drawing.Size(160, 22);
            this.InfoMenuBaoSelectedNodes.Text = "生成报验单";
            this.InfoMenuBaoSelectedNodes.Click += new System.EventHandler(this.InfoMenuBaoSelectedNodes_Click);
            // 
            // InfoMenuBaoSameLevelNodes
            // 
            this.InfoMenuBaoSameLevelNodes.Name = "InfoMenuBaoSameLevelNodes";
            this.InfoMenuBaoSameLevelNodes.Size = new System.Drawing.Size(160, 22);
            this.InfoMenuBaoSameLevelNodes.Text = "生成同级报验单";
            this.InfoMenuBaoSameLevelNodes.Click += new System.EventHandler(this.InfoMenuBaoSameLevelNodes_Click);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new System.Drawing.Size(157, 6);
            // 
            // InfoDeleteBaoMenuItem
            // 
            this.InfoDeleteBaoMenuItem.Name = "InfoDeleteBaoMenuItem";
            this.InfoDeleteBaoMenuItem.Size = new System.Drawing.Size(160, 22);
            this.InfoDeleteBaoMenuItem.Text = "清除报验单";
            this.InfoDeleteBaoMenuItem.Click += new System.EventHandler(this.InfoDeleteBaoMenuItem_Click);
            // 
            // InfoDeleteSameLevelBaoMenuItem
            // 
            this.InfoDeleteSameLevelBaoMenuItem.Name = "InfoDeleteSameLevelBaoMenuItem";
            this.InfoDeleteSameLevelBaoMenuItem.Size = new System.Drawing.Size(160, 22);
            this.InfoDeleteSameLevelBaoMenuItem.Text = "清除同级报验单";
            this.InfoDeleteSameLevelBaoMenuItem.Click += new System.EventHandler(this.InfoDeleteSameLevelBaoMenuItem_Click);
            // 
            // YuanShiMenu
            // 
            this.YuanShiMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.InfoMenuYuanSelectedNodes,
            this.InfoMenuYuanSameLevelNodes,
            this.toolStripSeparator8,
            this.InfoDeleteYuanMenuItem,
            this.InfoDeleteSameLevelYuanMenuItem});
            this.YuanShiMenu.Image = ((System.Drawing.Image)(resources.GetObject("YuanShiMenu.Image")));
            this.YuanShiMenu.Name = "YuanShiMenu";
            this.YuanShiMenu.Size = new System.Drawing.Size(184, 26);
            this.YuanShiMenu.Text = "原始记录";
            // 
            // InfoMenuYuanSelectedNodes
            // 
            this.InfoMenuYuanSelectedNodes.Name = "InfoMenuYuanSelectedNodes";
            this.InfoMenuYuanSelectedNodes.Size = new System.Drawing.Size(172, 22);
            this.InfoMenuYuanSelectedNodes.Text = "生成原始记录";
            this.InfoMenuYuanSelectedNodes.Click += new System.EventHandler(this.InfoMenuYuanSelectedNodes_Click);
            // 
            // InfoMenuYuanSameLevelNodes
            // 
            this.InfoMenuYuanSameLevelNodes.Name = "InfoMenuYuanSameLevelNodes";
            this.InfoMenuYuanSameLevelNodes.Size = new System.Drawing.Size(172, 22);
            this.InfoMenuYuanSameLevelNodes.Text = "生成同级原始记录";
            this.InfoMenuYuanSameLevelNodes.Click += new System.EventHandler(this.InfoMenuYuanSameLevelNodes_Click);
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            this.toolStripSeparator8.Size = new System.Drawing.Size(169, 6);
            // 
            // InfoDeleteYuanMenuItem
            // 
            this.InfoDeleteYuanMenuItem.Name = "InfoDeleteYuanMenuItem";
            this.InfoDeleteYuanMenuItem.Size = new System.Drawing.Size(172, 22);
            this.InfoDeleteYuanMenuItem.Text = "清除原始记录";
            this.InfoDeleteYuanMenuItem.Click += new System.EventHandler(this.InfoDeleteYuanMenuItem_Click);
            // 
            // InfoDeleteSameLevelYuanMenuItem
            // 
            this.InfoDeleteSameLevelYuanMenuItem.Name = "InfoDeleteSameLevelYuanMenuItem";
            this.InfoDeleteSameLevelYuanMenuItem.Size = new System.Drawing.Size(172, 22);
            this.InfoDeleteSameLevelYuanMenuItem.Text = "清除同级原始记录";
            this.InfoDeleteSameLevelYuanMenuItem.Click += new System.EventHandler(this.InfoDeleteSameLevelYuanMenuItem_Click);
            // 
            // HiddenEngineeringMenu
            // 
            this.HiddenEngineeringMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.HiddenEngineeringCreateMenuItem,
            this.HiddenEngineeringRefreshMenuItem,
            this.HiddenEngineeringClearMenuItem});
            this.HiddenEngineeringMenu.Image = global::NYCCPApp.Properties.Resources.yinbi;
            this.HiddenEngineeringMenu.Name = "HiddenEngineeringMenu";
            this.HiddenEngineeringMenu.Size = new System.Drawing.Size(184, 26);
            this.HiddenEngineeringMenu.Text = "隐蔽工程";
            // 
            // HiddenEngineeringCreateMenuItem
            // 
            this.HiddenEngineeringCreateMenuItem.Name = "HiddenEngineeringCreateMenuItem";
            this.HiddenEngineeringCreateMenuItem.Size = new System.Drawing.Size(172, 22);
            this.HiddenEngineeringCreateMenuItem.Text = "创建隐蔽工程";
            this.HiddenEngineeringCreateMenuItem.Click += new System.EventHandler(this.HiddenEngineeringCreateMenuItem_Click);
            // 
            // HiddenEngineeringRefreshMenuItem
            // 
            this.HiddenEngineeringRefreshMenuItem.Name = "HiddenEngineeringRefreshMenuItem";
            this.HiddenEngineeringRefreshMenuItem.Size = new System.Drawing.Size(172, 22);
            this.HiddenEngineeringRefreshMenuItem.Text = "刷新隐蔽工程";
            this.HiddenEngineeringRefreshMenuItem.Click += new System.EventHandler(this.HiddenEngineeringRefreshMenuItem_Click);
            // 
            // HiddenEngineeringClearMenuItem
            // 
            this.HiddenEngineeringClearMenuItem.Name = "HiddenEngineeringClearMenuItem";
            this.HiddenEngineeringClearMenuItem.Size = new System.Drawing.Size(172, 22);
            this.HiddenEngineeringClearMenuItem.Text = "清除隐蔽工程";
            this.HiddenEngineeringClearMenuItem.Click += new System.EventHandler(this.HiddenEngineeringClearMenuItem_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(181, 6);
            // 
            // InfoNumberMenuItem
            // 
            this.InfoNumberMenuItem.Image = global::NYCCPApp.Properties.Resources.format_list_numbered;
            this.InfoNumberMenuItem.Name = "InfoNumberMenuItem";
            this.InfoNumberMenuItem.Size = new System.Drawing.Size(184, 26);
            this.InfoNumberMenuItem.Text = "重新编号";
            this.InfoNumberMenuItem.Click += new System.EventHandler(this.InfoNumberMenuItem_Click);
            // 
            // AdjustSortMenuItem
            // 
            this.AdjustSortMenuItem.Image = global::NYCCPApp.Properties.Resources.swap_vert;
            this.AdjustSortMenuItem.Name = "AdjustSortMenuItem";
            this.AdjustSortMenuItem.Size = new System.Drawing.Size(184, 26);
            this.AdjustSortMenuItem.Text = "表格顺序调整";
            this.AdjustSortMenuItem.Click += new System.EventHandler(this.AdjustSortMenuItem_Click);
            // 
            // MoveInfoToolMenu
            // 
            this.MoveInfoToolMenu.Image = global::NYCCPApp.Properties.Resources.input;
            this.MoveInfoToolMenu.Name = "MoveInfoToolMenu";
            this.MoveInfoToolMenu.Size = new System.Drawing.Size(184, 26);
            this.MoveInfoToolMenu.Text = "移到目录";
            this.MoveInfoToolMenu.Click += new System.EventHandler(this.MoveInfoToolMenu_Click);
            // 
            // CopyToUnitProjectMenuItem
            // 
            this.CopyToUnitProjectMenuItem.Image = global::NYCCPApp.Properties.Resources.content_copy;
            this.CopyToUnitProjectMenuItem.Name = "CopyToUnitProjectMenuItem";
            this.CopyToUnitProjectMenuItem.Size = new System.Drawing.Size(184, 26);
            this.CopyToUnitProjectMenuItem.Text = "复制到单位工程";
            // 
            // ReplaceTextMenuItem
            // 
            this.ReplaceTextMenuItem.Image = global::NYCCPApp.Properties.Resources.article;
            this.ReplaceTextMenuItem.Name = "ReplaceTextMenuItem";
            this.ReplaceTextMenuItem.Size = new System.Drawing.Size(184, 26);
            this.ReplaceTextMenuItem.Text = "替换表格内容";
            this.ReplaceTextMenuItem.Click += new System.EventHandler(this.ReplaceTextMenuItem_Click);
            // 
            // SetDateMenuItem
            // 
            this.SetDateMenuItem.Image = global::NYCCPApp.Properties.Resources.date_range;
            this.SetDateMenuItem.Name = "SetDateMenuItem";
            this.SetDateMenuItem.Size = new System.Drawing.Size(184, 26);
            this.SetDateMenuItem.Text = "调整报验日期";
            this.SetDateMenuItem.Click += new System.EventHandler(this.SetDateMenuItem_Click);
            // 
            // toolStripSeparator11
            // 
            this.toolStripSeparator11.Name = "toolStripSeparator11";
            this.toolStripSeparator11.Size = new System.Drawing.Size(181, 6);
            // 
            // OutputPdfMenuItem
            // 
            this.OutputPdfMenuItem.Image = global::NYCCPApp.Properties.Resources.picture_as_pdf;
            this.OutputPdfMenuItem.Name = "OutputPdfMenuItem";
            this.OutputPdfMenuItem.Size = new System.Drawing.Size(184, 26);
            this.OutputPdfMenuItem.Text = "导出Pdf";
            this.OutputPdfMenuItem.Click += new System.EventHandler(this.ExportPdf_Click);
            // 
            // OutputXmlMenuItem
            // 
            this.OutputXmlMenuItem.Name = "OutputXmlMenuItem";
            this.OutputXmlMenuItem.Size = new System.Drawing.Size(184, 26);
            this.OutputXmlMenuItem.Text = "导出Xml";
            this.OutputXmlMenuItem.Click += new System.EventHandler(this.OutputXmlMenu_Click);
            // 
            // OutputExcelMenuItem
            // 
            this.OutputExcelMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.OutputExcelSingleMenuItem,
            this.OutputExcelSameLevelMenuItem});
            this.OutputExcelMenuItem.Image = global::NYCCPApp.Properties.Resources.table;
            this.OutputExcelMenuItem.Name = "OutputExcelMenuItem";
            this.OutputExcelMenuItem.Size = new System.Drawing.Size(184, 26);
            this.OutputExcelMenuItem.Text = "导出Excel";
            // 
            // OutputExcelSingleMenuItem
            // 
            this.OutputExcelSingleMenuItem.Name = "OutputExcelSingleMenuItem";
            this.OutputExcelSingleMenuItem.Size = new System.Drawing.Size(153, 22);
            this.OutputExcelSingleMenuItem.Text = "导出Excel";
            this.OutputExcelSingleMenuItem.Click += new System.EventHandler(this.OutputExcelSingleMenu_Click);
            // 
            // OutputExcelSameLevelMenuItem
            // 
            this.OutputExcelSameLevelMenuItem.Name = "OutputExcelSameLevelMenuItem";
            this.OutputExcelSameLevelMenuItem.Size = new System.Drawing.Size(153, 22);
            this.OutputExcelSameLevelMenuItem.Text = "导出同级Excel";
            this.OutputExcelSameLevelMenuItem.Click += new System.EventHandler(this.OutputExcelSameLevelMenu_Click);
            // 
            // UploadSpaceLiMenuItem
            // 
            this.UploadSpaceLiMenuItem.Name = "UploadSpaceLiMenuItem";
            this.UploadSpaceLiMenuItem.Size = new System.Drawing.Size(184, 26);
            this.UploadSpaceLiMenuItem.Text = "上传空间示例";
            this.UploadSpaceLiMenuItem.Click += new System.EventHandler(this.UploadSpaceLiMenuItem_Click);
            // 
            // toolStripSeparator12
            // 
            this.toolStripSeparator12.Name = "toolStripSeparator12";
            this.toolStripSeparator12.Size = new System.Drawing.Size(181, 6);
            // 
            // InfoSubmitSignMenuItem
            // 
            this.InfoSubmitSignMenuItem.Image = global::NYCCPApp.Properties.Resources.approval;
            this.InfoSubmitSignMenuItem.Name = "InfoSubmitSignMenuItem";
            this.InfoSubmitSignMenuItem.Size = new System.Drawing.Size(184, 26);
            this.InfoSubmitSignMenuItem.Text = "提交签章";
            this.InfoSubmitSignMenuItem.Click += new System.EventHandler(this.InfoSubmitSignMenuItem_Click);
            // 
            // InfoSubmitFileMenuItem
            // 
            this.InfoSubmitFileMenuItem.Image = global::NYCCPApp.Properties.Resources.send;
            this.InfoSubmitFileMenuItem.Name = "InfoSubmitFileMenuItem";
            this.InfoSubmitFileMenuItem.Size = new System.Drawing.Size(184, 26);
            this.InfoSubmitFileMenuItem.Text = "提交文件";
            this.InfoSubmitFileMenuItem.Click += new System.EventHandler(this.InfoSubmitFileMenuItem_Click);
            // 
            // InfoSignatureSettingMenuItem
            // 
            this.InfoSignatureSettingMenuItem.Name = "InfoSignatureSettingMenuItem";
            this.InfoSignatureSettingMenuItem.Size = new System.Drawing.Size(184, 26);
            this.InfoSignatureSettingMenuItem.Text = "签章设置";
            this.InfoSignatureSettingMenuItem.Click += new System.EventHandler(this.SignatureSetting_Click);
            // 
            // InfoSubmitSignatureMenuItem
            // 
            this.InfoSubmitSignatureMenuItem.Name = "InfoSubmitSignatureMenuItem";
            this.InfoSubmitSignatureMenuItem.Size = new System.Drawing.Size(184, 26);
            this.InfoSubmitSignatureMenuItem.Text = "提交签章";
            this.InfoSubmitSignatureMenuItem.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.InfoSubmitSignatureMenuItem.Click += new System.EventHandler(this.SubmitSignature_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(181, 6);
            // 
            // RenameMenu
            // 
            this.RenameMenu.Image = global::NYCCPApp.Properties.Resources.edit;
            this.RenameMenu.Name = "RenameMenu";
            this.RenameMenu.ShortcutKeys = System.Windows.Forms.Keys.F2;
            this.RenameMenu.Size = new System.Drawing.Size(184, 26);
            this.RenameMenu.Text = "重命名";
            this.RenameMenu.Click += new System.EventHandler(this.InfoMenuRename_Click);
            // 
            // DeleteMenu
            // 
            this.DeleteMenu.Image = global::NYCCPApp.Properties.Resources.delete;
            this.DeleteMenu.Name = "DeleteMenu";
            this.DeleteMenu.ShortcutKeys = System.Windows.Forms.Keys.Delete;
            this.DeleteMenu.Size = new System.Drawing.Size(184, 26);
            this.DeleteMenu.Text = "删除";
            this.DeleteMenu.Click += new System.EventHandler(this.InfoMenuDelete_Click);
            // 
            // HandleMenu
            // 
            this.HandleMenu.Image = global::NYCCPApp.Properties.Resources.source_notes;
            this.HandleMenu.Name = "HandleMenu";
            this.HandleMenu.Size = new System.Drawing.Size(184, 26);
            this.HandleMenu.Text = "表格处理";
            this.HandleMenu.Visible = false;
            // 
            // InfoTreeViewImageList
            // 
            this.InfoTreeViewImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("InfoTreeViewImageList.ImageStream")));
            this.InfoTreeViewImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.InfoTreeViewImageList.Images.SetKeyName(0, "Node1");
            this.InfoTreeViewImageList.Images.SetKeyName(1, "Table21");
            this.InfoTreeViewImageList.Images.SetKeyName(2, "Table");
            this.InfoTreeViewImageList.Images.SetKeyName(3, "RelationTable");
            this.InfoTreeViewImageList.Images.SetKeyName(4, "Node");
            this.InfoTreeViewImageList.Images.SetKeyName(5, "Table2");
            this.InfoTreeViewImageList.Images.SetKeyName(6, "attachment");
            // 
            // TopPanel
            // 
            this.TopPanel.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.TopPanel.Controls.Add(this.TopTool);
            this.TopPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.TopPanel.Location = new System.Drawing.Point(0, 0);
            this.TopPanel.Name = "TopPanel";
            this.TopPanel.Size = new System.Drawing.Size(499, 30);
            this.TopPanel.TabIndex = 7;
            // 
            // TopTool
            // 
            this.TopTool.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TopTool.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.TopTool.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.TopTool.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.SwitchUnitProjectToolButton,
            this.toolStripSeparator3,
            this.AddInfoToolButton,
            this.AddPackageToolButton,
            this.AddFolderToolButton,
            this.toolStripSeparator4,
            this.SearchPackagePartButton,
            this.RefreshToolButton});
            this.TopTool.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.TopTool.Location = new System.Drawing.Point(0, 0);
            this.TopTool.Name = "TopTool";
            this.TopTool.Size = new System.Drawing.Size(499, 30);
            this.TopTool.TabIndex = 7;
            this.TopTool.Text = "toolStrip1";
            // 
            // SwitchUnitProjectToolButton
            // 
            this.SwitchUnitProjectToolButton.Image = ((System.Drawing.Image)(resources.GetObject("SwitchUnitProjectToolButton.Image")));
            this.SwitchUnitProjectToolButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.SwitchUnitProjectToolButton.Name = "SwitchUnitProjectToolButton";
            this.SwitchUnitProjectToolButton.Size = new System.Drawing.Size(124, 27);
            this.SwitchUnitProjectToolButton.Text = "单位(子单位)工程";
            this.SwitchUnitProjectToolButton.Click += new System.EventHandler(this.SwitchUnitProjectToolButton_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 30);
            // 
            // AddInfoToolButton
            // 
            this.AddInfoToolButton.Image = ((System.Drawing.Image)(resources.GetObject("AddInfoToolButton.Image")));
            this.AddInfoToolButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.AddInfoToolButton.Name = "AddInfoToolButton";
            this.AddInfoToolButton.Size = new System.Drawing.Size(80, 27);
            this.AddInfoToolButton.Text = "新建表格";
            this.AddInfoToolButton.Click += new System.EventHandler(this.AddInfoToolButton_Click);
            // 
            // AddPackageToolButton
            // 
            this.AddPackageToolButton.Image = ((System.Drawing.Image)(resources.GetObject("AddPackageToolButton.Image")));
            this.AddPackageToolButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.AddPackageToolButton.Name = "AddPackageToolButton";
            this.AddPackageToolButton.Size = new System.Drawing.Size(104, 27);
            this.AddPackageToolButton.Text = "新建工序表格";
            this.AddPackageToolButton.ToolTipText = "新建表格";
            this.AddPackageToolButton.Click += new System.EventHandler(this.AddPackageToolButton_Click);
            // 
            // AddFolderToolButton
            // 
            this.AddFolderToolButton.Image = ((System.Drawing.Image)(resources.GetObject("AddFolderToolButton.Image")));
            this.AddFolderToolButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.AddFolderToolButton.Name = "AddFolderToolButton";
            this.AddFolderToolButton.Size = new System.Drawing.Size(80, 27);
            this.AddFolderToolButton.Text = "新建目录";
            this.AddFolderToolButton.Click += new System.EventHandler(this.AddFolderToolButton_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 30);
            // 
            // SearchPackagePartButton
            // 
            this.SearchPackagePartButton.Image = global::NYCCPApp.Properties.Resources.search2;
            this.SearchPackagePartButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.SearchPackagePartButton.Name = "SearchPackagePartButton";
            this.SearchPackagePartButton.Size = new System.Drawing.Size(80, 27);
            this.SearchPackagePartButton.Text = "查找部位";
            this.SearchPackagePartButton.Click += new System.EventHandler(this.SearchPackagePartButton_Click);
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
            // PackageMenu
            // 
            this.PackageMenu.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.PackageMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.CheckPackageUpdateOrNotAndUpdateToolStripMenuItem,
            this.toolStripSeparator13,
            this.ExpandNodeToolStripMenuItem,
            this.CollapseNodeToolStripMenuItem,
            this.ExpandNodeAllToolStripMenuItem,
            this.CollapseNodeAllToolStripMenuItem,
            this.toolStripSeparator14,
            this.PackagePrintMenuItem,
            this.PackageLoadPreInspectionMenuItem,
            this.PackageCopyMenuItem,
            this.Wbs1PackageCopyMenuItem,
            this.PackageCollectMenuItem,
            this.PackageBaoMenuItem,
            this.PackageYuanMenuItem,
            this.PackageReNumberMenuItem,
            this.PackageAdjustSortMenuItem,
            this.PackageRemoveItemToolMenu,
            this.PackageCopyToUnitProjectMenuItem,
            this.PackageReplaceTextMenuItem,
            this.PackageSetDateMenuItem,
            this.PackageSetPlannedCompletionDateMenuItem,
            this.toolStripMenuItem2,
            this.PackageOutputPdfMenuItem,
            this.PackageOutputXmlMenuItem,
            this.PackageOutputExcelMenuItem,
            this.PackageUploadSpaceLiMenuItem,
            this.toolStripSeparator9,
            this.PackageSubmitSignMenuItem,
            this.PackageSubmitFileMenuItem,
            this.PackageSignatureSettingMenuItem,
            this.PackageSubmitSignatureMenuItem,
            this.toolStripSeparator10,
            this.PackageRenameMenuItem,
            this.PackageDeleteMenuItem});
            this.PackageMenu.Name = "ProjectContextMenuStrip";
            this.PackageMenu.Size = new System.Drawing.Size(189, 762);
            this.PackageMenu.Opening += new System.ComponentModel.CancelEventHandler(this.PackageMenu_Opening);
            // 
            // CheckPackageUpdateOrNotAndUpdateToolStripMenuItem
            // 
            this.CheckPackageUpdateOrNotAndUpdateToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("CheckPackageUpdateOrNotAndUpdateToolStripMenuItem.Image")));
            this.CheckPackageUpdateOrNotAndUpdateToolStripMenuItem.Name = "CheckPackageUpdateOrNotAndUpdateToolStripMenuItem";
            this.CheckPackageUpdateOrNotAndUpdateToolStripMenuItem.Size = new System.Drawing.Size(188, 26);
            this.CheckPackageUpdateOrNotAndUpdateToolStripMenuItem.Text = "检查工序新增并更新";
            this.CheckPackageUpdateOrNotAndUpdateToolStripMenuItem.Click += new System.EventHandler(this.CheckPackageUpdateOrNotAndUpdateToolStripMenuItem_Click);
            // 
            // toolStripSeparator13
            // 
            this.toolStripSeparator13.Name = "toolStripSeparator13";
            this.toolStripSeparator13.Size = new System.Drawing.Size(185, 6);
            // 
            // ExpandNodeToolStripMenuItem
            // 
            this.ExpandNodeToolStripMenuItem.Name = "ExpandNodeToolStripMenuItem";
            this.ExpandNodeToolStripMenuItem.Size = new System.Drawing.Size(188, 26);
            this.ExpandNodeToolStripMenuItem.Text = "展开节点";
            this.ExpandNodeToolStripMenuItem.Visible = false;
            this.ExpandNodeToolStripMenuItem.Click += new System.EventHandler(this.ExpandNodeToolStripMenuItem_Click);
            // 
            // CollapseNodeToolStripMenuItem
            // 
            this.CollapseNodeToolStripMenuItem.Name = "CollapseNodeToolStripMenuItem";
            this.CollapseNodeToolStripMenuItem.Size = new System.Drawing.Size(188, 26);
            this.CollapseNodeToolStripMenuItem.Text = "折叠节点";
            this.CollapseNodeToolStripMenuItem.Visible = false;
            this.CollapseNodeToolStripMenuItem.Click += new System.EventHandler(this.CollapseNodeToolStripMenuItem_Click);
            // 
            // ExpandNodeAllToolStripMenuItem
            // 
            this.ExpandNodeAllToolStripMenuItem.Image = global::NYCCPApp.Properties.Resources.expand_all;
            this.ExpandNodeAllToolStripMenuItem.Name = "ExpandNodeAllToolStripMenuItem";
            this.ExpandNodeAllToolStripMenuItem.Size = new System.Drawing.Size(188, 26);
            this.ExpandNodeAllToolStripMenuItem.Text = "展开所有节点";
            this.ExpandNodeAllToolStripMenuItem.Click += new System.EventHandler(this.ExpandNodeAllToolStripMenuItem_Click);
            // 
            // CollapseNodeAllToolStripMenuItem
            // 
            this.CollapseNodeAllToolStripMenuItem.Image = global::NYCCPApp.Properties.Resources.collapse_all;
            this.CollapseNodeAllToolStripMenuItem.Name = "CollapseNodeAllToolStripMenuItem";
            this.CollapseNodeAllToolStripMenuItem.Size = new System.Drawing.Size(188, 26);
            this.CollapseNodeAllToolStripMenuItem.Text = "折叠所有节点";
            this.CollapseNodeAllToolStripMenuItem.Click += new System.EventHandler(this.CollapseNodeAllToolStripMenuItem_Click);
            // 
            // toolStripSeparator14
            // 
            this.toolStripSeparator14.Name = "toolStripSeparator14";
            this.toolStripSeparator14.Size = new System.Drawing.Size(185, 6);
            // 
            // PackagePrintMenuItem
            // 
            this.PackagePrintMenuItem.Image = global::NYCCPApp.Properties.Resources.print;
            this.PackagePrintMenuItem.Name = "PackagePrintMenuItem";
            this.PackagePrintMenuItem.Size = new System.Drawing.Size(188, 26);
            this.PackagePrintMenuItem.Text = "打印工序表格";
            this.PackagePrintMenuItem.Click += new System.EventHandler(this.PackagePrintMenuItem_Click);
            // 
            // PackageLoadPreInspectionMenuItem
            // 
            this.PackageLoadPreInspectionMenuItem.Image = global::NYCCPApp.Properties.Resources.checklist_rtl;
            this.PackageLoadPreInspectionMenuItem.Name = "PackageLoadPreInspectionMenuItem";
            this.PackageLoadPreInspectionMenuItem.Text = "加载预检检查";
            this.PackageLoadPreInspectionMenuItem.Click += new System.EventHandler(this.PackageLoadPreInspectionMenuItem_Click);
            // 
            // PackageCopyMenuItem
            // 
            this.PackageCopyMenuItem.Image = global::NYCCPApp.Properties.Resources.content_copy;
            this.PackageCopyMenuItem.Name = "PackageCopyMenuItem";
            this.PackageCopyMenuItem.Size = new System.Drawing.Size(188, 26);
            this.PackageCopyMenuItem.Text = "复制工序表格";
            this.PackageCopyMenuItem.Click += new System.EventHandler(this.PackageCopyMenuItem_Click);
            // 
            // Wbs1PackageCopyMenuItem
            // 
            this.Wbs1PackageCopyMenuItem.Image = global::NYCCPApp.Properties.Resources.content_copy;
            this.Wbs1PackageCopyMenuItem.Name = "Wbs1PackageCopyMenuItem";
            this.Wbs1PackageCopyMenuItem.Size = new System.Drawing.Size(188, 26);
            this.Wbs1PackageCopyMenuItem.Text = "复制批次";
            this.Wbs1PackageCopyMenuItem.Click += new System.EventHandler(this.Wbs1PackageCopyMenuItem_Click);
            // 
            // PackageCollectMenuItem
            // 
            this.PackageCollectMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("PackageCollectMenuItem.Image")));
            this.PackageCollectMenuItem.Name = "PackageCollectMenuItem";
            this.PackageCollectMenuItem.Size = new System.Drawing.Size(188, 26);
            this.PackageCollectMenuItem.Text = "生成汇总";
            this.PackageCollectMenuItem.Click += new System.EventHandler(this.PackageCollectMenuItem_Click);
            // 
            // PackageBaoMenuItem
            // 
            this.PackageBaoMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.PackageBaoBuildMenuItem,
            this.GenerateSameLevelBydToolStripMenuItem,
            this.toolStripSeparator1,
            this.PackageDeleteBaoMenuItem});
            this.PackageBaoMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("PackageBaoMenuItem.Image")));
            this.PackageBaoMenuItem.Name = "PackageBaoMenuItem";
            this.PackageBaoMenuItem.Size = new System.Drawing.Size(188, 26);
            this.PackageBaoMenuItem.Text = "报验单";
            // 
            // PackageBaoBuildMenuItem
            // 
            this.PackageBaoBuildMenuItem.Name = "PackageBaoBuildMenuItem";
            this.PackageBaoBuildMenuItem.Size = new System.Drawing.Size(160, 22);
            this.PackageBaoBuildMenuItem.Text = "生成报验单";
            this.PackageBaoBuildMenuItem.Click += new System.EventHandler(this.PackageBaoBuildMenuItem_Click);
            // 
            // GenerateSameLevelBydToolStripMenuItem
            // 
            this.GenerateSameLevelBydToolStripMenuItem.Name = "GenerateSameLevelBydToolStripMenuItem";
            this.GenerateSameLevelBydToolStripMenuItem.Size = new System.Drawing.Size(160, 22);
            this.GenerateSameLevelBydToolStripMenuItem.Text = "生成同级报验单";
            this.GenerateSameLevelBydToolStripMenuItem.Click += new System.EventHandler(this.GenerateSameLevelBydToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(157, 6);
            // 
            // PackageDeleteBaoMenuItem
            // 
            this.PackageDeleteBaoMenuItem.Name = "PackageDeleteBaoMenuItem";
            this.PackageDeleteBaoMenuItem.Size = new System.Drawing.Size(160, 22);
            this.PackageDeleteBaoMenuItem.Text = "清除报验单";
            this.PackageDeleteBaoMenuItem.Click += new System.EventHandler(this.PackageDeleteBaoMenuItem_Click);
            // 
            // PackageYuanMenuItem
            // 
            this.PackageYuanMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.PackageYuanBuildMenuItem,
            this.toolStripSeparator2,
            this.PackageDeleteYuanMenuItem});
            this.PackageYuanMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("PackageYuanMenuItem.Image")));
            this.PackageYuanMenuItem.Name = "PackageYuanMenuItem";
            this.PackageYuanMenuItem.Size = new System.Drawing.Size(188, 26);
            this.PackageYuanMenuItem.Text = "原始记录";
            // 
            // PackageYuanBuildMenuItem
            // 
            this.PackageYuanBuildMenuItem.Name = "PackageYuanBuildMenuItem";
            this.PackageYuanBuildMenuItem.Size = new System.Drawing.Size(148, 22);
            this.PackageYuanBuildMenuItem.Text = "生成原始记录";
            this.PackageYuanBuildMenuItem.Click += new System.EventHandler(this.PackageYuanBuildMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(145, 6);
            // 
            // PackageDeleteYuanMenuItem
            // 
            this.PackageDeleteYuanMenuItem.Name = "PackageDeleteYuanMenuItem";
            this.PackageDeleteYuanMenuItem.Size = new System.Drawing.Size(148, 22);
            this.PackageDeleteYuanMenuItem.Text = "清除原始记录";
            this.PackageDeleteYuanMenuItem.Click += new System.EventHandler(this.PackageDeleteYuanMenuItem_Click);
            // 
            // PackageReNumberMenuItem
            // 
            this.PackageReNumberMenuItem.Image = global::NYCCPApp.Properties.Resources.format_list_numbered;
            this.PackageReNumberMenuItem.Name = "PackageReNumberMenuItem";
            this.PackageReNumberMenuItem.Size = new System.Drawing.Size(188, 26);
            this.PackageReNumberMenuItem.Text = "重新编号";
            this.PackageReNumberMenuItem.Click += new System.EventHandler(this.PackageReNumberMenuItem_Click);
            // 
            // PackageAdjustSortMenuItem
            // 
            this.PackageAdjustSortMenuItem.Image = global::NYCCPApp.Properties.Resources.swap_vert;
            this.PackageAdjustSortMenuItem.Name = "PackageAdjustSortMenuItem";
            this.PackageAdjustSortMenuItem.Size = new System.Drawing.Size(188, 26);
            this.PackageAdjustSortMenuItem.Text = "工序顺序调整";
            this.PackageAdjustSortMenuItem.Click += new System.EventHandler(this.PackageAdjustSortMenuItem_Click);
            // 
            // PackageRemoveItemToolMenu
            // 
            this.PackageRemoveItemToolMenu.Image = global::NYCCPApp.Properties.Resources.remove;
            this.PackageRemoveItemToolMenu.Name = "PackageRemoveItemToolMenu";
            this.PackageRemoveItemToolMenu.Size = new System.Drawing.Size(188, 26);
            this.PackageRemoveItemToolMenu.Text = "将表格移出工序";
            this.PackageRemoveItemToolMenu.Click += new System.EventHandler(this.PackageRemoveItemToolMenu_Click);
            // 
            // PackageCopyToUnitProjectMenuItem
            // 
            this.PackageCopyToUnitProjectMenuItem.Image = global::NYCCPApp.Properties.Resources.content_copy;
            this.PackageCopyToUnitProjectMenuItem.Name = "PackageCopyToUnitProjectMenuItem";
            this.PackageCopyToUnitProjectMenuItem.Size = new System.Drawing.Size(188, 26);
            this.PackageCopyToUnitProjectMenuItem.Text = "复制到单位工程";
            // 
            // PackageReplaceTextMenuItem
            // 
            this.PackageReplaceTextMenuItem.Image = global::NYCCPApp.Properties.Resources.article;
            this.PackageReplaceTextMenuItem.Name = "PackageReplaceTextMenuItem";
            this.PackageReplaceTextMenuItem.Size = new System.Drawing.Size(188, 26);
            this.PackageReplaceTextMenuItem.Text = "替换表格内容";
            this.PackageReplaceTextMenuItem.Click += new System.EventHandler(this.PackageReplaceTextMenuItem_Click);
            // 
            // PackageSetDateMenuItem
            // 
            this.PackageSetDateMenuItem.Image = global::NYCCPApp.Properties.Resources.calendar_today;
            this.PackageSetDateMenuItem.Name = "PackageSetDateMenuItem";
            this.PackageSetDateMenuItem.Size = new System.Drawing.Size(188, 26);
            this.PackageSetDateMenuItem.Text = "调整报验日期";
            this.PackageSetDateMenuItem.Click += new System.EventHandler(this.PackageSetDateMenuItem_Click);
            // 
            // PackageSetPlannedCompletionDateMenuItem
            // 
            this.PackageSetPlannedCompletionDateMenuItem.Image = global::NYCCPApp.Properties.Resources.date_range;
            this.PackageSetPlannedCompletionDateMenuItem.Name = "PackageSetPlannedCompletionDateMenuItem";
            this.PackageSetPlannedCompletionDateMenuItem.Size = new System.Drawing.Size(188, 26);
            this.PackageSetPlannedCompletionDateMenuItem.Text = "计划完成日期";
            this.PackageSetPlannedCompletionDateMenuItem.Click += new System.EventHandler(this.PackageSetPlannedCompletionDateMenuItem_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(185, 6);
            // 
            // PackageOutputPdfMenuItem
            // 
            this.PackageOutputPdfMenuItem.Image = global::NYCCPApp.Properties.Resources.picture_as_pdf;
            this.PackageOutputPdfMenuItem.Name = "PackageOutputPdfMenuItem";
            this.PackageOutputPdfMenuItem.Size = new System.Drawing.Size(188, 26);
            this.PackageOutputPdfMenuItem.Text = "导出Pdf";
            this.PackageOutputPdfMenuItem.Click += new System.EventHandler(this.PackageOutputPdfMenuItem_Click);
            // 
            // PackageOutputXmlMenuItem
            // 
            this.PackageOutputXmlMenuItem.Name = "PackageOutputXmlMenuItem";
            this.PackageOutputXmlMenuItem.Size = new System.Drawing.Size(188, 26);
            this.PackageOutputXmlMenuItem.Text = "导出Xml";
            this.PackageOutputXmlMenuItem.Click += new System.EventHandler(this.PackageOutputXmlMenuItem_Click);
            // 
            // PackageOutputExcelMenuItem
            // 
            this.PackageOutputExcelMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.PackageOutputExcelSingleMenuItem,
            this.PackageOutputExcelSameLevelMenuItem});
            this.PackageOutputExcelMenuItem.Image = global::NYCCPApp.Properties.Resources.table;
            this.PackageOutputExcelMenuItem.Name = "PackageOutputExcelMenuItem";
            this.PackageOutputExcelMenuItem.Size = new System.Drawing.Size(188, 26);
            this.PackageOutputExcelMenuItem.Text = "导出Excel";
            // 
            // PackageOutputExcelSingleMenuItem
            // 
            this.PackageOutputExcelSingleMenuItem.Name = "PackageOutputExcelSingleMenuItem";
            this.PackageOutputExcelSingleMenuItem.Size = new System.Drawing.Size(153, 22);
            this.PackageOutputExcelSingleMenuItem.Text = "导出Excel";
            this.PackageOutputExcelSingleMenuItem.Click += new System.EventHandler(this.PackageOutputExcelSingleMenuItem_Click);
            // 
            // PackageOutputExcelSameLevelMenuItem
            // 
            this.PackageOutputExcelSameLevelMenuItem.Name = "PackageOutputExcelSameLevelMenuItem";
            this.PackageOutputExcelSameLevelMenuItem.Size = new System.Drawing.Size(153, 22);
            this.PackageOutputExcelSameLevelMenuItem.Text = "导出同级Excel";
            this.PackageOutputExcelSameLevelMenuItem.Click += new System.EventHandler(this.PackageOutputExcelSameLevelMenuItem_Click);
            // 
            // PackageUploadSpaceLiMenuItem
            // 
            this.PackageUploadSpaceLiMenuItem.Name = "PackageUploadSpaceLiMenuItem";
            this.PackageUploadSpaceLiMenuItem.Size = new System.Drawing.Size(188, 26);
            this.PackageUploadSpaceLiMenuItem.Text = "上传空间示例";
            this.PackageUploadSpaceLiMenuItem.Click += new System.EventHandler(this.PackageUploadSpaceLiMenuItem_Click);
            // 
            // toolStripSeparator9
            // 
            this.toolStripSeparator9.Name = "toolStripSeparator9";
            this.toolStripSeparator9.Size = new System.Drawing.Size(185, 6);
            // 
            // PackageSubmitSignMenuItem
            // 
            this.PackageSubmitSignMenuItem.Image = global::NYCCPApp.Properties.Resources.approval;
            this.PackageSubmitSignMenuItem.Name = "PackageSubmitSignMenuItem";
            this.PackageSubmitSignMenuItem.Size = new System.Drawing.Size(188, 26);
            this.PackageSubmitSignMenuItem.Text = "提交签章";
            this.PackageSubmitSignMenuItem.Click += new System.EventHandler(this.PackageSubmitSignMenuItem_Click);
            // 
            // PackageSubmitFileMenuItem
            // 
            this.PackageSubmitFileMenuItem.Image = global::NYCCPApp.Properties.Resources.send;
            this.PackageSubmitFileMenuItem.Name = "PackageSubmitFileMenuItem";
            this.PackageSubmitFileMenuItem.Size = new System.Drawing.Size(188, 26);
            this.PackageSubmitFileMenuItem.Text = "提交文件";
            this.PackageSubmitFileMenuItem.Click += new System.EventHandler(this.PackageSubmitFileMenuItem_Click);
            // 
            // PackageSignatureSettingMenuItem
            // 
            this.PackageSignatureSettingMenuItem.Name = "PackageSignatureSettingMenuItem";
            this.PackageSignatureSettingMenuItem.Size = new System.Drawing.Size(188, 26);
            this.PackageSignatureSettingMenuItem.Text = "签章设置";
            this.PackageSignatureSettingMenuItem.Click += new System.EventHandler(this.SignatureSetting_Click);
            // 
            // PackageSubmitSignatureMenuItem
            // 
            this.PackageSubmitSignatureMenuItem.Name = "PackageSubmitSignatureMenuItem";
            this.PackageSubmitSignatureMenuItem.Size = new System.Drawing.Size(188, 26);
            this.PackageSubmitSignatureMenuItem.Text = "提交签章";
            this.PackageSubmitSignatureMenuItem.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.PackageSubmitSignatureMenuItem.Click += new System.EventHandler(this.SubmitSignature_Click);
            // 
            // toolStripSeparator10
            // 
            this.toolStripSeparator10.Name = "toolStripSeparator10";
            this.toolStripSeparator10.Size = new System.Drawing.Size(185, 6);
            // 
            // PackageRenameMenuItem
            // 
            this.PackageRenameMenuItem.Image = global::NYCCPApp.Properties.Resources.edit;
            this.PackageRenameMenuItem.Name = "PackageRenameMenuItem";
            this.PackageRenameMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F2;
            this.PackageRenameMenuItem.Size = new System.Drawing.Size(188, 26);
            this.PackageRenameMenuItem.Text = "重命名";
            this.PackageRenameMenuItem.Click += new System.EventHandler(this.PackageRenameMenuItem_Click);
            // 
            // PackageDeleteMenuItem
            // 
            this.PackageDeleteMenuItem.Image = global::NYCCPApp.Properties.Resources.delete;
            this.PackageDeleteMenuItem.Name = "PackageDeleteMenuItem";
            this.PackageDeleteMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Delete;
            this.PackageDeleteMenuItem.Size = new System.Drawing.Size(188, 26);
            this.PackageDeleteMenuItem.Text = "删除";
            this.PackageDeleteMenuItem.Click += new System.EventHandler(this.PackageDeleteMenuItem_Click);
            // 
            // MBTreeViewNodeImageList
            // 
            this.MBTreeViewNodeImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("MBTreeViewNodeImageList.ImageStream")));
            this.MBTreeViewNodeImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.MBTreeViewNodeImageList.Images.SetKeyName(0, "Bu");
            this.MBTreeViewNodeImageList.Images.SetKeyName(1, "Zhi");
            this.MBTreeViewNodeImageList.Images.SetKeyName(2, "Xiang");
            this.MBTreeViewNodeImageList.Images.SetKeyName(3, "Jian");
            this.MBTreeViewNodeImageList.Images.SetKeyName(4, "Shi");
            this.MBTreeViewNodeImageList.Images.SetKeyName(5, "Folder1");
            this.MBTreeViewNodeImageList.Images.SetKeyName(6, "Folder");
            this.MBTreeViewNodeImageList.Images.SetKeyName(7, "attachment");
            // 
            // AddingProgressBar
            // 
            this.AddingProgressBar.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.AddingProgressBar.Location = new System.Drawing.Point(0, 277);
            this.AddingProgressBar.Name = "AddingProgressBar";
            this.AddingProgressBar.Size = new System.Drawing.Size(499, 5);
            this.AddingProgressBar.TabIndex = 10;
            this.AddingProgressBar.Visible = false;
            // 
            // PackageTreeView
            // 
            this.PackageTreeView.ContextMenuStrip = this.PackageMenu;
            this.PackageTreeView.CurrentNodeBackColor = System.Drawing.SystemColors.Highlight;
            this.PackageTreeView.CurrentNodeFontStyle = System.Drawing.FontStyle.Regular;
            this.PackageTreeView.DrawMode = System.Windows.Forms.TreeViewDrawMode.OwnerDrawText;
            this.PackageTreeView.HideSelection = false;
            this.PackageTreeView.ImageIndex = 0;
            this.PackageTreeView.ImageList = this.MBTreeViewNodeImageList;
            this.PackageTreeView.Location = new System.Drawing.Point(191, 61);
            this.PackageTreeView.Name = "PackageTreeView";
            this.PackageTreeView.SelectedImageIndex = 0;
            this.PackageTreeView.Size = new System.Drawing.Size(152, 124);
            this.PackageTreeView.TabIndex = 8;
            this.PackageTreeView.TreeNodeChanged += new SyroRex.WinForm.UserControls.MyTreeView.TreeNodeChangedHandle(this.PackageTreeView_TreeNodeChanged);
            this.PackageTreeView.DrawNode += new System.Windows.Forms.DrawTreeNodeEventHandler(this.InfoTreeView_DrawNode);
            this.PackageTreeView.Enter += new System.EventHandler(this.PackageTreeView_Enter);
            // 
            // InfoTreeView
            // 
            this.InfoTreeView.ContextMenuStrip = this.InfoMenu;
            this.InfoTreeView.CurrentNodeBackColor = System.Drawing.SystemColors.Highlight;
            this.InfoTreeView.CurrentNodeFontStyle = System.Drawing.FontStyle.Regular;
            this.InfoTreeView.DrawMode = System.Windows.Forms.TreeViewDrawMode.OwnerDrawText;
            this.InfoTreeView.HideSelection = false;
            this.InfoTreeView.ImageIndex = 0;
            this.InfoTreeView.ImageList = this.InfoTreeViewImageList;
            this.InfoTreeView.ItemHeight = 16;
            this.InfoTreeView.Location = new System.Drawing.Point(12, 61);
            this.InfoTreeView.Name = "InfoTreeView";
            this.InfoTreeView.SelectedImageIndex = 0;
            this.InfoTreeView.Size = new System.Drawing.Size(152, 124);
            this.InfoTreeView.TabIndex = 6;
            this.InfoTreeView.TreeNodeDoubleClick += new SyroRex.WinForm.UserControls.MyTreeView.TreeNodeDoubleClickHandle(this.InfoTreeView_TreeNodeDoubleClick);
            this.InfoTreeView.TreeNodeChanged += new SyroRex.WinForm.UserControls.MyTreeView.TreeNodeChangedHandle(this.InfoTreeView_TreeNodeChanged);
            this.InfoTreeView.DrawNode += new System.Windows.Forms.DrawTreeNodeEventHandler(this.InfoTreeView_DrawNode);
            this.InfoTreeView.Enter += new System.EventHandler(this.InfoTreeView_Enter);
            // 
            // UnitProjectForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(499, 282);
            this.Controls.Add(this.PackageTreeView);
            this.Controls.Add(this.InfoTreeView);
            this.Controls.Add(this.AddingProgressBar);
            this.Controls.Add(this.TopPanel);
            this.Name = "UnitProjectForm";
            this.Text = "UnitProjectForm";
            this.Shown += new System.EventHandler(this.UnitProjectForm_Shown);
            this.Resize += new System.EventHandler(this.UnitProjectForm_Resize);
            this.InfoMenu.ResumeLayout(false);
            this.TopPanel.ResumeLayout(false);
            this.TopPanel.PerformLayout();
            this.TopTool.ResumeLayout(false);
            this.TopTool.PerformLayout();
            this.PackageMenu.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
