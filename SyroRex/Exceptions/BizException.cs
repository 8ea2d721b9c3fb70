using System;

namespace SyroRex.Exceptions
{
    /// <summary>
    /// 业务异常：消息直接给用户看
    /// </summary>
    public class BizException : Exception
    {
        public BizException(string message) : base(message)
        {
        }

        public BizException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
