namespace GarroRa.FormWbs1
{
    partial class MainForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.panel1 = new System.Windows.Forms.Panel();
            this.TopTool = new System.Windows.Forms.ToolStrip();
            this.TopToolProjectInfoButton = new System.Windows.Forms.ToolStripButton();
            this.ChangeProjectMenu = new System.Windows.Forms.ToolStripButton();
            this.AppSettingTopMenu = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.SearchButton = new System.Windows.Forms.ToolStripButton();
            this.SelfMbManageToolButton = new System.Windows.Forms.ToolStripButton();
            this.TopToolYuanShiButton = new System.Windows.Forms.ToolStripButton();
            this.TopToolBaoYanButton = new System.Windows.Forms.ToolStripButton();
            this.TopToolCollectButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.CellSettingToolButton = new System.Windows.Forms.ToolStripDropDownButton();
            this.JianCellSettingToolButton = new System.Windows.Forms.ToolStripMenuItem();
            this.JianTFCellSettingToolButton = new System.Windows.Forms.ToolStripMenuItem();
            this.GongLuBaoGaoDangCellSettingToolButton = new System.Windows.Forms.ToolStripMenuItem();
            this.GongLuPingDingBiaoCellSettingToolButton = new System.Windows.Forms.ToolStripMenuItem();
            this.RandomSettingMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.RandomSetting2MenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.PZHGLSettingsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.HiddenEngineeringSettingsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.CellVarManagerMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.TopMenuOfSystemOfDefaultProjectInfo = new System.Windows.Forms.ToolStripMenuItem();
            this.TopToolRandomButton = new System.Windows.Forms.ToolStripButton();
            this.TopToolTestButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
            this.CutImageToolButton = new System.Windows.Forms.ToolStripButton();
            this.InsertCharToolButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.TopToolPrintButton = new System.Windows.Forms.ToolStripButton();
            this.TopToolPrintPreviewButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.GotoHeLiiToolButton = new System.Windows.Forms.ToolStripButton();
            this.GotoLzzxButton = new System.Windows.Forms.ToolStripButton();
            this.ElectronicRecordButton = new System.Windows.Forms.ToolStripButton();
            this.GotoCloudToolButton = new System.Windows.Forms.ToolStripButton();
            this.GotoChartsButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.ChmTopMenu = new System.Windows.Forms.ToolStripDropDownButton();
            this.btnService = new System.Windows.Forms.ToolStripMenuItem();
            this.btnChm = new System.Windows.Forms.ToolStripMenuItem();
            this.btnVideo = new System.Windows.Forms.ToolStripMenuItem();
            this.BuyTopMenu = new System.Windows.Forms.ToolStripButton();
            this.ServiceTopMenu = new System.Windows.Forms.ToolStripButton();
            this.TopToolExitButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
            this.panel2 = new System.Windows.Forms.Panel();
            this.MainSplitContainer1 = new SyroRex.WinForm.UserControls.SplitContainer();
            this.LeftTab1 = new System.Windows.Forms.TabControl();
            this.WbsTabPage = new System.Windows.Forms.TabPage();
            this.MainSplitContainer2 = new SyroRex.WinForm.UserControls.SplitContainer();
            this.Tab2 = new System.Windows.Forms.TabControl();
            this.MbTabPage = new System.Windows.Forms.TabPage();
            this.GuiFanTabPage = new System.Windows.Forms.TabPage();
            this.GongLuTabPage = new System.Windows.Forms.TabPage();
            this.GptTabPage = new System.Windows.Forms.TabPage();
            this.RemarkTabPage = new System.Windows.Forms.TabPage();
            this.panel1.SuspendLayout();
            this.TopTool.SuspendLayout();
            this.panel2.SuspendLayout();
            this.MainSplitContainer1.Panel1.SuspendLayout();
            this.MainSplitContainer1.Panel2.SuspendLayout();
            this.MainSplitContainer1.SuspendLayout();
            this.LeftTab1.SuspendLayout();
            this.MainSplitContainer2.Panel2.SuspendLayout();
            this.MainSplitContainer2.SuspendLayout();
            this.Tab2.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.TopTool);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Margin = new System.Windows.Forms.Padding(4);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1630, 75);
            this.panel1.TabIndex = 3;
            // 
            // TopTool
            // 
            this.TopTool.AutoSize = false;
            this.TopTool.Dock = System.Windows.Forms.DockStyle.None;
            this.TopTool.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.TopTool.ImageScalingSize = new System.Drawing.Size(30, 30);
            this.TopTool.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.TopToolProjectInfoButton,
            this.ChangeProjectMenu,
            this.AppSettingTopMenu,
            this.toolStripSeparator2,
            this.SearchButton,
            this.SelfMbManageToolButton,
            this.TopToolYuanShiButton,
            this.TopToolBaoYanButton,
            this.TopToolCollectButton,
            this.toolStripSeparator8,
            this.CellSettingToolButton,
            this.TopToolRandomButton,
            this.TopToolTestButton,
            this.toolStripSeparator9,
            this.CutImageToolButton,
            this.InsertCharToolButton,
            this.toolStripSeparator7,
            this.TopToolPrintButton,
            this.TopToolPrintPreviewButton,
            this.toolStripSeparator6,
            this.GotoHeLiiToolButton,
            this.GotoLzzxButton,
            this.ElectronicRecordButton,
            this.GotoCloudToolButton,
            this.GotoChartsButton,
            this.toolStripSeparator1,
            this.ChmTopMenu,
            this.BuyTopMenu,
            this.ServiceTopMenu,
            this.TopToolExitButton,
            this.toolStripButton1});
            this.TopTool.Location = new System.Drawing.Point(0, 0);
            this.TopTool.Name = "TopTool";
            this.TopTool.Padding = new System.Windows.Forms.Padding(7, 6, 7, 0);
            this.TopTool.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            this.TopTool.Size = new System.Drawing.Size(1636, 75);
            this.TopTool.TabIndex = 21;
            this.TopTool.Text = "保存";
            // 
            // TopToolProjectInfoButton
            // 
            this.TopToolProjectInfoButton.Image = ((System.Drawing.Image)(resources.GetObject("TopToolProjectInfoButton.Image")));
            this.TopToolProjectInfoButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.TopToolProjectInfoButton.Name = "TopToolProjectInfoButton";
            this.TopToolProjectInfoButton.Size = new System.Drawing.Size(73, 66);
            this.TopToolProjectInfoButton.Text = "工程概况";
            this.TopToolProjectInfoButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            // 
            // ChangeProjectMenu
            // 
            this.ChangeProjectMenu.Image = ((System.Drawing.Image)(resources.GetObject("ChangeProjectMenu.Image")));
            this.ChangeProjectMenu.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ChangeProjectMenu.Name = "ChangeProjectMenu";
            this.ChangeProjectMenu.Size = new System.Drawing.Size(73, 66);
            this.ChangeProjectMenu.Text = "切换项目";
            this.ChangeProjectMenu.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            // 
            // AppSettingTopMenu
            // 
            this.AppSettingTopMenu.Image = ((System.Drawing.Image)(resources.GetObject("AppSettingTopMenu.Image")));
            this.AppSettingTopMenu.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.AppSettingTopMenu.Name = "AppSettingTopMenu";
            this.AppSettingTopMenu.Size = new System.Drawing.Size(73, 66);
            this.AppSettingTopMenu.Text = "软件设置";
            this.AppSettingTopMenu.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.toolStripSeparator2.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 69);
            // 
            // SearchButton
            // 
            this.SearchButton.Image = global::NYCCPApp.Properties.Resources.search;
            this.SearchButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.SearchButton.Name = "SearchButton";
            this.SearchButton.Size = new System.Drawing.Size(43, 66);
            this.SearchButton.Text = "查找";
            this.SearchButton.TextDirection = System.Windows.Forms.ToolStripTextDirection.Horizontal;
            this.SearchButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.SearchButton.Visible = false;
            // 
            // SelfMbManageToolButton
            // 
            this.SelfMbManageToolButton.Image = ((System.Drawing.Image)(resources.GetObject("SelfMbManageToolButton.Image")));
            this.SelfMbManageToolButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.SelfMbManageToolButton.Name = "SelfMbManageToolButton";
            this.SelfMbManageToolButton.Size = new System.Drawing.Size(73, 66);
            this.SelfMbManageToolButton.Text = "自建模板";
            this.SelfMbManageToolButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.SelfMbManageToolButton.ToolTipText = "自建模板";
            this.SelfMbManageToolButton.Visible = false;
            // 
            // TopToolYuanShiButton
            // 
            this.TopToolYuanShiButton.Image = ((System.Drawing.Image)(resources.GetObject("TopToolYuanShiButton.Image")));
            this.TopToolYuanShiButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.TopToolYuanShiButton.Name = "TopToolYuanShiButton";
            this.TopToolYuanShiButton.Size = new System.Drawing.Size(73, 66);
            this.TopToolYuanShiButton.Text = "原始记录";
            this.TopToolYuanShiButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            // 
            // TopToolBaoYanButton
            // 
            this.TopToolBaoYanButton.Image = ((System.Drawing.Image)(resources.GetObject("TopToolBaoYanButton.Image")));
            this.TopToolBaoYanButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.TopToolBaoYanButton.Name = "TopToolBaoYanButton";
            this.TopToolBaoYanButton.Size = new System.Drawing.Size(58, 66);
            this.TopToolBaoYanButton.Text = "报验单";
            this.TopToolBaoYanButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            // 
            // TopToolCollectButton
            // 
            this.TopToolCollectButton.Image = ((System.Drawing.Image)(resources.GetObject("TopToolCollectButton.Image")));
            this.TopToolCollectButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.TopToolCollectButton.Name = "TopToolCollectButton";
            this.TopToolCollectButton.Size = new System.Drawing.Size(43, 66);
            this.TopToolCollectButton.Text = "汇总";
            this.TopToolCollectButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            this.toolStripSeparator8.Size = new System.Drawing.Size(6, 69);
            // 
            // CellSettingToolButton
            // 
            this.CellSettingToolButton.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.JianCellSettingToolButton,
            this.JianTFCellSettingToolButton,
            this.GongLuBaoGaoDangCellSettingToolButton,
            this.GongLuPingDingBiaoCellSettingToolButton,
            this.RandomSettingMenuItem,
            this.RandomSetting2MenuItem,
            this.PZHGLSettingsMenuItem,
            this.HiddenEngineeringSettingsMenuItem,
            this.CellVarManagerMenuItem,
            this.TopMenuOfSystemOfDefaultProjectInfo});
            this.CellSettingToolButton.Image = ((System.Drawing.Image)(resources.GetObject("CellSettingToolButton.Image")));
            this.CellSettingToolButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.CellSettingToolButton.Name = "CellSettingToolButton";
            this.CellSettingToolButton.ShowDropDownArrow = false;
            this.CellSettingToolButton.Size = new System.Drawing.Size(73, 66);
            this.CellSettingToolButton.Text = "参数设置";
            this.CellSettingToolButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            // 
            // JianCellSettingToolButton
            // 
            this.JianCellSettingToolButton.Image = global::NYCCPApp.Properties.Resources.edit;
            this.JianCellSettingToolButton.Name = "JianCellSettingToolButton";
            this.JianCellSettingToolButton.Size = new System.Drawing.Size(242, 26);
            this.JianCellSettingToolButton.Text = "检验批设置";
            // 
            // JianTFCellSettingToolButton
            // 
            this.JianTFCellSettingToolButton.Name = "JianTFCellSettingToolButton";
            this.JianTFCellSettingToolButton.Size = new System.Drawing.Size(242, 26);
            this.JianTFCellSettingToolButton.Text = "通风与空调检验批设置";
            // 
            // GongLuBaoGaoDangCellSettingToolButton
            // 
            this.GongLuBaoGaoDangCellSettingToolButton.Name = "GongLuBaoGaoDangCellSettingToolButton";
            this.GongLuBaoGaoDangCellSettingToolButton.Size = new System.Drawing.Size(242, 26);
            this.GongLuBaoGaoDangCellSettingToolButton.Text = "公路报告单设置";
            // 
            // GongLuPingDingBiaoCellSettingToolButton
            // 
            this.GongLuPingDingBiaoCellSettingToolButton.Name = "GongLuPingDingBiaoCellSettingToolButton";
            this.GongLuPingDingBiaoCellSettingToolButton.Size = new System.Drawing.Size(242, 26);
            this.GongLuPingDingBiaoCellSettingToolButton.Text = "公路评定表设置";
            // 
            // RandomSettingMenuItem
            // 
            this.RandomSettingMenuItem.Name = "RandomSettingMenuItem";
            this.RandomSettingMenuItem.Size = new System.Drawing.Size(242, 26);
            this.RandomSettingMenuItem.Text = "示例数设置";
            // 
            // RandomSetting2MenuItem
            // 
            this.RandomSetting2MenuItem.Name = "RandomSetting2MenuItem";
            this.RandomSetting2MenuItem.Size = new System.Drawing.Size(242, 26);
            this.RandomSetting2MenuItem.Text = "多组示例数设置";
            // 
            // PZHGLSettingsMenuItem
            // 
            this.PZHGLSettingsMenuItem.Name = "PZHGLSettingsMenuItem";
            this.PZHGLSettingsMenuItem.Size = new System.Drawing.Size(242, 26);
            this.PZHGLSettingsMenuItem.Text = "平均合格率设置";
            // 
            // HiddenEngineeringSettingsMenuItem
            // 
            this.HiddenEngineeringSettingsMenuItem.Name = "HiddenEngineeringSettingsMenuItem";
            this.HiddenEngineeringSettingsMenuItem.Size = new System.Drawing.Size(242, 26);
            this.HiddenEngineeringSettingsMenuItem.Text = "隐蔽工程设置";
            this.HiddenEngineeringSettingsMenuItem.Click += new System.EventHandler(this.HiddenEngineeringSettingsMenuItem_Click);
            // 
            // CellVarManagerMenuItem
            // 
            this.CellVarManagerMenuItem.Name = "CellVarManagerMenuItem";
            this.CellVarManagerMenuItem.Size = new System.Drawing.Size(242, 26);
            this.CellVarManagerMenuItem.Text = "Cell变量查看";
            // 
            // TopMenuOfSystemOfDefaultProjectInfo
            // 
            this.TopMenuOfSystemOfDefaultProjectInfo.Name = "TopMenuOfSystemOfDefaultProjectInfo";
            this.TopMenuOfSystemOfDefaultProjectInfo.Size = new System.Drawing.Size(242, 26);
            this.TopMenuOfSystemOfDefaultProjectInfo.Text = "工程信息";
            // 
            // TopToolRandomButton
            // 
            this.TopToolRandomButton.Image = ((System.Drawing.Image)(resources.GetObject("TopToolRandomButton.Image")));
            this.TopToolRandomButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.TopToolRandomButton.Name = "TopToolRandomButton";
            this.TopToolRandomButton.Size = new System.Drawing.Size(58, 66);
            this.TopToolRandomButton.Text = "示例数";
            this.TopToolRandomButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            // 
            // TopToolTestButton
            // 
            this.TopToolTestButton.Image = ((System.Drawing.Image)(resources.GetObject("TopToolTestButton.Image")));
            this.TopToolTestButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.TopToolTestButton.Name = "TopToolTestButton";
            this.TopToolTestButton.Size = new System.Drawing.Size(43, 66);
            this.TopToolTestButton.Text = "评定";
            this.TopToolTestButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            // 
            // toolStripSeparator9
            // 
            this.toolStripSeparator9.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.toolStripSeparator9.Name = "toolStripSeparator9";
            this.toolStripSeparator9.Size = new System.Drawing.Size(6, 69);
            // 
            // CutImageToolButton
            // 
            this.CutImageToolButton.Image = ((System.Drawing.Image)(resources.GetObject("CutImageToolButton.Image")));
            this.CutImageToolButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.CutImageToolButton.Name = "CutImageToolButton";
            this.CutImageToolButton.Size = new System.Drawing.Size(43, 66);
            this.CutImageToolButton.Text = "截图";
            this.CutImageToolButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            // 
            // InsertCharToolButton
            // 
            this.InsertCharToolButton.Image = ((System.Drawing.Image)(resources.GetObject("InsertCharToolButton.Image")));
            this.InsertCharToolButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.InsertCharToolButton.Name = "InsertCharToolButton";
            this.InsertCharToolButton.Size = new System.Drawing.Size(43, 66);
            this.InsertCharToolButton.Text = "字符";
            this.InsertCharToolButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new System.Drawing.Size(6, 69);
            // 
            // TopToolPrintButton
            // 
            this.TopToolPrintButton.Image = ((System.Drawing.Image)(resources.GetObject("TopToolPrintButton.Image")));
            this.TopToolPrintButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.TopToolPrintButton.Name = "TopToolPrintButton";
            this.TopToolPrintButton.Size = new System.Drawing.Size(73, 66);
            this.TopToolPrintButton.Text = "打印表格";
            this.TopToolPrintButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            // 
            // TopToolPrintPreviewButton
            // 
            this.TopToolPrintPreviewButton.Image = ((System.Drawing.Image)(resources.GetObject("TopToolPrintPreviewButton.Image")));
            this.TopToolPrintPreviewButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.TopToolPrintPreviewButton.Name = "TopToolPrintPreviewButton";
            this.TopToolPrintPreviewButton.Size = new System.Drawing.Size(73, 66);
            this.TopToolPrintPreviewButton.Text = "打印预览";
            this.TopToolPrintPreviewButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(6, 69);
            // 
            // GotoHeLiiToolButton
            // 
            this.GotoHeLiiToolButton.Image = global::NYCCPApp.Properties.Resources.heli;
            this.GotoHeLiiToolButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.GotoHeLiiToolButton.Name = "GotoHeLiiToolButton";
            this.GotoHeLiiToolButton.Size = new System.Drawing.Size(73, 66);
            this.GotoHeLiiToolButton.Text = "送检精灵";
            this.GotoHeLiiToolButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            // 
            // GotoLzzxButton
            // 
            this.GotoLzzxButton.Image = ((System.Drawing.Image)(resources.GetObject("GotoLzzxButton.Image")));
            this.GotoLzzxButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.GotoLzzxButton.Name = "GotoLzzxButton";
            this.GotoLzzxButton.Size = new System.Drawing.Size(73, 66);
            this.GotoLzzxButton.Text = "流转中心";
            this.GotoLzzxButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            // 
            // ElectronicRecordButton
            // 
            this.ElectronicRecordButton.Image = ((System.Drawing.Image)(resources.GetObject("ElectronicRecordButton.Image")));
            this.ElectronicRecordButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ElectronicRecordButton.Name = "ElectronicRecordButton";
            this.ElectronicRecordButton.Size = new System.Drawing.Size(73, 66);
            this.ElectronicRecordButton.Text = "电子档案";
            this.ElectronicRecordButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            // 
            // GotoCloudToolButton
            // 
            this.GotoCloudToolButton.Image = ((System.Drawing.Image)(resources.GetObject("GotoCloudToolButton.Image")));
            this.GotoCloudToolButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.GotoCloudToolButton.Name = "GotoCloudToolButton";
            this.GotoCloudToolButton.Size = new System.Drawing.Size(73, 66);
            this.GotoCloudToolButton.Text = "云上资料";
            this.GotoCloudToolButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            // 
            // GotoChartsButton
            // 
            this.GotoChartsButton.Image = ((System.Drawing.Image)(resources.GetObject("GotoChartsButton.Image")));
            this.GotoChartsButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.GotoChartsButton.Name = "GotoChartsButton";
            this.GotoChartsButton.Size = new System.Drawing.Size(73, 66);
            this.GotoChartsButton.Text = "项目图谱";
            this.GotoChartsButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.toolStripSeparator1.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 69);
            // 
            // ChmTopMenu
            // 
            this.ChmTopMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnService,
            this.btnChm,
            this.btnVideo});
            this.ChmTopMenu.Image = ((System.Drawing.Image)(resources.GetObject("ChmTopMenu.Image")));
            this.ChmTopMenu.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ChmTopMenu.Name = "ChmTopMenu";
            this.ChmTopMenu.Size = new System.Drawing.Size(89, 66);
            this.ChmTopMenu.Text = "客服/教程";
            this.ChmTopMenu.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            // 
            // btnService
            // 
            this.btnService.Name = "btnService";
            this.btnService.Size = new System.Drawing.Size(152, 26);
            this.btnService.Text = "那云客服";
            // 
            // btnChm
            // 
            this.btnChm.Name = "btnChm";
            this.btnChm.Size = new System.Drawing.Size(152, 26);
            this.btnChm.Text = "文档教学";
            // 
            // btnVideo
            // 
            this.btnVideo.Name = "btnVideo";
            this.btnVideo.Size = new System.Drawing.Size(152, 26);
            this.btnVideo.Text = "视频教学";
            // 
            // BuyTopMenu
            // 
            this.BuyTopMenu.Image = ((System.Drawing.Image)(resources.GetObject("BuyTopMenu.Image")));
            this.BuyTopMenu.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BuyTopMenu.Name = "BuyTopMenu";
            this.BuyTopMenu.Size = new System.Drawing.Size(79, 66);
            this.BuyTopMenu.Text = "购买/续费";
            this.BuyTopMenu.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            // 
            // ServiceTopMenu
            // 
            this.ServiceTopMenu.Image = ((System.Drawing.Image)(resources.GetObject("ServiceTopMenu.Image")));
            this.ServiceTopMenu.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ServiceTopMenu.Name = "ServiceTopMenu";
            this.ServiceTopMenu.Size = new System.Drawing.Size(43, 66);
            this.ServiceTopMenu.Text = "客服";
            this.ServiceTopMenu.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            // 
            // TopToolExitButton
            // 
            this.TopToolExitButton.Image = ((System.Drawing.Image)(resources.GetObject("TopToolExitButton.Image")));
            this.TopToolExitButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.TopToolExitButton.Name = "TopToolExitButton";
            this.TopToolExitButton.Size = new System.Drawing.Size(43, 66);
            this.TopToolExitButton.Text = "退出";
            this.TopToolExitButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            // 
            // toolStripButton1
            // 
            this.toolStripButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButton1.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton1.Image")));
            this.toolStripButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton1.Name = "toolStripButton1";
            this.toolStripButton1.Size = new System.Drawing.Size(48, 66);
            this.toolStripButton1.Text = "TEST";
            this.toolStripButton1.Visible = false;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.MainSplitContainer1);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 75);
            this.panel2.Margin = new System.Windows.Forms.Padding(4);
            this.panel2.Name = "panel2";
            this.panel2.Padding = new System.Windows.Forms.Padding(0, 6, 0, 0);
            this.panel2.Size = new System.Drawing.Size(1630, 653);
            this.panel2.TabIndex = 4;
            // 
            // MainSplitContainer1
            // 
            this.MainSplitContainer1.ButtonBackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(168)))), ((int)(((byte)(236)))));
            this.MainSplitContainer1.ButtonHoverBackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(37)))), ((int)(((byte)(189)))), ((int)(((byte)(251)))));
            this.MainSplitContainer1.ButtonHoverTextColor = System.Drawing.SystemColors.Desktop;
            this.MainSplitContainer1.ButtonSize = 100;
            this.MainSplitContainer1.ButtonTextColor = System.Drawing.SystemColors.Desktop;
            this.MainSplitContainer1.Cursor = System.Windows.Forms.Cursors.Default;
            this.MainSplitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.MainSplitContainer1.IsCollapse = false;
            this.MainSplitContainer1.Location = new System.Drawing.Point(53, 10);
            this.MainSplitContainer1.Margin = new System.Windows.Forms.Padding(4);
            this.MainSplitContainer1.Name = "MainSplitContainer1";
            // 
            // MainSplitContainer1.Panel1
            // 
            this.MainSplitContainer1.Panel1.Controls.Add(this.LeftTab1);
            // 
            // MainSplitContainer1.Panel2
            // 
            this.MainSplitContainer1.Panel2.Controls.Add(this.MainSplitContainer2);
            this.MainSplitContainer1.Panel2MinSize = 0;
            this.MainSplitContainer1.Size = new System.Drawing.Size(1494, 478);
            this.MainSplitContainer1.SplitterDistance = 380;
            this.MainSplitContainer1.SplitterType = SyroRex.WinForm.UserControls.SplitContainerType.Left;
            this.MainSplitContainer1.SplitterWidth = 13;
            this.MainSplitContainer1.TabIndex = 5;
            // 
            // LeftTab1
            // 
            this.LeftTab1.Controls.Add(this.WbsTabPage);
            this.LeftTab1.Location = new System.Drawing.Point(23, 51);
            this.LeftTab1.Margin = new System.Windows.Forms.Padding(4);
            this.LeftTab1.Name = "LeftTab1";
            this.LeftTab1.SelectedIndex = 0;
            this.LeftTab1.Size = new System.Drawing.Size(313, 258);
            this.LeftTab1.TabIndex = 0;
            // 
            // WbsTabPage
            // 
            this.WbsTabPage.Location = new System.Drawing.Point(4, 25);
            this.WbsTabPage.Margin = new System.Windows.Forms.Padding(4);
            this.WbsTabPage.Name = "WbsTabPage";
            this.WbsTabPage.Padding = new System.Windows.Forms.Padding(4);
            this.WbsTabPage.Size = new System.Drawing.Size(305, 229);
            this.WbsTabPage.TabIndex = 3;
            this.WbsTabPage.Text = "WBS工作目录";
            this.WbsTabPage.UseVisualStyleBackColor = true;
            // 
            // MainSplitContainer2
            // 
            this.MainSplitContainer2.ButtonBackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(168)))), ((int)(((byte)(236)))));
            this.MainSplitContainer2.ButtonHoverBackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(37)))), ((int)(((byte)(189)))), ((int)(((byte)(251)))));
            this.MainSplitContainer2.ButtonHoverTextColor = System.Drawing.SystemColors.Desktop;
            this.MainSplitContainer2.ButtonSize = 100;
            this.MainSplitContainer2.ButtonTextColor = System.Drawing.SystemColors.Desktop;
            this.MainSplitContainer2.Cursor = System.Windows.Forms.Cursors.Default;
            this.MainSplitContainer2.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.MainSplitContainer2.IsCollapse = false;
            this.MainSplitContainer2.Location = new System.Drawing.Point(97, 51);
            this.MainSplitContainer2.Margin = new System.Windows.Forms.Padding(4);
            this.MainSplitContainer2.Name = "MainSplitContainer2";
            // 
            // MainSplitContainer2.Panel1
            // 
            this.MainSplitContainer2.Panel1.BackColor = System.Drawing.Color.White;
            this.MainSplitContainer2.Panel1MinSize = 0;
            // 
            // MainSplitContainer2.Panel2
            // 
            this.MainSplitContainer2.Panel2.Controls.Add(this.Tab2);
            this.MainSplitContainer2.Size = new System.Drawing.Size(800, 204);
            this.MainSplitContainer2.SplitterDistance = 300;
            this.MainSplitContainer2.SplitterType = SyroRex.WinForm.UserControls.SplitContainerType.Right;
            this.MainSplitContainer2.SplitterWidth = 13;
            this.MainSplitContainer2.TabIndex = 1;
            // 
            // Tab2
            // 
            this.Tab2.Controls.Add(this.MbTabPage);
            this.Tab2.Controls.Add(this.GuiFanTabPage);
            this.Tab2.Controls.Add(this.GongLuTabPage);
            this.Tab2.Controls.Add(this.GptTabPage);
            this.Tab2.Controls.Add(this.RemarkTabPage);
            this.Tab2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Tab2.Location = new System.Drawing.Point(0, 0);
            this.Tab2.Margin = new System.Windows.Forms.Padding(4);
            this.Tab2.Name = "Tab2";
            this.Tab2.SelectedIndex = 0;
            this.Tab2.Size = new System.Drawing.Size(487, 204);
            this.Tab2.TabIndex = 0;
            // 
            // MbTabPage
            // 
            this.MbTabPage.Location = new System.Drawing.Point(4, 25);
            this.MbTabPage.Margin = new System.Windows.Forms.Padding(4);
            this.MbTabPage.Name = "MbTabPage";
            this.MbTabPage.Size = new System.Drawing.Size(479, 175);
            this.MbTabPage.TabIndex = 2;
            this.MbTabPage.Text = "模板库";
            this.MbTabPage.UseVisualStyleBackColor = true;
            // 
            // GuiFanTabPage
            // 
            this.GuiFanTabPage.Location = new System.Drawing.Point(4, 25);
            this.GuiFanTabPage.Margin = new System.Windows.Forms.Padding(4);
            this.GuiFanTabPage.Name = "GuiFanTabPage";
            this.GuiFanTabPage.Size = new System.Drawing.Size(470, 175);
            this.GuiFanTabPage.TabIndex = 0;
            this.GuiFanTabPage.Text = "规范";
            this.GuiFanTabPage.UseVisualStyleBackColor = true;
            // 
            // GongLuTabPage
            // 
            this.GongLuTabPage.Location = new System.Drawing.Point(4, 25);
            this.GongLuTabPage.Margin = new System.Windows.Forms.Padding(4);
            this.GongLuTabPage.Name = "GongLuTabPage";
            this.GongLuTabPage.Padding = new System.Windows.Forms.Padding(4);
            this.GongLuTabPage.Size = new System.Drawing.Size(470, 175);
            this.GongLuTabPage.TabIndex = 5;
            this.GongLuTabPage.Text = "设计参数";
            this.GongLuTabPage.UseVisualStyleBackColor = true;
            // 
            // GptTabPage
            // 
            this.GptTabPage.Location = new System.Drawing.Point(4, 25);
            this.GptTabPage.Margin = new System.Windows.Forms.Padding(4);
            this.GptTabPage.Name = "GptTabPage";
            this.GptTabPage.Size = new System.Drawing.Size(470, 175);
            this.GptTabPage.TabIndex = 4;
            this.GptTabPage.Text = "GPT";
            this.GptTabPage.UseVisualStyleBackColor = true;
            // 
            // RemarkTabPage
            // 
            this.RemarkTabPage.Location = new System.Drawing.Point(4, 25);
            this.RemarkTabPage.Name = "RemarkTabPage";
            this.RemarkTabPage.Size = new System.Drawing.Size(470, 175);
            this.RemarkTabPage.TabIndex = 6;
            this.RemarkTabPage.Text = "备注";
            this.RemarkTabPage.UseVisualStyleBackColor = true;
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1630, 728);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Name = "MainForm";
            this.Text = "云资料编制软件";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.Shown += new System.EventHandler(this.MainForm_Shown);
            this.panel1.ResumeLayout(false);
            this.TopTool.ResumeLayout(false);
            this.TopTool.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.MainSplitContainer1.Panel1.ResumeLayout(false);
            this.MainSplitContainer1.Panel2.ResumeLayout(false);
            this.MainSplitContainer1.ResumeLayout(false);
            this.LeftTab1.ResumeLayout(false);
            this.MainSplitContainer2.Panel2.ResumeLayout(false);
            this.MainSplitContainer2.ResumeLayout(false);
            this.Tab2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.ToolStrip TopTool;
        private System.Windows.Forms.ToolStripButton TopToolProjectInfoButton;
        private System.Windows.Forms.ToolStripButton ChangeProjectMenu;
        private System.Windows.Forms.ToolStripButton AppSettingTopMenu;
        private System.Windows.Forms.ToolStripButton SelfMbManageToolButton;
        private System.Windows.Forms.ToolStripButton GotoHeLiiToolButton;
        private System.Windows.Forms.ToolStripButton GotoLzzxButton;
        private System.Windows.Forms.ToolStripButton GotoCloudToolButton;
        private System.Windows.Forms.ToolStripButton GotoChartsButton;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton TopToolYuanShiButton;
        private System.Windows.Forms.ToolStripButton TopToolBaoYanButton;
        private System.Windows.Forms.ToolStripButton TopToolCollectButton;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator8;
        private System.Windows.Forms.ToolStripDropDownButton CellSettingToolButton;
        private System.Windows.Forms.ToolStripMenuItem JianCellSettingToolButton;
        private System.Windows.Forms.ToolStripMenuItem JianTFCellSettingToolButton;
        private System.Windows.Forms.ToolStripMenuItem GongLuBaoGaoDangCellSettingToolButton;
        private System.Windows.Forms.ToolStripMenuItem GongLuPingDingBiaoCellSettingToolButton;
        private System.Windows.Forms.ToolStripMenuItem RandomSettingMenuItem;
        private System.Windows.Forms.ToolStripMenuItem RandomSetting2MenuItem;
        private System.Windows.Forms.ToolStripMenuItem PZHGLSettingsMenuItem;
        private System.Windows.Forms.ToolStripMenuItem HiddenEngineeringSettingsMenuItem;
        private System.Windows.Forms.ToolStripMenuItem CellVarManagerMenuItem;
        private System.Windows.Forms.ToolStripMenuItem TopMenuOfSystemOfDefaultProjectInfo;
        private System.Windows.Forms.ToolStripButton TopToolRandomButton;
        private System.Windows.Forms.ToolStripButton TopToolTestButton;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator9;
        private System.Windows.Forms.ToolStripButton CutImageToolButton;
        private System.Windows.Forms.ToolStripButton InsertCharToolButton;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
        private System.Windows.Forms.ToolStripButton TopToolPrintButton;
        private System.Windows.Forms.ToolStripButton TopToolPrintPreviewButton;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripButton ElectronicRecordButton;
        private System.Windows.Forms.ToolStripButton BuyTopMenu;
        private System.Windows.Forms.ToolStripButton ServiceTopMenu;
        private System.Windows.Forms.ToolStripDropDownButton ChmTopMenu;
        private System.Windows.Forms.ToolStripMenuItem btnService;
        private System.Windows.Forms.ToolStripMenuItem btnChm;
        private System.Windows.Forms.ToolStripMenuItem btnVideo;
        private System.Windows.Forms.ToolStripButton TopToolExitButton;
        private System.Windows.Forms.ToolStripButton toolStripButton1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.Panel panel2;
        private SyroRex.WinForm.UserControls.SplitContainer MainSplitContainer1;
        private System.Windows.Forms.TabControl LeftTab1;
        private System.Windows.Forms.TabPage WbsTabPage;
        private SyroRex.WinForm.UserControls.SplitContainer MainSplitContainer2;
        private System.Windows.Forms.TabControl Tab2;
        private System.Windows.Forms.TabPage GptTabPage;
        private System.Windows.Forms.TabPage GuiFanTabPage;
        private System.Windows.Forms.TabPage MbTabPage;
        private System.Windows.Forms.TabPage GongLuTabPage;
        private System.Windows.Forms.ToolStripButton SearchButton;
        private System.Windows.Forms.TabPage RemarkTabPage;
    }
}
