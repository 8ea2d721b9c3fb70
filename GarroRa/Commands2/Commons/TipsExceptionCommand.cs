using SyroRex.Bus;
using System;

namespace GarroRa.Commands2.Commons
{
    /// <summary>
    /// 提示异常命令
    /// </summary>
    internal class TipsExceptionCommand : Command
    {
        /// <summary>
        /// 异常
        /// </summary>
        public Exception Exception { get; set; }
    }
}
