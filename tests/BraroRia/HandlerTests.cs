using System.Collections.Generic;
using BraroRia;
using BraroRia.Commands.Collects;
using BraroRia.Commands.GongLus;
using BraroRia.Commands.Jians;
using BraroRia.Commands.JianGDs;
using BraroRia.Commands.Others;
using BraroRia.Commands.Yuans;
using BraroRia.GongLus;
using BraroRia.HiddenEngineering;
using BraroRia.Jians.JianGD;
using BraroRia.Jians.JianTF;
using BraroRia.Jians.JianUnity;
using NortaNia;
using SyroRex.Delegates;
using Xunit;
using static NYCCPApp.Tests.TableRules.BraroRiaStart;
using TFProject = BraroRia.Jians.JianTF.Project;
using UnityProject = BraroRia.Jians.JianUnity.Project;
using AmountSetting = BraroRia.GongLus.AmountSetting;
using AmountSettingType = BraroRia.GongLus.AmountSettingType;

namespace NYCCPApp.Tests.TableRules
{
    /// <summary>One command of each BraroRia handler class, sent through the bus on stand-in cells.</summary>
    public class HandlerTests
    {
        private class Batch : XiangCollectCommand.JianItemModel
        {
            private readonly string _part;
            public Batch(string part) { _part = part; }
            public override XFunc<string> GetFbfxNameFunc => () => "钢筋加工";
            public override XFunc<string> GetCapacityFunc => () => "10t";
            public override XFunc<string> GetPartNameFunc => () => _part;
        }

        [Fact]
        public void XiangCollect_ThreeBatchesOnATwoRowPage_FillTwoPages()
        {
            var bus = CreateBus();
            var cell = NewCell();
            CellUtils.DefineAreaVar(cell, CellVars.XiangCollectionVars.AREAVAR_XH, Area(0, 1, 2, 1, 3));
            CellUtils.DefineAreaVar(cell, CellVars.XiangCollectionVars.AREAVAR_JYPMC, Area(0, 2, 2, 2, 3));
            CellUtils.DefineAreaVar(cell, CellVars.XiangCollectionVars.AREAVAR_PART, Area(0, 3, 2, 3, 3));
            CellUtils.DefineCellVar(cell, "检验批数量[]", At(0, 5, 1));
            Set(cell, At(0, 3, 3), "旧部位");

            bus.Send(new XiangCollectCommand
            {
                Cell = cell,
                GetJianListFunc = () => new List<XiangCollectCommand.JianItemModel> { new Batch("一层"), new Batch("二层"), new Batch("三层") }
            });

            Assert.Equal(2, cell.GetTotalSheets());
            Assert.Equal("第2页", cell.GetSheetLabel(1));
            Assert.Equal(new[] { "1", "钢筋加工", "一层", "2", "二层" },
                new[] { Get(cell, At(0, 1, 2)), Get(cell, At(0, 2, 2)), Get(cell, At(0, 3, 2)), Get(cell, At(0, 1, 3)), Get(cell, At(0, 3, 3)) });
            Assert.Equal(new[] { "3", "三层", "", "" },
                new[] { Get(cell, At(1, 1, 2)), Get(cell, At(1, 3, 2)), Get(cell, At(1, 1, 3)), Get(cell, At(1, 3, 3)) });
            Assert.Equal("3", Get(cell, At(1, 5, 1)));
        }

        private class SubDivision : BuZiCollectCommand.ZiItemModel
        {
            private readonly string _name;
            private readonly int _batches;
            public SubDivision(string name, int batches) { _name = name; _batches = batches; }
            public override XFunc<string> GetFbfxNameFunc => () => _name;
            public override XFunc<int> GetJianAmountFunc => () => _batches;
            public override XFunc<int?> GetXiangAmountFunc => () => 1;
        }

