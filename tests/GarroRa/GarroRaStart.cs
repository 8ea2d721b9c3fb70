using System;
using System.Collections.Generic;
using GarroRa.Utils;
using SyroRex.Bus;
using SyroRex.Bus.Impls;
using SyroRex.Logging;
using Xunit;

namespace NYCCPApp.Tests.GarroRa
{
    /// <summary>
    /// Joins the bus as the start does: SpringContainer in AppContext, one InProcessBus as sender and
    /// publisher, NLog factory; handlers are created after that and registered on the bus.
    /// </summary>
    internal static class GarroRaStart
    {
        public static InProcessBus NewBus()
        {
            var container = new SpringContainer();
            var bus = new InProcessBus();
            container.RegisterSignleton<ICommandSender, InProcessBus>(bus);
            container.RegisterSignleton<IEventPublisher, InProcessBus>(bus);
            container.RegisterSignleton<ILogFactory, NLogLogFactory>(new NLogLogFactory());
            SyroRex.AppContext.Container = container;
            return bus;
        }
    }

    /// <summary>Records published events of type T.</summary>
    internal class EventLog<T> : IEventHandler<T>
    {
        public readonly List<T> Received = new List<T>();

        public void Handle(T e)
        {
            Received.Add(e);
        }
    }

    [CollectionDefinition("AppContext")]
    public class AppContextCollection
    {
    }
}
