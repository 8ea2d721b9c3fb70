using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using AxCELL50LibU;
using BraroRia.Models;
using NortaNia;
using NortaNia.Models;
using SyroRex.Bus;
using SyroRex.Bus.Impls;
using SyroRex.Ioc;
using SyroRex.Logging;
using SyroRex.WebViews;
using WelvoZo.Commands.CenterForms;
using WelvoZo.Forms.Centers;

namespace NYCCPApp.Tests.WelvoZoForms
{
    /// <summary>
    /// WelvoZo joined as the start joins it: a container holding one in-process bus (ICommandSender and
    /// IEventPublisher), a log factory and the IE web view factory; CenterForm made with that container and
    /// registered on the bus. Needs a display: run under xvfb-run.
    /// </summary>
    internal static class WelvoZoStart
    {
        [ThreadStatic]
        private static Form _uiThreadControl;

        /// <summary>
        /// CellUtils.CreateCell invokes through the UI-thread control, so the control is made (with its handle) on
        /// the thread running the test.
        /// </summary>
        private static void UseTestThread()
        {
            if (_uiThreadControl == null)
            {
                _uiThreadControl = new Form();
                IntPtr handle = _uiThreadControl.Handle;
            }
            CellUtils.SetUIControl(_uiThreadControl);
        }

        /// <summary>A hidden cell made by CellUtils over the stand-in control.</summary>
        public static AxCell NewCell()
        {
            UseTestThread();
            return CellUtils.CreateCell();
        }

        /// <summary>A shown CenterForm on a new bus, as the start creates it.</summary>
        public static CenterForm CreateCenterForm(out InProcessBus bus)
        {
            UseTestThread();
            bus = new InProcessBus();
            var container = new Container();
            container.RegisterSignleton<ICommandSender, InProcessBus>(bus);
            container.RegisterSignleton<IEventPublisher, InProcessBus>(bus);
            container.RegisterSignleton<ILogFactory, NullLogFactory>(new NullLogFactory());
            container.RegisterSignleton<IWebViewFactory, IEWebViewFactory>(new IEWebViewFactory());
            SyroRex.AppContext.Container = container;
            var form = new CenterForm(true, container, () => new List<LinkNodeModel>(), code => code);
            bus.Register(form);
            form.Show();
            Application.DoEvents();
            return form;
        }

        /// <summary>Opens one table whose cells hold the given texts (col, row on sheet 0).</summary>
        public static void OpenTable(ICommandSender bus, bool isReadonly, params Tuple<int, int, string>[] texts)
        {
            AxCell source = NewCell();
            foreach (var text in texts)
            {
                CellUtils.SetCellString(source, new CellPosition { Sheet = 0, Col = text.Item1, Row = text.Item2 }, text.Item3);
            }
            bus.Send(new OpenInfoCommand
            {
                IsCellReadonly = isReadonly,
                Infos = new List<OpenInfoCommand.InfoModel>
                {
                    new OpenInfoCommand.CellInfoModel { Id = "t1", Title = "表1", Selected = true, CellContent = CellUtils.GetContent(source) },
                },
            });
            Application.DoEvents();
        }

        public static T FindOpenForm<T>() where T : Form
        {
            return Application.OpenForms.OfType<T>().Single();
        }

        /// <summary>Closes every modal message box as soon as it appears, while the returned timer runs.</summary>
        public static Timer CloseMessageBoxes()
        {
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                foreach (var box in Application.OpenForms.OfType<SyroRex.WinForm.Dialogs.MessageBoxDialog>().ToList())
                {
                    box.DialogResult = DialogResult.OK;
                }
            };
            timer.Start();
            return timer;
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

        /// <summary>Discards every message.</summary>
        internal class NullLogFactory : ILogFactory, ILog
        {
            public ILog Create<T>() { return this; }
            public ILog Create(string name) { return this; }
            public ILog Create(Type type) { return this; }
            public bool IsDebugEnabled { get { return false; } }
            public void Debug(string message) { }
            public void Debug(string message, Exception exception) { }
            public void DebugFormat(string format, params object[] args) { }
            public void Info(string message) { }
            public void Info(string message, Exception exception) { }
            public void InfoFormat(string format, params object[] args) { }
            public void Warn(string message) { }
            public void Warn(string message, Exception exception) { }
            public void WarnFormat(string format, params object[] args) { }
            public void Error(string message) { }
            public void Error(string message, Exception exception) { }
            public void ErrorFormat(string format, params object[] args) { }
            public void Error(Exception exception) { }
            public void Fatal(string message) { }
            public void Fatal(string message, Exception exception) { }
            public void FatalFormat(string format, params object[] args) { }
        }
    }
}
