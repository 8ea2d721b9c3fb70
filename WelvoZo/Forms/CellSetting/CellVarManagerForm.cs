/*
 * Shows and edits the variables, links, Excel formulas, notes and merge-link groups of one AxCell
 * spreadsheet control that a host passes in through SetCell. SetCell subscribes to the control's
 * selection, click, cell-change and sheet-change events, and those handlers call
 * LoadCurrentCellInfo for the selected cell and LoadPageVarInfo for the lists of the current
 * sheet. LoadPageVarInfo rebuilds every grid from freshly built lists and rebuilds the merge-link
 * panel from scratch, so each action here that changes the spreadsheet ends by calling the loaders
 * again. Grid click handlers work the other way, moving the spreadsheet's selection to the clicked
 * row's position. The Setting tab also imports and exports whole spreadsheets as .cll files or raw
 * bytes, and moves two named string variables to and from a JSON file. Handlers read _cell without
 * null checks, and the tab holding every control stays hidden until SetCell supplies a control.
 */
using SyroRex.Delegates;
using SyroRex.Extensions;
using SyroRex.Utils;
using SyroRex.WinForm.Dialogs;
using BraroRia.Links;
using System.Windows.Forms;
using NortaNia;
using Newtonsoft.Json.Linq;
using System.IO;
using System.Text;
using AxCELL50LibU;
using NortaNia.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using BraroRia.MergeLinks;
using System.Drawing;

namespace WelvoZo.Forms.CellSetting
{
    public partial class CellVarManagerForm : Form
    {
        /// <summary>
        /// The spreadsheet control currently shown; it is replaced only through SetCell, which also
        /// moves the four event subscriptions to the new instance.
        /// </summary>
        private AxCELL50LibU.AxCell _cell;

        public CellVarManagerForm(bool isAdmin)
        {
            InitializeComponent();
            // The whole tab control stays hidden until SetCell supplies a spreadsheet, so no
            // button handler that dereferences _cell can be reached before then.
            this.CellVarInfoTab.Visible = false;
            // Non-admin users lose the string-variable read button and the four raw .cll and byte
            // import and export buttons; the report import and export and the other setting
            // buttons stay visible to everyone.
            if (!isAdmin)
            {
                GetCellStringVarValueButton.Visible = false;
                ExportCellByteFileButton.Visible = false;
                ExportCellFileWithoutPasswordButton.Visible = false;
                ImportCellFileWithoutPasswordButton.Visible = false;
                ImportCellByteFileButton.Visible = false;
            }
        }

        /// <summary>
        /// Swaps the spreadsheet this form tracks, inside this form's Invoke call. The old
        /// control's four handlers are removed before the field is overwritten, so a previously
        /// shown control no longer triggers refreshes here. Passing null hides the tab and leaves
        /// nothing subscribed. For a non-null control both loaders run immediately, so the tabs
        /// reflect it before any event fires.
        /// </summary>
        public void SetCell(AxCELL50LibU.AxCell cell)
        {
            this.Invoke(() =>
            {
                if (this._cell != null)
                {
                    this._cell.SelChanged -= Cell_SelChanged;
                    this._cell.MouseLClick -= Cell_MouseLClick;
                    this._cell.ChangeCell -= Cell_ChangeCell;
                    this._cell.SheetChanged -= Cell_SheetChanged;
                }
                this._cell = cell;

                if (cell == null)
                {
                    this.CellVarInfoTab.Visible = false;
                }
                else
                {
                    this.CellVarInfoTab.Visible = true;
                }

                if (cell != null)
                {
                    cell.SelChanged += Cell_SelChanged;
                    cell.MouseLClick += Cell_MouseLClick;
                    cell.ChangeCell += Cell_ChangeCell;
                    cell.SheetChanged += Cell_SheetChanged;

                    this.LoadCurrentCellInfo();
                    LoadPageVarInfo();
                }
            });
        }

        /// <summary>
        /// Fills the first tab from the selected cell: position, size, background colour, formula,
        /// link note and formula lines, the cell variable name and each area variable covering the
        /// cell. Runs on every selection change or click and after each edit made from this form.
        /// </summary>
        private void LoadCurrentCellInfo()
        {
            var sheet = this._cell.GetCurSheet();
            var row = this._cell.GetCurrentRow();
            var col = this._cell.GetCurrentCol();
            var position = new NortaNia.Models.CellPosition { Sheet = sheet, Row = row, Col = col };
            this.ExcelFormulaTextBox.Text = _cell.GetFormula(col, row, sheet);
            // The position text is the column name from GetExcelColumnName followed by the raw row
            // value, with no offset added to the row; every position name on this form is built
            // the same way.
            this.CUrrentCellPostionTextBox.Text = $"{NortaNia.CellUtils.GetExcelColumnName(col)}{row}";
            var positionWidth = NortaNia.CellUtils.GetPositionWidth(_cell, position);
            var positionHeight = NortaNia.CellUtils.GetPositionHeight(_cell, position);
            this.PositionWidthTextBox.Text = positionWidth.ToString();
            this.PositionHeightTextBox.Text = positionHeight.ToString();
            var backgroundColor = NortaNia.CellUtils.GetCellBackgroundColor(_cell, position);
            // Color.Empty, meaning no background is set, is shown as an empty box. Other colours
            // go through ColorTranslator.ToHtml, so a colour built from RGB 255,0,0 appears as
            // #FF0000, while named colours appear by name.
            this.BackgroundColorTextBox.Text = backgroundColor == Color.Empty ? string.Empty : System.Drawing.ColorTranslator.ToHtml(backgroundColor);

            var linkModel = LinkUtils.GetCellLinkModel(_cell, col, row, sheet);

            // A cell without a link gets an empty LinkModel at its own position, so the two link
            // boxes can be filled without a null model; Formula may still be null and is handled
            // two lines below.
            if (linkModel == null)
            {
                linkModel = new LinkModel(col, row, sheet, null, null);
            }

            this.CurrentCellLinkNoteTextBox.Text = linkModel.Note;
            // Formula lines appear one per line in the multiline box; a null Formula gives an
            // empty box.
            this.CurrentCellLinkFormulaTextBox.Text = linkModel.Formula != null ? string.Join(Environment.NewLine, linkModel.Formula.ToArray()) : string.Empty;

            var currentCellVarName = this._cell.FindCellVar(col, row, sheet);
            this.CurrentCellVarNameTextBox.Text = currentCellVarName;

            // Keeps only area variables whose rectangle lies on the current sheet and contains the
            // cell, with both bounds inclusive. For an area from column 2, row 3 to column 4, row
            // 6, the cell at column 4, row 6 matches, while column 5, row 6 fails the col > endCol
            // test. Variables for which GetAreaVar returns false are dropped.
            var currentCellVarInfos = this._cell.GetVarInfos().ToList()
                .FindAll(m =>
                {
                    if (m.Type != VarType.AreaVar)
                    {
                        return false;
                    }

                    var startCol = 0;
                    var startRow = 0;
                    var endCol = 0;
                    var endRow = 0;
                    var varSheet = 0;

                    if (!this._cell.GetAreaVar(m.Name, ref startCol, ref startRow, ref endCol, ref endRow, ref varSheet))
                    {
                        return false;
                    }

                    if (varSheet != sheet)
                    {
                        return false;
                    }

                    if (col < startCol || col > endCol || row < startRow || row > endRow)
                    {
                        return false;
                    }
                    return true;
                });
            // The fallback to an empty list lets the join below run even if Mapping yields null;
            // matching names are shown one per line.
            var currentCellVarNames = currentCellVarInfos.Mapping(m => m.Name) ?? new List<string>();
            this.CurrentCellInAreaNameTextBox.Text = string.Join(Environment.NewLine, currentCellVarNames.ToArray());
        }

