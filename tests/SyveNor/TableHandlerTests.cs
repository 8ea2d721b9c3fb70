using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using AxCELL50LibU;
using NortaNia;
using SyveNor;
using Xunit;

namespace NYCCPApp.Tests.TableHandlers
{
    /// <summary>
    /// The "表格处理" plug-ins: found by reflection over the loaded assemblies and run on a loaded cell, as
    /// UnitProjectForm builds its menu and handles each table. Needs a display: run under xvfb-run.
    /// </summary>
    public class TableHandlerTests
    {
        [Fact]
        public void TableHandlers_FoundByReflection_RunOnACellWithoutChangingIt()
        {
            var types = AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => a.GetTypes())
                .Where(t => t.GetInterfaces().Contains(typeof(ITableHandler)) && t.IsClass).ToList();
            var names = types.Select(t => ((ITableHandler)Activator.CreateInstance(t)).Name).OrderBy(n => n).ToList();
            AxCell source = NYCCPApp.Tests.TableRules.BraroRiaStart.NewCell();
            CellUtils.SetCellString(source, new NortaNia.Models.CellPosition { Sheet = 0, Col = 1, Row = 1 }, "表");
            AxCell cell = NYCCPApp.Tests.TableRules.BraroRiaStart.NewCell();
            CellUtils.SetContent(cell, CellUtils.GetContent(source));
            CellUtils.SetModified(cell, false);

            var handler = (ITableHandler)Activator.CreateInstance(types[0]);
            handler.Handle(cell, InfoCellFileType.Table, "一层", "钢筋加工检验批", "01");

            Assert.Equal(new List<string> { "测试处理1", "测试处理2" }, names);
            Assert.False(CellUtils.CheckModified(cell));
            Assert.Equal("表", CellUtils.GetCellString(cell, new NortaNia.Models.CellPosition { Sheet = 0, Col = 1, Row = 1 }));
        }
    }
}