        [Fact]
        public void BuZiCollect_SubDivisionsWithoutBatches_AddNoPageAndLeaveNoOldAmounts()
        {
            var bus = CreateBus();
            var cell = NewCell();
            CellUtils.DefineAreaVar(cell, CellVars.BuZiCollectionVars.AREAVAR_XH, Area(0, 1, 2, 1, 3));
            CellUtils.DefineAreaVar(cell, CellVars.BuZiCollectionVars.AREAVAR_ZI, Area(0, 2, 2, 2, 3));
            CellUtils.DefineAreaVar(cell, CellVars.BuZiCollectionVars.AREAVAR_XIANG_AMOUNT, Area(0, 3, 2, 3, 3));
            Set(cell, At(0, 3, 3), "9");

            bus.Send(new BuZiCollectCommand
            {
                Cell = cell,
                GetZiListFunc = () => new List<BuZiCollectCommand.ZiItemModel>
                {
                    new SubDivision("基础", 2), new SubDivision("主体结构", 0), new SubDivision("屋面", 0)
                }
            });

            Assert.Equal(1, cell.GetTotalSheets());
            Assert.Equal(new[] { "1", "基础", "1", "" },
                new[] { Get(cell, At(0, 1, 2)), Get(cell, At(0, 2, 2)), Get(cell, At(0, 3, 2)), Get(cell, At(0, 3, 3)) });
        }

        /// <summary>The headers shipped in the program's data folder fit a sheet with the three data columns.</summary>
        [Fact]
        public void HiddenEngineeringRender_ShippedHeaders_WriteEachSectionsTitleHeaderAndRows()
        {
            CreateBus();
            var cell = NewCell();
            CellUtils.DefineAreaVar(cell, "数据列一[]", Area(0, 1, 5, 1, 14));
            CellUtils.DefineAreaVar(cell, "数据列二[]", Area(0, 2, 5, 2, 14));
            CellUtils.DefineAreaVar(cell, "数据列三[]", Area(0, 3, 5, 12, 14));
            var data = new HiddenEngineeringData();
            data.PrimaryProjects.Add(new HiddenPrimaryProjectData { ProjectName = "钢筋品种", CheckBasis = "设计要求", CheckResult = "符合" });
            data.GeneralProjects.Add(new HiddenGeneralProjectData { ProjectName = "保护层厚度", AllowableDeviation = "±5", MeasurementContent = "3" });

            HiddenEngineeringRenderer.Render(cell, data);

            Assert.Equal(new[] { "主控项目", "检查项目", "钢筋品种", "符合", "一般项目", "允许偏差", "保护层厚度", "3" },
                new[] { Get(cell, At(0, 1, 5)), Get(cell, At(0, 1, 6)), Get(cell, At(0, 1, 7)), Get(cell, At(0, 3, 7)),
                    Get(cell, At(0, 1, 8)), Get(cell, At(0, 2, 9)), Get(cell, At(0, 1, 10)), Get(cell, At(0, 3, 10)) });
        }

        [Fact]
        public void HiddenEngineeringRender_TwoPages_KeepTheSheetThatFollowsTheTemplate()
        {
            CreateBus();
            var cell = NewCell();
            cell.InsertSheet(1, 1);
            cell.SetSheetLabel(1, "附页");
            Set(cell, At(1, 1, 5), "附页说明");
            CellUtils.DefineAreaVar(cell, "数据列一[]", Area(0, 1, 5, 1, 14));
            CellUtils.DefineAreaVar(cell, "数据列二[]", Area(0, 2, 5, 2, 14));
            CellUtils.DefineAreaVar(cell, "数据列三[]", Area(0, 3, 5, 12, 14));
            var data = new HiddenEngineeringData();
            for (int i = 1; i <= 12; i++)
            {
                data.PrimaryProjects.Add(new HiddenPrimaryProjectData { ProjectName = "钢筋品种" + i, CheckBasis = "设计要求", CheckResult = "符合" });
            }

            HiddenEngineeringRenderer.Render(cell, data);

            int sheets = cell.GetTotalSheets();
            Assert.Equal("第2页", cell.GetSheetLabel(1));
            Assert.Equal("附页", cell.GetSheetLabel(sheets - 1));
            Assert.Equal("附页说明", Get(cell, At(sheets - 1, 1, 5)));
        }

