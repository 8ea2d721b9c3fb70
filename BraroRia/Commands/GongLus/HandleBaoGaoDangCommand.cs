/*
 * Bundles everything one BaoGaoDang operation needs: the target cell, a user-data model, a
 * sub-page template held as raw bytes, an action to run on a cell, and delegates that yield the
 * table name, the table number and an AxCell on demand. The per-project data gives each project's
 * number, design value, average value and value cells. Most numeric fields are nullable so that a
 * missing reading can be represented.
 */
using System;
using System.Collections.Generic;
using SyroRex.Bus;
using SyroRex.Delegates;
using BraroRia.GongLus.UserDatas;
using BraroRia.Models;

namespace BraroRia.Commands.GongLus
{
    public class HandleBaoGaoDangCommand : Command
    {
        public AxCELL50LibU.AxCell Cell { get; set; }
        public BaoGaoDangDataModel UserData { get; set; }
        public byte[] SubPageCellTemplate { get; set; }
        public Action<AxCELL50LibU.AxCell> SubPageFillInfoAction { get; set; }
        public XFunc<string> GetTableNameFunc { get; set; }
        public XFunc<string> GetTableNumberFunc { get; set; }
        public List<ProjectDataModel> ProjectDatas { get; set; }
        public XFunc<AxCELL50LibU.AxCell> GetMbCellFunc { get; set; }
        public FailNumberIconType FailNumberIconType { get; set; }
        public int? AverageDecimalDigits { get; set; }

        public class ValueCellModel
        {
            public double? Value { get; set; }
            public bool OverProof { get; set; }
            public double? DesignValue { get; set; }
        }

        public class ProjectDataModel
        {
            public string Number { get; set; }
            public double? DesignValue { get; set; }
            public double? AverageValue { get; set; }
            public List<ValueCellModel> ValueCells { get; set; }
        }
    }
}
