/*
 * Cell position parsed from a link variable's name, together with the variable's type.
 */
using NortaNia.Models;

namespace BraroRia.Links
{
    public class LinkVarInfo
    {
        public int Col { get; set; }

        public int Row { get; set; }

        public int Sheet { get; set; }

        public VarType Type { get; set; }

        /// <summary>
        /// Builds a new CellPosition from Col, Row and Sheet on every read.
        /// </summary>
        public CellPosition Position
        {
            get
            {
                return new CellPosition
                {
                    Col = this.Col,
                    Row = this.Row,
                    Sheet = this.Sheet
                };
            }
        }
    }
}
