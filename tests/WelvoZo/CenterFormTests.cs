using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using AxCELL50LibU;
using NortaNia;
using NortaNia.Models;
using NPOI.XSSF.UserModel;
using SyroRex.Bus;
using SyroRex.Bus.Impls;
using WelvoZo.Commands.CenterForms;
using WelvoZo.Commands.CenterForms.Cells;
using WelvoZo.Commands.CenterForms.CellSettings;
using WelvoZo.Forms.CellSetting;
using WelvoZo.Forms.Centers;
using Xunit;

namespace NYCCPApp.Tests.WelvoZoForms
{
    /// <summary>
    /// CenterForm as the start creates it, driven through the bus. Needs a display: run under xvfb-run.
    /// </summary>
    public class CenterFormTests
    {
        private static AxCell CurrentCell(InProcessBus bus)
        {
            return bus.SendAndGetResult<AxCell, GetCurrentCellCommand>(new GetCurrentCellCommand(), m => m.ReturnCell);
        }

        [Fact]
        public void OpenInfo_ShowsTheTableInATab_AndCloseInfoHidesIt()
        {
            using (CenterForm form = WelvoZoStart.CreateCenterForm(out InProcessBus bus))
            {
                var tabs = form.Controls.OfType<TabControl>().Single();
                Assert.False(tabs.Visible);

                WelvoZoStart.OpenTable(bus, false, Tuple.Create(2, 3, "检验批"));

                Assert.True(tabs.Visible);
                Assert.Equal("表1", tabs.TabPages.Cast<TabPage>().Single().Text);
                Assert.Equal("检验批", CellUtils.GetCellString(CurrentCell(bus), new CellPosition { Sheet = 0, Col = 2, Row = 3 }));

                bus.Send(new CloseInfoCommand());
                Assert.False(tabs.Visible);
                Assert.Empty(tabs.TabPages);
                Assert.Null(CurrentCell(bus));
            }
        }

        [Fact]
        public void ATableWithASecondSheet_IsReplacedWhole_AndClosedWhole()
        {
            using (CenterForm form = WelvoZoStart.CreateCenterForm(out InProcessBus bus))
            {
                var tabs = form.Controls.OfType<TabControl>().Single();
                byte[] content = CellUtils.GetContent(WelvoZoStart.NewCell());
                var twoSheets = new OpenInfoCommand
                {
                    Infos = new List<OpenInfoCommand.InfoModel>
                    {
                        new OpenInfoCommand.CellInfoModel { Id = "t0", Title = "检验批", Selected = true, CellContent = content },
                        new OpenInfoCommand.CellInfoModel { Id = "b0", Title = "报验单", CellContent = content },
                    },
                };

                bus.Send(twoSheets);
                WelvoZoStart.OpenTable(bus, false, Tuple.Create(2, 3, "另一表"));
                Assert.Equal("表1", tabs.TabPages.Cast<TabPage>().Single().Text);
                Assert.Equal("另一表", CellUtils.GetCellString(CurrentCell(bus), new CellPosition { Sheet = 0, Col = 2, Row = 3 }));

                bus.Send(twoSheets);
                bus.Send(new CloseInfoCommand());
                Assert.Empty(tabs.TabPages);
            }
        }