        /// <summary>
        /// Rebuilds every list tab for the current sheet from the spreadsheet's variable table,
        /// formulas and notes, then rebuilds the merge-link panel. Each grid gets a newly built
        /// List as DataSource, and the formula and note scans each make one call per cell of the
        /// sheet, cols times rows.
        /// </summary>
        private void LoadPageVarInfo()
        {
            var currentSheetIndex = this._cell.GetCurSheet();
            var varInfos = this._cell.GetVarInfos().ToList();

            // Area variables lying on other sheets are mapped to null and removed by the FindAll
            // after the mapping.
            var areaVarInfos = varInfos.FindAll(m => m.Type == VarType.AreaVar);
            var areaVars = areaVarInfos.Mapping(m =>
              {
                  var startCol = 0;
                  var startRow = 0;
                  var endCol = 0;
                  var endRow = 0;
                  var varSheet = 0;

                  this._cell.GetAreaVar(m.Name, ref startCol, ref startRow, ref endCol, ref endRow, ref varSheet);

                  if (varSheet != currentSheetIndex)
                  {
                      return null;
                  }

                  var startPosition = new NortaNia.Models.CellPosition { Col = startCol, Row = startRow, Sheet = varSheet };
                  var endPosition = new NortaNia.Models.CellPosition { Col = endCol, Row = endRow, Sheet = varSheet };
                  var startPositionName = $"{NortaNia.CellUtils.GetExcelColumnName(startCol)}{startRow}";
                  var endPositionName = $"{NortaNia.CellUtils.GetExcelColumnName(endCol)}{endRow}";

                  return new AreaVarShowModel
                  {
                      StartPositionName = startPositionName,
                      EndPositionName = endPositionName,
                      StartPosition = startPosition,
                      EndPosition = endPosition,
                      VarName = m.Name
                  };
              }).FindAll(m => m != null);
            // Each Sort reorders the whole list, so the last call, by start column, sets the final
            // order shown in the grid.
            areaVars.Sort((a, b) => a.EndPosition.Row - b.EndPosition.Row);
            areaVars.Sort((a, b) => a.EndPosition.Col - b.EndPosition.Col);
            areaVars.Sort((a, b) => a.StartPosition.Row - b.StartPosition.Row);
            areaVars.Sort((a, b) => a.StartPosition.Col - b.StartPosition.Col);
            // AutoGenerateColumns is off so only the designer's columns appear, filled through
            // their DataPropertyName values StartPositionName, EndPositionName and VarName.
            this.AreaVarDataGridView.AutoGenerateColumns = false;
            this.AreaVarDataGridView.DataSource = areaVars;


            // String variables are listed with their full content read from the spreadsheet; the
            // same variable set is read again further down for the link tab.
            var stringVarInfos = varInfos.FindAll(m => m.Type == VarType.StringVar);
            var stringVars = stringVarInfos.Mapping(m => new StringVarModel
            {
                VarName = m.Name,
                Content = this._cell.GetStringVarContent(m.Name),
            }).FindAll(m => m != null);
            this.StringVarGridView.AutoGenerateColumns = false;
            this.StringVarGridView.DataSource = stringVars;

            // Scans each column and row index of the current sheet from zero up to GetCols and
            // GetRows, keeping only cells with a non-empty formula; a sheet with no formulas still
            // gets an empty list as DataSource.
            var excelFormulas = new List<ExcelFormulaModel>();
            {
                var sheet = this._cell.GetCurSheet();
                var cols = this._cell.GetCols(sheet);
                var rows = this._cell.GetRows(sheet);

                for (var col = 0; col < cols; col++)
                {
                    for (var row = 0; row < rows; row++)
                    {
                        var excelFormula = this._cell.GetFormula(col, row, sheet);
                        if (string.IsNullOrEmpty(excelFormula))
                        {
                            continue;
                        }
                        excelFormulas.Add(new ExcelFormulaModel
                        {
                            Position = new NortaNia.Models.CellPosition
                            {
                                Sheet = sheet,
                                Row = row,
                                Col = col
                            },
                            Content = excelFormula,
                            PositionName = $"{NortaNia.CellUtils.GetExcelColumnName(col)}{row}"
                        });
                    }
                }
                // As with the area list, the final sort by column decides the order shown.
                excelFormulas.Sort((a, b) => a.Position.Row - b.Position.Row);
                excelFormulas.Sort((a, b) => a.Position.Col - b.Position.Col);
                this.ExcelFormulaGridView.AutoGenerateColumns = false;
                this.ExcelFormulaGridView.DataSource = excelFormulas;
            }

            // Same full scan as for formulas, this time collecting cells whose note text is
            // non-empty.
            var stringNotes = new List<CellNoteShowModel>();
            {
                var sheet = this._cell.GetCurSheet();
                var cols = this._cell.GetCols(sheet);
                var rows = this._cell.GetRows(sheet);

                for (var col = 0; col < cols; col++)
                {
                    for (var row = 0; row < rows; row++)
                    {
                        var note = this._cell.GetCellNote(col, row, sheet);
                        if (string.IsNullOrEmpty(note))
                        {
                            continue;
                        }
                        stringNotes.Add(new CellNoteShowModel
                        {
                            Position = new NortaNia.Models.CellPosition
                            {
                                Sheet = sheet,
                                Row = row,
                                Col = col
                            },
                            Note = note,
                            PositionName = $"{NortaNia.CellUtils.GetExcelColumnName(col)}{row}"
                        });
                    }
                }
                stringNotes.Sort((a, b) => a.Position.Row - b.Position.Row);
                stringNotes.Sort((a, b) => a.Position.Col - b.Position.Col);
                this.StringNoteGridView.AutoGenerateColumns = false;
                this.StringNoteGridView.DataSource = stringNotes;
            }

            // Cell variables whose GetCellVar lookup fails, or that point at another sheet, become
            // null and are removed by the FindAll that follows.
            var cellVarInfos = varInfos.FindAll(m => m.Type == VarType.Cell);
            var cellVars = cellVarInfos.Mapping(m =>
             {
                 var col = 0;
                 var row = 0;
                 var sheet = 0;

                 if (!this._cell.GetCellVar(m.Name, ref col, ref row, ref sheet))
                 {
                     return null;
                 }

                 if (sheet != currentSheetIndex)
                 {
                     return null;
                 }

                 var positionName = $"{NortaNia.CellUtils.GetExcelColumnName(col)}{row}";
                 return new CellVarShowModel
                 {
                     PositionName = positionName,
                     Position = new NortaNia.Models.CellPosition { Col = col, Row = row, Sheet = sheet },
                     VarName = m.Name
                 };
             }).FindAll(m => m != null);
            cellVars.Sort((a, b) => a.Position.Row - b.Position.Row);
            cellVars.Sort((a, b) => a.Position.Col - b.Position.Col);
            this.CellVarDataGridView.AutoGenerateColumns = false;
            this.CellVarDataGridView.DataSource = cellVars;

            // Link rows are derived from string variables: only those whose names
            // LinkUtils.GetLinkPositionFromVarName turns into a position on the current sheet, and
            // whose position yields a link model, are kept.
            var linkVarInfos = varInfos.FindAll(m => m.Type == VarType.StringVar);
            var linkVars = linkVarInfos.Mapping(m =>
              {
                  var position = LinkUtils.GetLinkPositionFromVarName(m.Name);
                  if (position == null)
                  {
                      return null;
                  }
                  if (currentSheetIndex != position.Sheet)
                  {
                      return null;
                  }
                  var linkModel = LinkUtils.GetCellLinkModel(_cell, position);
                  if (linkModel == null)
                  {
                      return null;
                  }

                  return new LinkVarShowModel
                  {
                      Position = position,
                      VarName = m.Name,
                      Link = linkModel
                  };
              }).FindAll(m => m != null);
            linkVars.Sort((a, b) => a.Position.Row - b.Position.Row);
            linkVars.Sort((a, b) => a.Position.Col - b.Position.Col);
            // LinkVarShowModel has no flat text properties matching these columns, so the visible
            // cell text comes from LinkVarDataGridView_CellFormatting.
            this.LinkVarDataGridView.AutoGenerateColumns = false;
            this.LinkVarDataGridView.DataSource = linkVars;

            {
                // Rebuilds the merge-link tab from the groups stored in the spreadsheet, one panel
                // per group, stacked by the flow layout.
                var groups = MergeLinkUtils.GetGroups(this._cell);
                // Old panels are copied out and removed from the flow panel now, but disposed
                // later through BeginInvoke, after the current message is handled. This method is
                // called from click handlers of buttons inside those panels, so disposing them
                // here would destroy the button whose Click is still running.
                var oldControls = new Control[this.MergeLinksFlowLayoutPanel.Controls.Count];
                this.MergeLinksFlowLayoutPanel.Controls.CopyTo(oldControls, 0);
                this.MergeLinksFlowLayoutPanel.Controls.Clear();
                this.BeginInvoke(new MethodInvoker(() =>
                {
                    foreach (var oldControl in oldControls)
                    {
                        // Only the group-name labels carry a MergeLinkGroupModel tag and a Font
                        // created with new Font further down; those fonts are collected before the
                        // panel is disposed and disposed explicitly afterwards.
                        var oldFonts = new List<Font>();
                        foreach (Control child in oldControl.Controls)
                        {
                            if (child is Label && child.Tag is MergeLinkGroupModel)
                            {
                                oldFonts.Add(child.Font);
                            }
                        }
                        oldControl.Dispose();
                        foreach (var oldFont in oldFonts)
                        {
                            oldFont.Dispose();
                        }
                    }
                }));
                // A null or empty group list leaves the flow panel empty.
                if (groups?.Count > 0)
                {
                    foreach (var group in groups)
                    {
                        // Each row of a group panel is itemHeight pixels tall: row 0 holds the
                        // name label and the two group buttons, and the k-th position sits on row
                        // k.
                        var itemHeight = 32;
                        var panel = new Panel();
                        // The panel width is the flow panel's client width minus the panel's own
                        // horizontal margin, so each group fills a whole line of the flow layout.
                        panel.Width = this.MergeLinksFlowLayoutPanel.ClientSize.Width - panel.Margin.Horizontal;
                        this.MergeLinksFlowLayoutPanel.Controls.Add(panel);

                        var label = new Label();
                        label.Text = group.Name;
                        label.AutoSize = true;
                        label.Location = new Point(0, 4);
                        label.Tag = group;
                        // The group name is drawn bold and 2 points larger than the default label
                        // font; this is the Font that the deferred cleanup disposes.
                        label.Font = new Font(label.Font.FontFamily, label.Font.Size + 2, FontStyle.Bold);
                        // Clicking the name jumps to and selects the group's first position; a
                        // group with no positions does nothing.
                        label.Click += (sender, e) =>
                       {
                           var textlabel = (Label)sender;
                           var clickedGroup = (MergeLinkGroupModel)textlabel.Tag;
                           var position = SyroRex.Extensions.ListExtensions.FirstOrDefault(clickedGroup.Positions);
                           if (position != null)
                           {
                               CellUtils.Goto(this._cell, position);
                               CellUtils.SelectRange(this._cell, position);
                           }
                       };
                        panel.Controls.Add(label);

                        var addButton = new Button();
                        addButton.Text = "添加当前格到本组";
                        addButton.AutoSize = true;
                        addButton.Tag = group;
                        // Adds the currently selected cell to this group by Id and rebuilds the
                        // whole page, so the new position appears in the panel.
                        addButton.Click += (sender, e) =>
                       {
                           var button = (Button)sender;
                           var clickedGroup = (MergeLinkGroupModel)button.Tag;
                           var currentPosition = CellUtils.GetCurrentPosition(this._cell);
                           MergeLinkUtils.AddPositionToGroup(this._cell, clickedGroup.Id, currentPosition);
                           this.LoadPageVarInfo();
                       };
                        // The add button starts 10 pixels right of the label's current width, and
                        // the delete button sits after both, 20 pixels past the label's width plus
                        // the add button's width.
                        addButton.Location = new Point(label.Width + 10, 0);
                        panel.Controls.Add(addButton);

                        var deleteGroupButton = new Button();
                        deleteGroupButton.Text = "删除组";
                        deleteGroupButton.AutoSize = true;
                        deleteGroupButton.Tag = group;
                        deleteGroupButton.ForeColor = Color.Red;
                        deleteGroupButton.Click += (sender, e) =>
                       {
                           var button = (Button)sender;
                           var clickedGroup = (MergeLinkGroupModel)button.Tag;
                           MergeLinkUtils.DeleteGroup(this._cell, clickedGroup.Id);
                           this.LoadPageVarInfo();
                       };
                        deleteGroupButton.Location = new Point(label.Width + addButton.Width + 20, 0);
                        panel.Controls.Add(deleteGroupButton);

                        // index counts positions starting at 1 for the first one, and sets both
                        // each row's placement and the final panel height.
                        var index = 0;
                        foreach (var position in group.Positions)
                        {
                            index++;
                            var locationLabel = new Label();
                            // Labels show the sheet, a dash, then the column name and row, so
                            // positions from different sheets can be told apart within one group.
                            locationLabel.Text = $"{position.Sheet}-{CellUtils.GetExcelColumnName(position.Col)}{position.Row}";
                            locationLabel.AutoSize = true;
                            locationLabel.Tag = position;
                            locationLabel.Click += (sender, e) =>
                          {
                              var clickedLabel = (Label)sender;
                              var clickedPosition = (CellPosition)clickedLabel.Tag;
                              CellUtils.Goto(this._cell, clickedPosition);
                              CellUtils.SelectRange(this._cell, clickedPosition);
                          };
                            locationLabel.Location = new Point(20, itemHeight * index + 4);
                            panel.Controls.Add(locationLabel);

                            var removeButton = new Button();
                            removeButton.Text = "移出";
                            removeButton.AutoSize = false;
                            removeButton.Width = 50;
                            removeButton.Tag = position;
                            removeButton.ForeColor = Color.Red;
                            removeButton.Click += (sender, e) =>
                           {
                               var button = (Button)sender;
                               var clickedPosition = (CellPosition)button.Tag;
                               // Removes this position from the enclosing group by that group's Id
                               // and reloads; the lambda captures group from the foreach, which C#
                               // binds afresh on each iteration.
                               MergeLinkUtils.RemovePositionFromGroup(this._cell, group.Id, clickedPosition);
                               this.LoadPageVarInfo();
                           };
                            // The remove button sits 10 pixels right of its label on the same row,
                            // its top 4 pixels above the label's top.
                            removeButton.Location = new Point(20 + locationLabel.Width + 10, itemHeight * index);
                            panel.Controls.Add(removeButton);
                        }
                        // Height is one header row plus one row per position: with 2 positions the
                        // labels sit at y 36 and 68 and the panel is 96 pixels tall, while a group
                        // with no positions is 32 pixels tall.
                        panel.Height = itemHeight * (index + 1);
                    }
                }
            }
        }

