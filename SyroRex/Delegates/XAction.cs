namespace SyroRex.Delegates
{
    /// <summary>
    /// 无返回值的委托
    /// </summary>
    public delegate void XAction();

    public delegate void XAction<in T1, in T2>(T1 arg1, T2 arg2);

    public delegate void XAction<in T1, in T2, in T3>(T1 arg1, T2 arg2, T3 arg3);
}
