/*
 * Extension methods for lists, sequences and dictionaries that map, group, remove duplicates, sort
 * by several keys, find elements, shuffle and aggregate. Mapping, paging and the CollectionUtils
 * region forward to CollectionUtils; the other methods loop over the source themselves. Every
 * OrderBy variant sorts the given list in place with List.Sort. Each one builds its comparison
 * from the private Compare helper and returns the same list instance. Lookups such as XFind,
 * XFindAll and FirstOrDefault treat a null source as empty, while the aggregate methods throw
 * ArgumentNullException.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using SyroRex.Delegates;
using SyroRex.Models;
using SyroRex.Utils;

namespace SyroRex.Extensions
{
    /// <summary>
    /// List 扩展帮助类
    /// </summary>
    public static class ListExtensions
    {
        //用于复用
        private static Random _shuffleRandom = new Random();
        /// <summary>
        /// Compares two sort keys; dir true means ascending. When dir is false it swaps the
        /// arguments and calls itself with true, so descending is reversed ascending, for example
        /// Compare(3, 5, false) becomes Compare(5, 3, true) and is positive, putting 3 after 5. A
        /// null v1 sorts before a non-null v2, and two nulls are equal.
        /// </summary>
        private static int Compare<T>(T v1, T v2,bool dir) where T: IComparable<T>
        {
            if(!dir)
            {
                return Compare(v2, v1,true);
            }

            // For a value-type key this test is always false, so only reference-type keys reach
            // the null branches.
            if(v1 == null)
            {
                if(v2 == null)
                {
                    return 0;
                }
                else
                {
                    return -1;
                }
            }
            else
            {
                // A non-null v1 against a null v2 is left to v1's own CompareTo.
                return v1.CompareTo(v2);
            }
        }

        #region 映射
        /// <summary>
        /// 映射 => 普通列表之间的互映
        /// </summary>
        /// <typeparam name="T1">原类型</typeparam>
        /// <typeparam name="T2">目标类型</typeparam>
        /// <param name="source">原列表</param>
        /// <param name="selectFunc">执行的方法</param>
        /// <returns>目标列表</returns>
        public static List<T2> Mapping<T1, T2>(this List<T1> source, XFunc<T2, T1> selectFunc)
        {
            // Forwards to CollectionUtils.Mapping; the other Mapping overloads use different
            // CollectionUtils entry points depending on the source type.
            return CollectionUtils.Mapping(source, selectFunc);
        }

        /// <summary>
        /// 映射 => 普通Bean之间的互映
        /// </summary>
        /// <typeparam name="T1">原类型</typeparam>
        /// <typeparam name="T2">目标类型</typeparam>
        /// <param name="source">原对象</param>
        /// <param name="selectFunc">执行方法</param>
        /// <returns>目标对象</returns>
        public static T2 ModelMapping<T1, T2>(this T1 source, XFunc<T2, T1> selectFunc)
        {
            // A null source returns default(T2) without calling selectFunc; for a value-type T1
            // the source is never null, so selectFunc always runs.
            if (source != null)
            {
                return selectFunc(source);
            }
            return default(T2);
        }

        /// <summary>
        /// 映射 => Dictionary 到 其他类型的列表
        /// </summary>
        /// <typeparam name="T1">Key 类型</typeparam>
        /// <typeparam name="T2">Value 类型</typeparam>
        /// <typeparam name="T3">列表类型</typeparam>
        /// <param name="source">原对象</param>
        /// <param name="selectFunc">映射方法</param>
        /// <returns></returns>
        public static List<T3> Mapping<T1, T2, T3>(this IDictionary<T1, T2> source, XFunc<T3, KeyValuePair<T1, T2>> selectFunc)
        {
            return CollectionUtils.Mapping(source, selectFunc);
        }

        /// <summary>
        /// 映射 => 将集合转为指定的列表
        /// </summary>
        /// <typeparam name="T">目标列表</typeparam>
        /// <param name="source">原列表</param>
        /// <param name="selectFunc">执行的方法</param>
        /// <returns>目标列表</returns>
        public static List<T> Mapping<T>(this IEnumerable source, XFunc<T, object> selectFunc)
        {
            // The source is untyped, so selectFunc receives each element as object and must cast
            // it itself.
            return CollectionUtils.Mapping(source, selectFunc);
        }

        /// <summary>
        /// 映射 => 将集合转为指定的列表 ==> 推荐使用Linq
        /// </summary>
        /// <typeparam name="TIn">原类型</typeparam>
        /// <typeparam name="TOut">目标类型</typeparam>
        /// <param name="source">源</param>
        /// <param name="selectFunc">执行映射的方法</param>
        /// <returns>目标列表</returns>
        public static List<TOut> Mapping<TIn, TOut>(this IEnumerable<TIn> source, XFunc<TOut, TIn> selectFunc)
        {
            // Calls Mapping2, not Mapping. For a List<T1> receiver the compiler chooses the List
            // overload above as the more specific match.
            return CollectionUtils.Mapping2(source, selectFunc);
        }

        /// <summary>
        /// 映射 => 将List<List<TOut>> 集合转为 TOut 的列表
        /// </summary>
        /// <typeparam name="TIn"></typeparam>
        /// <typeparam name="TOut"></typeparam>
        /// <param name="source"></param>
        /// <param name="selectFunc"></param>
        /// <returns></returns>
        public static List<TOut> MappingMany<TIn, TOut>(this IEnumerable<TIn> source, XFunc<List<TOut>, TIn> selectFunc)
        {
            // selectFunc yields a List<TOut> for each element; CollectionUtils.MappingMany
            // combines them.
            return CollectionUtils.MappingMany(source, selectFunc);
        }

        /// <summary>
        /// 映射 => 将集合转为一个字典类型
        /// </summary>
        /// <typeparam name="TSource"></typeparam>
        /// <typeparam name="TKey"></typeparam>
        /// <typeparam name="TValue"></typeparam>
        /// <param name="source"></param>
        /// <param name="selectKeyFunc"></param>
        /// <param name="selectValueFunc"></param>
        /// <returns></returns>
        public static Dictionary<TKey, TValue> MappingDictionary<TSource, TKey, TValue>(this IEnumerable<TSource> source, XFunc<TKey, TSource> selectKeyFunc, XFunc<TValue, TSource> selectValueFunc)
        {
            // For each element the key selector runs first, then the value selector.
            // Dictionary.Add throws ArgumentException on a repeated key and ArgumentNullException
            // on a null key, so the keys must be unique and non-null. A null source yields an
            // empty dictionary.
            var mapDic = new Dictionary<TKey, TValue>();
            if (source != null)
            {
                foreach (var o in source)
                {
                    mapDic.Add(selectKeyFunc(o), selectValueFunc(o));
                }
            }
            return mapDic;
        }

        /// <summary>
        /// 通用分组，分组之后直接在分组的数据列表上面查询，不要再在原有的集合上面查询
        /// </summary>
        /// <typeparam name="TKey"></typeparam>
        /// <typeparam name="TElement"></typeparam>
        /// <param name="source"></param>
        /// <param name="selectKeyFunc"></param>
        /// <returns></returns>
        public static List<XGrouping<TKey, TElement>> XGroup<TKey, TElement>(this IEnumerable<TElement> source, XFunc<TKey, TElement> selectKeyFunc) where TKey : IEquatable<TKey>
        {
            // Groups follow the first-appearance order of their keys, because XDistinct keeps
            // first occurrences. Each key then takes a full pass with XFindAll, so the source is
            // enumerated once plus once per key and must be re-enumerable. For example, items
            // a(1), b(2), c(1) give keys [1, 2] and groups 1:[a, c] and 2:[b]. A null source gives
            // an empty list.
            var groupList = new List<XGrouping<TKey, TElement>>();
            if (source != null)
            {
                //整出所有的Key
                List<TKey> keys = source.Mapping(selectKeyFunc).XDistinct();
                foreach(TKey key in keys)
                {
                    // Keys are matched with Equals from IEquatable<TKey>, and selectKeyFunc runs
                    // again on every element for every key.
                    var dataList = source.XFindAll(m => selectKeyFunc(m).Equals(key));
                    groupList.Add(new XGrouping<TKey, TElement>()
                    {
                        Key = key,
                        List = dataList
                    });
                }
            }
            return groupList;
        }

        /// <summary>
        /// 排除重复的
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="source"></param>
        /// <returns></returns>
        public static List<T> XDistinct<T>(this IEnumerable<T> source)
        {
            // Duplicates are found with List.Contains (the default equality comparer), which is a
            // linear scan, so the cost grows with the square of the item count. The first
            // occurrence of each value is kept in its original order. There is no null check, so a
            // null source fails as soon as the foreach starts.
            var dataList = new List<T>();
            foreach (T data in source)
            {
                if (!dataList.Contains(data))
                {
                    dataList.Add(data);
                }
            }
            return dataList;
        }
        #endregion

        #region 排序
        /// <summary>
        /// Sorts the caller's list in place and returns that same list, so the original order is
        /// lost. List.Sort is not stable: elements whose keys are equal may change their relative
        /// order. func1 is evaluated again on every comparison, not cached.
        /// </summary>
        public static List<T> OrderBy<T, Tv1>(this List<T> source, XFunc<Tv1, T> func1, bool asc1 = true) where Tv1 : IComparable<Tv1>
        {
            source.Sort((x, y) => {
                return Compare(func1(x), func1(y), asc1);
            });
            return source;
        }

        /// <summary>
        /// The second key is consulted only when the first key ties. For example, with age
        /// ascending and name descending, (30, "b") against (30, "a") ties on age, then
        /// Compare("b", "a", false) is negative, so "b" comes first.
        /// </summary>
        public static List<T> OrderBy<T, Tv1, Tv2>(this List<T> source, XFunc<Tv1, T> func1, bool asc1, XFunc<Tv2, T> func2,bool asc2 = true) where Tv1 : IComparable<Tv1> where Tv2 : IComparable<Tv2>
        {
            source.Sort((x,y) =>{
                int result =  1;
                result = Compare(func1(x), func1(y),asc1);
                if (result != 0)
                {
                    return result;
                }

                return Compare(func2(x), func2(y),asc2);
            });
            return source;
        }

        /// <summary>
        /// Same tie-break chain with three keys; only the last direction has a default (ascending),
        /// the earlier ones must be given.
        /// </summary>
        public static List<T> OrderBy<T, Tv1, Tv2,Tv3>(this List<T> source, XFunc<Tv1, T> func1,bool asc1, XFunc<Tv2, T> func2,bool asc2, XFunc<Tv3,T> func3, bool asc3 = true) where Tv1 : IComparable<Tv1> where Tv2 : IComparable<Tv2> where Tv3: IComparable<Tv3>
        {
            source.Sort((x, y) => {
                int result = 1;
                result = Compare(func1(x), func1(y),asc1);
                if (result != 0)
                {
                    return result;
                }
                result = Compare(func2(x), func2(y),asc2);
                if(result != 0)
                {
                    return result;
                }
                return Compare(func3(x), func3(y),asc3);
            });

            return source;
        }
        /// <summary>
        /// Four-key form: each later key decides only when all earlier keys compare equal.
        /// </summary>
        public static List<T> OrderBy<T, Tv1, Tv2, Tv3, Tv4>(this List<T> source, XFunc<Tv1, T> func1,bool asc1, XFunc<Tv2, T> func2,bool asc2, XFunc<Tv3, T> func3,bool asc3, XFunc<Tv4,T> func4, bool asc4 =true) where Tv1 : IComparable<Tv1> where Tv2 : IComparable<Tv2> where Tv3 : IComparable<Tv3> where Tv4: IComparable<Tv4>
        {
            source.Sort((x, y) => {
                int result =  1;
                result = Compare(func1(x), func1(y), asc1);
                if (result != 0)
                {
                    return result;
                }
                result = Compare(func2(x), func2(y), asc2);
                if (result != 0)
                {
                    return result;
                }
                result = Compare(func3(x), func3(y), asc3);
                if (result != 0)
                {
                    return result;
                }
                return Compare(func4(x), func4(y), asc4);
            });

            return source;
        }

        /// <summary>
        /// Single-key ascending sort in place, the same as OrderBy(func) with asc1 left true.
        /// </summary>
        public static List<T> OrderByAsc<T,Tv>(this List<T> source,XFunc<Tv,T> func) where Tv : IComparable<Tv>
        {
            source.Sort((x, y) => { return Compare(func(x), func(y), true); });
            return source;
        }

        public static List<T> OrderByDesc<T,Tv>(this List<T> source,XFunc<Tv,T> func) where Tv : IComparable<Tv>
        {
            // Single-key descending sort in place; Compare swaps the operands, so null keys end up
            // last.
            source.Sort((x, y) => { return Compare(func(x), func(y),false); });
            return source;
        }
        #endregion

        #region 取第一个

        /// <summary>
        /// First => 取出第一个对象
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="source"></param>
        /// <returns></returns>
        public static T FirstOrDefault<T>(this IEnumerable<T> source)
        {
            // Reads at most one element. The result is default(T) both for an empty or null source
            // and for a source whose first element is itself default, so the caller cannot tell
            // these apart.
            if (source != null)
            {
                IEnumerator<T> enumerator = source.GetEnumerator();
                if (enumerator != null)
                {
                    if (enumerator.MoveNext())
                    {
                        return enumerator.Current;
                    }
                }
            }
            return default(T);
        }

        /// <summary>
        /// First => 取出第一个对象
        /// </summary>
        /// <typeparam name="T">泛型类型</typeparam>
        /// <param name="source">集合对象</param>
        /// <returns>实际类型对象</returns>
        public static T FirstOrDefault<T>(this IEnumerable source)
        {
            // The first element is cast to T. That throws InvalidCastException when it is of
            // another type, and NullReferenceException when it is null and T is a value type.
            if (source != null)
            {
                IEnumerator enumerator = source.GetEnumerator();
                if (enumerator != null)
                {
                    if (enumerator.MoveNext())
                    {
                        return (T)enumerator.Current;
                    }
                }
            }
            return default(T);
        }

        /// <summary>
        /// FindAll => 扩展默认方法,取出符合条件的所有对象
        /// </summary>
        /// <typeparam name="T">泛型对象类型</typeparam>
        /// <param name="source">集合对象</param>
        /// <param name="predicate">委托</param>
        /// <returns>对象列表</returns>
        public static List<T> XFindAll<T>(this IEnumerable<T> source, Predicate<T> predicate)
        {
            // Keeps the matches in source order in a new list; a null source gives an empty list,
            // and the source itself is not changed.
            List<T> list = new List<T>();
            if (source != null)
            {
                foreach (var item in source)
                {
                    if (predicate(item))
                    {
                        list.Add(item);
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// First => 扩展默认方法
        /// </summary>
        /// <typeparam name="T">泛型对象类型</typeparam>
        /// <param name="source">集合对象</param>
        /// <param name="predicate">委托</param>
        /// <returns>实际对象</returns>
        public static T XFind<T>(this IEnumerable<T> source, Predicate<T> predicate)
        {
            // Stops enumerating at the first match. With no match or a null source it returns
            // default(T), which is indistinguishable from a matching default element.
            if (source != null)
            {
                foreach (var item in source)
                {
                    if (predicate(item))
                    {
                        return item;
                    }
                }
            }
            return default(T);
        }
        #endregion

        #region 取最后一个

        /// <summary>
        /// Last => 取出最后一个对象
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="source"></param>
        /// <returns></returns>
        public static T LastOrDefault<T>(this IList<T> source)
        {
            // A null source makes source?.Count null, and null > 0 is false, so null and empty
            // lists both return default(T).
            if (source?.Count > 0)
            {
                return source[source.Count - 1];
            }
            return default(T);
        }

        /// <summary>
        /// Last => 取出最后一个对象
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="source"></param>
        /// <returns></returns>
        public static T LastOrDefault<T>(this IList source)
        {
            if (source?.Count > 0)
            {
                // Casts the last element to T, so a wrong element type throws
                // InvalidCastException.
                return (T)source[source.Count - 1];
            }
            return default(T);
        }
        #endregion

        /// <summary>
        /// 添加一个对象到集合中并返回这个对象
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="source"></param>
        /// <param name="item"></param>
        /// <returns></returns>
        public static T AddReturn<T>(this List<T> source, T item)
        {
            // Returns the item so it can be added and used in one expression, for example var row
            // = rows.AddReturn(new Row()).
            source.Add(item);
            return item;
        }

        /// <summary>
        /// 跳过给出的数量
        /// </summary>
        /// <typeparam name="T">数据类型</typeparam>
        /// <param name="source">源列表</param>
        /// <param name="size">跳过数量</param>
        /// <returns>目标列表</returns>
        public static List<T> Skip<T>(this IEnumerable<T> source, int size)
        {
            // Returns a List, not a lazy sequence; the paging itself is done in
            // CollectionUtils.Skip.
            return CollectionUtils.Skip(source, size);
        }

        /// <summary>
        /// 获取给出的数量
        /// </summary>
        /// <typeparam name="T">数据类型</typeparam>
        /// <param name="source">源列表</param>
        /// <param name="size">获取数量</param>
        /// <returns>目标列表</returns>
        public static List<T> Take<T>(this IEnumerable<T> source, int size)
        {
            // Also returns a materialized List; see CollectionUtils.Take for how size is applied.
            return CollectionUtils.Take(source, size);
        }

        /// <summary>
        /// 合并两个列表
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="source"></param>
        /// <param name="list2"></param>
        /// <returns></returns>
        public static List<T> XUnion<T>(this IEnumerable<T> source, IEnumerable<T> list2)
        {
            // This is concatenation, not a set union: duplicates stay, so [1, 2] with [2, 3] gives
            // [1, 2, 2, 3]. A null source or list2 counts as empty, and a new list is always
            // returned, leaving both inputs untouched.
            var list = new List<T>(source ?? new List<T>());
            if (list2 != null)
            {
                foreach (var item in list2)
                {
                    list.Add(item);
                }
            }
            return list;
        }

        /// <summary>
        /// Returns true as soon as the first element is produced, without reading further; a null
        /// source gives false.
        /// </summary>
        public static bool XAny<T>(this IEnumerable<T> source)
        {
            if(source != null)
            {
                foreach (var item in source)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Stops at the first element that satisfies predicate; a null source or no match gives
        /// false.
        /// </summary>
        public static bool XAny<T>(this IEnumerable<T> source, Predicate<T> predicate)
        {
            if (source != null)
            {
                foreach (var item in source)
                {
                    if (predicate(item))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// 随机排序集合
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="source"></param>
        public static void Shuffle<T>(this IList<T> source)
        {
            // Fisher–Yates shuffle in place: walking from the last index down to 1, each position
            // is swapped with a random index at or below it. Null lists and lists with fewer than
            // two items are left as they are. For three items, count 2 swaps index 2 with one of 0
            // to 2, then count 1 swaps index 1 with 0 or 1. All calls share the static
            // _shuffleRandom.
            if (source?.Count > 1)
            {
                var count = source.Count;
                while (count > 1)
                {
                    count--;
                    // Random.Next(count + 1) returns 0 to count inclusive, so an element may stay
                    // where it is; that is needed for every ordering to be possible.
                    var next = _shuffleRandom.Next(count + 1);
                    var value = source[next];
                    source[next] = source[count];
                    source[count] = value;
                }
            }
        }

        /// <summary>
        /// 计算
        /// </summary>
        /// <typeparam name="TSource"></typeparam>
        /// <param name="source"></param>
        /// <param name="selector"></param>
        /// <returns></returns>
        public static int XCount<TSource>(this IEnumerable<TSource> source, XFunc<bool, TSource> selector)
        {
            // Unlike the lookup helpers, the aggregates throw ArgumentNullException for a null
            // source or selector instead of returning a default.
            if (source == null)
                throw new ArgumentNullException("source");
            if (selector == null)
                throw new ArgumentNullException("selector");
            int count = 0;
            foreach (TSource item in source)
            {
                if (selector(item))
                {
                    count++;
                }
            }

            return count;
        }

        public static int XSum<TSource>(this IEnumerable<TSource> source, XFunc<int, TSource> selector)
        {
            if (source == null)
                throw new ArgumentNullException("source");
            if (selector == null)
                throw new ArgumentNullException("selector");
            int sum = 0;
            foreach (TSource v in source)
            {
                // checked makes a total outside the int range throw OverflowException, for example
                // int.MaxValue plus 1, instead of wrapping. An empty source sums to 0.
                sum = checked(sum + selector(v));
            }

            return sum;
        }

        public static long XSum<TSource>(this IEnumerable<TSource> source, XFunc<long, TSource> selector)
        {
            if (source == null)
                throw new ArgumentNullException("source");
            if (selector == null)
                throw new ArgumentNullException("selector");
            long sum = 0;
            foreach (TSource v in source)
            {
                // Same checked accumulation in long; exceeding long's range throws
                // OverflowException.
                sum = checked(sum + selector(v));
            }

            return sum;
        }

        public static float XSum<TSource>(this IEnumerable<TSource> source, XFunc<float, TSource> selector)
        {
            if (source == null)
                throw new ArgumentNullException("source");
            if (selector == null)
                throw new ArgumentNullException("selector");
            // float values are accumulated in a double and cast to float only at the end, which
            // reduces rounding error. checked has no effect on floating-point addition, so a total
            // that is too large becomes infinity rather than throwing.
            double sum = 0.0;
            foreach (TSource v in source)
            {
                sum = checked(sum + selector(v));
            }

            return (float)sum;
        }

        public static double XSum<TSource>(this IEnumerable<TSource> source, XFunc<double, TSource> selector)
        {
            if (source == null)
                throw new ArgumentNullException("source");
            if (selector == null)
                throw new ArgumentNullException("selector");
            double sum = 0.0;
            foreach (TSource v in source)
            {
                // checked does nothing for double; a total that is too large becomes infinity, and
                // any NaN term makes the sum NaN.
                sum = checked(sum + selector(v));
            }

            return sum;
        }

        public static decimal XSum<TSource>(this IEnumerable<TSource> source, XFunc<decimal, TSource> selector)
        {
            if (source == null)
                throw new ArgumentNullException("source");
            if (selector == null)
                throw new ArgumentNullException("selector");
            decimal sum = 0M;
            foreach (TSource v in source)
            {
                // Decimal addition throws OverflowException on overflow whether or not it is
                // checked.
                sum = checked(sum + selector(v));
            }

            return sum;
        }

        public static double XAverage<TSource>(this IEnumerable<TSource> source, XFunc<int, TSource> selector)
        {
            if (source == null)
                throw new ArgumentNullException("source");
            if (selector == null)
                throw new ArgumentNullException("selector");
            // An empty source throws ArgumentException, unlike XSum, which returns 0. The
            // enumerator is disposed by the using block.
            using (var enumerator = source.GetEnumerator())
            {
                if (!enumerator.MoveNext())
                    throw new ArgumentException("no elements", "source");

                long count = 1;
                // int values are added into a long, so a sum of many large ints stays exact until
                // the long range is exceeded.
                long sum = selector(enumerator.Current);
                while (enumerator.MoveNext())
                {
                    sum = checked(sum + selector(enumerator.Current));
                    count = checked(count + 1);
                }

                // Both operands become double before dividing, so [1, 2] gives 1.5, not an integer
                // quotient of 1.
                return (double)sum / (double)count;
            }
        }


        public static double XAverage<TSource>(this IEnumerable<TSource> source, XFunc<long, TSource> selector)
        {
            if (source == null)
                throw new ArgumentNullException("source");
            if (selector == null)
                throw new ArgumentNullException("selector");
            using (var enumerator = source.GetEnumerator())
            {
                if (!enumerator.MoveNext())
                    throw new ArgumentException("no elements", "source");

                // The long sum is checked, so a total beyond long's range throws OverflowException
                // rather than producing a wrong average.
                long sum = selector(enumerator.Current);
                long count = 1;
                while (enumerator.MoveNext())
                {
                    sum = checked(sum + selector(enumerator.Current));
                    count = checked(count + 1);
                }

                return (double)sum / (double)count;
            }
        }


        public static float XAverage<TSource>(this IEnumerable<TSource> source, XFunc<float, TSource> selector)
        {
            if (source == null)
                throw new ArgumentNullException("source");
            if (selector == null)
                throw new ArgumentNullException("selector");
            using (var enumerator = source.GetEnumerator())
            {
                if (!enumerator.MoveNext())
                    throw new ArgumentException("no elements", "source");
                // Accumulates in double and divides before the cast back to float, so [1.5f, 2.5f]
                // gives 2.
                double sum = selector(enumerator.Current);
                long count = 1;
                while (enumerator.MoveNext())
                {
                    sum += selector(enumerator.Current);
                    ++count;
                }

                return (float)(sum / count);
            }
        }

        /// <summary>
        /// 关联平均数
        /// </summary>
        /// <typeparam name="TSource"></typeparam>
        /// <param name="source"></param>
        /// <param name="selector"></param>
        /// <returns></returns>
        public static double XAverage<TSource>(this IEnumerable<TSource> source, XFunc<double, TSource> selector)
        {
            if (source == null)
                throw new ArgumentNullException("source");
            if (selector == null)
                throw new ArgumentNullException("selector");
            using (var enumerator = source.GetEnumerator())
            {
                if (!enumerator.MoveNext())
                    throw new ArgumentException("no elements", "source");
                double sum = selector(enumerator.Current);
                long count = 1;
                while (enumerator.MoveNext())
                {
                    sum += selector(enumerator.Current);
                    ++count;
                }

                return sum / count;
            }
        }

        public static decimal XAverage<TSource>(this IEnumerable<TSource> source, XFunc<decimal, TSource> selector)
        {
            if (source == null)
                throw new ArgumentNullException("source");
            if (selector == null)
                throw new ArgumentNullException("selector");
            using (var enumerator = source.GetEnumerator())
            {
                if (!enumerator.MoveNext())
                    throw new ArgumentException("no elements", "source");
                // The long count converts implicitly to decimal in the final division, so the
                // average keeps decimal precision.
                decimal sum = selector(enumerator.Current);
                long count = 1;
                while (enumerator.MoveNext())
                {
                    sum += selector(enumerator.Current);
                    ++count;
                }

                return (sum / count);
            }
        }


        public static int XMax<TSource>(this IEnumerable<TSource> source, XFunc<int, TSource> selector)
        {
            if (source == null)
                throw new ArgumentNullException("source");
            if (selector == null)
                throw new ArgumentNullException("selector");
            int max;
            using (IEnumerator<TSource> enumerator = source.GetEnumerator())
            {
                // An empty source returns 0 here and in the long overload, whereas the float,
                // double and decimal overloads and every XMin overload throw ArgumentException.
                if (!enumerator.MoveNext())
                    return 0;
                max = selector(enumerator.Current);
                while (enumerator.MoveNext())
                {
                    int value = selector(enumerator.Current);
                    if (value > max)
                        max = value;
                }
            }

            return max;
        }

        public static long XMax<TSource>(this IEnumerable<TSource> source, XFunc<long, TSource> selector)
        {
            if (source == null)
                throw new ArgumentNullException("source");
            if (selector == null)
                throw new ArgumentNullException("selector");
            long max;
            using (IEnumerator<TSource> enumerator = source.GetEnumerator())
            {
                if (!enumerator.MoveNext())
                    return 0;
                max = selector(enumerator.Current);
                while (enumerator.MoveNext())
                {
                    long value = selector(enumerator.Current);
                    if (value > max)
                        max = value;
                }
            }

            return max;
        }

        public static float XMax<TSource>(this IEnumerable<TSource> source, XFunc<float, TSource> selector)
        {
            if (source == null)
                throw new ArgumentNullException("source");
            if (selector == null)
                throw new ArgumentNullException("selector");
            float max;
            using (IEnumerator<TSource> enumerator = source.GetEnumerator())
            {
                if (!enumerator.MoveNext())
                    throw new ArgumentException("no elements", "source");
                max = selector(enumerator.Current);
                // Skips leading NaN values so that the first real number becomes the starting
                // maximum; if every value is NaN, NaN is returned. Any later NaN never compares
                // greater, so it is ignored: [NaN, 2, NaN, 5] gives 5.
                while (float.IsNaN(max))
                {
                    if (!enumerator.MoveNext())
                        return max;
                    max = selector(enumerator.Current);
                }
                while (enumerator.MoveNext())
                {
                    float value = selector(enumerator.Current);
                    if (value > max)
                        max = value;
                }
            }

            return max;
        }

        public static double XMax<TSource>(this IEnumerable<TSource> source, XFunc<double, TSource> selector)
        {
            if (source == null)
                throw new ArgumentNullException("source");
            if (selector == null)
                throw new ArgumentNullException("selector");
            double max;
            using (IEnumerator<TSource> enumerator = source.GetEnumerator())
            {
                if (!enumerator.MoveNext())
                    throw new ArgumentException("no elements", "source");
                max = selector(enumerator.Current);
                // Same NaN skipping as the float overload: the result is NaN only when every value
                // is NaN.
                while (double.IsNaN(max))
                {
                    if (!enumerator.MoveNext())
                        return max;
                    max = selector(enumerator.Current);
                }
                while (enumerator.MoveNext())
                {
                    double value = selector(enumerator.Current);
                    if (value > max)
                        max = value;
                }
            }

            return max;
        }

        public static decimal XMax<TSource>(this IEnumerable<TSource> source, XFunc<decimal, TSource> selector)
        {
            if (source == null)
                throw new ArgumentNullException("source");
            if (selector == null)
                throw new ArgumentNullException("selector");
            decimal max;
            using (IEnumerator<TSource> enumerator = source.GetEnumerator())
            {
                if (!enumerator.MoveNext())
                    throw new ArgumentException("no elements", "source");
                // An empty source throws here, unlike the int and long XMax, which return 0.
                max = selector(enumerator.Current);
                while (enumerator.MoveNext())
                {
                    decimal value = selector(enumerator.Current);
                    if (value > max)
                        max = value;
                }
            }

            return max;
        }

        
        public static int XMin<TSource>(this IEnumerable<TSource> source, XFunc<int, TSource> selector)
        {
            if (source == null)
                throw new ArgumentNullException("source");
            if (selector == null)
                throw new ArgumentNullException("selector");
            int min;
            using (var enumerator = source.GetEnumerator())
            {
                // Every XMin overload throws ArgumentException on an empty source.
                if (!enumerator.MoveNext())
                    throw new ArgumentException("no elements", "source");
                min = selector(enumerator.Current);
                while (enumerator.MoveNext())
                {
                    int value = selector(enumerator.Current);
                    if (value < min)
                        min = value;
                }
            }

            return min;
        }

        public static long XMin<TSource>(this IEnumerable<TSource> source, XFunc<long, TSource> selector)
        {
            if (source == null)
                throw new ArgumentNullException("source");
            if (selector == null)
                throw new ArgumentNullException("selector");
            long min;
            using (IEnumerator<TSource> enumerator = source.GetEnumerator())
            {
                if (!enumerator.MoveNext())
                    throw new ArgumentException("no elements", "source");
                min = selector(enumerator.Current);
                while (enumerator.MoveNext())
                {
                    long value = selector(enumerator.Current);
                    if (value < min)
                        min = value;
                }
            }

            return min;
        }

        public static float XMin<TSource>(this IEnumerable<TSource> source, XFunc<float, TSource> selector)
        {
            if (source == null)
                throw new ArgumentNullException("source");
            if (selector == null)
                throw new ArgumentNullException("selector");
            float min;
            using (IEnumerator<TSource> enumerator = source.GetEnumerator())
            {
                if (!enumerator.MoveNext())
                    throw new ArgumentException("no elements", "source");
                min = selector(enumerator.Current);
                // Unlike XMax, any NaN makes the result NaN: a NaN first value returns at once,
                // and a later NaN fails the < test and is caught by the IsNaN branch. For example,
                // [3, NaN, 1] gives NaN.
                if (float.IsNaN(min))
                    return min;
                while (enumerator.MoveNext())
                {
                    float value = selector(enumerator.Current);
                    if (value < min)
                        min = value;
                    else if (float.IsNaN(value))
                        return value;
                }
            }

            return min;
        }

        public static double XMin<TSource>(this IEnumerable<TSource> source, XFunc<double, TSource> selector)
        {
            if (source == null)
                throw new ArgumentNullException("source");
            if (selector == null)
                throw new ArgumentNullException("selector");
            double min;
            using (IEnumerator<TSource> enumerator = source.GetEnumerator())
            {
                if (!enumerator.MoveNext())
                    throw new ArgumentException("no elements", "source");
                min = selector(enumerator.Current);
                // Same rule as the float overload: the first NaN seen ends the loop and becomes
                // the result.
                if (double.IsNaN(min))
                    return min;
                while (enumerator.MoveNext())
                {
                    double value = selector(enumerator.Current);
                    if (value < min)
                        min = value;
                    else if (double.IsNaN(value))
                        return value;
                }
            }

            return min;
        }


        public static decimal XMin<TSource>(this IEnumerable<TSource> source, XFunc<decimal, TSource> selector)
        {
            if (source == null)
                throw new ArgumentNullException("source");
            if (selector == null)
                throw new ArgumentNullException("selector");
            decimal min;
            using (IEnumerator<TSource> enumerator = source.GetEnumerator())
            {
                if (!enumerator.MoveNext())
                    throw new ArgumentException("no elements", "source");
                min = selector(enumerator.Current);
                while (enumerator.MoveNext())
                {
                    decimal value = selector(enumerator.Current);
                    if (value < min)
                        min = value;
                }
            }

            return min;
        }


        /// <summary>
        /// 合并两个列表，list为null时直接返回source
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="source"></param>
        /// <param name="list"></param>
        /// <returns></returns>
        public static List<T> XAddRange<T>(this List<T> source, IEnumerable<T> list)
        {
            // Appends to the caller's list in place and returns it for chaining; a null list
            // leaves source unchanged.
            if (list == null)
            {
                return source;
            }
            else
            {
                source.AddRange(list);
                return source;
            }
        }

        /// <summary>
        /// 按两个键都升序排序，见 OrderBy(func1, asc1, func2, asc2)
        /// </summary>
        public static List<T> OrderBy<T, Tv1, Tv2>(this List<T> source, XFunc<Tv1, T> func1, XFunc<Tv2, T> func2) where Tv1 : IComparable<Tv1> where Tv2 : IComparable<Tv2>
        {
            // Shortcut for the two-key OrderBy with both keys ascending; it sorts in place like
            // the full form.
            return source.OrderBy(func1, true, func2, true);
        }

        #region CollectionUtils 的扩展写法

        /// <summary>
        /// 是否有元素，null 为 false
        /// </summary>
        public static bool HasLength<T>(this List<T> source)
        {
            return CollectionUtils.HasLength(source);
        }

        /// <summary>
        /// A List&lt;T&gt; receiver binds to the List overload above, and other sequences come
        /// here; both defer to CollectionUtils.HasLength.
        /// </summary>
        public static bool HasLength<T>(this IEnumerable<T> source)
        {
            return CollectionUtils.HasLength(source);
        }

        /// <summary>
        /// 第一个元素，null 或空时为 default
        /// </summary>
        public static T GetFirstOrDefault<T>(this IList<T> source)
        {
            return CollectionUtils.GetFirstOrDefault(source);
        }

        /// <summary>
        /// 第一个满足条件的元素，没有时为 default
        /// </summary>
        public static T GetFirstOrDefault<T>(this IEnumerable<T> source, Predicate<T> predicate)
        {
            return CollectionUtils.GetFirstOrDefault(source, predicate);
        }

        public static T FindItem<T>(this IEnumerable<T> source, Predicate<T> match)
        {
            return CollectionUtils.FindItem(source, match);
        }

        /// <summary>
        /// 对每个元素执行操作，null 时不执行
        /// </summary>
        public static void EachDo<T>(this IEnumerable<T> source, Action<T> action)
        {
            CollectionUtils.EachDo(source, action);
        }

        /// <summary>
        /// 打乱顺序后的副本，原列表不变
        /// </summary>
        public static List<T> Intermingle<T>(this IEnumerable<T> source)
        {
            return CollectionUtils.Intermingle(source);
        }

        /// <summary>
        /// 按键分组，组内保持原顺序
        /// </summary>
        public static Dictionary<TGroup, List<T>> Grouping<TGroup, T>(this IEnumerable<T> source, XFunc<TGroup, T> keySelector)
        {
            return CollectionUtils.Grouping(source, keySelector);
        }

        /// <summary>
        /// 最大值，从 default 起比较，见 CollectionUtils.Max
        /// </summary>
        public static T Max<T>(this IEnumerable<T> source) where T : IComparable<T>
        {
            return CollectionUtils.Max(source);
        }

        /// <summary>
        /// 最小值，null 或空时抛出异常，见 CollectionUtils.Min
        /// </summary>
        public static T Min<T>(this IEnumerable<T> source) where T : IComparable<T>
        {
            return CollectionUtils.Min(source);
        }
        #endregion

    }
}
