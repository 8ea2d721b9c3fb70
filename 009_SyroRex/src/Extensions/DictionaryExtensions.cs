using System.Collections;
using System.Collections.Generic;

namespace SyroRex.Extensions
{
   public static class DictionaryExtensions 
    {
        /// <summary>
        /// A null dictionary gives defaultValue. A null key still reaches ContainsKey, which throws
        /// on Dictionary.
        /// </summary>
        public static TValue GetValue<TKey,TValue>(this IDictionary<TKey,TValue> list , TKey key , TValue defaultValue)
        {

            if (list != null)
            {

                if (list.ContainsKey(key))
                {
                    return list[key];
                }
            }
            return defaultValue;
        }

        public static TValue GetValue<TKey, TValue>(this IDictionary<TKey, TValue> list , TKey key)
        {
            return GetValue(list, key, default(TValue));
        }

        /// <summary>
        /// Overwrites an existing key instead of throwing like Add. The dictionary must not be
        /// null.
        /// </summary>
        public static void SetValue<TKey, TValue>(this IDictionary<TKey, TValue> list, TKey key, TValue value)
        {
            if (list.ContainsKey(key))
            {
                list[key] = value;
            }
            else
            {
                list.Add(key, value);
            }
          
        }

        /// <summary>
        /// Returns the same instance so calls can be chained.
        /// </summary>
        public static IDictionary<TKey, TValue> AddItem< TKey , TValue>(this IDictionary<TKey, TValue> list, TKey key,
            TValue value)
        {
            list.SetValue(key,value);
            return list;
        }
       // ToDictionary
     
        public static Dictionary<TKey, TValue> ToDictionary<TKey, TValue>(this IDictionary<TKey, TValue> list)
        {
             return (Dictionary<TKey , TValue>) list;
        }
    }
}
