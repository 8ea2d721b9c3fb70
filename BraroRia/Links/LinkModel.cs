/*
 * Stores a link's cell coordinates (column, row, sheet) with an optional note, formula list and
 * name. Position and GetPosition each build a new CellPosition from the current coordinates, so
 * edits to the returned object don't move the link.
 */
using System.Collections.Generic;
using NortaNia.Models;

namespace BraroRia.Links
{
    public class LinkModel
    {
        public LinkModel(int col, int row, int sheet, string note = null, List<string> formula = null)
        {
            Col = col;
            Row = row;
            Sheet = sheet;
            Note = note;
            Formula = formula;
        }

        /// <summary>
        /// A null position throws here, before the other constructor runs.
        /// </summary>
        public LinkModel(CellPosition position, string note, List<string> formula) : this(position.Col, position.Row, position.Sheet, note, formula) { }

        public int Col { get; set; }

        public int Row { get; set; }

        public int Sheet { get; set; }

        public string Note { get; set; }

        public List<string> Formula { get; set; }

        public string Name { get; set; }

        public CellPosition Position
        {
            get { return new CellPosition() { Col = Col, Row = Row, Sheet = Sheet }; }
        }

        public CellPosition GetPosition()
        {
            return new CellPosition() { Col = Col, Row = Row, Sheet = Sheet };
        }
    }
}
