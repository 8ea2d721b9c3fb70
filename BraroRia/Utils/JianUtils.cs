/*
 * Turns capacity text into a map from name to amount, dropping units, and maps amounts to sample
 * counts with the same tiers and formula as CommonUtils. GenerateCapacityAmounts builds on
 * AnayleCapacity, which in turn builds on CommonUtils.AnayleCapacityAmountAndUnit, and adds the
 * rule that an unnamed capacity is kept only when it is the only entry.
 */
namespace BraroRia.Utils
{
    using SyroRex;
    using SyroRex.Models;
    using SyroRex.Utils;
    using System.Collections.Generic;

    internal static class JianUtils
    {
        /// <summary>
        /// 分析容量 换行的容量数据
        /// </summary>
        /// <returns></returns>
        public static Dictionary<string, double> AnayleCapacity(string capacityText)
        {
            // Units are discarded, so 'A10kg B5L' gives {A: 10, B: 5}.
            var dataMap = CommonUtils.AnayleCapacityAmountAndUnit(capacityText);
            if (dataMap != null)
            {
                Dictionary<string, double> result = new Dictionary<string, double>();
                foreach (var pair in dataMap)
                {
                    if (pair.Key != null)
                    {
                        if (!result.ContainsKey(pair.Key))
                        {
                            result.Add(pair.Key, pair.Value.Item1);
                        }
                    }
                }

                return result;
            }

            return null;
        }

        /// <summary>
        /// 通过「容量」字段 生成容量集合
        /// </summary>
        /// <returns></returns>
        public static Dictionary<string, double> GenerateCapacityAmounts(string capacityText)
        {
            if (StringUtils.IsNullOrWhiteSpace(capacityText))
            {
                return null;
            }

            var map = AnayleCapacity(capacityText);
            if (map == null || map.Count == 0)
            {
                return null;
            }

            // 'A10 5' gives {A: 10}, while a lone '5kg' keeps its entry under string.Empty because
            // the removal only applies when there are several entries.
            if (map.Count > 1)
            {
                // 存在无名称的容量字段 直接去除，多容量情况下 容量字段不可以以空开头
                if (map.ContainsKey(string.Empty))
                {
                    map.Remove(string.Empty);
                }
            }

            return map;
        }

        /// <summary>
        /// 获取书签数量 只适合系统填充指标
        /// </summary>
        /// <param name="number"></param>
        /// <returns></returns>
        public static int GetTallyAmount(double number)
        {
            // Uses the same tiers as CommonUtils.GetTallyAmount: 20 gives 3, 500 gives 20, and
            // values above 1200 give 50.
            if (number <= 0)
            {
                return 0;
            }
            else if (number <= 1)
            {
                return 1;
            }
            else if (number <= 15)
            {
                return 2;
            }
            else if (number <= 25)
            {
                return 3;
            }
            else if (number <= 90)
            {
                return 5;
            }
            else if (number <= 150)
            {
                return 8;
            }
            else if (number <= 280)
            {
                return 13;
            }
            else if (number <= 500)
            {
                return 20;
            }
            else if (number <= 1200)
            {
                return 32;
            }
            else if (number <= 3200)
            {
                return 50;
            }
            else
            {
                return 50;
            }
        }

        /// <summary>
        /// 获取检查分布数量 适合系统代填和检查员填报
        /// </summary>
        /// <param name="number"></param>
        /// <param name="capacity"></param>
        /// <returns></returns>
        public static int GetBetweenAmount(double number, double capacity)
        {
            if (capacity <= 0)
            {
                return 0;
            }
            else
            {
                // The result is (capacity - 1) times number, truncated toward zero; number 0.25
                // with capacity 10 gives 2.
                return (int)((capacity - 1) * number);
            }
        }
    }
}
