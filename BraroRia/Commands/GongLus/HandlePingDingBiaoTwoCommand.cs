/*
 * Holds the same project-value and value-text models as HandlePingDingBiaoCommand, with identical
 * members. It adds a sub-page template as raw bytes, an action to run on a cell, and table name
 * and number strings. The nested classes are separate types from those in
 * HandlePingDingBiaoCommand, so a list of one type cannot be assigned to the other command without
 * copying each item.
 */
using System;
using System.Collections.Generic;
using SyroRex.Bus;
using BraroRia.Models;

namespace BraroRia.Commands.GongLus
{
    public class HandlePingDingBiaoTwoCommand : Command
    {
        public AxCELL50LibU.AxCell Cell { get; set; }
        public List<ProjectValuesModel> ProjectValues { get; set; }
        public List<ValueCellTextModel> ValueCellTextModels { get; set; }
        public FailNumberIconType FailNumberIconType { get; set; }
        public Action<AxCELL50LibU.AxCell> FillInfoAction { get; set; }
        public byte[] SubPageCellTemplate { get; set; }
        public string tableName { get; set; }
        public string tableNumber { get; set; }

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
