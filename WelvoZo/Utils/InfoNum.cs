using System;
using System.Collections.Generic;
using System.IO;

namespace WelvoZo.Utils
{
    /// <summary>
    /// 资料编号的分类（分部、子分部、分项等），编号选择框按层级逐级选取。
    /// The catalogues are text resources of this assembly under Utils/InfoNums: one entry a line,
    /// each leading space one level deeper, "code name" or just "name"; a line without a code is
    /// numbered 01, 02 ... in the order of its siblings. Every call returns a new tree.
    /// </summary>
    public class InfoNum
    {
        /// <summary>
        /// 编码，如 “01”
        /// </summary>
        public string Code { get; set; }

        /// <summary>
        /// 名称
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 下一级分类
        /// </summary>
        public List<InfoNum> SubClasses { get; set; }

        /// <summary>
        /// 云南房建：分部、子分部、分项（GB 50300 附录 B 的划分）
        /// </summary>
        public static List<InfoNum> GetYunNanFangJianClass()
        {
            return Load("FangJian");
        }

        /// <summary>
        /// 云南房建 2021 版：分部、子分部、分项
        /// </summary>
        public static List<InfoNum> GetYunNanFangJian2021Class()
        {
            return Load("FangJian");
        }

        /// <summary>
        /// 青海房建：分部、子分部、分项
        /// </summary>
        public static List<InfoNum> GetQingHaiFangJianClass()
        {
            return Load("FangJian");
        }

        /// <summary>
        /// 北京房建：分部、子分部、分项（GB 50300 附录 B 的划分）
        /// </summary>
        public static List<InfoNum> GetBeiJingFangJianClass()
        {
            return Load("FangJian");
        }

        /// <summary>
        /// 北京市政：工程类型、分部、子分部、分项（CJJ 1、CJJ 2、GB 50268 的划分）
        /// </summary>
        public static List<InfoNum> GetBeiJingShiZhengClass()
        {
            return Load("HeBeiShiZhengUnitClass");
        }

        /// <summary>
        /// 河北市政：工程类型、分部、子分部、分项
        /// </summary>
        public static List<InfoNum> GetHeBeiShiZhengUnitClass()
        {
            return Load("HeBeiShiZhengUnitClass");
        }

        /// <summary>
        /// 河北市政：子单位工程
        /// </summary>
        public static List<InfoNum> GetHeBeiShiZhengUnitProject()
        {
            return Load("HeBeiShiZhengUnitProject");
        }

        private static List<InfoNum> Load(string name)
        {
            var roots = new List<InfoNum>();
            // parents[level] is the last entry read at that level.
            var parents = new List<InfoNum>();
            using (var stream = typeof(InfoNum).Assembly.GetManifestResourceStream("WelvoZo.Utils.InfoNums." + name + ".txt"))
            using (var reader = new StreamReader(stream))
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    var text = line.TrimStart(' ');
                    if (text.Length == 0)
                    {
                        continue;
                    }
                    int level = line.Length - text.Length;
                    if (level > parents.Count)
                    {
                        throw new FormatException($"{name}: 层级跳跃：{line}");
                    }
                    var siblings = level == 0 ? roots : parents[level - 1].SubClasses;
                    var item = new InfoNum() { SubClasses = new List<InfoNum>() };
                    int space = text.IndexOf(' ');
                    if (space > 0 && IsCode(text.Substring(0, space)))
                    {
                        item.Code = text.Substring(0, space);
                        item.Name = text.Substring(space + 1).Trim();
                    }
                    else
                    {
                        item.Code = (siblings.Count + 1).ToString("D2");
                        item.Name = text.Trim();
                    }
                    siblings.Add(item);
                    parents.RemoveRange(level, parents.Count - level);
                    parents.Add(item);
                }
            }
            return roots;
        }

        private static bool IsCode(string text)
        {
            foreach (char c in text)
            {
                if (!char.IsLetterOrDigit(c) || c > 127)
                {
                    return false;
                }
            }
            return true;
        }
    }
}
