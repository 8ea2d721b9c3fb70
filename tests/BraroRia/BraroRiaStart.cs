using System;
using System.Collections.Generic;
using System.Windows.Forms;
using AxCELL50LibU;
using BraroRia.Handlers;
using BraroRia.Models;
using NortaNia;
using NortaNia.Models;
using SyroRex.Bus;
using SyroRex.Bus.Impls;
using SyroRex.Delegates;
using SyroRex.Ioc;

namespace NYCCPApp.Tests.TableRules
{
    /// <summary>
    /// BraroRia joined as the start joins it: one in-process bus, as ICommandSender and IEventPublisher in
    /// SyroRex.AppContext.Container, with BraroRia's handler objects registered on it; cells made by CellUtils
    /// over the stand-in control. Needs a display: run under xvfb-run.
    /// </summary>
    internal static class BraroRiaStart
    {
        [ThreadStatic]
        private static Form _uiThreadControl;

        public static InProcessBus CreateBus(XFunc<LinkNodeModel, string> getTagInfo = null)
        {
            var bus = new InProcessBus();
            var container = new Container();
            container.RegisterSignleton<ICommandSender, InProcessBus>(bus);
            container.RegisterSignleton<IEventPublisher, InProcessBus>(bus);
            SyroRex.AppContext.Container = container;
            bus.Register(new CollectHandlers());
            bus.Register(new CommonHandlers());
            bus.Register(new GongLuHandlers());
            bus.Register(new JianGDHandlers());
            bus.Register(new JianTFCommandHanlders());
            bus.Register(new JianV41CommandHanlders());
            bus.Register(new LinkCommandHandlers(getTagInfo ?? (code => null)));
            bus.Register(new OtherHandlers());
            bus.Register(new YuanHandlers());
            return bus;
        }

        /// <summary>CellUtils invokes through the UI-thread control: one with a window on the test's thread.</summary>
        public static AxCell NewCell(byte[] content = null)
        {
            if (_uiThreadControl == null || _uiThreadControl.IsDisposed)
            {
                _uiThreadControl = new Form();
                IntPtr handle = _uiThreadControl.Handle;
            }
            CellUtils.SetUIControl(_uiThreadControl);
            return CellUtils.CreateCell(content);
        }

        public static CellPosition At(int sheet, int col, int row)
        {
            return new CellPosition { Sheet = sheet, Col = col, Row = row };
        }

        public static CellArea Area(int sheet, int startCol, int startRow, int endCol, int endRow)
        {
            return new CellArea { Sheet = sheet, StartCol = startCol, StartRow = startRow, EndCol = endCol, EndRow = endRow };
        }

        public static void Set(AxCell cell, CellPosition position, string text)
        {
            CellUtils.SetCellString(cell, position, text);
        }

        public static string Get(AxCell cell, CellPosition position)
        {
            return CellUtils.GetCellString(cell, position);
        }

        /// <summary>Singletons by service type, as the start's container holds them.</summary>
        private class Container : IContainer
        {
            private readonly Dictionary<Type, object> _objects = new Dictionary<Type, object>();

            public T GetObject<T>()
            {
                return (T)_objects[typeof(T)];
            }

            public void RegisterSignleton<T, TImpl>(TImpl obj) where TImpl : T
            {
                _objects[typeof(T)] = obj;
            }
        }
    }
}
