/*
 * Shows a tree of print nodes with checkboxes and exports each checked table node as XML and PDF.
 * The tree is built from the PrintNodeModel list when the dialog is first shown. The selection
 * buttons and the context menu both call the same SelectChild, SelectLevel and SelectAll helpers,
 * and UpdateSelectButtonStatus enables them for the current node. One export writes an XML and a
 * PDF per table into folders that mirror the tree's ancestors. The other writes a single merged
 * PDF and a single merged XML named by timestamp. Both exports load each table into a cell, set
 * shared template values, build the XML and then export the PDF.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Windows.Forms;
using AxCELL50LibU;
using NortaNia;
using SyroRex.Bus;
using SyroRex.Delegates;
using SyroRex.Exceptions;
using SyroRex.Extensions;
using SyroRex.Logging;
using SyroRex.Utils;
using SyroRex.WinForm.Dialogs;
using SyroRex.WinForm.Forms;
using BraroRia.Utils;
using GarroRa.Commands.AppSettings;
using GarroRa.Models;

namespace GarroRa.Forms.Common
{
    /// <summary>
    /// 导出XML窗体
    /// </summary>
    public partial class ExportXmlDialog : DialogBase
    {
        #region 字段
        /// <summary>
        /// 命令发送器
        /// </summary>
        private ICommandSender _commandSender;
        /// <summary>
        /// 事件发布器
        /// </summary>
        private IEventPublisher _eventPublisher;
        /// <summary>
        /// 日志工厂
        /// </summary>
        private ILogFactory _logFactory;
        /// <summary>
        /// 打印任务节点列表
        /// </summary>
        private List<PrintNodeModel> _infos;
        /// <summary>
        /// Ids of nodes that start out checked; a node is checked when its Id is in this list.
        /// </summary>
        private List<string> _checkedIds;
        /// <summary>
        /// Returns the XML template for a node's XmlTemplateId; its result is passed to
        /// TemplateUtils.Build.
        /// </summary>
        private XFunc<string, long> _getXmlTemplateFunc;
        /// <summary>
        /// Maps a node's SerialNumber to the number written as ZLSXH.
        /// </summary>
        private XFunc<int, long> _getInfoSerialNumberFunc;
        #endregion

        #region 构造函数
        /// <summary>
        /// 初始化一个导出XML窗体
        /// </summary>
        /// <param name="commandSender"></param>
        /// <param name="eventPublisher"></param>
        /// <param name="logFactory"></param>
        /// <param name="infos"></param>
        /// <param name="getXmlTemplateFunc"></param>
        public ExportXmlDialog(ICommandSender commandSender, IEventPublisher eventPublisher, ILogFactory logFactory, List<PrintNodeModel> infos, List<string> checkedIds, XFunc<string, long> getXmlTemplateFunc, XFunc<int, long> getInfoSerialNumberFunc)
        {
            // The fields are stored before InitializeComponent, so nothing in the designer code
            // can see them unset.
            _commandSender = commandSender;
            _eventPublisher = eventPublisher;
            _logFactory = logFactory;
            _infos = infos;
            // A null list becomes empty so the Contains calls during binding always work.
            _checkedIds = checkedIds ?? new List<string>();
            _getXmlTemplateFunc = getXmlTemplateFunc;
            _getInfoSerialNumberFunc = getInfoSerialNumberFunc;
            InitializeComponent();

            // Turns on help for the form; OnHelpButtonClicked below cancels the default help
            // request.
            this.helpProvider1.SetShowHelp(this, true);

            // Set after InitializeComponent, so this 800x500 outer size replaces the designer's
            // 784x461 client size.
            this.Width = 800;
            this.Height = 500;
        }
        #endregion

        #region 方法

        /// <summary>
        /// Rebuilds the tree from _infos. It adds one root per entry and recurses through
        /// BindProjectTree2 for children, expanding each node after its subtree is built. Each step
        /// that touches controls goes through Invoke.
        /// </summary>
        private void BindProjectTree()
        {
            this.Invoke(() =>
            {
                ProjectTreeListView.Nodes.Clear();
                // The tree stays hidden while nodes are added and is shown again at the end of the
                // method.
                ProjectTreeListView.Visible = false;
            });
            foreach (var tempPrintNode in _infos)
            {
                var prefixTreeItem = this.Invoke(() =>
                {
                    var tv = new TreeNode(tempPrintNode.Title)
                    {
                        Tag = tempPrintNode,
                        Name = "xml_" + tempPrintNode.Id,
                    };
                    {
                        // A table without TableType falls back to Shi, and every non-table uses
                        // Folder. The key should name an image in TreeViewNodeImageList.
                        var imageKey = tempPrintNode.IsTable ? (tempPrintNode.TableType ?? MbNodeType.Shi).ToString() : MbNodeType.Folder.ToString();
                        tv.ImageKey = imageKey;
                        tv.SelectedImageKey = imageKey;
                    }
                    // Initial check state comes only from _checkedIds; a parent's state is not
                    // pushed to its children here.
                    tv.Checked = _checkedIds.Contains(tempPrintNode.Id);
                    ProjectTreeListView.Nodes.Add(tv);
                    return tv;
                });
                // The null-conditional check means a null or empty ChildNodes leaves the node as a
                // leaf.
                if (tempPrintNode.ChildNodes?.Count > 0)
                {
                    BindProjectTree2(prefixTreeItem, tempPrintNode);
                }
                //树展开
                this.Invoke(() =>
                {
                    prefixTreeItem.Expand();
                });
            }
            this.Invoke(() =>
            {
                ProjectTreeListView.Visible = true;
            });
        }

        /// <summary>
        /// Recursive helper that adds every child of parentPrintNode under treeItem, using the same
        /// image, name and check rules as the roots.
        /// </summary>
        private void BindProjectTree2(TreeNode treeItem, PrintNodeModel parentPrintNode)
        {
            foreach (var tempPrintNode in parentPrintNode.ChildNodes)
            {
                var tempTreeItem = this.Invoke(() =>
                {
                    var tv = new TreeNode(tempPrintNode.Title)
                    {
                        Tag = tempPrintNode,
                        Name = "xml_" + tempPrintNode.Id,
                    };
                    {
                        // Same image rule as the roots: Folder for non-tables, otherwise TableType
                        // or Shi when it is null.
                        var imageKey = tempPrintNode.IsTable ? (tempPrintNode.TableType ?? MbNodeType.Shi).ToString() : MbNodeType.Folder.ToString();
                        tv.ImageKey = imageKey;
                        tv.SelectedImageKey = imageKey;
                    }
                    tv.Checked = _checkedIds.Contains(tempPrintNode.Id);
                    treeItem.Nodes.Add(tv);
                    return tv;
                });
                if (tempPrintNode.ChildNodes?.Count > 0)
                {
                    BindProjectTree2(tempTreeItem, tempPrintNode);
                }
                //树展开
                this.Invoke(() =>
                {
                    tempTreeItem.Expand();
                });
            }
        }

        /// <summary>
        /// Called when the tree's current node changes. It first resets every menu item and button
        /// to its default state, then re-enables the level actions when a node is current and the
        /// child actions when that node has children. Select-all and unselect-all stay enabled at
        /// all times.
        /// </summary>
        private void UpdateSelectButtonStatus()
        {
            MenuItemSelectLevel.Enabled = false;
            MenuItemSelectChild.Enabled = false;
            MenuItemSelectAll.Enabled = true;
            MenuItemUnSelectLevel.Enabled = false;
            MenuItemUnSelectChild.Enabled = false;
            MenuItemUnSelectAll.Enabled = true;

            SelectLevelButton.Enabled = false;
            SelectChildButton.Enabled = false;
            SelectAllButton.Enabled = true;
            UnSelectLevelButton.Enabled = false;
            UnSelectChildButton.Enabled = false;
            UnSelectAllButton.Enabled = true;

            var currentNode = ProjectTreeListView.CurrentNode;
            if (currentNode != null)
            {
                MenuItemSelectLevel.Enabled = true;
                MenuItemUnSelectLevel.Enabled = true;
                SelectLevelButton.Enabled = true;
                UnSelectLevelButton.Enabled = true;

                if (currentNode.Nodes.Count > 0)
                {
                    MenuItemSelectChild.Enabled = true;
                    MenuItemUnSelectChild.Enabled = true;
                    SelectChildButton.Enabled = true;
                    UnSelectChildButton.Enabled = true;

                }
            }
        }

        /// <summary>
        /// Sets every node reached through the current node's Nodes to check, leaving the current
        /// node itself unchanged.
        /// </summary>
        private void SelectChild(bool check)
        {
            var node = ProjectTreeListView.CurrentNode;
            if (node != null)
            {
                node.EachChildsDo(m => m.Nodes, (m) => m.Checked = check);
            }
        }

        /// <summary>
        /// Sets the check state of the current node and all its siblings. A root node has no
        /// Parent, so nothing changes for it.
        /// </summary>
        private void SelectLevel(bool check)
        {
            var node = ProjectTreeListView.CurrentNode;
            if (node != null && node.Parent != null)
            {
                node.Parent.Nodes.Mapping(m => (TreeNode)m).EachDo(m => m.Checked = check);
            }
        }

        /// <summary>
        /// Walks each root's descendants and then sets the root. Setting the root also raises
        /// AfterCheck, which pushes the same state down again.
        /// </summary>
        private void SelectAll(bool check)
        {
            foreach (TreeNode node in ProjectTreeListView.Nodes)
            {
                node.EachChildsDo(m => m.Nodes, (m) => m.Checked = check);
                node.Checked = check;
            }
        }

        /// <summary>
        /// Collects checked nodes whose PrintNodeModel is a table, root first and then its
        /// descendants. A checked child is included even when its parent is unchecked. Every Tag
        /// must be a PrintNodeModel, which the binding methods guarantee.
        /// </summary>
        private IList<TreeNode> GetSelectedTableNodes()
        {
            var sels = new List<TreeNode>();
            foreach (TreeNode node1 in ProjectTreeListView.Nodes)
            {
                if (node1.Checked)
                {
                    var printInfoNode = (PrintNodeModel)node1.Tag;
                    if (printInfoNode.IsTable)
                    {
                        sels.Add(node1);
                    }
                }

                // Descendants are filtered separately from the root, so an unchecked table root
                // contributes only its checked table descendants.
                var selNodes = node1.GetChilds(m => m.Nodes.Mapping(m2 => (TreeNode)m2));
                selNodes = selNodes.FindAll(m =>
                {
                    var printInfoNode = (PrintNodeModel)m.Tag;
                    return m.Checked && printInfoNode.IsTable;
                });
                if (selNodes.HasLength())
                {
                    sels.AddRange(selNodes);
                }
            }

            return sels;
        }

        /// <summary>
        /// Writes the cell as a PDF into folderPath, creating the folder if needed. An existing
        /// file is never overwritten.
        /// </summary>
        private void SavePdf(string folderPath, string name, AxCell cell, bool hasColor)
        {
            if (!Directory.Exists(folderPath))
            {
                Directory.CreateDirectory(folderPath);
            }

            //检查文件名是否存在
            var filePath = Path.Combine(folderPath, name + ".pdf");
            if (System.IO.File.Exists(filePath))
            {
                //文件存在
                var newFileName = "";
                // When Report.pdf exists, the names Report-1.pdf, Report-2.pdf and so on are tried
                // in turn, and the first one that is free gets the export.
                for (var i = 1; i < 100; i++)
                {
                    newFileName = string.Format("{0}-{1}.pdf", name, i);
                    var newFilePath = Path.Combine(folderPath, newFileName);
                    if (!System.IO.File.Exists(newFilePath))
                    {
                        CellUtils.ExportPdf(cell, newFilePath, hasColor);
                        break;
                    }
                }
            }
            else
            {
                //文件不存在
                CellUtils.ExportPdf(cell, filePath, hasColor);
            }
        }

        /// <summary>
        /// Writes the XML as UTF-8, creating the folder first. Unlike SavePdf, an existing file
        /// with the same name is overwritten.
        /// </summary>
        private void SaveXml(string folderPath, string name, string xml)
        {
            if (!Directory.Exists(folderPath))
            {
                Directory.CreateDirectory(folderPath);
            }
            var path = Path.Combine(folderPath, name + ".xml");
            System.IO.File.WriteAllText(path, xml, Encoding.UTF8);
        }

        /// <summary>
        /// Builds a relative path from the node's ancestors, topmost first, joined with
        /// backslashes. For example, ancestors titled "A/" and " B" give "A\B". It returns null
        /// when GetParents yields nothing, and callers then fall back to the root folder.
        /// </summary>
        private string GetNodeFolderPath(TreeNode node)
        {
            var list = node.GetParents(m => m.Parent);

            if (!list.HasLength())
            {
                return null;
            }

            //                 最上级 -> 上级 -> 节点
            list.Reverse();
            // 过滤节点
            var array = list.Mapping(m =>
            {
                var printInfoNode = (PrintNodeModel)m.Tag;
                // Each segment has invalid characters removed and is then trimmed; a null Title is
                // treated as empty.
                return ClearFolderNameInvalidChars(printInfoNode.Title ?? string.Empty).Trim();
            }).ToArray();
            return string.Join("\\", array);
        }

        private string ClearFolderNameInvalidChars(string input)
        {
            if (string.IsNullOrEmpty(input))
            {
                return input;
            }

            // Strips each invalid file name character; a title that is empty after this stays empty.
            var invalid = Path.GetInvalidFileNameChars();
            foreach (var ch in invalid)
            {
                input = input.Replace(ch.ToString(), string.Empty);
            }

            return input;
        }

        /// <summary>
        /// Same stripping as ClearFolderNameInvalidChars, used for file names. A null or empty
        /// input is returned unchanged.
        /// </summary>
        private string ClearFileNameInvalidChars(string input)
        {
            if (string.IsNullOrEmpty(input))
            {
                return input;
            }

            var invalid = Path.GetInvalidFileNameChars();
            foreach (var ch in invalid)
            {
                input = input.Replace(ch.ToString(), string.Empty);
            }

            return input;
        }
        #endregion

        #region 事件
        /// <summary>
        /// The tree is built on Shown instead of in the constructor, so the form is already
        /// displayed when the nodes are added.
        /// </summary>
        private void ExportXmlDialog_Shown(object sender, EventArgs e)
        {
            BindProjectTree();
        }

        private void MenuItemSelectChild_Click(object sender, EventArgs e)
        {
            SelectChild(true);
        }

        private void MenuItemSelectLevel_Click(object sender, EventArgs e)
        {
            SelectLevel(true);
        }

        private void MenuItemSelectAll_Click(object sender, EventArgs e)
        {
            SelectAll(true);
        }

        private void MenuItemUnSelectChild_Click(object sender, EventArgs e)
        {
            SelectChild(false);
        }

        private void MenuItemUnSelectLevel_Click(object sender, EventArgs e)
        {
            SelectLevel(false);
        }

        private void MenuItemUnSelectAll_Click(object sender, EventArgs e)
        {
            SelectAll(false);
        }

        /// <summary>
        /// Keeps the buttons and menu items in step with whichever node is now current.
        /// </summary>
        private void ProjectTreeListView_TreeNodeChanged(TreeNode node, EventArgs args)
        {
            UpdateSelectButtonStatus();
        }

        private void SelectAllChildButton_Click(object sender, EventArgs e)
        {
            SelectChild(true);
        }

        private void UnSelectChildButton_Click(object sender, EventArgs e)
        {
            SelectChild(false);
        }

        private void SelectLevelButton_Click(object sender, EventArgs e)
        {
            SelectLevel(true);
        }

        private void UnSelectLevelButton_Click(object sender, EventArgs e)
        {
            SelectLevel(false);
        }

        private void SelectAllButton_Click(object sender, EventArgs e)
        {
            SelectAll(true);
        }

        private void UnSelectAllButton_Click(object sender, EventArgs e)
        {
            SelectAll(false);
        }

        /// <summary>
        /// Exports each selected table as its own XML and PDF, placed under the chosen folder in
        /// subfolders that follow the tree. An empty selection raises BizException before any
        /// folder prompt appears, and cancelling the folder dialog exports nothing.
        /// </summary>
        private void ExportXmlsButton_Click(object sender, EventArgs e)
        {
            var selectedTableNodes = GetSelectedTableNodes();
            //验证规则
            if (!selectedTableNodes.HasLength())
            {
                throw new BizException("请选择表格");
            }

            var dlg = new FolderBrowserDialog();
            if (dlg.ShowDialog(this) != DialogResult.OK) { return; }

            var rootFolder = dlg.SelectedPath;

            ProgressTaskForm.Start("正在导出XML...", true, (XAction<int, string> progressReport, XFunc<bool> checkCancel, Form form) =>
            {
                // Reports -1 once before the loop; afterwards each table reports its percentage
                // and an n/total text.
                progressReport(-1, null);
                var current = 0;
                var total = selectedTableNodes.Count;
                //执行任务
                var getSettingsCommand = _commandSender.SendAndGetResult<GetSettingsCommand.Setting, GetSettingsCommand>(new GetSettingsCommand(), m => m.ReturnSetting);
                // The setting is read once per export, and its single-colour flag is inverted into
                // the hasColor argument used for PDF export.
                var hasColorPrint = !getSettingsCommand.SigleColorPrint;
                // Both cells are created once and reused for every node. The using blocks release
                // them even when a cancel returns early.
                using (var cell = CellUtils.CreateCell(null))
                using (var tempCell = CellUtils.CreateCell(null))
                {
                    foreach (var node in selectedTableNodes)
                    {
                        // The counter is increased before reporting, so with 3 tables the text
                        // reads 1/3, 2/3 and then 3/3.
                        current++;
                        progressReport(NumberUtils.GetPercentage(current, total), string.Format("{0}/{1}", current, total));
                        //如果已经取消了
                        if (checkCancel())
                        {
                            // Cancellation is checked before each node is processed, so files
                            // already written for earlier nodes are kept.
                            return;
                        }

                        var printNodeInfo = (PrintNodeModel)node.Tag;
                        // A null folder path becomes empty, so the file lands directly in
                        // rootFolder.
                        var folderPath = Path.Combine(rootFolder, GetNodeFolderPath(node) ?? string.Empty);

                        //加载视图
                        CellUtils.SetContent(cell, printNodeInfo.GetPrimaryCellDataFunc());
                        // tempCell receives a copy of cell's content. The template build and the
                        // PDF export both use this copy.
                        CellUtils.SetContent(tempCell, CellUtils.GetContent(cell));
                        //设置视图局部变量
                        TemplateUtils.SetValue("BGID", printNodeInfo.Id.ToString().ToGuid());
                        TemplateUtils.SetValue("BGMC", printNodeInfo.Title);
                        // The "000" format pads to at least three digits, so 7 becomes 007 while
                        // 1234 stays 1234.
                        TemplateUtils.SetValue("ZLSXH", _getInfoSerialNumberFunc((long)printNodeInfo.SerialNumber).ToString("000"));
                        //构建报告
                        var xml = TemplateUtils.Build(tempCell, _getXmlTemplateFunc(printNodeInfo.XmlTemplateId.Value));

                        //保存XML
                        SaveXml(folderPath, ClearFileNameInvalidChars(printNodeInfo.Title), xml);

                        //保存PDF
                        SavePdf(folderPath, ClearFileNameInvalidChars(printNodeInfo.Title), tempCell, hasColorPrint);
                    }
                }
            }, (form) =>
            {
                // 完成
                MessageBoxDialog.Show(form, "导出完成", "提示", MessageBoxButtons.OK, MessageBoxIcon.None);
                // Runs after the message box closes and opens the export folder.
                System.Diagnostics.Process.Start(rootFolder);
            }, null, null, _logFactory.Create<ExportDialog>(), 500);
        }

        /// <summary>
        /// Exports all selected tables into one merged PDF and one merged XML, both named by the
        /// current time to the second and saved in the chosen folder. Each table is first exported
        /// to a temporary PDF, and the collected XML strings are joined afterwards.
        /// </summary>
        private void ExportPdfButton_Click(object sender, EventArgs e)
        {
            var selectedTableNodes = GetSelectedTableNodes();
            //验证规则
            if (!selectedTableNodes.HasLength())
            {
                throw new BizException("请选择表格");
            }

            var dlg = new FolderBrowserDialog();
            if (dlg.ShowDialog(this) != DialogResult.OK) { return; }

            var saveFolder = dlg.SelectedPath;

            ProgressTaskForm.Start("正在导出XML...", true, (XAction<int, string> progressReport, XFunc<bool> checkCancel, Form form) =>
            {
                progressReport(-1, null);
                var current = 0;
                var total = selectedTableNodes.Count;
                //执行打印任务
                var getSettingsCommand = _commandSender.SendAndGetResult<GetSettingsCommand.Setting, GetSettingsCommand>(new GetSettingsCommand(), m => m.ReturnSetting);
                var hasColorPrint = !getSettingsCommand.SigleColorPrint;

                //临时文件夹
                var tempFolder = IOUtils.PathCombine(ComputerUtils.GetTemplatePath(), DateTime.Now.ToString("yyyyMMdd"), Guid.NewGuid().ToString());
                // Each run gets its own folder, made unique by the date and a new GUID, so
                // parallel runs cannot clash.
                System.IO.Directory.CreateDirectory(tempFolder);

                //中间文件
                var tempFiles = new List<string>();
                var tempInfos = new List<string>();

                using (var cell = CellUtils.CreateCell(null))
                using (var tempCell = CellUtils.CreateCell(null))
                {
                    foreach (var node in selectedTableNodes)
                    {
                        current++;
                        progressReport(NumberUtils.GetPercentage(current, total), string.Format("{0}/{1}", current, total));
                        //如果已经取消了
                        if (checkCancel())
                        {
                            // Returning here skips the merge, so a cancelled run writes no merged
                            // PDF or XML.
                            return;
                        }

                        var printNodeInfo = (PrintNodeModel)node.Tag;

                        //加载视图
                        CellUtils.SetContent(cell, printNodeInfo.GetPrimaryCellDataFunc());
                        CellUtils.SetContent(tempCell, CellUtils.GetContent(cell));
                        //设置视图局部变量
                        TemplateUtils.SetValue("BGID", printNodeInfo.Id.ToString().ToGuid());
                        TemplateUtils.SetValue("BGMC", printNodeInfo.Title);
                        TemplateUtils.SetValue("ZLSXH", _getInfoSerialNumberFunc((long)printNodeInfo.SerialNumber).ToString("000"));
                        //构建报告
                        var xml = TemplateUtils.Build(tempCell, _getXmlTemplateFunc(printNodeInfo.XmlTemplateId.Value));

                        //保存中间文件
                        var tempPdfFile = Path.Combine(tempFolder, string.Format("{0}.pdf", Guid.NewGuid()));
                        // GUID file names keep two tables with the same title from overwriting
                        // each other's intermediate PDF.
                        CellUtils.ExportPdf(tempCell, tempPdfFile, hasColorPrint);

                        //生成信息
                        tempFiles.Add(tempPdfFile);
                        tempInfos.Add(xml);
                    }
                }

                // The PDF and the XML share this name, so a pair from one run can be matched.
                var name = DateTime.Now.ToString("yyyyMMddHHmmss");

                //保存合并PDF文件
                var pdfPath = Path.Combine(saveFolder, name + ".pdf");
                var pdfDocument = new iTextSharp.text.Document();
                // FileMode.Create replaces any existing file at pdfPath.
                var pdfWriter = iTextSharp.text.pdf.PdfWriter.GetInstance(pdfDocument, new FileStream(pdfPath, FileMode.Create));
                pdfDocument.Open();
                // Pages are appended in selection order, and within each file in page order
                // starting at 1.
                foreach (var file in tempFiles)
                {
                    var r = new iTextSharp.text.pdf.PdfReader(file);
                    // 循环 r 的每一页
                    for (int i = 1; i <= r.NumberOfPages; i++)
                    {
                        // 获取当前页的大小
                        var rect = r.GetPageSize(i);
                        // 设置导出 pdf 文档当前页的大小为和当前导入页一样大
                        pdfDocument.SetPageSize(rect);
                        // 新建一页
                        pdfDocument.NewPage();
                        // 获取 r 中的当前页
                        var imported = pdfWriter.GetImportedPage(r, i);
                        // 将 r 的当前页内容添加到 pdfWriter 的新的页中
                        pdfWriter.DirectContent.AddTemplate(imported, 0, 0);
                    }
                }
                // Closing the document finishes the merged PDF; no pages can be added afterwards.
                pdfDocument.Close();

                //保存XML文件
                var xmlPath = Path.Combine(saveFolder, name + ".xml");
                var xmlBuilder = new StringBuilder();
                // A single declaration and a Structureds root wrap every table's XML.
                xmlBuilder.AppendLine(@"<?xml version=""1.0"" encoding=""utf-8""?>");
                xmlBuilder.AppendLine(@"<Structureds>");
                foreach (var tempInfo in tempInfos)
                {
                    // Each built XML is split on Environment.NewLine with empty lines removed. Its
                    // first remaining line is dropped, so a per-table declaration does not repeat
                    // inside the root. A one-line XML adds nothing.
                    var lines = tempInfo.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
                    if (lines.Length > 1)
                    {
                        for (var i = 1; i < lines.Length; i++)
                        {
                            xmlBuilder.AppendLine(lines[i]);
                        }
                    }
                }
                xmlBuilder.AppendLine(@"</Structureds>");
                System.IO.File.WriteAllText(xmlPath, xmlBuilder.ToString(), Encoding.UTF8);
            }, (form) =>
            {
                // 完成
                MessageBoxDialog.Show(form, "导出完成", "提示", MessageBoxButtons.OK, MessageBoxIcon.None);
                // Opens the folder that holds the merged files.
                System.Diagnostics.Process.Start(saveFolder);
            }, null, null, _logFactory.Create<ExportDialog>(), 500);
        }

        /// <summary>
        /// Cancelling here stops the form's default help handling whenever the help button is
        /// clicked.
        /// </summary>
        protected override void OnHelpButtonClicked(CancelEventArgs e)
        {
            ///取消系统的帮助事件
            e.Cancel = true;
        }

        /// <summary>
        /// 是否允许回车键
        /// </summary>
        protected override bool HandleEnterKey
        {
            // Returns false for every call; the base DialogBase reads this override.
            get { return false; }
        }

        /// <summary>
        /// Pushes a node's new check state down to the nodes reached through its Nodes. A user
        /// click on a parent therefore checks or clears its subtree too.
        /// </summary>
        private void ProjectTreeListView_AfterCheck(object sender, TreeViewEventArgs e)
        {
            // 选择所有下级
            e.Node.EachChildsDo(m => m.Nodes, (m) =>
            {
                m.Checked = e.Node.Checked;
            });

        }

        #endregion
    }
}
