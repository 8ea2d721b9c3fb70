namespace SyroRex.Delegates
{
    /// <summary>
    /// 带返回值的委托，返回类型在前
    /// </summary>
    public delegate TResult XFunc<out TResult>();

    public delegate TResult XFunc<out TResult, in T1>(T1 arg1);

    public delegate TResult XFunc<out TResult, in T1, in T2>(T1 arg1, T2 arg2);

    public delegate TResult XFunc<out TResult, in T1, in T2, in T3>(T1 arg1, T2 arg2, T3 arg3);
}
