/*
 * Enums for random-fill icon and range choices, and interfaces that parse text into formula models
 * or serialize formulas.
 */
namespace BraroRia.Formulas
{
    public enum RandomFailNumberIconType { ShanJiaoXing, YuanXing, FangXing, Kongbai, MoRen }

    public enum RandomFillingRangeType { All, SelectedCells, HasValueCells }

    interface IModelAnalyze<T> where T : FormulaModelBase {
        T Analyze(string text);
    }

    interface IModelSerialization {
        string SerializeFormula();
    }
}
