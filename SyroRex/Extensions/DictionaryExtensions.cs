/*
 * Extension methods on IDictionary that read with a fallback, insert or overwrite, chain additions
 * and convert to a concrete Dictionary. The lookup, predicate and filter helpers forward to
 * CollectionUtils, so they follow its null handling. The read methods accept a null dictionary,
 * while SetValue and AddItem call straight into the instance they are given.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using SyroRex.Utils;

namespace SyroRex.Extensions
{
   public static class DictionaryExtensions 
    {
        /// <summary>
        /// Returns defaultValue when the dictionary is null or lacks the key. ContainsKey is
        /// checked first, so an absent key never reaches the indexer and its KeyNotFoundException.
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
        /// Works as an upsert: an existing key is overwritten and a new key is added, so a repeated
        /// key never raises the ArgumentException that Add alone would.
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
        /// Returns the same instance it changed, so calls can be chained; for example
        /// d.AddItem(1,"a").AddItem(1,"b") leaves one entry mapped to "b".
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
             // A null input, or one that is already a Dictionary, is returned as the same
             // reference through the cast. Any other IDictionary is copied into a new Dictionary.
             if (list == null || list is Dictionary<TKey, TValue>)
             {
                 return (Dictionary<TKey , TValue>) list;
             }
             return new Dictionary<TKey, TValue>(list);
        }

        /// <summary>
        /// key 对应的值，字典为空、key 为 null 或不存在时为 default
        /// </summary>
        public static TValue GetDictionaryValue<TKey, TValue>(this IDictionary<TKey, TValue> list, TKey key)
        {
            return CollectionUtils.GetDictionaryValue(list, key);
        }

        /// <summary>
        /// 同 GetDictionaryValue
        /// </summary>
        public static TValue GetValueOrDefault2<TKey, TValue>(this IDictionary<TKey, TValue> list, TKey key)
        {
            return CollectionUtils.GetDictionaryValue(list, key);
        }

        /// <summary>
        /// 是否有满足条件的键值对，字典为 null 时为 false
        /// </summary>
        public static bool Any<TKey, TValue>(this IDictionary<TKey, TValue> list, Predicate<KeyValuePair<TKey, TValue>> match)
        {
            return CollectionUtils.Any(list, match);
        }

        /// <summary>
        /// 满足条件的键值对列表
        /// </summary>
        public static List<KeyValuePair<TKey, TValue>> FindAll<TKey, TValue>(this IDictionary<TKey, TValue> list, Predicate<KeyValuePair<TKey, TValue>> match)
        {
            return CollectionUtils.FindAll(list, match);
        }
    }
}
