namespace SyroRex.Models
{
    /// <summary>
    /// 键值对。是类而不是结构，列表中的项可以直接改 Value，也可以作为表格的数据源编辑
    /// </summary>
    public class XKeyValuePair<TKey, TValue>
    {
        public XKeyValuePair(TKey key, TValue value)
        {
            Key = key;
            Value = value;
        }

        public TKey Key { get; set; }

        public TValue Value { get; set; }
    }
}
