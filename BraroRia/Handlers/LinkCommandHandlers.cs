/*
 * Applies and removes link markers on the cells of an AxCell control in response to bus commands.
 * The injected delegate turns a command's node code into a LinkNodeModel, and that node's type
 * decides the work. A link node stores a LinkModel whose Note holds the node id and restyles each
 * cell by id prefix. An area node defines an area variable, and a formula node appends its formula
 * to each cell's LinkModel. The single-cell command is rewritten as a one-cell area and passed to
 * the area handler. The two clear handlers undo link models, notes, backgrounds, date styling and
 * variables, either for one area or for every cell of every sheet.
 */
using SyroRex.Delegates;
using BraroRia.Commands.Links;
using BraroRia.Links;
using BraroRia.Models;

namespace BraroRia.Handlers
{
    using AxCELL50LibU;

    using NortaNia;
    using NortaNia.Models;
    using SyroRex.Bus;
    using SyroRex.Utils;

    using System;
    using System.Collections.Generic;
    using System.Drawing;

    public class LinkCommandHandlers :
        ICommandHandler<ClearAllLinkToCellCommand>,
        ICommandHandler<ClearLinkToCellCommand>,
        ICommandHandler<SetLinkToCellAreaCommand>,
        ICommandHandler<SetLinkToCellCommand>
    {
        /// <summary>
        /// Resolves a LinkNodeCode to its node; a null result makes the area handler return without
        /// touching any cell.
        /// </summary>
        private XFunc<LinkNodeModel, string> _getTagInfo;

        public LinkCommandHandlers(XFunc<LinkNodeModel,string> getTagInfo)
        {
            _getTagInfo = getTagInfo;
        }

        /// <summary>
        /// Writes date style code 12 and number type 7 to one cell; ClearLinkToCell later checks
        /// for style 12 to recognise cells set this way.
        /// </summary>
        private static void SetDateStyle(AxCell cell, CellPosition position)
        {
            cell.SetCellDateStyle(position.Col, position.Row, position.Sheet, 12);
            cell.SetCellNumType(position.Col, position.Row, position.Sheet, 7);
        }

        /// <summary>
        /// Resets any positive date style to 0, and changes number type 3 or 4 back to 7, the type
        /// SetDateStyle writes; any other number type is left as it is.
        /// </summary>
        private static void ClearDateStyle(AxCell cell, CellPosition position)
        {
            if (cell.GetCellDateStyle(position.Col, position.Row, position.Sheet) > 0)
            {
                cell.SetCellDateStyle(position.Col, position.Row, position.Sheet, 0);
            }
            //如果是日期格式需要恢复默认格式
            int cellNumTypeCode = cell.GetCellNumType(position.Col, position.Row, position.Sheet);
            if (cellNumTypeCode == 3 || cellNumTypeCode == 4)
            {
                cell.SetCellNumType(position.Col, position.Row, position.Sheet,7);
            }
        }

        /// <summary>
        /// Resolves the area's positions once, then branches on tag.Type; a node of type None, or
        /// one matching no branch, leaves the cells unchanged.
        /// </summary>
        public void Handle(SetLinkToCellAreaCommand command)
        {
            LinkNodeModel tag = _getTagInfo(command.LinkNodeCode);
            if (tag == null)
            {
                return;
            }
            AxCell cell = command.Cell;
            List<CellPosition> postions = CellUtils.GetCellPositions(cell, command.Area);
            if (tag.Type == LinkNodeType.Link)
            {
                string path = null;
                string note = null;
                Color? txtColor = null;
                Color? bgColor = null;
                // The prefix tests are ordered, so "e15" is tested inside the "e" branch before
                // the general e case; e.g. id "e151" takes its note from Data and gets no
                // background, while "e1" gets the special background; an id starting with none of
                // e, b, f, g or h gets the default background.
                if (tag.Id.StartsWith("e", StringComparison.OrdinalIgnoreCase))
                {
                    if (tag.Id.StartsWith("e15", StringComparison.OrdinalIgnoreCase))
                    {
                        note = tag.Data;
                    }
                    else
                    {
                        bgColor = CellColors.SpecialBackgroundColor;
                    }
                }
                else if (tag.Id.StartsWith("b", StringComparison.OrdinalIgnoreCase))
                {
                    bgColor = CellColors.PingDingBackgroundColor;
                }
                else if (tag.Id.StartsWith("f", StringComparison.OrdinalIgnoreCase))
                {
                    bgColor = CellColors.SignaturePictureColor;
                }
                else if (tag.Id.StartsWith("g", StringComparison.OrdinalIgnoreCase))
                {
                    // For "g1" and "g2" ids path, note and colours stay null, so those cells get
                    // only the LinkModel, an empty note and date-style clearing.
                    if (tag.Id.StartsWith("g1", StringComparison.OrdinalIgnoreCase)
                        || tag.Id.StartsWith("g2", StringComparison.OrdinalIgnoreCase))
                    {
                        //如果是操作者或者检查员
                    }
                    else
                    {
                        bgColor = CellColors.SignBackgroundColor;
                        txtColor = CellColors.SignTextColor;
                        path = tag.Data;
                    }
                }
                else if (tag.Id.StartsWith("h", StringComparison.OrdinalIgnoreCase))
                {
                    note = tag.Data;
                }
                else
                {
                    bgColor = CellColors.OtherDefaultBackgroundColor;
                }

                foreach (var cellPosition in postions)
                {
                    // An existing LinkModel is reused so its other fields, such as Formula, are
                    // kept; only Note is overwritten with the node id.
                    LinkModel link = cell.GetCellLinkModel(cellPosition)
                              ?? new LinkModel(cellPosition.Col, cellPosition.Row, cellPosition.Sheet);
                    link.Note = tag.Id;
                    cell.SetLinkModel(cellPosition, link);
                    
                    if (bgColor != null)
                    {
                        cell.SetBackgroundColor(cellPosition, bgColor.Value);
                    }
                    if (txtColor != null)
                    {
                        cell.SetTextColor(cellPosition.Sheet, cellPosition.Col, cellPosition.Row, txtColor.Value);
                    }
                    if (path != null)
                    {
                        cell.SetCellString(cellPosition, path);
                    }
                    // A note is written on every pass: a null note writes an empty string, so
                    // relinking a cell away from an "h" or "e15" node removes the old note text.
                    if (note != null)
                    {
                        cell.SetCellNote(cellPosition, note);
                    }
                    else
                    {
                        cell.SetCellNote(cellPosition,"");
                    }
                    //特殊处理日期
                    if ("e1".Equals(tag.Id, StringComparison.OrdinalIgnoreCase)
                        || "e13".Equals(tag.Id, StringComparison.OrdinalIgnoreCase))
                    {
                        // Only an exact id of e1 or e13, compared without case, gets the date
                        // style and the placeholder text, which overwrites the cell content; every
                        // other id goes through ClearDateStyle, so a cell relinked away from e1
                        // loses its date formatting.
                        SetDateStyle(cell, cellPosition);
                        cell.SetCellString(cellPosition, "  年  月  日");
                    }
                    else
                    {
                        ClearDateStyle(cell, cellPosition);
                    }
                }
            }
            else if (tag.Type == LinkNodeType.Area)
            {
                Color areaBackgroundColor = CellColors.AreaLinkBackgroundColor;
                // Trailing newlines and then carriage returns are trimmed before "[]" is appended;
                // e.g. "Name\r\n" becomes "Name\r", then "Name", then "Name[]"; null Data yields
                // just "[]".
                string areaDefStr = tag.Data?.TrimEnd('\n')?.TrimEnd('\r') + "[]";

                foreach (var cellPosition in postions)
                {
                    //添加变量
                    cell.SetBackgroundColor(cellPosition, areaBackgroundColor);
                    // DefineAreaVar gets the whole command area on each pass, so the per-cell work
                    // here is the background colour.
                    cell.DefineAreaVar(areaDefStr, command.Area);
                }
            }
            else if (tag.Type == LinkNodeType.Formula)
            {
                Color formulaBackgroundColor = CellColors.FormulaLinkBackgroundColor;
                string formulaStr = tag.Data;
                // Only formula nodes whose id starts with "e" and whose Data is not empty change
                // cells; any other formula node does nothing.
                if (tag.Id.StartsWith("e", StringComparison.OrdinalIgnoreCase))
                {
                    if (!string.IsNullOrEmpty(formulaStr))
                    {
                        foreach (var cellPosition in postions)
                        { 
                            LinkModel link = cell.GetCellLinkModel(cellPosition)
                                             ?? new LinkModel(cellPosition.Col, cellPosition.Row, cellPosition.Sheet);
                            if (link.Formula == null)
                            {
                                link.Formula = new List<string>();
                            }
                            link.Note = tag.Id;
                            // The Contains test stops the same formula from being added twice when
                            // a node is applied again, while formulas from different nodes build
                            // up in the list.
                            if (!link.Formula.Contains(formulaStr))
                            {
                                link.Formula.Add(formulaStr);
                            }
                            cell.SetBackgroundColor(cellPosition, formulaBackgroundColor);
                            cell.SetLinkModel(cellPosition, link);
                        }
                    }
                }
            }
            else if (tag.Type == LinkNodeType.None)
            {
                return;
            }
        }

        public void Handle(SetLinkToCellCommand command)
        {
            // A single position becomes an area whose start and end column and row are equal, so
            // all link logic lives in the area handler.
            Handle(new SetLinkToCellAreaCommand()
            {
                Cell = command.Cell,
                LinkNodeCode = command.LinkNodeCode,
                Area = new CellArea()
                {
                    Sheet = command.Position.Sheet,
                    StartCol = command.Position.Col,
                    EndCol = command.Position.Col,
                    StartRow = command.Position.Row,
                    EndRow = command.Position.Row,
                }
            });
        }

        /// <summary>
        /// Walks the area row by row with inclusive bounds, clearing each cell and collecting the
        /// area variables it touches.
        /// </summary>
        public void Handle(ClearLinkToCellCommand command)
        {
            AxCell cell = command.Cell;
            int sheet = command.Area.Sheet;
            int startRow = command.Area.StartRow;
            int endRow = command.Area.EndRow;
            int startCol = command.Area.StartCol;
            int endCol = command.Area.EndCol;
            // 查询所有的区域变量
            var varInfos = CollectionUtils.Mapping(cell.GetVarInfos()?.FindAll(m => m.Type == VarType.AreaVar),
                m => new KeyValuePair<string, CellArea>(m.Name, cell.GetAreaVarArea(m.Name)));
            // Each area variable overlapping a cleared cell is recorded once and deleted after the
            // loop, with its whole area's background emptied, so clearing one cell of an area
            // removes the whole variable.
            List<KeyValuePair<string, CellArea>> hitAreaList = new List<KeyValuePair<string, CellArea>>();
            for (int row = startRow; row <= endRow; row++)
            {
                for (int col = startCol; col <= endCol; col++)
                {
                    cell.DeleteCellLinkModel(new CellPosition() {Col = col, Row = row, Sheet = sheet});
                    // Only cells carrying style 12, the code SetDateStyle writes, have the style
                    // reset and the placeholder text rewritten; unlike ClearDateStyle, the number
                    // type is not touched here.
                    if (cell.GetCellDateStyle(col, row, sheet) == 12)
                    {
                        cell.SetCellDateStyle(col, row, sheet, 0);
                        cell.SetCellString(col, row, sheet, "年   月   日");
                    }
                    // The variable bound to this cell is found by name and deleted by its index.
                    cell.DeleteVar(cell.GetIndex(cell.FindCellVar(col, row, sheet)));
                    cell.SetCellNote(col, row, sheet, "");
                    cell.SetEmptyBackgroundColor(new CellPosition() { Col = col, Row = row, Sheet = sheet });
                    // 检查该位置是否包含了区域变量
                    foreach (var area in varInfos)
                    {
                        if (!hitAreaList.Contains(area))
                        {
                            if (area.Value.CheckAreaIncludePostion(
                                new CellPosition() {Sheet = sheet, Col = col, Row = row}))
                            {
                                hitAreaList.Add(area);
                            }
                        }
                    }
                }
            }
            foreach (var area in hitAreaList)
            {
                var name = area.Key;
                var position = area.Value;
                // Deletion is by name after the scan, so the varInfos list built beforehand is not
                // changed while it is still being checked.
                cell.DeleteVar(cell.GetIndex(name));
                cell.SetEmptyBackgroundColor(position);
            }
        }

        /// <summary>
        /// Clears every cell of every sheet, using each sheet's own GetCols and GetRows as
        /// exclusive bounds, then deletes all area variables listed before the scan and all line
        /// variables.
        /// </summary>
        public void Handle(ClearAllLinkToCellCommand command)
        {
            AxCell cell = command.Cell;
            // 查询所有的区域变量
            var varInfos = CollectionUtils.Mapping(cell.GetVarInfos()?.FindAll(m => m.Type == VarType.AreaVar),
                m => new KeyValuePair<string, CellArea>(m.Name, cell.GetAreaVarArea(m.Name)));
            var totalSheets = cell.GetTotalSheets();
            // The sheet loop runs up to but not including the GetTotalSheets value.
            for (int sheet = 0; sheet < totalSheets; sheet++)
            {
                int cols = cell.GetCols(sheet);
                int rows = cell.GetRows(sheet);
                for (int row = 0; row < rows; row++)
                {
                    for (int col = 0; col < cols; col++)
                    {
                        var position = new CellPosition() {Sheet = sheet, Row = row, Col = col};
                        cell.DeleteCellLinkModel(new CellPosition() { Col = col, Row = row, Sheet = sheet });
                        ClearDateStyle(cell, position);
                        cell.DeleteVar(cell.GetIndex(cell.FindCellVar(col, row, sheet)));
                        cell.SetCellNote(col, row, sheet, "");
                        cell.SetEmptyBackgroundColor(new CellPosition() { Col = col, Row = row, Sheet = sheet });
                    }
                }
            }
            // No area background is reset here, because the scan has already emptied the
            // background of every cell.
            foreach (var area in varInfos)
            {
                var name = area.Key;
                var position = area.Value;
                cell.DeleteVar(cell.GetIndex(name));
            }

            //清除线除变量
            var lines = cell.GetVarInfos()?.FindAll(m => m.Type == VarType.Line);
            // GetVarInfos is queried again after the area deletions; a null result skips the line
            // cleanup.
            if (lines != null)
            {
                foreach (var line in lines)
                {
                    cell.DeleteVar(cell.GetIndex(line.Name));
                }
            }
        }

        private class SpecialSNotes
        {
            public const string E1 = "e1";
            public const string E3 = "e3";
            public const string E13 = "e13";
        }
    }
}