        /// <summary>
        /// A sheet switch reloads both the cell details and all per-sheet lists; an event whose old
        /// and new sheet are equal is ignored.
        /// </summary>
        private void Cell_SheetChanged(object sender, _DCell2000Events_SheetChangedEvent e)
        {
            if (e.oldsheet == e.newsheet)
            {
                return;
            }
            this.LoadCurrentCellInfo();
            this.LoadPageVarInfo();
        }

        /// <summary>
        /// Cell content changes reload the page lists as well as the current cell, since the lists
        /// show formulas, notes and variables taken from cell data.
        /// </summary>
        private void Cell_ChangeCell(object sender, _DCell2000Events_ChangeCellEvent e)
        {
            this.LoadCurrentCellInfo();
            this.LoadPageVarInfo();
        }

        /// <summary>
        /// Plain clicks and selection changes only refresh the first tab; the page lists stay as
        /// they are.
        /// </summary>
        private void Cell_MouseLClick(object sender, _DCell2000Events_MouseLClickEvent e)
        {
            this.LoadCurrentCellInfo();
        }

        private void Cell_SelChanged(object sender, _DCell2000Events_SelChangedEvent e)
        {
            this.LoadCurrentCellInfo();
        }

        /// <summary>
        /// Row model for the area-variable grid; property names must match the DataPropertyName
        /// values set on that grid's columns, and the CellPosition copies feed
        /// AreaVarDataGridView_CellClick.
        /// </summary>
        class AreaVarShowModel
        {
            public string StartPositionName { set; get; }
            public string EndPositionName { set; get; }
            public CellPosition StartPosition { set; get; }
            public CellPosition EndPosition { set; get; }
            public string VarName { get; set; }
        }

