using System;
using System.Collections.Generic;
using SyroRex.Bus;
using SyroRex.Bus.Impls;
using Xunit;

namespace NYCCPApp.Tests.SyroRexBus
{
    public class BusTests
    {
        private class AddCommand : Command
        {
            public int A { get; set; }
            public int B { get; set; }
            public int ReturnSum { get; set; }
        }

        private class OtherCommand : Command
        {
        }

        private class SavedEvent : Event
        {
        }

        private class AddHandler : ICommandHandler<AddCommand>, IEventHandler<SavedEvent>
        {
            public readonly List<object> Received = new List<object>();
            private readonly int _offset;

            public AddHandler(int offset = 0)
            {
                _offset = offset;
            }

            public void Handle(AddCommand command)
            {
                Received.Add(command);
                command.ReturnSum = command.A + command.B + _offset;
            }

            void IEventHandler<SavedEvent>.Handle(SavedEvent e)
            {
                Received.Add(e);
            }
        }

        [Fact]
        public void Send_ReachesTheLastRegisteredHandlerOfItsType()
        {
            var bus = new InProcessBus();
            var first = new AddHandler();
            var last = new AddHandler();
            bus.Register(first);
            bus.Register(last);
            var command = new AddCommand();

            bus.Send(command);

            Assert.Empty(first.Received);
            Assert.Same(command, Assert.Single(last.Received));
        }

        [Fact]
        public void SendAndGetResult_ReturnsWhatTheHandlerWroteOnTheCommand()
        {
            var bus = new InProcessBus();
            bus.Register(new AddHandler(100));

            Assert.Equal(105, bus.SendAndGetResult<int, AddCommand>(new AddCommand { A = 2, B = 3 }, m => m.ReturnSum));
            // Without a selector the command's only int Return* property is read.
            Assert.Equal(101, bus.SendAndGetResult<int, AddCommand>(new AddCommand { A = 1 }));
        }

        [Fact]
        public void Publish_ReachesEveryRegisteredHandler()
        {
            var bus = new InProcessBus();
            var h1 = new AddHandler();
            var h2 = new AddHandler();
            bus.Register(h1);
            bus.Register(h2);
            var e = new SavedEvent { DateTime = DateTime.Now };

            bus.Publish(e);

            Assert.Same(e, Assert.Single(h1.Received));
            Assert.Same(e, Assert.Single(h2.Received));
        }

        [Fact]
        public void Send_UnregisteredCommand_ThrowsNamingTheCommandType()
        {
            var bus = new InProcessBus();
            bus.Register(new AddHandler());

            var ex = Assert.Throws<InvalidOperationException>(() => bus.Send(new OtherCommand()));
            Assert.Contains(typeof(OtherCommand).FullName, ex.Message);
        }
    }
}
