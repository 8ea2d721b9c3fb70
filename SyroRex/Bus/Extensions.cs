using System;
using System.Collections.Generic;
using System.Reflection;
using SyroRex.Delegates;

namespace SyroRex.Bus
{
    /// <summary>
    /// 发送命令并取回结果。处理者把结果写回命令自身的属性（如 GetCurrentCellCommand.ReturnCell），
    /// 所以先同步发送，再从命令上取值。
    /// </summary>
    public static class Extensions
    {
        /// <summary>
        /// 发送命令后用 getResult 从命令上取结果。
        /// getResult 为空时，取命令上唯一一个类型为 TResult 的属性（有多个时只看 Return 开头的）；
        /// 找不到唯一的属性时抛出 InvalidOperationException。
        /// </summary>
        public static TResult SendAndGetResult<TResult, TCommand>(this ICommandSender sender, TCommand command, XFunc<TResult, TCommand> getResult = null)
        {
            sender.Send(command);
            if (getResult != null)
            {
                return getResult(command);
            }
            return GetResultProperty<TResult>(command);
        }

        /// <summary>
        /// 发送命令，不抛出处理中的异常：成功或失败（异常与消息）都交给 callback
        /// </summary>
        public static void Send<TCommand>(this ICommandSender sender, TCommand command, Action<CommandResult> callback)
        {
            CommandResult result;
            try
            {
                sender.Send(command);
                result = new CommandResult { IsSuccess = true };
            }
            catch (Exception ex)
            {
                result = new CommandResult { IsSuccess = false, Ex = ex, Message = ex.Message };
            }
            callback?.Invoke(result);
        }

        /// <summary>
        /// 只写结果类型的写法：发送命令后用 getResult 从命令上取结果（命令以运行时类型动态取值）
        /// </summary>
        public static TResult SendAndGetResult<TResult>(this ICommandSender sender, Command command, Func<dynamic, TResult> getResult)
        {
            sender.Send(command);
            return getResult(command);
        }

        /// <summary>
        /// 发送一个新建的（无参构造）命令，再用 getResult 从命令上取结果
        /// </summary>
        public static TResult SendAndGetResult<TResult, TCommand>(this ICommandSender sender, XFunc<TResult, TCommand> getResult) where TCommand : new()
        {
            return SendAndGetResult(sender, new TCommand(), getResult);
        }

        /// <summary>
        /// 分页查询：把页码、每页条数写到命令的 PageIndex / PageSize 属性上，
        /// orderBy 不为空时写到 OrderBy 属性上，然后发送并取结果。
        /// 命令缺少要写的属性时抛出 InvalidOperationException。
        /// </summary>
        public static TResult SendAndGetResult<TResult, TCommand>(this ICommandSender sender, TCommand command, int pageIndex, int pageSize, string orderBy, XFunc<TResult, TCommand> getResult)
        {
            SetCommandProperty(command, "PageIndex", pageIndex);
            SetCommandProperty(command, "PageSize", pageSize);
            if (orderBy != null)
            {
                SetCommandProperty(command, "OrderBy", orderBy);
            }
            return SendAndGetResult(sender, command, getResult);
        }

        private static void SetCommandProperty(object command, string name, object value)
        {
            PropertyInfo property = command.GetType().GetProperty(name, BindingFlags.Public | BindingFlags.Instance);
            if (property == null || !property.CanWrite)
            {
                throw new InvalidOperationException("命令 " + command.GetType().FullName + " 没有可写的属性 " + name);
            }
            property.SetValue(command, value, null);
        }

        private static TResult GetResultProperty<TResult>(object command)
        {
            var properties = new List<PropertyInfo>();
            foreach (PropertyInfo property in command.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (property.PropertyType == typeof(TResult) && property.CanRead && property.GetIndexParameters().Length == 0)
                {
                    properties.Add(property);
                }
            }
            if (properties.Count > 1)
            {
                properties = properties.FindAll(m => m.Name.StartsWith("Return", StringComparison.Ordinal));
            }
            if (properties.Count != 1)
            {
                throw new InvalidOperationException("命令 " + command.GetType().FullName + " 上找不到唯一的 " + typeof(TResult).Name + " 类型结果属性");
            }
            return (TResult)properties[0].GetValue(command, null);
        }
    }
}
