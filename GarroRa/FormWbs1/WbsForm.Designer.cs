using System.Windows.Forms;
using SyroRex.WinForm.UserControls;

namespace GarroRa.FormWbs1
{
    partial class WbsForm : Form
    {

        private ImageList TreeViewNodeImageList;
        private ToolStrip TopTool;
        private ToolStripButton RefreshToolButton;
        private ToolStripMenuItem toolStripMenuItem1;
        private Panel WbsPanel;
        private WbsTreeView WbsTreeView;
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