        [Fact]
        public void SetCheckBox_TurnsEveryCellOfTheSelection_AndReadonlyTablesAreLeftAlone()
        {
            using (CenterForm form = WelvoZoStart.CreateCenterForm(out InProcessBus bus))
            {
                WelvoZoStart.OpenTable(bus, false);
                AxCell cell = CurrentCell(bus);
                CellUtils.SelectRange(cell, new CellArea { Sheet = 0, StartCol = 2, StartRow = 2, EndCol = 3, EndRow = 4 });

                bus.Send(new SetCheckBoxCommand());

                Assert.Equal(CellType.CheckBox, CellUtils.GetCellType(cell, 2, 2, 0));
                Assert.Equal(CellType.CheckBox, CellUtils.GetCellType(cell, 3, 4, 0));
                Assert.NotEqual(CellType.CheckBox, CellUtils.GetCellType(cell, 4, 4, 0));
                Assert.NotEqual(CellType.CheckBox, CellUtils.GetCellType(cell, 2, 5, 0));

                // A readonly open gives no current cell and the editing handlers do nothing.
                WelvoZoStart.OpenTable(bus, true);
                Assert.Null(CurrentCell(bus));
                AxCell readonlyCell = bus.SendAndGetResult<AxCell, GetCellByIdCommand>(new GetCellByIdCommand { Id = "t1" }, m => m.ReturnCell);
                CellUtils.SelectRange(readonlyCell, new CellArea { Sheet = 0, StartCol = 2, StartRow = 2, EndCol = 2, EndRow = 2 });
                bus.Send(new SetCheckBoxCommand());
                Assert.NotEqual(CellType.CheckBox, CellUtils.GetCellType(readonlyCell, 2, 2, 0));
            }
        }

        /// <summary>示例数 on the open table, with no typing: leaving the table (CloseInfo) saves the filled numbers.</summary>
        [Fact]
        public void BuildRandom_FillsTheOpenTable_AndLeavingItSavesTheFill()
        {
            using (CenterForm form = WelvoZoStart.CreateCenterForm(out InProcessBus bus))
            {
                bus.Register(new BraroRia.Handlers.CommonHandlers());
                AxCell source = WelvoZoStart.NewCell();
                string area = new BraroRia.Formulas.SinglePingDingModel { StartCol = 3, StartRow = 6, EndCol = 4, EndRow = 7, AllowMinValue = 1, AllowMaxValue = 5, PassRatePercent = 80, OverweightMultiples = 1.5 }.SerializeFormula();
                BraroRia.Links.LinkUtils.SetLinkModel(source, new CellPosition { Sheet = 0, Col = 3, Row = 6 }, null, new List<string> { area });
                byte[] saved = null;
                bus.Send(new OpenInfoCommand
                {
                    Infos = new List<OpenInfoCommand.InfoModel>
                    {
                        new OpenInfoCommand.CellInfoModel { Id = "t1", Title = "表1", Selected = true, CellContent = CellUtils.GetContent(source), SaveAction = c => saved = CellUtils.GetContent(c) },
                    },
                });

                bus.Send(new BuildRandomCommand(BraroRia.Formulas.RandomFillingRangeType.All, 0, 1, 80, 100, 0, null, null, 95, 98, 85, 94));
                bus.Send(new CloseInfoCommand());

                Assert.NotNull(saved);
                CellUtils.SetContent(source, saved);
                Assert.InRange(double.Parse(CellUtils.GetCellString(source, new CellPosition { Sheet = 0, Col = 4, Row = 7 })), 1, 5);
            }
        }

        /// <summary>示例数设置: saving rewrites each area's formula with the pass-rate percent it was read with.</summary>
        [Fact]
        public void RandomSetting_Save_KeepsTheStoredPassRatePercent()
        {
            using (CenterForm form = WelvoZoStart.CreateCenterForm(out InProcessBus bus))
            {
                AxCell source = WelvoZoStart.NewCell();
                var link = new CellPosition { Sheet = 0, Col = 3, Row = 6 };
                string area = new BraroRia.Formulas.SinglePingDingModel { StartCol = 3, StartRow = 6, EndCol = 4, EndRow = 7, AllowMinValue = 1, AllowMaxValue = 5, PassRatePercent = 90, OverweightMultiples = 1.5 }.SerializeFormula();
                BraroRia.Links.LinkUtils.SetLinkModel(source, link, null, new List<string> { area });
                bus.Send(new OpenInfoCommand
                {
                    Infos = new List<OpenInfoCommand.InfoModel>
                    {
                        new OpenInfoCommand.CellInfoModel { Id = "t1", Title = "表1", Selected = true, CellContent = CellUtils.GetContent(source) },
                    },
                });

                bus.Send(new ShowRandomSettngCommand());
                RandomSettingForm setting = WelvoZoStart.FindOpenForm<RandomSettingForm>();
                using (WelvoZoStart.CloseMessageBoxes())
                {
                    ((Button)setting.Controls.Find("SaveButton", true).Single()).PerformClick();
                }
                setting.Close();

                Assert.Equal(new[] { area }, BraroRia.Links.LinkUtils.GetCellLinkModel(CurrentCell(bus), link).Formula);
            }
        }

