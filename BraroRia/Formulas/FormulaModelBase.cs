namespace BraroRia.Formulas
{
    /// <summary>
    /// 指令模型基类
    /// </summary>
    public abstract class FormulaModelBase : IModelAnalyze<FormulaModelBase>, IModelSerialization
    {
        /// <summary>
        /// 解析
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        public abstract FormulaModelBase Analyze(string text);

        /// <summary>
        /// 执行
        /// </summary>
        public abstract void Execute(ExecuteParameter parameters);

        /// <summary>
        /// 序列化公式
        /// </summary>
        /// <returns></returns>
        public abstract string SerializeFormula();
    }
}
