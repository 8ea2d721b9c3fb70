using System;

namespace SyroRex.Utils
{
    /// <summary>
    /// 随机数帮助类
    /// </summary>
    public static class RandomUtils
    {
        /// <summary>
        /// 新的随机数发生器。种子取自新 Guid，连续创建的发生器也各不相同
        /// （默认构造按时钟取种子，短时间内连续创建会得到相同的序列）
        /// </summary>
        public static Random CreateRandom()
        {
            return new Random(Guid.NewGuid().GetHashCode());
        }
    }
}
