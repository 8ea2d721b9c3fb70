using System;
using System.Collections.Generic;
using System.Reflection;

namespace SyroRex.Bus.Impls
{
    /// <summary>
    /// 进程内总线：同步执行，命令和事件都按其运行时类型（精确类型，不看基类）分派。
    /// 一个命令只交给一个处理者；没有处理者时抛出 InvalidOperationException，消息中带命令类型。
    /// 一个事件交给该类型的全部处理者（按注册顺序），没有处理者时什么也不做。
    /// 两个对象处理同一命令类型时，后注册的覆盖先注册的（last registered wins）。
    /// </summary>
    public class InProcessBus : ICommandSender, IEventPublisher
    {
        private readonly object _lock = new object();

        private readonly Dictionary<Type, Action<object>> _commandHandlers = new Dictionary<Type, Action<object>>();

        private readonly Dictionary<Type, List<Action<object>>> _eventHandlers = new Dictionary<Type, List<Action<object>>>();

        /// <summary>
        /// 注册 handler 实现的每个 ICommandHandler&lt;T&gt; 和 IEventHandler&lt;T&gt;
        /// </summary>
        /// <param name="handler">处理者对象（窗体、处理类……）</param>
        public void Register(object handler)
        {
            foreach (Type type in handler.GetType().GetInterfaces())
            {
                if (!type.IsGenericType)
                {
                    continue;
                }
                Type definition = type.GetGenericTypeDefinition();
                Type messageType = type.GetGenericArguments()[0];
                if (definition == typeof(ICommandHandler<>))
                {
                    var invoker = CreateInvoker(nameof(CreateCommandInvoker), messageType, handler);
                    lock (_lock)
                    {
                        _commandHandlers[messageType] = invoker;
                    }
                }
                else if (definition == typeof(IEventHandler<>))
                {
                    var invoker = CreateInvoker(nameof(CreateEventInvoker), messageType, handler);
                    lock (_lock)
                    {
                        List<Action<object>> handlers;
                        if (!_eventHandlers.TryGetValue(messageType, out handlers))
                        {
                            handlers = new List<Action<object>>();
                            _eventHandlers.Add(messageType, handlers);
                        }
                        handlers.Add(invoker);
                    }
                }
            }
        }

        public void Send<TCommand>(TCommand command)
        {
            Type commandType = command.GetType();
            Action<object> invoker;
            lock (_lock)
            {
                _commandHandlers.TryGetValue(commandType, out invoker);
            }
            if (invoker == null)
            {
                throw new InvalidOperationException("没有注册命令 " + commandType.FullName + " 的处理者");
            }
            // 处理者在锁外执行，处理中可以再发送命令
            invoker(command);
        }

        public void Publish<TEvent>(TEvent e)
        {
            Type eventType = e.GetType();
            Action<object>[] handlers = null;
            lock (_lock)
            {
                List<Action<object>> list;
                if (_eventHandlers.TryGetValue(eventType, out list))
                {
                    handlers = list.ToArray();
                }
            }
            if (handlers != null)
            {
                foreach (var handler in handlers)
                {
                    handler(e);
                }
            }
        }

        /// <summary>
        /// 为消息类型造一个强类型的调用委托。调用时不经过反射，处理者抛出的异常原样传给发送者。
        /// </summary>
        private static Action<object> CreateInvoker(string factoryName, Type messageType, object handler)
        {
            MethodInfo factory = typeof(InProcessBus)
                .GetMethod(factoryName, BindingFlags.NonPublic | BindingFlags.Static)
                .MakeGenericMethod(messageType);
            return (Action<object>)factory.Invoke(null, new[] { handler });
        }

        private static Action<object> CreateCommandInvoker<TCommand>(object handler)
        {
            var commandHandler = (ICommandHandler<TCommand>)handler;
            return command => commandHandler.Handle((TCommand)command);
        }

        private static Action<object> CreateEventInvoker<TEvent>(object handler)
        {
            var eventHandler = (IEventHandler<TEvent>)handler;
            return e => eventHandler.Handle((TEvent)e);
        }
    }
}