        /// <summary>
        /// Row model for the cell-variable grid, bound through the PositionName and VarName
        /// columns.
        /// </summary>
        class CellVarShowModel
        {
            public string PositionName { set; get; }
            public CellPosition Position { set; get; }
            public string VarName { get; set; }
        }

        /// <summary>
        /// Row model for the link grid; it is read by LinkVarDataGridView_CellFormatting and
        /// LinkVarDataGridView_CellClick rather than through column binding.
        /// </summary>
        class LinkVarShowModel
        {
            public CellPosition Position { set; get; }
            public string VarName { get; set; }
            public LinkModel Link { get; set; }
        }

        /// <summary>
        /// Row model for the string-variable grid, bound through VarName and Content; ExportBgd
        /// also uses it to find variables by name.
        /// </summary>
        class StringVarModel
        {
            public string VarName { get; set; }
            public string Content { get; set; }
        }

        /// <summary>
        /// Row model for the formula grid, bound through PositionName and Content, with Position
        /// used by the click handler.
        /// </summary>
        class ExcelFormulaModel
        {
            public string PositionName { get; set; }
            public CellPosition Position { get; set; }
            public string Content { get; set; }
        }

        /// <summary>
        /// Row model for the notes grid, bound through PositionName and Note, with Position used by
        /// the click handler.
        /// </summary>
        class CellNoteShowModel
        {
            public string PositionName { set; get; }
            public CellPosition Position { set; get; }
            public string Note { get; set; }
        }
        /// <summary>
        /// Header clicks arrive with RowIndex -1 and are ignored; any other click moves the
        /// spreadsheet to the row's sheet and selects that single cell.
        /// </summary>
        private void LinkVarDataGridView_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0)
            {
                return;
            }
            var dataGridView = (DataGridView)sender;
            var row = dataGridView.Rows[e.RowIndex];
            var model = (LinkVarShowModel)row.DataBoundItem;
            var position = model.Position;
            CellUtils.Goto(_cell, position.Sheet, position.Row, position.Col);
            _cell.SelectRange(position.Col, position.Row, position.Col, position.Row);
        }

        private void CellVarDataGridView_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0)
            {
                return;
            }
            var dataGridView = (DataGridView)sender;
            var row = dataGridView.Rows[e.RowIndex];
            var model = (CellVarShowModel)row.DataBoundItem;
            var position = model.Position;
            CellUtils.Goto(_cell, position.Sheet, position.Row, position.Col);
            _cell.SelectRange(position.Col, position.Row, position.Col, position.Row);
        }

        /// <summary>
        /// Area rows jump to the start cell's sheet and then select the whole rectangle from the
        /// start to the end position.
        /// </summary>
        private void AreaVarDataGridView_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0)
            {
                return;
            }
            var dataGridView = (DataGridView)sender;
            var row = dataGridView.Rows[e.RowIndex];
            var model = (AreaVarShowModel)row.DataBoundItem;
            var startPosition = model.StartPosition;
            var endPosition = model.EndPosition;
            CellUtils.Goto(_cell, startPosition.Sheet, startPosition.Row, startPosition.Col);
            _cell.SelectRange(startPosition.Col, startPosition.Row, endPosition.Col, endPosition.Row);
        }

        /// <summary>
        /// After confirmation, writes an empty formula into every cell of every sheet, not only the
        /// current one, then reloads both tabs and reports completion. Choosing Cancel returns
        /// before anything changes.
        /// </summary>
        private void ClearExcelFormulaButton_Click(object sender, EventArgs e)
        {
            if (MessageBoxDialog.Show(this, "确定要清除", "提示", MessageBoxButtons.OKCancel, MessageBoxIcon.None) == DialogResult.Cancel)
            {
                return;
            }

            var sheetCount = this._cell.GetTotalSheets();
            for (var sheet = 0; sheet < sheetCount; sheet++)
            {
                var cols = this._cell.GetCols(sheet);
                var rows = this._cell.GetRows(sheet);
                for (var col = 0; col < cols; col++)
                {
                    for (var row = 0; row < rows; row++)
                    {
                        this._cell.SetFormula(col, row, sheet, string.Empty);
                    }
                }
            }
            LoadCurrentCellInfo();
            LoadPageVarInfo();
            MessageBoxDialog.Show(this, "操作完成", "提示", MessageBoxButtons.OK, MessageBoxIcon.None);
        }

        /// <summary>
        /// Clears only the selected cell's formula, with no confirmation, then reloads so the
        /// formula tab drops that cell.
        /// </summary>
        private void ClearCurrentCellExcelFormulaButton_Click(object sender, EventArgs e)
        {
            var sheet = this._cell.GetCurSheet();
            var row = this._cell.GetCurrentRow();
            var col = this._cell.GetCurrentCol();
            this._cell.SetFormula(col, row, sheet, string.Empty);
            this.LoadCurrentCellInfo();
            LoadPageVarInfo();
        }

        private void ExcelFormulaGridView_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0)
            {
                return;
            }
            var dataGridView = (DataGridView)sender;
            var row = dataGridView.Rows[e.RowIndex];
            var model = (ExcelFormulaModel)row.DataBoundItem;
            var position = model.Position;
            CellUtils.Goto(_cell, position.Sheet, position.Row, position.Col);
            _cell.SelectRange(position.Col, position.Row, position.Col, position.Row);
        }

        private void StringNoteGridView_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0)
            {
                return;
            }
            var dataGridView = (DataGridView)sender;
            var row = dataGridView.Rows[e.RowIndex];
            var model = (CellNoteShowModel)row.DataBoundItem;
            var position = model.Position;
            CellUtils.Goto(_cell, position.Sheet, position.Row, position.Col);
            _cell.SelectRange(position.Col, position.Row, position.Col, position.Row);
        }

        /// <summary>
        /// Supplies all text for the link grid. Each column is matched by comparing ColumnIndex
        /// with the index of the named designer column, so the mapping does not depend on column
        /// order. The Name column shows the link Note only when it is non-empty and otherwise keeps
        /// the grid's own value; the Formula column joins formula lines with single spaces, or
        /// shows null when there are none.
        /// </summary>
        private void LinkVarDataGridView_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (e.RowIndex < 0 || e.ColumnIndex < 0)
            {
                return;
            }
            var dataGridView = (DataGridView)sender;
            var row = dataGridView.Rows[e.RowIndex];
            var model = row.DataBoundItem as LinkVarShowModel;
            if (e.ColumnIndex == row.Cells[LinkVarDataGridView_PositionName.Name].ColumnIndex)
            {
                e.Value = $"{NortaNia.CellUtils.GetExcelColumnName(model.Position.Col)}{model.Position.Row}";
            }
            else if (e.ColumnIndex == row.Cells[LinkVarDataGridView_VarName.Name].ColumnIndex)
            {
                e.Value = model.VarName;
            }
            else if (e.ColumnIndex == row.Cells[LinkVarDataGridView_Note.Name].ColumnIndex)
            {
                e.Value = model.Link.Note;
            }
            else if (e.ColumnIndex == row.Cells[LinkVarDataGridView_Name.Name].ColumnIndex)
            {
                if (!string.IsNullOrEmpty(model.Link.Note))
                {
                    e.Value = model.Link.Note;
                }
            }
            else if (e.ColumnIndex == row.Cells[LinkVarDataGridView_Formula.Name].ColumnIndex)
            {
                e.Value = model.Link.Formula != null ? string.Join(" ", model.Link.Formula.ToArray()) : null;
            }
        }

        /// <summary>
        /// Edits the selected cell's variable name. On OK the existing variable, found by name
        /// through GetIndex, is deleted first, and a new one is defined only when the entered text
        /// is non-empty, so clearing the text removes the variable. Cancel changes nothing, though
        /// both tabs still reload.
        /// </summary>
        private void SetCellVarButton_Click(object sender, EventArgs e)
        {
            var sheet = this._cell.GetCurSheet();
            var row = this._cell.GetCurrentRow();
            var col = this._cell.GetCurrentCol();
            var currentVarName = _cell.FindCellVar(col, row, sheet);
            using (var dialog = new EditTextDialog("单元格变量名", "变量名", currentVarName))
            {
                dialog.StartPosition = FormStartPosition.CenterScreen;
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    _cell.DeleteVar(_cell.GetIndex(currentVarName));
                    if (!string.IsNullOrEmpty(dialog.Content))
                    {
                        _cell.DefineCellVar(dialog.Content, col, row, sheet);
                    }
                }
            }
            LoadCurrentCellInfo();
            LoadPageVarInfo();
        }

        /// <summary>
        /// Works on the current selection rectangle on the current sheet. A non-empty name defines
        /// the area variable over that rectangle; an empty name deletes the variable whose name
        /// FindAreaVar wrote into currentVarName. The old name is not deleted before a new one is
        /// defined.
        /// </summary>
        private void SetAreaVarButton_Click(object sender, EventArgs e)
        {
            var sheet = this._cell.GetCurSheet();
            var startCol = 0;
            var startRow = 0;
            var endCol = 0;
            var endRow = 0;
            _cell.GetSelectRange(ref startCol, ref startRow, ref endCol, ref endRow);
            var currentVarName = string.Empty;
            _cell.FindAreaVar(startCol, startRow, endCol, endRow, sheet, ref currentVarName);
            using (var dialog = new EditTextDialog("区域格变量名", "变量名", currentVarName))
            {
                dialog.StartPosition = FormStartPosition.CenterScreen;
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    if (!string.IsNullOrEmpty(dialog.Content))
                    {
                        _cell.DefineAreaVar(dialog.Content, startCol, startRow, endCol, endRow, sheet);
                    }
                    else
                    {
                        _cell.DeleteVar(_cell.GetIndex(currentVarName));
                    }
                }
            }

            this.LoadCurrentCellInfo();
            LoadPageVarInfo();
        }

        /// <summary>
        /// Deletes the variable whose name is typed in the box; an empty box does nothing and skips
        /// the refresh.
        /// </summary>
        private void DeleteVarByNameButton_Click(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(this.VarNameTextBox.Text))
            {
                this._cell.DeleteVar(_cell.GetIndex(this.VarNameTextBox.Text));
                this.LoadCurrentCellInfo();
                LoadPageVarInfo();
            }
        }

        /// <summary>
        /// Applies the colour to the whole selected area. Empty text gives Color.Empty; other text
        /// goes through ColorTranslator.FromHtml, which accepts forms such as #FF0000 or a colour
        /// name and throws on text it cannot parse.
        /// </summary>
        private void SetCellBackgroundColorButton_Click(object sender, EventArgs e)
        {
            Color color;
            if (string.IsNullOrEmpty(this.SetCellBackgroundColorTextBox.Text))
            {
                color = Color.Empty;
            }
            else
            {
                color = ColorTranslator.FromHtml(this.SetCellBackgroundColorTextBox.Text);
            }

            var area = CellUtils.GetSelectedArea(_cell);
            CellUtils.SetBackgroundColor(_cell, area, color);
            this.LoadCurrentCellInfo();
            LoadPageVarInfo();
        }

        /// <summary>
        /// Resets the spreadsheet's default images through CellUtils; no refresh follows.
        /// </summary>
        private void AddSystemImageButton_Click(object sender, EventArgs e)
        {
            CellUtils.SetDefaultImage(_cell);
        }

        /// <summary>
        /// Opens the spreadsheet control's own image dialog; nothing on this form is refreshed
        /// afterwards.
        /// </summary>
        private void ImageManagerButton_Click(object sender, EventArgs e)
        {
            this._cell.SetCellImageDlg();
        }

        /// <summary>
        /// Opens the spreadsheet control's grid background image dialog; nothing here is refreshed
        /// afterwards.
        /// </summary>
        private void BackageImageManagerButton_Click(object sender, EventArgs e)
        {
            this._cell.SetGridBackImageDlg();
        }

        /// <summary>
        /// Writes the value box's text into the string variable named in the name box, with
        /// surrounding spaces trimmed from the name; only the page lists reload, since the first
        /// tab shows no string variables.
        /// </summary>
        private void SetCellStringVarValueButton_Click(object sender, EventArgs e)
        {
            var varName = this.StringVarNameTextBox.Text.Trim();
            if (!string.IsNullOrEmpty(varName))
            {
                CellUtils.SetStringVarContent(_cell, varName, StringVarValueTextBox.Text);
                this.LoadPageVarInfo();
            }
        }

        /// <summary>
        /// Reads the named string variable's content into the value box through
        /// CellUtils.GetStringVarContent.
        /// </summary>
        private void GetCellStringVarValueButton_Click(object sender, EventArgs e)
        {
            var varName = this.StringVarNameTextBox.Text.Trim();
            if (string.IsNullOrEmpty(varName))
            {
                StringVarValueTextBox.Text = string.Empty;
            }
            StringVarValueTextBox.Text = CellUtils.GetStringVarContent(_cell, varName);
        }

        /// <summary>
        /// Saves a copy of the spreadsheet as a .cll file, then opens its folder with the file
        /// selected if the file exists.
        /// </summary>
        private void ExportCellFileWithoutPasswordButton_Click(object sender, EventArgs e)
        {
            using (var dialog = new SaveFileDialog())
            {
                dialog.Filter = "CELL文件(*.cll)|*.cll";
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    var fileName = dialog.FileName;
                    // The password is cleared on a pooled copy before saving, so the file opens
                    // without one and the live control keeps its own.
                    var copy = CellUtils.GetCellFromPool(CellUtils.GetContent(this._cell));
                    copy.SetFilePassword(string.Empty);
                    copy.SaveFile(fileName, 0);
                    // Returns the copy to the pool once it has been saved.
                    CellUtils.ReleaseCellToPool(copy);
                    if (File.Exists(fileName))
                    {
                        SyroRex.Utils.ComputerUtils.OpenFolderAndSelectFile(fileName);
                    }
                }
            }
        }

        /// <summary>
        /// After a Yes in the confirmation, replaces the whole spreadsheet with the chosen .cll
        /// file, opened with an empty password. SetModified marks the spreadsheet as changed so the
        /// host sees unsaved content, and both tabs reload because variables, links and formulas
        /// may all differ.
        /// </summary>
        private void ImportCellFileWithoutPasswordButton_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog openFileDialog = new OpenFileDialog())
            {
                openFileDialog.Filter = "CELL文件(*.cll)|*.cll";
                openFileDialog.Multiselect = false;
                if (openFileDialog.ShowDialog(this) == DialogResult.OK)
                {

                    string fileName = openFileDialog.FileName;

                    var result = SyroRex.WinForm.Dialogs.MessageBoxDialog.Show(this, "导入CELL文件将覆盖当前表格，继续？", "提示", MessageBoxButtons.YesNo, MessageBoxIcon.None);
                    if (result == DialogResult.Yes)
                    {
                        this._cell.OpenFile(fileName, string.Empty);
                        NortaNia.CellUtils.SetModified(_cell, true);
                        this.LoadCurrentCellInfo();
                        LoadPageVarInfo();
                    }
                }
            }
        }

        /// <summary>
        /// Writes the raw bytes returned by CellUtils.GetContent to a .cllbytes file as they are,
        /// with no password step, then reveals the file in its folder.
        /// </summary>
        private void ExportCellByteFileButton_Click(object sender, EventArgs e)
        {
            using (var dialog = new SaveFileDialog())
            {
                dialog.Filter = "CELLByte文件(*.cllbytes)|*.cllbytes";
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    var fileName = dialog.FileName;
                    var content = CellUtils.GetContent(this._cell);
                    File.WriteAllBytes(fileName, content);
                    if (File.Exists(fileName))
                    {
                        SyroRex.Utils.ComputerUtils.OpenFolderAndSelectFile(fileName);
                    }
                }
            }
        }

        /// <summary>
        /// Loads every byte of the chosen file into the spreadsheet through SetContent after
        /// confirmation, then marks it modified and reloads; no file filter is set, so any file can
        /// be picked.
        /// </summary>
        private void ImportCellByteFileButton_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog openFileDialog = new OpenFileDialog())
            {
                openFileDialog.Multiselect = false;
                if (openFileDialog.ShowDialog(this) == DialogResult.OK)
                {

                    string fileName = openFileDialog.FileName;

                    var result = SyroRex.WinForm.Dialogs.MessageBoxDialog.Show(this, "导入CELL字节文件将覆盖当前表格，继续？", "提示", MessageBoxButtons.YesNo, MessageBoxIcon.None);
                    if (result == DialogResult.Yes)
                    {
                        var bytes = File.ReadAllBytes(fileName);
                        NortaNia.CellUtils.SetContent(_cell, bytes);
                        NortaNia.CellUtils.SetModified(_cell, true);
                        this.LoadCurrentCellInfo();
                        LoadPageVarInfo();
                    }
                }
            }
        }

        private void CellVarManagerForm_Shown(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Exports the two string variables global_gl_bgd and global_gl_ud_bgd, together with an
        /// export_time stamp, to a JSON file the user chooses. The JSON object is built before the
        /// save dialog opens, so cancelling discards it with no side effects.
        /// </summary>
        private void ExportBgd_Click(object sender, EventArgs e)
        {
            var sheet = this._cell.GetCurSheet();
            var varInfos = this._cell.GetVarInfos().ToList();

            // 获取字串变量
            var stringVarInfos = varInfos.FindAll(m => m.Type == VarType.StringVar);
            var stringVars = stringVarInfos.Mapping(m => new StringVarModel
            {
                VarName = m.Name,
                Content = this._cell.GetStringVarContent(m.Name),
            }).FindAll(m => m != null);

            // 查找 global_gl_bgd 和 global_gl_ud_bgd
            var bgdVar = stringVars.Find(x => x.VarName == "global_gl_bgd");
            // A variable missing from the spreadsheet gives null here, and null or empty content
            // leaves its key out of the file altogether.
            var udBgdVar = stringVars.Find(x => x.VarName == "global_gl_ud_bgd");

            // 获取变量内容
            string bgdContent = bgdVar?.Content;
            string udBgdContent = udBgdVar?.Content;

            // 构建导出 JSON
            var exportData = new JObject();
            exportData["export_time"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");

            // 添加 global_gl_bgd（如果存在）
            if (!string.IsNullOrEmpty(bgdContent))
            {
                try
                {
                    // Content that parses as JSON is embedded as a structured value, so the file
                    // nests it rather than holding an escaped string; anything JToken.Parse
                    // rejects is stored as a plain JSON string.
                    exportData["global_gl_bgd"] = JToken.Parse(bgdContent);
                }
                catch
                {
                    exportData["global_gl_bgd"] = bgdContent;
                }
            }

            // 添加 global_gl_ud_bgd（如果存在）
            if (!string.IsNullOrEmpty(udBgdContent))
            {
                try
                {
                    exportData["global_gl_ud_bgd"] = JToken.Parse(udBgdContent);
                }
                catch
                {
                    exportData["global_gl_ud_bgd"] = udBgdContent;
                }
            }

            // 保存文件
            using (var dialog = new SaveFileDialog())
            {
                dialog.Filter = "JSON 文件 (*.json)|*.json|所有文件 (*.*)|*.*";
                dialog.DefaultExt = "json";
                // The suggested file name ends with the current time as a 14-digit yyyyMMddHHmmss
                // value, so exports made in different seconds get different names.
                dialog.FileName = $"GongLuBaoGaoDang_{DateTime.Now:yyyyMMddHHmmss}.json";

                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    string json = exportData.ToString(Newtonsoft.Json.Formatting.Indented);
                    // Encoding.UTF8 writes a byte order mark before the indented JSON text.
                    File.WriteAllText(dialog.FileName, json, Encoding.UTF8);

                    MessageBox.Show("导出成功", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
        }

        /// <summary>
        /// Reads a file in the shape ExportBgd writes and copies its two keys back into the string
        /// variables of the same names. Text that is not a JSON object makes JObject.Parse throw,
        /// as no catch surrounds it.
        /// </summary>
        private void ImportBgd_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog openFileDialog = new OpenFileDialog())
            {
                openFileDialog.Filter = "GongLuBaoGaoDang文件(*.json)|*.json";
                openFileDialog.Multiselect = false;
                if (openFileDialog.ShowDialog(this) == DialogResult.OK)
                {

                    string fileName = openFileDialog.FileName;

                    var result = SyroRex.WinForm.Dialogs.MessageBoxDialog.Show(this, "导入报告单文件将覆盖当前字串变量，继续？", "提示", MessageBoxButtons.YesNo, MessageBoxIcon.None);
                    if (result == DialogResult.Yes)
                    {
                        // 读取并解析
                        var jsonText = File.ReadAllText(fileName);
                        var exportData = JObject.Parse(jsonText);

                        // 提取内容
                        string bgdContent = exportData["global_gl_bgd"]?.ToString();
                        // ToString on an object or array token returns its JSON text, indented by
                        // Json.NET, while on a string token it returns the bare string, so both
                        // export forms come back as text; embedded JSON may return with different
                        // whitespace.
                        string udBgdContent = exportData["global_gl_ud_bgd"]?.ToString();

                        // 设置字串变量
                        if (!string.IsNullOrEmpty(bgdContent))
                        {
                            NortaNia.CellUtils.SetStringVarContent(_cell, "global_gl_bgd", bgdContent);
                        }

                        // A missing or empty key leaves the existing variable untouched rather
                        // than clearing it.
                        if (!string.IsNullOrEmpty(udBgdContent))
                        {
                            NortaNia.CellUtils.SetStringVarContent(_cell, "global_gl_ud_bgd", udBgdContent);
                        }

                        // 标记为已修改 & 刷新
                        NortaNia.CellUtils.SetModified(_cell, true);
                        // The spreadsheet is marked modified before reloading so the host treats
                        // the imported values as unsaved changes.
                        LoadCurrentCellInfo();
                        LoadPageVarInfo();
                    }
                }
            }
        }

        /// <summary>
        /// Creates a new, empty merge-link group named after the selected cell's link note, or
        /// after the current time as yyMMddHHmmss when the cell has no link, then rebuilds the page
        /// so the group appears in the panel.
        /// </summary>
        private void CreateMegeLinkGroupButton_Click(object sender, EventArgs e)
        {
            var currentPosition = CellUtils.GetCurrentPosition(_cell);
            var currentLinkModel = LinkUtils.GetCellLinkModel(_cell, currentPosition);
            var name =  currentLinkModel != null ? "组:" + currentLinkModel.Note : "组:" + DateTime.Now.ToString("yyMMddHHmmss"); 
            MergeLinkUtils.CreateGroup(this._cell, name);
            this.LoadPageVarInfo();
        }
    }
}