        [Fact]
        public void ComputeProjectPoint_SumsEachCapacitySetting_WithMinimumAndExpression()
        {
            var bus = CreateBus();
            var command = new ComputeProjectPointCommand
            {
                CapacityValues = new Dictionary<string, double?> { { "长度", 250 }, { "面积", null } },
                BaoGaoDangProjects = new List<BaoGaoDangProject>
                {
                    new BaoGaoDangProject { Number = "1", CapacityAmountSettings = new Dictionary<string, AmountSetting>
                    {
                        { "长度", new AmountSetting { Type = AmountSettingType.Multiple, Multiple = 0.01, MinAmount = 3 } },
                        { "面积", new AmountSetting { Type = AmountSettingType.Amount, Amount = 9 } }
                    } },
                    new BaoGaoDangProject { Number = "2", CapacityAmountSettings = new Dictionary<string, AmountSetting>
                    {
                        { "长度", new AmountSetting { Type = AmountSettingType.Expression, Expression = "{长度}/50+{面积}" } }
                    } }
                }
            };

            bus.Send(command);

            Assert.Equal(3, command.ReturnProjectPoints["1"]);
            Assert.Equal(6, command.ReturnProjectPoints["2"]);
        }

        [Fact]
        public void JianGDProjectData_SlashInTotal_GoesToTheItemsCells()
        {
            var bus = CreateBus();
            var cell = NewCell();
            JianGDUtils.SaveJian(cell, new JianGD
            {
                CapacityPosition = At(0, 1, 1),
                Projects = new List<ProjectGD>
                {
                    new ProjectGD { Name = "钢筋", TotalPosition = At(0, 2, 3), MinCheckAmountPosition = At(0, 3, 3), CheckAmountPosition = At(0, 4, 3), ResultPosition = At(0, 6, 3) }
                }
            });
            Set(cell, At(0, 2, 3), "/");

            bus.Send(new BuildProjectDataCommand { Cell = cell, ChangePosition = At(0, 2, 3) });

            Assert.Equal(new[] { "/", "/", "/" }, new[] { Get(cell, At(0, 3, 3)), Get(cell, At(0, 4, 3)), Get(cell, At(0, 6, 3)) });
        }

        [Fact]
        public void JianTFCellChange_AmountEdit_UpdatesTheGroupTotal()
        {
            var bus = CreateBus();
            var cell = NewCell();
            JianTFUtils.SaveJian(cell, new JianTF
            {
                CapacityPosition = At(0, 1, 1),
                Projects = new List<TFProject>
                {
                    new TFProject { Name = "一", IsPrimary = true, AmountPosition = At(0, 3, 2), AmountTotalPosition = At(0, 3, 5) },
                    new TFProject { Name = "二", IsPrimary = true, AmountPosition = At(0, 3, 3) },
                    new TFProject { Name = "三", IsPrimary = false, AmountPosition = At(0, 3, 4) }
                }
            });
            Set(cell, At(0, 3, 2), "3");
            Set(cell, At(0, 3, 3), "5");
            Set(cell, At(0, 3, 4), "7");

            bus.Send(new JianTFCellChangeCommand { Cell = cell, ChangePosition = At(0, 3, 2) });

            Assert.Equal("8", Get(cell, At(0, 3, 5)));
        }

