using System.Collections.Generic;

namespace SyroRex.Models
{
    /// <summary>
    /// 分组：一个键和属于它的元素
    /// </summary>
    public class XGrouping<TKey, TElement>
    {
        public TKey Key { get; set; }

        public List<TElement> List { get; set; }
    }
}
