namespace NortaNia.Model
{
    /// <summary>
    /// 图片水平对齐
    /// </summary>
    public enum HAlign
    {
        Left,
        Center,
        Right,
    }
}
