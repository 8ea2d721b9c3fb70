/*
 * Helpers over sequences, lists and dictionaries: presence checks, first and last lookup, paging,
 * filtering, projection, recursive parent and child walks, aggregates, grouping and ranges. Many
 * methods treat a null input as empty and return a new List that is filled before the call
 * returns. Callbacks are XFunc delegates whose first type argument is the result and whose last is
 * the input, as Mapping shows by adding mapFunc(t1) to a List<T2>. The tree helpers recurse
 * through caller-supplied parent or child functions, and DictionaryExtensions forwards its lookups
 * and filters here.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using SyroRex.Delegates;
using SyroRex.Extensions;

namespace SyroRex.Utils
{
    public static class CollectionUtils
    {
        public static bool HasLength2(ICollection collection)
        {
            return (collection != null) && (collection.Count > 0);
        }

        /// <summary>
        /// Copies the whole sequence into a List just to count it, so a lazy source is enumerated
        /// in full.
        /// </summary>
        public static bool HasLength<T>(IEnumerable<T> collection)
        {
            return (collection != null) && ( new List<T>(collection).Count>0);
        }
        public static bool HasLength<T>(List<T> collection)
        {
            return (collection != null) && (collection.Count > 0);
        }
        /// <summary>
        /// Casts the result of the non-generic overload to T, so an empty or null sequence yields
        /// null cast to T.
        /// </summary>
        public static T GetFirstOrDefault<T>(IEnumerable list)
        {
            return (T) GetFirstOrDefault(list);
        }
        public static object GetFirstOrDefault(IEnumerable list)
        {
            if (list != null)
            {
                // The loop returns on its first item, so only one element is read; an empty
                // sequence falls through to null.
                foreach (object item in list)
                {
                    return item;
                }
            }
            return null;
        }

        public static T GetFirstOrDefault<T>(IList<T> list)
        {
            if ( (list != null) && (list.Count > 0))
            {
                var item = list[0];
                return item;
            }
            return default(T);
        }
        /// <summary>
        /// Performs a linear scan and returns the first element the predicate accepts, or
        /// default(T) when none does or the input is null.
        /// </summary>
        public static T GetFirstOrDefault<T>(IEnumerable<T> list, Predicate<T> predicate)
        {
            if (list != null)
            {
                foreach (T t in list)
                {
                    if (predicate(t))
                        return t;
                }
            }
            return default(T);
        }
   
     
        
        public static T GetFirstOrDefault<T>(IEnumerable<T> list)
        {
            if (list != null)
            {
                // The copy is a List, so overload resolution picks the IList overload and reads
                // index 0 instead of calling this method again.
                return GetFirstOrDefault(new List<T>(list));
            }
            return default(T);
        }

        /// <summary>
        /// Reads list[Count-1]; for example, [4,7,9] gives 9. An empty or null list gives
        /// default(T).
        /// </summary>
        public static T GetLastOrDefault<T>(IList<T> list)
        {
            if ((list != null) && (list.Count > 0))
            {
                var item = list[list.Count-1];
                return item;
            }
            return default(T);
        }

        public static List<T> ToList<T>(IEnumerable<T> enumberable)
        {
            // Unlike Copy, a null input returns null rather than an empty list.
            if (enumberable != null)
            {
                return new List<T>(enumberable);

            }
            return null;
        }

        /// <summary>
        /// Returns at most size items from the front in a new list. A size of zero or less, or an
        /// empty or null input, gives an empty list. For example, Take([a,b,c], 2) adds a and b and
        /// then breaks when count reaches 2.
        /// </summary>
        public static List<T> Take<T>(IEnumerable<T> inputList, int size)
        {
            var list = new List<T>();
            if (size > 0 && HasLength(inputList))
            {
                int count = 0;
                foreach (var obj in inputList)
                {
                    list.Add(obj);
                    count++;
                    if (count == size)
                        break;

                }
            }
            return list;

        }

        /// <summary>
        /// Drops the first size items. A negative size throws. A size of 0 returns a full copy, or
        /// null for a null input. Any positive size with a null or empty input returns an empty
        /// list.
        /// </summary>
        public static List<T> Skip<T>(IEnumerable<T> inputList, int size)
        {
            if (size < 0)
                throw new ArgumentOutOfRangeException("size");
            if (size == 0)
            {
                if (inputList == null)
                    return null;
                else
                {
                    return new List<T>(inputList);
                }
            }
                
            var list = new List<T>();
            if ((size > 0) && HasLength(inputList))
            {
                int count = 0;
                foreach (T obj in inputList)
                {
                    // Counts before testing, so items 1 through size hit continue; for example,
                    // Skip([a,b,c,d], 3) keeps only d.
                    count++;
                    if (count <= size)
                        continue;
                    list.Add(obj);
                    
                }
            }
            return list;
        }

        

        /// <summary>
        /// Filters into a new list in source order; a null input gives an empty list.
        /// </summary>
        public static List<T> FindAll<T>(IEnumerable<T> list, Predicate<T> match)
        {
            var newList = new List<T>();
            if (list != null)
            {
                foreach (T t in list)
                {
                    if (match(t))
                    {
                        newList.Add(t);
                    }
                }
            }

            return newList;
        }

        public static T FindItem<T>(IEnumerable<T> list, Predicate<T> match)
        {
            if (list != null)
            {
                foreach (T t in list)
                {
                    if (match(t))
                        return t;
                }
            }

            return default(T);
        }

        public static object FindObject(IEnumerable list, Predicate<object> match)
        {
            if (list != null)
            {
                foreach (object t in list)
                {
                    if (match(t))
                        return t;
                }
            }

            return null;
        }

        /// <summary>
        /// The foreach casts each element of the non-generic sequence to T, so an element of
        /// another type throws InvalidCastException before match sees it.
        /// </summary>
        public static T FindObject<T>(IEnumerable list, Predicate<T> match)
        {
            if (list != null)
            {
                foreach (T t in list)
                {
                    if (match(t))
                        return t;
                }
            }
            return default(T);
        }

        /// <summary>
        /// Collects the matches into a List&lt;object&gt; and returns it typed as IList; a null
        /// input gives an empty list.
        /// </summary>
        public static IList FindObjects(IEnumerable list, Predicate<object> match)
        {
            var newList = new List<object>();
            if (list != null)
            {
                foreach (object t in list)
                {
                    if (match(t))
                    {
                        newList.Add(t);
                    }
                }
            }
            return newList;
        }

        public static bool AnyObject(IEnumerable list, Predicate<object> match)
        {
            if (list != null)
            {
                foreach (object t in list)
                {
                    if (match(t))
                        return true;
                }
            }
            return false;
        }

        public static bool Any<T>(IEnumerable<T> list, Predicate<T> match)
        {
            if (list != null)
            {
                foreach (T t in list)
                {
                    if (match(t))
                        return true;
                }
            }
            return false;
        }

        public static List<T2> Mapping<T1, T2>(IList<T1> inputList, XFunc<T2, T1> mapFunc)
        {
            var list = new List<T2>();
            if (inputList != null)
            {
                foreach (T1 t1 in inputList)
                {
                    list.Add(mapFunc(t1));
                }
            }
            return list;
        }

        /// <summary>
        /// When match is null, every element is projected; otherwise only elements that match
        /// accepts are projected, each in source order.
        /// </summary>
        public static List<TOutput> Mapping2<TInput, TOutput>(IEnumerable<TInput> list , XFunc<TOutput, TInput> valueMappingFunc , Predicate<TInput> match = null)
        {
            var newList = new List<TOutput>();
            if (list != null)
            {
                foreach (var vv in list)
                {
                    if (match != null)
                    {
                        if (match(vv))
                        {
                            newList.Add(valueMappingFunc(vv));
                        }
                    }
                    else
                    {
                        newList.Add(valueMappingFunc(vv));
                    }
                }
            }
            return newList;
        }
        public static List<T> Mapping<T>(IEnumerable list, XFunc<T, object> mapFunc)
        {
            var newList = new List<T>();
            if (list != null)
            {
                foreach (object t1 in list)
                {
                    newList.Add(mapFunc(t1));
                }
            }
            return newList;
        }
        /// <summary>
        /// Flattens the results: each list that mapFunc returns is appended in order, and null or
        /// empty results are skipped. For example, inputs a and b that map to [1,2] and null give
        /// [1,2].
        /// </summary>
        public static List<Tout> MappingMany<TIn, Tout>(IEnumerable<TIn> list, XFunc<List<Tout>, TIn> mapFunc)
        {
            var newList = new List<Tout>();
            if (list != null)
            {
                foreach (TIn t in list)
                {
                    var temp = mapFunc(t);
                    if ((temp != null) && (temp.Count > 0))
                    {
                        newList.AddRange(temp);
                    }

                }
            }
            return newList;
        }
        public static List<T3> Mapping<T1, T2, T3>(IDictionary<T1, T2> list, XFunc<T3, KeyValuePair<T1, T2>> selectFunc)
        {
            var newList = new List<T3>();
            if (list != null)
            {
                foreach (KeyValuePair<T1, T2> kv in list)
                {
                    newList.Add(selectFunc(kv));
                }
            }
            return newList;
        }
        
        /// <summary>
        /// Walks upward, so the list holds the immediate parent first, then the grandparent, and so
        /// on, built by recursion until getItemParentFunc returns null. A null item returns null,
        /// and an item without a parent returns an empty list. The parent chain must end in null
        /// for the recursion to stop.
        /// </summary>
        public static List<T> GetParents<T>(T item , XFunc<T, T> getItemParentFunc)
        {
            if (Equals(item, null))
            {
                return null;
            }
            var list = new List<T>();
            T parent = getItemParentFunc(item);
           
			if (!Equals(parent, null))
            {
                list.Add(parent);
                List<T> parents3 = GetParents(parent, getItemParentFunc);
                if (parents3 != null)
                {
                    list.AddRange(parents3);
                }

            }

            return list;
        }

        /// <summary>
        /// Performs a depth-first, pre-order walk: each child is added and then all of its
        /// descendants, before the next sibling. For example, a root with children A (which has
        /// child A1) and B gives [A, A1, B]. The parent itself is not included.
        /// </summary>
        public static List<T> GetChilds<T>(T parent,XFunc<IList< T>, T> getChildsFunc)
        {
            var list = new List<T>();

           // ToList turns a null child list into null, which ends the recursion at a leaf just as
           // an empty list does.
           List< T> cids =  ToList(getChildsFunc(parent));
           if (cids != null)
           {
               foreach (T t in cids)
               {

                   list.Add(t);
                   List<T > xx = GetChilds(t, getChildsFunc);
                   if (HasLength(xx))
                       list.AddRange(xx);
               }
           }

           return list;

        }

        #region ?? 循环操作

        public static void EachDo<T>(IEnumerable<T> list, Action<T> action)
        {
            if (list != null)
            {
                foreach (T t in list)
                {
                    action(t);
                }
            }
        }
        /// <summary>
        /// Follows the same pre-order walk as GetChilds, but runs action on each descendant instead
        /// of collecting them; the foreach casts each child of the non-generic list to T.
        /// </summary>
        public static void EachChildsDo<T>(T parent, XFunc<IEnumerable, T> getChildsFunc, Action<T> action)
        {
            var list = getChildsFunc(parent);
            if (list != null)
            {
                foreach (T t in list)
                {
                    action(t);
                    EachChildsDo(t, getChildsFunc, action);
                }
            }
        }

        /// <summary>
        /// Tests each child before searching its subtree, so the first match in pre-order is
        /// returned; default(T) is returned when nothing matches. A non-null subtree result stops
        /// the search.
        /// </summary>
        public static T FindOnChilds<T>(T parent, XFunc<IEnumerable, T> getChildsFunc, Predicate<T> match)
        {
            var childsList = getChildsFunc(parent);
            if (childsList != null)
            {
                foreach(T child in childsList)
                {
                    if (match(child))
                        return child;
                    T t = FindOnChilds(child ,getChildsFunc, match);
                    if (t != null)
                        return t;
                }
            }
            return default(T);
        }
        #endregion

        /// <summary>
        /// Returns the element before the first occurrence of item. An item at index 0 or an absent
        /// item (IndexOf gives -1) returns default(T). For example, Prev([x,y,z], z) gives y.
        /// </summary>
        public static T Prev<T>(List<T> list , T item)
        { 

            int index = list.IndexOf(item);
            if (index > 0)
            {
                return list[index - 1];
            }
            return default(T);

        }

        public static bool IsLast<T>(List<T> list, T item)
        {
            // Compares the index of the last occurrence with Count-1. For an empty list both sides
            // are -1, so the result is true.
            return list.LastIndexOf(item) == (list.Count - 1);
        }

        public static bool IsFirst<T>(List<T> list, T item)
        {
            // IndexOf finds the first occurrence, so a later duplicate of the first item also
            // counts as first.
            return list.IndexOf(item) == 0;
        }

        /// <summary>
        /// Copies the element references into a new list; unlike ToList, a null input gives an
        /// empty list.
        /// </summary>
        public static List<T> Copy<T>(IEnumerable<T> list)
        {
            var newList = new List<T>();
            if (list != null)
            {
                foreach (T t in list)
                {
                    newList.Add(t);
                }
            }

            return newList;
        }

        public static T2 GetDictionaryValue<T1, T2>(Dictionary<T1, T2> dictionary, T1 key, T2 defaultValue)
        {
            // The key is checked for null before ContainsKey, which would throw on a null key; the
            // dictionary itself has to be non-null here.
            if (!Equals(key, null) && dictionary.ContainsKey(key))
                return dictionary[key];
            return defaultValue;
        }

        public static T2 GetDictionaryValue<T1, T2>(Dictionary<T1, T2> dictionary, T1 key)
        {
            if (!Equals(key, null) && dictionary.ContainsKey(key))
                return dictionary[key];
            return default(T2);
        }

        /// <summary>
        /// 移除重复项（排重）
        /// </summary>
        public static List<T> ExcludeRepeat<T>(List<T> nodes) where T:class
        {
            // A null or empty input returns null, and a single item is returned in a new
            // one-element list. Otherwise the first occurrence of each item is kept in order by
            // comparing it with every earlier item; for example, [a,b,a,c] gives [a,b,c].
            if (!HasLength( nodes))
                return null;

            if (nodes.Count == 1)
            {
                return new List<T> { nodes[0] };
            }
            var list = new List<T>();
            list.Add(nodes[0]);
            for (int i = 1; i < nodes.Count; i++)
            {
                bool isFind = false;
                for (int j = 0; j < i; j++)
                {
                    // T is constrained to class, so == here compares references, and two distinct
                    // but equal objects both survive.
                    if (nodes[i] == nodes[j])
                    {
                        isFind = true;
                        break;
                    }
                }
                if (!isFind)
                {
                    list.Add(nodes[i]);
                }
            }
            return list;
        }

        

        /// <summary>
        /// Behaves like the generic Exists and Any, but works over a non-generic IList and returns
        /// false for a null or empty list without calling match.
        /// </summary>
        public static bool Exists(IList list, Predicate<object> match)
        {
            if ((list != null) && (list.Count > 0))
            {
                foreach (object t in list)
                {
                    bool flag = match(t);
                    if (flag)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        public static bool Exists<T>(IEnumerable<T> list, Predicate<T> match)
        {
            if ( list!= null)
            {
                foreach (T t in list)
                {
                    if (match(t))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Adds up the int results of getNumber; a null or empty input gives 0.
        /// </summary>
        public static int Sum<T>(IEnumerable<T> list, XFunc<int, T> getNumber)
        {
            int number = 0;
            if (list != null)
            {
                foreach (T t in list)
                {
                    number += ( getNumber(t));
                }

            }
            return number;
        }

        public static T2 Max<T2>(IEnumerable<T2> list) where T2 : IComparable<T2>
        {
            return Max(list , m=>m);
        }

        /// <summary>
        /// Starts from default(T2) and keeps any value that compares greater, so a null or empty
        /// list returns default(T2).
        /// </summary>
        public static T2 Max<T,T2>(IEnumerable<T> list, XFunc<T2, T> getNumber) where T2 : IComparable<T2>
        {
            var newNumber = default(T2);
            if (list != null)
            {
                foreach (T t in list)
                {
                    var value = getNumber(t);
                    if (newNumber.CompareTo(value) < 0)
                        newNumber = value;
                }
            }

            return newNumber;
        }


        public static T2 Min<T2>(IEnumerable<T2> list) where T2 : IComparable<T2>
        {
            return Min(list, m=>(m));
        }
        
        /// <summary>
        /// Throws ArgumentException when the list is null or empty. The first element seeds the
        /// minimum and is then compared with itself, so getNumber runs twice on it. For example,
        /// [5,2,8] seeds 5, then moves to 2 and keeps it.
        /// </summary>
        public static T2 Min<T,T2>(IEnumerable<T> list, XFunc<T2, T> getNumber) where T2 : IComparable<T2>
        {
            if (list == null)
            {
                throw new ArgumentException("list is null");
            }

            T2 newNumber = default(T2);
            int i = 0;
            foreach (var t in list)
            {
                if (i == 0)
                    newNumber = getNumber(t);
                T2 number = getNumber(t);
                if (newNumber.CompareTo(number) > 0)
                    newNumber = number;

                i++;
            }

            if (i == 0)
            {
                throw new ArgumentException("list is empty");
            }

        
            return newNumber;
        }

        /// <summary>
        /// A null or empty list returns null. Otherwise the result is the decimal sum divided by
        /// the count; for example, values 1, 2 and 4 give 7/3.
        /// </summary>
        public static decimal? Average<T>(IEnumerable<T> list, XFunc<decimal, T> getNumber)
        {
            if (list == null)
                return null;

            decimal number = 0;
            int count = 0;
            foreach (T t in list)
            {
                number += (getNumber(t));
                count++;
            }

            if (count == 0)
                return null;

            return number/count;
        }

        

        /// <summary>
        /// Works the same way in double arithmetic, returning null for a null or empty list.
        /// </summary>
        public static double? Average<T>(IEnumerable<T> list, XFunc<double, T> getNumber)
        {
            if (list == null)
                return null;

            double number = 0;
            int count = 0;
            foreach (T t in list)
            {
                number += getNumber(t);
                count++;
            }

            if (count == 0)
                return null;

            return number / count;
        }


        /// <summary>
        /// Shuffle acts on a new copy, so the caller's sequence keeps its order; a null input
        /// returns null.
        /// </summary>
        public static List<T> Intermingle<T>(IEnumerable<T> list)
        {
            if (list != null)
            {
                var newList = new List<T>(list);
                newList.Shuffle();
                return newList;
            }
            
            return null;

        }
        /// <summary>
        /// Returns only the distinct key values in first-seen order, not the grouped items; for
        /// example, keys a, b, a give [a,b]. keys.Contains scans the whole list on each element.
        /// </summary>
        public static List<T2 > GroupBy<T,T2 >(IEnumerable<T> list , XFunc<T2,T> getGroupByValue)
        {
            var keys = new List<T2>();
            if (list != null)
            {
                foreach (T t in list)
                {
                    var key = getGroupByValue(t);
                    if (!keys.Contains(key))
                    {
                        keys.Add(key);
                    }
                }
            }
            return keys;
        }
        
        public static TValue GetDictionaryValue<TKey,TValue>(IDictionary<TKey, TValue> dictionary , TKey key)
        {   
            if (dictionary != null)
            {
                
                if (!Equals(key, null) && dictionary.ContainsKey(key))
                    return dictionary[key];
            }
            return default(TValue);
        }

        /// <summary>
        /// Maps each key to the items that share it, in source order. Dictionary rejects a null
        /// key, so keySelector returning null throws.
        /// </summary>
        public static Dictionary<TGroup, List<T>> Grouping<TGroup, T>(IEnumerable<T> list,XFunc<TGroup, T> keySelector)
        {
            var dict = new Dictionary<TGroup, List<T>>();
            if (list != null)
            {
                foreach (T t in list)
                {
                    TGroup value = keySelector(t);

                    if (!dict.ContainsKey(value))
                    {
                        dict.Add(value , new List<T>());
                    }

                    dict[value].Add(t);
                }
            }

            return dict;
        }

        /// <summary>
        /// Produces length values that start at startValue and step by skip; for example, Range(2,
        /// 3, 5) gives [2,7,12]. A length of zero or less gives an empty list.
        /// </summary>
        public static List<int> Range(int startValue, int length, int skip = 1)
        {
            var list = new List<int>();
            int value = startValue;
            for (int i = 0; i < length; i++)
            {
                list.Add(value);
                value += skip;
            }

            return list;
        }
    }
}
