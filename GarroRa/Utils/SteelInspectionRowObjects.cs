/*
 * Turns the rows SteelInspectionReader.Read returns for one sheet into flat records whose property
 * names are the table's column headings, and can serialize that list as indented JSON. Read copies
 * each row field into a property, with empty strings in place of nulls. BuildOrderedStrings
 * flattens the column-keyed results into a list ordered by column index.
 */
using AxCELL50LibU;
using Newtonsoft.Json;
using NortaNia;
using System;
using System.Collections.Generic;
using System.Linq;

namespace GarroRa.Utils
{
    /// <summary>
    /// 读取钢轨打眼检查记录的行对象。
    /// 该类仅负责获取行对象，不写入任何存储。
    /// </summary>
    public static class SteelInspectionRowObjects
    {
        public class SteelInspectionRecord
        {
            public string 项次 { get; set; }

            public string 检查项目 { get; set; }

            public string 规定值或允许偏差 { get; set; }

            public List<string> 检验结果 { get; set; }

            public string 检查方法和频率 { get; set; }
        }

        /// <summary>
        /// Column gaps are dropped: results keyed 3 and 7 become a two-item list, so a list
        /// position is not a column number.
        /// </summary>
        private static List<string> BuildOrderedStrings(Dictionary<int, string> dict)
        {
            var keys = new List<int>(dict.Keys);
            keys.Sort();
            var list = new List<string>(keys.Count);
            for (var i = 0; i < keys.Count; i++)
            {
                string val;
                if (!dict.TryGetValue(keys[i], out val)) val = string.Empty;
                list.Add(val ?? string.Empty);
            }
            return list;
        }

        /// <summary>
        /// 读取指定 sheet 的行对象列表（不写入任何存储）
        /// </summary>
        public static List<SteelInspectionRecord> Read(AxCell cell, int sheet)
        {
            var rows = SteelInspectionReader.Read(cell, sheet);

            var list = new List<SteelInspectionRecord>();
            foreach (var r in rows)
            {
                // The raw item text is preferred. Only when it is empty is the numeric index
                // converted, and a missing index yields an empty string.
                var itemIndexText = string.IsNullOrEmpty(r.ItemIndexText)
                    ? (r.ItemIndex?.ToString() ?? string.Empty)
                    : r.ItemIndexText;
                var obj = new SteelInspectionRecord
                {
                    项次 = itemIndexText,
                    检查项目 = r.CheckItem ?? string.Empty,
                    规定值或允许偏差 = r.SpecOrDeviation ?? string.Empty,
                    检验结果 = BuildOrderedStrings(r.Results),
                    检查方法和频率 = r.CheckMethodAndFrequency ?? string.Empty
                };
                list.Add(obj);
            }

            return list;
        }

        public static string ReadAsJson(AxCell cell, int sheet)
        {
            var rows = Read(cell, sheet);
            return JsonConvert.SerializeObject(rows, Formatting.Indented);
        }
    }
}
