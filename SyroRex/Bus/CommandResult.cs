using System;

namespace SyroRex.Bus
{
    /// <summary>
    /// 带回调发送命令（Extensions.Send(command, callback)）的结果：成功，或失败时的异常与消息。
    /// </summary>
    public class CommandResult
    {
        public bool IsSuccess { get; set; }

        /// <summary>
        /// 处理命令时抛出的异常；成功时为 null
        /// </summary>
        public Exception Ex { get; set; }

        public string Message { get; set; }
    }
}
