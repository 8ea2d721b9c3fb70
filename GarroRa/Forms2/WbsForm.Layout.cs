/*
 * Builds the designer layout for the WBS form: a toolbar and a tree view with a node context menu
 * and image list, each event wired to a handler on the form. It also declares nested helpers:
 * node-name and info-id string constants, a settings holder for creating info, and a jian item
 * model that reads values out of an AxCell sheet.
 */
using AxCELL50LibU;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using NPOI.XSSF.UserModel;
using NortaNia;
using SyroRex;
using SyroRex.Bus;
using SyroRex.Delegates;
using SyroRex.Models;
using SyroRex.Utils;
using SyroRex.WinForm.UserControls;
using BraroRia;
using BraroRia.Commands.Collects;
using BraroRia.Formulas;
using BraroRia.Links;
using BraroRia.Models;
using GarroRa.Commands2.Commons;
using GarroRa.Commands2.Mains;
using GarroRa.Commands2.WbsForms;
using GarroRa.Events2.InfoDatas;
using GarroRa.Events2.Projects;
using GarroRa.Models;
using NYCCPApp.Properties;
using Spring.Context;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Web;
using System.Windows.Forms;

namespace GarroRa.Forms2
{
    public partial class WbsForm : Form,
		ICommandHandler<ShowCurrentNodePropertyEditCommand>,
        ICommandHandler<CreateInfoCommand>,
        ICommandHandler<ShowBuildBaoYanCommand>,
        ICommandHandler<ShowBuildYuanShiCommand>,
        ICommandHandler<ShowBuildCollectionCommand>,
        ICommandHandler<GetQrCodeContentCommand>,
        ICommandHandler<ShowWbsSelectorCommand>,
        ICommandHandler<ShowUnitProjectSelectCommand>,
        ICommandHandler<PrintCommand>,
		ICommandHandler<OpenUnitProjectInfoCommand>,
		ICommandHandler<ReplacePrimaryTableCellContentCommand>,
		IEventHandler<ChangeUnitProjectEvent>,
		IEventHandler<UpdateInfoStateEvent>
    {
		/// <summary>
		/// Layout is suspended on the toolbar, panel, menu and form before properties are set and
		/// resumed at the end, so layout runs once rather than after every change.
		/// </summary>
		private void InitializeComponent()
		{
			components = new Container();
			ComponentResourceManager resources = new ComponentResourceManager(typeof(WbsForm));
			WbsTool = new ToolStrip();
			OpenUnitProjectButton = new ToolStripButton();
			toolStripSeparator4 = new ToolStripSeparator();
			ExpandButton = new ToolStripButton();
			CollapseButton = new ToolStripButton();
			toolStripSeparator3 = new ToolStripSeparator();
			UpButton = new ToolStripButton();
			DownButton = new ToolStripButton();
			LeftButton = new ToolStripButton();
			RightButton = new ToolStripButton();
			ToolStripSeparator = new ToolStripSeparator();
			ReloadButton = new ToolStripButton();
			panel2 = new Panel();
			WbsTreeView = new MyTreeView();
			NodeMenu = new ContextMenuStrip(components);
			AddFoldersMenu = new ToolStripMenuItem();
			QuickyCopyMenuItem = new ToolStripMenuItem();
			toolStripSeparator2 = new ToolStripSeparator();
			CollectionMenu = new ToolStripMenuItem();
			CreateBaoYanMenu = new ToolStripMenuItem();
			CreateYuanShiMenu = new ToolStripMenuItem();
			MoreMenuItem = new ToolStripMenuItem();
			CreateBaoYanOfSameLevelMenu = new ToolStripMenuItem();
			CreateBaoYanOfFolderNodesMenu = new ToolStripMenuItem();
			DeleteBaoMenuItem = new ToolStripMenuItem();
			DeleteBaoYanOfFolderNodesMenu = new ToolStripMenuItem();
			toolStripSeparator5 = new ToolStripSeparator();
			CreateYuanOfSameLevelMenu = new ToolStripMenuItem();
			CreateYuanOfFolderNodesMenu = new ToolStripMenuItem();
			DeleteYuanMenuItem = new ToolStripMenuItem();
			DeleteYuanOfFolderNodesMenu = new ToolStripMenuItem();
			toolStripSeparator1 = new ToolStripSeparator();
			CopyMenuItem = new ToolStripMenuItem();
			CutMenuItem = new ToolStripMenuItem();
			PasteMenuItem = new ToolStripMenuItem();
			Separator2 = new ToolStripSeparator();
			OutputMenuItem = new ToolStripMenuItem();
			OutputPdfMenuItem = new ToolStripMenuItem();
			OutputExcelMenuItem = new ToolStripMenuItem();
			AddLiToSpaceMenu = new ToolStripMenuItem();
			RenameMenu = new ToolStripMenuItem();
			DeleteMenu = new ToolStripMenuItem();
			toolStripSeparator6 = new ToolStripSeparator();
			ChangeUnitProjectMenuItem = new ToolStripMenuItem();
			NodeImageList = new ImageList(components);
			InfoSubmitSignMenuItem = new ToolStripMenuItem();
			InfoSubmitFileMenuItem = new ToolStripMenuItem();
			WbsTool.SuspendLayout();
			panel2.SuspendLayout();
			NodeMenu.SuspendLayout();
			this.SuspendLayout();
			// 
			// WbsTool
			// 
			WbsTool.GripStyle = ToolStripGripStyle.Hidden;
			WbsTool.ImageScalingSize = new Size(20, 20);
			WbsTool.Items.AddRange(new ToolStripItem[] { OpenUnitProjectButton, toolStripSeparator4, ExpandButton, CollapseButton, toolStripSeparator3, UpButton, DownButton, LeftButton, RightButton, ToolStripSeparator, ReloadButton });
			WbsTool.Location = new Point(0, 0);
			WbsTool.Name = "WbsTool";
			WbsTool.Size = new Size(328, 27);
			WbsTool.TabIndex = 2;
			WbsTool.Text = "toolStrip1";
			// 
			// OpenUnitProjectButton
			// 
			OpenUnitProjectButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
			OpenUnitProjectButton.Image = Resources.top_panel_open;
			OpenUnitProjectButton.ImageTransparentColor = Color.Magenta;
			OpenUnitProjectButton.Name = "OpenUnitProjectButton";
			OpenUnitProjectButton.Size = new Size(24, 24);
			OpenUnitProjectButton.Text = "切换单位工程";
			OpenUnitProjectButton.Click += new EventHandler(OpenUnitProjectButton_Click);
			// 
			// toolStripSeparator4
			// 
			toolStripSeparator4.Name = "toolStripSeparator4";
			toolStripSeparator4.Size = new Size(6, 27);
			// 
			// ExpandButton
			// 
			ExpandButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
			ExpandButton.Image = (Image)resources.GetObject("ExpandButton.Image");
			ExpandButton.ImageTransparentColor = Color.Magenta;
			ExpandButton.Name = "ExpandButton";
			ExpandButton.Size = new Size(24, 24);
			ExpandButton.Text = "展开节点";
			ExpandButton.Click += new EventHandler(ExpandButton_Click);
			// 
			// CollapseButton
			// 
			CollapseButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
			CollapseButton.Image = (Image)resources.GetObject("CollapseButton.Image");
			CollapseButton.ImageTransparentColor = Color.Magenta;
			CollapseButton.Name = "CollapseButton";
			CollapseButton.Size = new Size(24, 24);
			CollapseButton.Text = "折叠节点";
			CollapseButton.Click += new EventHandler(CollapseButton_Click);
			// 
			// toolStripSeparator3
			// 
			toolStripSeparator3.Name = "toolStripSeparator3";
			toolStripSeparator3.Size = new Size(6, 27);
			// 
			// UpButton
			// 
			UpButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
			UpButton.Image = Resources.arrow_upward;
			UpButton.ImageTransparentColor = Color.Magenta;
			UpButton.Name = "UpButton";
			UpButton.Size = new Size(24, 24);
			UpButton.Text = "上移节点";
			UpButton.Click += new EventHandler(UpButton_Click);
			// 
			// DownButton
			// 
			DownButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
			DownButton.Image = Resources.arrow_downward;
			DownButton.ImageTransparentColor = Color.Magenta;
			DownButton.Name = "DownButton";
			DownButton.Size = new Size(24, 24);
			DownButton.Text = "下移节点";
			DownButton.Click += new EventHandler(DownButton_Click);
			// 
			// LeftButton
			// 
			LeftButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
			LeftButton.Image = Resources.arrow_back;
			LeftButton.ImageTransparentColor = Color.Magenta;
			LeftButton.Name = "LeftButton";
			LeftButton.Size = new Size(24, 24);
			LeftButton.Text = "左移节点";
			LeftButton.Click += new EventHandler(LeftButton_Click);
			// 
			// RightButton
			// 
			RightButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
			RightButton.Image = Resources.arrow_forward;
			RightButton.ImageTransparentColor = Color.Magenta;
			RightButton.Name = "RightButton";
			RightButton.Size = new Size(24, 24);
			RightButton.Text = "右移节点";
			RightButton.Click += new EventHandler(RightButton_Click);
			// 
			// ToolStripSeparator
			// 
			ToolStripSeparator.Name = "ToolStripSeparator";
			ToolStripSeparator.Size = new Size(6, 27);
			// 
			// ReloadButton
			// 
			ReloadButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
			ReloadButton.Image = (Image)resources.GetObject("ReloadButton.Image");
			ReloadButton.ImageTransparentColor = Color.Magenta;
			ReloadButton.Name = "ReloadButton";
			ReloadButton.Size = new Size(24, 24);
			ReloadButton.Text = "重新加载数据";
			ReloadButton.Click += new EventHandler(ReloadButton_Click);
			// 
			// panel2
			// 
			panel2.Controls.Add(WbsTreeView);
			panel2.Dock = DockStyle.Fill;
			panel2.Location = new Point(0, 27);
			panel2.Name = "panel2";
			panel2.Size = new Size(328, 306);
			panel2.TabIndex = 10;
			// 
			// WbsTreeView
			// 
			WbsTreeView.ContextMenuStrip = NodeMenu;
			WbsTreeView.CurrentNodeBackColor = SystemColors.Highlight;
			WbsTreeView.CurrentNodeFontStyle = FontStyle.Regular;
			WbsTreeView.DrawMode = TreeViewDrawMode.OwnerDrawText;
			WbsTreeView.HideSelection = false;
			WbsTreeView.ImageIndex = 0;
			WbsTreeView.ImageList = NodeImageList;
			WbsTreeView.Location = new Point(88, 102);
			WbsTreeView.Name = "WbsTreeView";
			WbsTreeView.SelectedImageIndex = 0;
			WbsTreeView.Size = new Size(162, 156);
			WbsTreeView.TabIndex = 6;
			WbsTreeView.TreeNodeDoubleClick += new MyTreeView.TreeNodeDoubleClickHandle(WbsTreeView_TreeNodeDoubleClick);
			WbsTreeView.TreeNodeChanged += new MyTreeView.TreeNodeChangedHandle(WbsTreeView_TreeNodeChanged);
			// 
			// NodeMenu
			// 
			NodeMenu.ImageScalingSize = new Size(20, 20);
			NodeMenu.Items.AddRange(new ToolStripItem[] { AddFoldersMenu, QuickyCopyMenuItem, toolStripSeparator2, CollectionMenu, CreateBaoYanMenu, CreateYuanShiMenu, MoreMenuItem, toolStripSeparator1, CopyMenuItem, CutMenuItem, PasteMenuItem, Separator2, OutputMenuItem, InfoSubmitFileMenuItem, InfoSubmitSignMenuItem, AddLiToSpaceMenu, RenameMenu, DeleteMenu, toolStripSeparator6, ChangeUnitProjectMenuItem });
			NodeMenu.Name = "ProjectContextMenuStrip";
			NodeMenu.Size = new Size(185, 466);
			NodeMenu.Closed += new ToolStripDropDownClosedEventHandler(NodeMenu_Closed);
			NodeMenu.Opening += new CancelEventHandler(NodeMenu_Opening);
			// 
			// AddFoldersMenu
			// 
			AddFoldersMenu.Image = Resources.create_new_folder;
			AddFoldersMenu.Name = "AddFoldersMenu";
			AddFoldersMenu.Size = new Size(184, 26);
			AddFoldersMenu.Text = "新建目录";
			AddFoldersMenu.Click += new EventHandler(AddFoldersMenu_Click);
			// 
			// QuickyCopyMenuItem
			// 
			QuickyCopyMenuItem.Image = Resources.library_add;
			QuickyCopyMenuItem.Name = "QuickyCopyMenuItem";
			QuickyCopyMenuItem.Size = new Size(184, 26);
			QuickyCopyMenuItem.Text = "快增加";
			QuickyCopyMenuItem.Click += new EventHandler(QuickyCopyMenuItem_Click);
			// 
			// toolStripSeparator2
			// 
			toolStripSeparator2.Name = "toolStripSeparator2";
			toolStripSeparator2.Size = new Size(181, 6);
			// 
			// CollectionMenu
			// 
			CollectionMenu.Image = (Image)resources.GetObject("CollectionMenu.Image");
			CollectionMenu.Name = "CollectionMenu";
			CollectionMenu.Size = new Size(184, 26);
			CollectionMenu.Text = "生成汇总";
			CollectionMenu.Click += new EventHandler(CollectionMenu_Click);
			// 
			// CreateBaoYanMenu
			// 
			CreateBaoYanMenu.Image = (Image)resources.GetObject("CreateBaoYanMenu.Image");
			CreateBaoYanMenu.Name = "CreateBaoYanMenu";
			CreateBaoYanMenu.Size = new Size(184, 26);
			CreateBaoYanMenu.Text = "生成报验单";
			CreateBaoYanMenu.Click += new EventHandler(CreateBaoYanMenu_Click);
			// 
			// CreateYuanShiMenu
			// 
			CreateYuanShiMenu.Image = (Image)resources.GetObject("CreateYuanShiMenu.Image");
			CreateYuanShiMenu.Name = "CreateYuanShiMenu";
			CreateYuanShiMenu.Size = new Size(184, 26);
			CreateYuanShiMenu.Text = "生成原始记录";
			CreateYuanShiMenu.Click += new EventHandler(CreateYuanShiMenu_Click);
			// 
			// MoreMenuItem
			// 
			MoreMenuItem.DropDownItems.AddRange(new ToolStripItem[] { CreateBaoYanOfSameLevelMenu, CreateBaoYanOfFolderNodesMenu, DeleteBaoMenuItem, DeleteBaoYanOfFolderNodesMenu, toolStripSeparator5, CreateYuanOfSameLevelMenu, CreateYuanOfFolderNodesMenu, DeleteYuanMenuItem, DeleteYuanOfFolderNodesMenu });
			MoreMenuItem.Image = Resources.read_more;
			MoreMenuItem.Name = "MoreMenuItem";
			MoreMenuItem.Size = new Size(184, 26);
			MoreMenuItem.Text = "更多操作";
			// 
			// CreateBaoYanOfSameLevelMenu
			// 
			CreateBaoYanOfSameLevelMenu.Name = "CreateBaoYanOfSameLevelMenu";
			CreateBaoYanOfSameLevelMenu.Size = new Size(172, 22);
			CreateBaoYanOfSameLevelMenu.Text = "同级生成报验单";
			CreateBaoYanOfSameLevelMenu.Click += new EventHandler(CreateBaoYanOfSameLevelMenu_Click);
			// 
			// CreateBaoYanOfFolderNodesMenu
			// 
			CreateBaoYanOfFolderNodesMenu.Name = "CreateBaoYanOfFolderNodesMenu";
			CreateBaoYanOfFolderNodesMenu.Size = new Size(172, 22);
			CreateBaoYanOfFolderNodesMenu.Text = "批量生成报验单";
			CreateBaoYanOfFolderNodesMenu.Click += new EventHandler(CreateBaoYanOfFolderNodesMenu_Click);
			// 
			// DeleteBaoMenuItem
			// 
			DeleteBaoMenuItem.Name = "DeleteBaoMenuItem";
			DeleteBaoMenuItem.Size = new Size(172, 22);
			DeleteBaoMenuItem.Text = "清除报验单";
			DeleteBaoMenuItem.Click += new EventHandler(DeleteBaoMenuItem_Click);
			// 
			// DeleteBaoYanOfFolderNodesMenu
			// 
			DeleteBaoYanOfFolderNodesMenu.Name = "DeleteBaoYanOfFolderNodesMenu";
			DeleteBaoYanOfFolderNodesMenu.Size = new Size(172, 22);
			DeleteBaoYanOfFolderNodesMenu.Text = "批量清除报验单";
			DeleteBaoYanOfFolderNodesMenu.Click += new EventHandler(DeleteBaoYanOfFolderNodesMenu_Click);
			// 
			// toolStripSeparator5
			// 
			toolStripSeparator5.Name = "toolStripSeparator5";
			toolStripSeparator5.Size = new Size(169, 6);
			// 
			// CreateYuanOfSameLevelMenu
			// 
			CreateYuanOfSameLevelMenu.Name = "CreateYuanOfSameLevelMenu";
			CreateYuanOfSameLevelMenu.Size = new Size(172, 22);
			CreateYuanOfSameLevelMenu.Text = "同级生成原始记录";
			CreateYuanOfSameLevelMenu.Click += new EventHandler(CreateYuanOfSameLevelMenu_Click);
			// 
			// CreateYuanOfFolderNodesMenu
			// 
			CreateYuanOfFolderNodesMenu.Name = "CreateYuanOfFolderNodesMenu";
			CreateYuanOfFolderNodesMenu.Size = new Size(172, 22);
			CreateYuanOfFolderNodesMenu.Text = "批量生成原始记录";
			CreateYuanOfFolderNodesMenu.Click += new EventHandler(CreateYuanOfFolderNodesMenu_Click);
			// 
			// DeleteYuanMenuItem
			// 
			DeleteYuanMenuItem.Name = "DeleteYuanMenuItem";
			DeleteYuanMenuItem.Size = new Size(172, 22);
			DeleteYuanMenuItem.Text = "清除原始记录";
			DeleteYuanMenuItem.Click += new EventHandler(DeleteYuanMenuItem_Click);
			// 
			// DeleteYuanOfFolderNodesMenu
			// 
			DeleteYuanOfFolderNodesMenu.Name = "DeleteYuanOfFolderNodesMenu";
			DeleteYuanOfFolderNodesMenu.Size = new Size(172, 22);
			DeleteYuanOfFolderNodesMenu.Text = "批量清除原始记录";
			DeleteYuanOfFolderNodesMenu.Click += new EventHandler(DeleteYuanOfFolderNodesMenu_Click);
			// 
			// toolStripSeparator1
			// 
			toolStripSeparator1.Name = "toolStripSeparator1";
			toolStripSeparator1.Size = new Size(181, 6);
			// 
			// CopyMenuItem
			// 
			CopyMenuItem.Image = Resources.content_copy;
			CopyMenuItem.Name = "CopyMenuItem";
			CopyMenuItem.ShortcutKeys = Keys.Control | Keys.C;
			CopyMenuItem.Size = new Size(184, 26);
			CopyMenuItem.Text = "复制";
			CopyMenuItem.Click += new EventHandler(CopyMenuItem_Click);
			// 
			// CutMenuItem
			// 
			CutMenuItem.Image = Resources.content_cut;
			CutMenuItem.Name = "CutMenuItem";
			CutMenuItem.ShortcutKeys = Keys.Control | Keys.X;
			CutMenuItem.Size = new Size(184, 26);
			CutMenuItem.Text = "剪切";
			CutMenuItem.Click += new EventHandler(CutMenuItem_Click);
			// 
			// PasteMenuItem
			// 
			PasteMenuItem.Image = Resources.content_paste;
			PasteMenuItem.Name = "PasteMenuItem";
			PasteMenuItem.ShortcutKeys = Keys.Control | Keys.V;
			PasteMenuItem.Size = new Size(184, 26);
			PasteMenuItem.Text = "粘贴";
			PasteMenuItem.Click += new EventHandler(PasteMenuItem_Click);
			// 
			// Separator2
			// 
			Separator2.Name = "Separator2";
			Separator2.Size = new Size(181, 6);
			// 
			// OutputMenuItem
			// 
			OutputMenuItem.DropDownItems.AddRange(new ToolStripItem[] { OutputPdfMenuItem, OutputExcelMenuItem });
			OutputMenuItem.Image = Resources.share_windows;
			OutputMenuItem.Name = "OutputMenuItem";
			OutputMenuItem.Size = new Size(184, 26);
			OutputMenuItem.Text = "导出";
			// 
			// OutputPdfMenuItem
			// 
			OutputPdfMenuItem.Name = "OutputPdfMenuItem";
			OutputPdfMenuItem.Size = new Size(129, 22);
			OutputPdfMenuItem.Text = "导出Pdf";
			OutputPdfMenuItem.Click += new EventHandler(OutputPdfMenuItem_Click);
			// 
			// OutputExcelMenuItem
			// 
			OutputExcelMenuItem.Name = "OutputExcelMenuItem";
			OutputExcelMenuItem.Size = new Size(129, 22);
			OutputExcelMenuItem.Text = "导出Excel";
			OutputExcelMenuItem.Click += new EventHandler(OutputExcelMenuItem_Click);
			// 
			// AddLiToSpaceMenu
			// 
			AddLiToSpaceMenu.Name = "AddLiToSpaceMenu";
			AddLiToSpaceMenu.Size = new Size(184, 26);
			AddLiToSpaceMenu.Text = "上传空间示例";
			AddLiToSpaceMenu.Click += new EventHandler(AddLiToSpaceMenu_Click);
			// 
			// RenameMenu
			// 
			RenameMenu.Image = Resources.edit;
			RenameMenu.Name = "RenameMenu";
			RenameMenu.ShortcutKeys = Keys.F2;
			RenameMenu.Size = new Size(184, 26);
			RenameMenu.Text = "重命名";
			RenameMenu.Click += new EventHandler(RenameMenu_Click);
			// 
			// DeleteMenu
			// 
			DeleteMenu.Image = Resources.delete;
			DeleteMenu.Name = "DeleteMenu";
			DeleteMenu.ShortcutKeys = Keys.Delete;
			DeleteMenu.Size = new Size(184, 26);
			DeleteMenu.Text = "删除";
			DeleteMenu.Click += new EventHandler(DeleteMenu_Click);
			// 
			// toolStripSeparator6
			// 
			toolStripSeparator6.Name = "toolStripSeparator6";
			toolStripSeparator6.Size = new Size(181, 6);
			// 
			// ChangeUnitProjectMenuItem
			// 
			ChangeUnitProjectMenuItem.Image = Resources.top_panel_open;
			ChangeUnitProjectMenuItem.Name = "ChangeUnitProjectMenuItem";
			ChangeUnitProjectMenuItem.Size = new Size(184, 26);
			ChangeUnitProjectMenuItem.Text = "切换单位工程";
			ChangeUnitProjectMenuItem.Click += new EventHandler(ChangeUnitProjectMenuItem_Click);
			// 
			// NodeImageList
			// 
			NodeImageList.ImageStream = (ImageListStreamer)resources.GetObject("NodeImageList.ImageStream");
			NodeImageList.TransparentColor = Color.Transparent;
			NodeImageList.Images.SetKeyName(0, "Bu");
			NodeImageList.Images.SetKeyName(1, "Zhi");
			NodeImageList.Images.SetKeyName(2, "Xiang");
			NodeImageList.Images.SetKeyName(3, "Jian");
			NodeImageList.Images.SetKeyName(4, "Shi");
			NodeImageList.Images.SetKeyName(5, "Folder1");
			NodeImageList.Images.SetKeyName(6, "Mb1");
			NodeImageList.Images.SetKeyName(7, "Mb");
			NodeImageList.Images.SetKeyName(8, "Folder");
			NodeImageList.Images.SetKeyName(9, "SelfBu");
			NodeImageList.Images.SetKeyName(10, "SelfZhi");
			NodeImageList.Images.SetKeyName(11, "SelfXiang");
			NodeImageList.Images.SetKeyName(12, "SelfShi");
			NodeImageList.Images.SetKeyName(13, "SelfJian");
			// 
			// InfoSubmitSignMenuItem
			// 
			InfoSubmitSignMenuItem.Image = Resources.approval;
			InfoSubmitSignMenuItem.Name = "InfoSubmitSignMenuItem";
			InfoSubmitSignMenuItem.Size = new Size(184, 26);
			InfoSubmitSignMenuItem.Text = "提交签章";
			InfoSubmitSignMenuItem.Click += new EventHandler(InfoSubmitSignMenuItem_Click);
			// 
			// InfoSubmitFileMenuItem
			// 
			InfoSubmitFileMenuItem.Image = Resources.send;
			InfoSubmitFileMenuItem.Name = "InfoSubmitFileMenuItem";
			InfoSubmitFileMenuItem.Size = new Size(184, 26);
			InfoSubmitFileMenuItem.Text = "提交文件";
			InfoSubmitFileMenuItem.Click += new EventHandler(InfoSubmitFileMenuItem_Click);
			// 
			// WbsForm
			// 
			this.AutoScaleDimensions = new SizeF(6F, 12F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new Size(328, 333);
			this.Controls.Add(panel2);
			this.Controls.Add(WbsTool);
			this.Margin = new Padding(2, 2, 2, 2);
			this.Name = "WbsForm";
			this.Text = "WbsForm";
			this.FormClosing += new FormClosingEventHandler(WbsForm_FormClosing);
			this.Shown += new EventHandler(WbsForm_Shown);
			WbsTool.ResumeLayout(false);
			WbsTool.PerformLayout();
			panel2.ResumeLayout(false);
			NodeMenu.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		class NodeNames
		{
			public const string UnitProject = "UnitProject";

			/// <summary>
			/// Builds a node key from its id, for example 42 becomes "node_42".
			/// </summary>
			public static string GetNode(long nodeId) => $"node_{nodeId}";
		}

		class CenterInfoIds
		{
			public const string Table = "table";
			public const string YuanShi = "yuanShi";
			public const string BaoYan = "baoYan";
			public const string Page = "page";
			public const string Detail = "detail";
			public const string ResultAttachment = "resultAttachment";
		}

		/// <summary>
		/// Holds the options that steer info creation, including an optional random-filling range
		/// type.
		/// </summary>
		class CreateInfoSetting
		{
			public bool FillAllProjectInfo { get; set; }
			public bool IsRefresh { get; set; }
			public bool IsCopyResourceTable { get; set; }
			public RandomFillingRangeType? RandomFillingRangeType { get; set; }
			public bool CopyBaoYan { get; set; }
			public bool CopyYuanShi { get; set; }
		}

		partial class JianItemModel : XiangCollectCommand.JianItemModel
		{
			InfoModel _info;
			XFunc<byte[]> _getCellContent;
			XFunc<string> _getInfoTableNameFunc;
			XFunc<string> _getInfoTableNumberFunc;
			string _capacity;
			double? _passRate;
			bool _cellDataLoaded;
			string _partName;

			/// <summary>
			/// Tries three cell variables in turn, trimming whitespace and all trailing '%'
			/// characters, and returns the first that parses as a double. For example "95.5%"
			/// yields 95.5. If none parse, it returns null.
			/// </summary>
			double? GetAveragePassRateOnCell(AxCell cell)
			{
				string s = StringUtils.Trim(CellUtils.GetCellStringByCellVar(cell, "平均合格率[]"))
					?.TrimEnd("%".ToCharArray());
				double d;
				if (double.TryParse(s, out d))
					return d;

				s = StringUtils.Trim(CellUtils.GetCellStringByCellVar(cell, "平均合格率[位置标记]"))
					?.TrimEnd("%".ToCharArray());
				if (double.TryParse(s, out d))
					return d;

				s = StringUtils.Trim(CellUtils.GetCellStringByCellVar(cell, "平均合格率位置[0]"))
					?.TrimEnd("%".ToCharArray());
				if (double.TryParse(s, out d))
					return d;
				return null;
			}

			/// <summary>
			/// Returns the cell text at the position of the first link whose Note is "e3", or null
			/// when no link matches.
			/// </summary>
			string GetPartName(AxCell cell)
			{
				var linkModels = LinkUtils.GetCellLinkModels(cell);
				foreach (var linkModel in linkModels)
				{
					if (linkModel.Note == "e3")
					{
						var result = CellUtils.GetCellString(cell, linkModel.GetPosition());
						return result;
					}
				}

				return null;
			}
		}
	}

}
