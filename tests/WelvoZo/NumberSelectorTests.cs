using System.Linq;
using System.Windows.Forms;
using AxCELL50LibU;
using NortaNia;
using NortaNia.Models;
using WelvoZo.Forms.NumberSelectors.YunNanFangJian;
using Xunit;

namespace NYCCPApp.Tests.WelvoZoForms
{
    /// <summary>
    /// Number selectors writing the picked number into a cell. Needs a display: run under xvfb-run.
    /// </summary>
    public class NumberSelectorTests
    {
        [Fact]
        public void JianNumber2021_PicksFromTheTableNumber_AndWritesTheNumberAndItsParts()
        {
            AxCell cell = WelvoZoStart.NewCell();
            var position = new CellPosition { Sheet = 0, Col = 3, Row = 2 };
            using (var dialog = new JianNumber2021Dialog(cell, position, "A1", "010203", "5"))
            {
                var submit = (Button)dialog.Controls.Find("SubmitButton", true).Single();
                dialog.Shown += (s, e) => dialog.BeginInvoke((MethodInvoker)submit.PerformClick);
                var guard = new Timer { Interval = 5000 };
                guard.Tick += (s, e) => { guard.Stop(); dialog.Close(); };
                guard.Start();
                dialog.ShowDialog();
                guard.Dispose();
            }

            // 01 地基与基础, 02 基础, 03 筏形与箱形基础; the sequence is padded to three digits.
            Assert.Equal("A1-01-02-03-005", CellUtils.GetCellString(cell, position));
            Assert.Equal("03", CellUtils.GetStringVarContent(cell, "infonum_yn_fj_shi_fenxiang"));
        }

        /// <summary>试 on a number typed by hand (no '-') in a table numbered before: the dialog opens with its candidates.</summary>
        [Fact]
        public void ShiWithWord1_OnAHandTypedNumber_OpensWithTheProjects()
        {
            AxCell cell = WelvoZoStart.NewCell();
            var position = new CellPosition { Sheet = 0, Col = 3, Row = 2 };
            CellUtils.SetStringVarContent(cell, "infonum_yn_fj_shi_code", "A1");
            CellUtils.SetCellString(cell, position, "试001");
            string[] projects = null;
            using (var dialog = new ShiWithWord1NumberDialog("试", cell, position, "5", "A1", "P1"))
            {
                var projectBox = (ComboBox)dialog.Controls.Find("ProjectComboBox", true).Single();
                dialog.Shown += (s, e) => dialog.BeginInvoke((MethodInvoker)dialog.Close);
                var guard = new Timer { Interval = 5000 };
                guard.Tick += (s, e) => { guard.Stop(); dialog.Close(); };
                guard.Start();
                dialog.ShowDialog();
                guard.Dispose();
                projects = projectBox.Items.Cast<string>().ToArray();
            }

            Assert.Equal(new[] { "P1" }, projects);
        }
    }
}
