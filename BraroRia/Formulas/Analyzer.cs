/*
 * Turns a formula string into the matching concrete FormulaModelBase subclass. On first use, the
 * assembly that declares FormulaModelBase is scanned for non-abstract subclasses, and the result
 * is cached in a static list. AnalyzeModel then takes the first cached type whose name, with
 * "Model" trimmed off the end, is a case-insensitive prefix of the text. It creates an instance of
 * that type and calls its Analyze through the IModelAnalyze interface.
 */
using System;
using System.Collections.Generic;
using SyroRex.Utils;

namespace BraroRia.Formulas
{
    /// <summary>
    /// 公式解析解器
    /// </summary>
    /// <remarks>
    /// 规则
    /// SinglePingDingModel{16;5;17;34;这是绑定公式;1;1;90;?;false;true}
    /// </remarks>
    public class Analyzer
    {
        #region 私有变量


        private static List<Type> _formulaModelTypes;

        #endregion

        #region 私有属性

        /// <summary>
        /// 模型类型集合
        /// </summary>
        private static List<Type> FormulaModelTypes
        {
            get
            {
                if (_formulaModelTypes == null)
                {
                    List<Type> formulaModelTypes = new List<Type>();
                    foreach (var type in typeof(FormulaModelBase).Assembly.GetTypes())
                    {
                        if (typeof(FormulaModelBase).IsAssignableFrom(type) && !type.IsAbstract)
                            formulaModelTypes.Add(type);
                    }
                    // The cache is assigned only once the list is fully built, so readers never
                    // see a half-filled list.
                    _formulaModelTypes = formulaModelTypes;
                }
                return _formulaModelTypes;
            }
        }

        #endregion

        /// <summary>
        /// 解析公共模型
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        public static FormulaModelBase AnalyzeModel(string text)
        {
            // Null or empty text returns null before the type cache is built.
            if (string.IsNullOrEmpty(text))
                return null;
            foreach (var type in FormulaModelTypes)
            {
                // Types are tried in Assembly.GetTypes order, and the first prefix match wins. For
                // example, text starting "MultiplePingDing" selects MultiplePingDingModel. Analyze
                // may itself return null, and that null is passed straight back to the caller.
                if (text.StartsWith(StringUtils.TrimEnd(type.Name, "Model"), StringComparison.OrdinalIgnoreCase))
                    return typeof(IModelAnalyze<FormulaModelBase>).GetMethod("Analyze").Invoke(Activator.CreateInstance(type), new object[] { text }) as FormulaModelBase;
            }
            return null;
        }
    }
}