        [Fact]
        public void JianV4CellChange_SlashInTotal_GoesToTheProjectsCells()
        {
            var bus = CreateBus();
            var cell = NewCell();
            BraroRia.Jians.JianUnity.JianUtils.SaveJian(cell, new Jian
            {
                CapacityPosition = At(0, 1, 1),
                Projects = new List<UnityProject>
                {
                    new UnityProject { Name = "钢筋", TotalPosition = At(0, 2, 3), MinCheckAmountPosition = At(0, 3, 3), CheckAmountPosition = At(0, 4, 3), RecordPosition = At(0, 5, 3), ResultPosition = At(0, 6, 3) }
                }
            });
            Set(cell, At(0, 2, 3), "/");

            bus.Send(new JianV4CellChangeCommand { Cell = cell, ChangePosition = At(0, 2, 3) });

            Assert.Equal(new[] { "/", "/", "/", "/" },
                new[] { Get(cell, At(0, 3, 3)), Get(cell, At(0, 4, 3)), Get(cell, At(0, 5, 3)), Get(cell, At(0, 6, 3)) });
        }

        [Fact]
        public void CapationUpdate_SummaryCapacity_IsWrittenIntoTheBatchFormAndSaved()
        {
            var bus = CreateBus();
            var summary = NewCell();
            CellUtils.DefineAreaVar(summary, CellVars.XiangCollectionVars.AREAVAR_XH, Area(0, 1, 2, 1, 3));
            CellUtils.DefineAreaVar(summary, CellVars.XiangCollectionVars.AREAVAR_JYPMC, Area(0, 2, 2, 2, 3));
            CellUtils.DefineAreaVar(summary, CellVars.XiangCollectionVars.AREAVAR_JYPRL, Area(0, 3, 2, 3, 3));
            CellUtils.DefineAreaVar(summary, CellVars.XiangCollectionVars.AREAVAR_PART, Area(0, 4, 2, 4, 3));
            Set(summary, At(0, 1, 2), "1");
            Set(summary, At(0, 2, 2), "钢筋加工");
            Set(summary, At(0, 3, 2), "20t");
            Set(summary, At(0, 4, 2), "一层");
            var form = NewCell();
            BraroRia.Jians.JianUnity.JianUtils.SaveJian(form, new Jian { CapacityPosition = At(0, 2, 1) });
            Set(form, At(0, 2, 1), "10t");
            byte[] saved = null;

            bus.Send(new CapationUpdateCommand
            {
                Cell = NewCell(),
                XiangCellContent = CellUtils.GetContent(summary),
                CheckContinuteFunc = () => true,
                GetJianListFunc = () => new List<CapationUpdateCommand.JianModel>
                {
                    new CapationUpdateCommand.JianModel { Name = "一层", FbfxName = "钢筋加工", GetCellContentFunc = () => CellUtils.GetContent(form), SaveCellContentAction = data => saved = data }
                }
            });

            Assert.Equal("20t", Get(NewCell(saved), At(0, 2, 1)));
        }

        [Fact]
        public void ClearYuanCheckSituation_BlanksResultAreasOnEverySheet_AndKeepsOthers()
        {
            var bus = CreateBus();
            var cell = NewCell();
            cell.InsertSheet(1, 1);
            CellUtils.DefineAreaVar(cell, "验收情况记录[]", Area(0, 2, 2, 3, 2));
            CellUtils.DefineAreaVar(cell, "备注[]", Area(0, 4, 2, 4, 2));
            foreach (var sheet in new[] { 0, 1 })
            {
                Set(cell, At(sheet, 2, 2), "合格");
                Set(cell, At(sheet, 3, 2), "合格");
                Set(cell, At(sheet, 4, 2), "备注");
            }

            bus.Send(new ClearYuanCheckSituationCommand { Cell = cell });

            Assert.Equal(new[] { "", "", "备注", "", "", "备注" },
                new[] { Get(cell, At(0, 2, 2)), Get(cell, At(0, 3, 2)), Get(cell, At(0, 4, 2)), Get(cell, At(1, 2, 2)), Get(cell, At(1, 3, 2)), Get(cell, At(1, 4, 2)) });
        }
    }
}
