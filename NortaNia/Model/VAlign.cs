namespace NortaNia.Model
{
    /// <summary>
    /// 图片垂直对齐
    /// </summary>
    public enum VAlign
    {
        Top,
        Middle,
        Bottom,
    }
}
