/*
 * Carries the target cell, a failure icon type and two lists. One list holds per-project values: a
 * number, a name suffix, random text, an optional design value, a flag and the project's value
 * cells. The other holds value-text rows that tie a number and a text value to long and integer
 * identifiers. Here the nested ValueCellModel has a non-nullable design value, unlike the one in
 * HandleBaoGaoDangCommand.
 */
using System.Collections.Generic;
using SyroRex.Bus;
using BraroRia.Models;

namespace BraroRia.Commands.GongLus
{
    public class HandlePingDingBiaoCommand : Command
    {
        public AxCELL50LibU.AxCell Cell { get; set; }
        public List<ProjectValuesModel> ProjectValues { get; set; }
        public List<ValueCellTextModel> ValueCellTextModels { get; set; }
        public FailNumberIconType FailNumberIconType { get; set; }

        public class ValueCellModel
        {
            public double? Value { get; set; }
            public double DesignValue { get; set; }
            public bool OverProof { get; set; }
        }

        public class ValueCellTextModel
        {
            public string Number { get; set; }
            public string Value { get; set; }
            public double? DesignValue { get; set; }
            public long MbId { get; set; }
            public int TypeId { get; set; }
            public int Zhubiao { get; set; }
        }

        public class ProjectValuesModel
        {
            public string Number { get; set; }
            public string NameSuffix { get; set; }
            public string RandomText { get; set; }
            public double? DesignValue { get; set; }
            public bool IsPercentyRandom { get; set; }
            public List<ValueCellModel> ValueCells { get; set; }
        }
    }
}
