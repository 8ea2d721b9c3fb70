using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using BraroRia;
using BraroRia.Commands.Common;
using BraroRia.Commands.Links;
using BraroRia.Links;
using BraroRia.Models;
using BraroRia.Utils;
using NortaNia;
using NortaNia.Model;
using Xunit;
using static NYCCPApp.Tests.TableRules.BraroRiaStart;

namespace NYCCPApp.Tests.TableRules
{
    /// <summary>Formulas and links of the cell tables, reached through the bus as the forms send them.</summary>
    public class FormulaAndLinkTests
    {
        [Fact]
        public void FillTestNumber_LinkedTestFormulas_WriteAverageAndStdevOfTheStrengthValues()
        {
            var bus = CreateBus();
            var cell = NewCell();
            Set(cell, At(0, 1, 1), "30");
            Set(cell, At(0, 1, 2), "34");
            Set(cell, At(0, 1, 3), "38");
            CellUtils.DefineAreaVar(cell, CellVars.AreaVar.MZJDZ, Area(0, 1, 1, 1, 3));
            LinkUtils.SetLinkModel(cell, At(0, 3, 1), "d301", new List<string> { "TestAverage{}" });
            LinkUtils.SetLinkModel(cell, At(0, 3, 2), "d302", new List<string> { "TestStdev{}" });
            // One value only: the deviation is floored at 2.5.
            var single = NewCell();
            Set(single, At(0, 1, 1), "30");
            CellUtils.DefineAreaVar(single, CellVars.AreaVar.MZJDZ, Area(0, 1, 1, 1, 1));
            LinkUtils.SetLinkModel(single, At(0, 3, 2), "d302", new List<string> { "TestStdev{}" });

            bus.Send(new FillTestNumberCommand { Cell = cell });
            bus.Send(new FillTestNumberCommand { Cell = single });

            Assert.Equal("34", Get(cell, At(0, 3, 1)));
            Assert.Equal("4", Get(cell, At(0, 3, 2)));
            Assert.Equal("2.5", Get(single, At(0, 3, 2)));
        }

        [Fact]
        public void FillTestNumber_CountConclusion_MinimumEqualToItsLimit_ReadsAsMet()
        {
            var bus = CreateBus();
            var cell = NewCell();
            Set(cell, At(0, 1, 1), "28.5");
            Set(cell, At(0, 1, 2), "40");
            Set(cell, At(0, 1, 3), "40");
            CellUtils.DefineAreaVar(cell, CellVars.AreaVar.MZJDZ, Area(0, 1, 1, 1, 3));
            Set(cell, At(0, 2, 1), "30");
            LinkUtils.SetLinkModel(cell, At(0, 2, 1), "d201", new List<string>());
            LinkUtils.SetLinkModel(cell, At(0, 3, 1), "d303", new List<string> { "TestCountConclusion{}" });

            bus.Send(new FillTestNumberCommand { Cell = cell });

            // Fewer than 10 values: the minimum 28.5 meets 0.95 × 30 = 28.5.
            Assert.EndsWith("fcu,min=28.5≥λ\uE033fcu,k=28.5", Get(cell, At(0, 3, 1)));
        }

        [Fact]
        public void FillTestNumber_ACellMergedOverTwoRows_LeavesTheOtherColumnsRowsRead()
        {
            var bus = CreateBus();
            var cell = NewCell();
            Set(cell, At(0, 1, 1), "30");
            CellUtils.MergeCells(cell, Area(0, 1, 1, 1, 2));
            Set(cell, At(0, 2, 1), "34");
            Set(cell, At(0, 2, 2), "38");
            Set(cell, At(0, 1, 3), "36");
            Set(cell, At(0, 2, 3), "42");
            CellUtils.DefineAreaVar(cell, CellVars.AreaVar.MZJDZ, Area(0, 1, 1, 2, 3));
            LinkUtils.SetLinkModel(cell, At(0, 4, 1), "d301", new List<string> { "TestAverage{}" });

            bus.Send(new FillTestNumberCommand { Cell = cell });

            // 30, 34, 38, 36 and 42: the merged 30 once and every value of the second column.
            Assert.Equal("36", Get(cell, At(0, 4, 1)));
        }

        [Fact]
        public void TemplateBuild_ALoopBlockValueAndATitle_AreEscapedAsPlainCellTextIs()
        {
            var cell = NewCell();
            Set(cell, At(0, 1, 1), "A&B");
            Set(cell, At(0, 1, 2), "C<D");

            TemplateUtils.SetValue("BGMC", "钢筋&模板");

            string xml = TemplateUtils.Build(cell, "<r><t>###BGMC###</t>[[[<i>###&A1:A2###</i>]]]</r>");
            TemplateUtils.Reset();

            var root = System.Xml.Linq.XDocument.Parse(xml).Root;
            Assert.Equal("钢筋&模板", root.Element("t").Value);
            Assert.Equal(new[] { "A&B", "C<D" }, root.Elements("i").Select(e => e.Value).ToList());
        }

        [Fact]
        public void CopySheet_ToTheSourcesIndex_CopiesTheSource_AndItsVariableStaysOnIt()
        {
            var cell = NewCell();
            cell.InsertSheet(1, 1);
            Set(cell, At(0, 1, 1), "甲");
            Set(cell, At(1, 1, 1), "乙");
            CellUtils.DefineCellVar(cell, "名称", At(1, 1, 1));
            var copySheet = typeof(CellColors).Assembly.GetType("BraroRia.Utils.CommonUtils")
                .GetMethod("CopySheet", BindingFlags.NonPublic | BindingFlags.Static);

            copySheet.Invoke(null, new object[] { cell, 1, 1 });

            Assert.Equal(3, cell.GetTotalSheets());
            Assert.Equal("乙", Get(cell, At(1, 1, 1)));
            Assert.Equal("乙", Get(cell, At(2, 1, 1)));
            Assert.Equal(2, CellUtils.GetCellPositionByCellVar(cell, "名称").Sheet);
        }

        [Fact]
        public void LinkedArea_ReceivesItsLinkContent_ButNotReadonlyOrUnlinkedCells()
        {
            var nodes = new Dictionary<string, LinkNodeModel>
            {
                { "a101", new LinkNodeModel { Id = "a101", Name = "强度等级", Type = LinkNodeType.Link } }
            };
            var bus = CreateBus(code => nodes.TryGetValue(code, out var node) ? node : null);
            var cell = NewCell();

            bus.Send(new SetLinkToCellAreaCommand { Cell = cell, Area = Area(0, 2, 2, 3, 2), LinkNodeCode = "a101" });
            CellUtils.SetInputType(cell, 0, 3, 2, InputType.Readonly);
            bus.Send(new FillLinkContentCommand { Cell = cell, LinkCode = "a101", Content = "C30" });

            Assert.Equal("a101", LinkUtils.GetCellLinkModel(cell, At(0, 2, 2)).Note);
            Assert.Equal("C30", Get(cell, At(0, 2, 2)));
            Assert.Equal("", Get(cell, At(0, 3, 2)));
            Assert.Equal("", Get(cell, At(0, 4, 2)));
        }
    }
}