        [Fact]
        public void HglSetting_OpensOnTheCurrentTable_AndSaveWritesThePositionsBack()
        {
            using (CenterForm form = WelvoZoStart.CreateCenterForm(out InProcessBus bus))
            {
                WelvoZoStart.OpenTable(bus, false);
                AxCell cell = CurrentCell(bus);

                bus.Send(new ShowHglSettingCommand());
                HglSettingForm setting = WelvoZoStart.FindOpenForm<HglSettingForm>();
                CellUtils.SelectRange(cell, new CellArea { Sheet = 0, StartCol = 5, StartRow = 6, EndCol = 5, EndRow = 7 });
                typeof(HglSettingForm).GetMethod("AddPositionsLinkLabel_LinkClicked", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(setting, new object[] { null, null });
                using (WelvoZoStart.CloseMessageBoxes())
                {
                    ((Button)setting.Controls.Find("SaveButton", true).Single()).PerformClick();
                }

                var saved = CellUtils.GetCellPositionsByCellVarNamePrefix(cell, "合格率位置[0]");
                Assert.Equal(new[] { "5,6", "5,7" }, saved.Select(m => $"{m.Col},{m.Row}").OrderBy(m => m).ToArray());
                setting.Close();
            }
        }

        /// <summary>检验批设置: a part renamed in the part grid (the edit ended as a click elsewhere ends it) is saved and read back.</summary>
        [Fact]
        public void JianSetting_APartRenamedInTheGrid_IsSavedAndReadBack()
        {
            using (CenterForm form = WelvoZoStart.CreateCenterForm(out InProcessBus bus))
            {
                WelvoZoStart.OpenTable(bus, false);
                bus.Send(new ShowJianSettingCommand());
                JianV42SettingForm setting = WelvoZoStart.FindOpenForm<JianV42SettingForm>();
                foreach (var link in new[] { "getCheckAmountColumnlinkLabel", "getMinColumnlinkLabel", "getCheckResultColumnlinkLabel", "getCheckRecordColumnlinkLabel", "getCapcityPositionlinkLabel", "AddPartLinkLabel" })
                {
                    typeof(JianV42SettingForm).GetMethod(link + "_LinkClicked", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(setting, new object[] { null, null });
                }
                var parts = (DataGridView)setting.Controls.Find("PartSettingGridView", true).Single();
                parts.EditingControl.Text = "一层";
                using (WelvoZoStart.CloseMessageBoxes())
                {
                    parts.EndEdit();
                    ((Button)setting.Controls.Find("SaveButton", true).Single()).PerformClick();
                }
                setting.Close();

                bus.Send(new ShowJianSettingCommand());
                setting = WelvoZoStart.FindOpenForm<JianV42SettingForm>();
                parts = (DataGridView)setting.Controls.Find("PartSettingGridView", true).Single();
                Assert.Contains("一层", parts.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].Value as string));
                setting.Close();
            }
        }

