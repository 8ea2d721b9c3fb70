/*
 * Settings object for one project, with a name, a primary flag and a number. It holds per-part
 * amount settings for totals and for checks, one random setting plus a list of position-based
 * ones, and a formula setting. It also holds the cell positions and record area for totals,
 * minimum and actual check amounts, results and pass amounts.
 */
using BraroRia.Models.Jians;
using NortaNia.Models;
using System.Collections.Generic;

namespace BraroRia.Jians.JianGD
{
    public class ProjectGD
    {
        public string Name { get; set; }
        public bool IsPrimary { get; set; }
        public string Number { get; set; }
        public Dictionary<string, AmountSetting> PartTotalAmountSettings { get; set; }
        public Dictionary<string, AmountSetting> PartCheckAmountSettings { get; set; }
        public RandomSetting RandomSetting { get; set; }
        public JianGDFormulaSetting FormulaSetting {  get; set; }
        public List<PositionRandomSetting> MultipleRandomSettings { get; set; }
        public CellPosition TotalPosition { get; set; }
        public CellPosition MinCheckAmountPosition { get; set; }
        public CellPosition CheckAmountPosition { get; set; }
        public CellArea RecordArea {  get; set; }
        public CellPosition ResultPosition { get; set; }
        public CellPosition PassAmountPosition { get; set; }
    }
}
