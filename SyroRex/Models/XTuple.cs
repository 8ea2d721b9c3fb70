namespace SyroRex.Models
{
    /// <summary>
    /// 二元组
    /// </summary>
    public class XTuple<T1, T2>
    {
        public XTuple(T1 item1, T2 item2)
        {
            Item1 = item1;
            Item2 = item2;
        }

        public T1 Item1 { get; set; }

        public T2 Item2 { get; set; }
    }
}