        /// <summary>检验批设置's 原始记录 areas: one sheet cell taken as the part position of two selected rows is saved for both.</summary>
        [Fact]
        public void JianRandomSetting_OnePartPositionForTwoRows_IsSavedForBoth()
        {
            AxCell cell = WelvoZoStart.NewCell();
            var areas = new List<BraroRia.Jians.JianUnity.RandomItem>
            {
                new BraroRia.Jians.JianUnity.RandomItem { RandomArea = new CellArea { Sheet = 0, StartCol = 3, StartRow = 6, EndCol = 4, EndRow = 6 } },
                new BraroRia.Jians.JianUnity.RandomItem { RandomArea = new CellArea { Sheet = 0, StartCol = 3, StartRow = 7, EndCol = 4, EndRow = 7 } },
            };
            List<BraroRia.Jians.JianUnity.RandomItem> saved = null;
            using (var setting = new JianRandomSettingForm(cell, areas, true, (current, removed, showRanges) => saved = current, null))
            {
                setting.Show();
                ((DataGridView)setting.Controls.Find("GridView1", true).Single()).SelectAll();
                CellUtils.SelectRange(cell, new CellArea { Sheet = 0, StartCol = 2, StartRow = 9, EndCol = 2, EndRow = 9 });
                typeof(JianRandomSettingForm).GetMethod("SetPartPositionCellLinkLabel_LinkClicked", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(setting, new object[] { null, null });
                ((Button)setting.Controls.Find("SaveButton", true).Single()).PerformClick();
            }

            Assert.Equal(new[] { "2,9", "2,9" }, saved.Select(m => $"{m.PartPosition?.Col},{m.PartPosition?.Row}").ToArray());
        }

        [Fact]
        public void CellVarManager_ExportWithoutPassword_LeavesTheLiveTablesPasswordOn()
        {
            AxCell cell = WelvoZoStart.NewCell();
            CellUtils.SetCellString(cell, new CellPosition { Sheet = 0, Col = 1, Row = 1 }, "甲");
            cell.SetFilePassword("密码");
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(folder);
            string exported = Path.Combine(folder, "导出.cll");
            using (var form = new CellVarManagerForm(true))
            {
                form.Show();
                form.SetCell(cell);
                // Fills the file name into the save dialog once it shows and presses its save button;
                // a dialog still open on a later tick is cancelled, so the test cannot hang.
                bool pressed = false;
                var timer = new Timer { Interval = 200 };
                timer.Tick += (s, e) =>
                {
                    var dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f != form && f.Visible && f.Modal);
                    if (dialog == null) return;
                    if (pressed)
                    {
                        dialog.DialogResult = DialogResult.Cancel;
                        return;
                    }
                    pressed = true;
                    dialog.Controls.OfType<ComboBox>().Single(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown).Text = exported;
                    dialog.Controls.OfType<Button>().Single(b => b.Text == "Save").PerformClick();
                };
                timer.Start();
                try
                {
                    typeof(CellVarManagerForm).GetMethod("ExportCellFileWithoutPasswordButton_Click", BindingFlags.NonPublic | BindingFlags.Instance)
                        .Invoke(form, new object[] { null, EventArgs.Empty });
                }
                catch (TargetInvocationException ex) when (ex.InnerException is System.ComponentModel.Win32Exception)
                {
                    // No file manager to show the folder in here.
                }
                timer.Dispose();
            }

            string saved = Path.Combine(folder, "保存.cll");
            cell.SaveFile(saved, 0);
            Assert.Equal(1, WelvoZoStart.NewCell().OpenFile(exported, ""));
            Assert.Equal(0, WelvoZoStart.NewCell().OpenFile(saved, ""));
            Directory.Delete(folder, true);
        }

        [Fact]
        public void ImportExcel_ConvertsAnXlsxBesideIt_ImportsIt_AndRemovesTheCopy()
        {
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(folder);
            string file = Path.Combine(folder, "材料.xlsx");
            var book = new XSSFWorkbook();
            book.CreateSheet("材料").CreateRow(1).CreateCell(2).SetCellValue("钢筋");
            using (var stream = File.Create(file))
            {
                book.Write(stream);
            }
            using (CenterForm form = WelvoZoStart.CreateCenterForm(out InProcessBus bus))
            {
                WelvoZoStart.OpenTable(bus, false, Tuple.Create(1, 1, "旧内容"));

                bus.Send(new ImportExcelCommand { FilePath = file });

                AxCell cell = CurrentCell(bus);
                Assert.Equal("钢筋", CellUtils.GetCellString(cell, new CellPosition { Sheet = 0, Col = 3, Row = 2 }));
                Assert.Equal("", CellUtils.GetCellString(cell, new CellPosition { Sheet = 0, Col = 1, Row = 1 }));
                Assert.Equal(new[] { file }, Directory.GetFiles(folder));
            }
            Directory.Delete(folder, true);
        }
    }
}
