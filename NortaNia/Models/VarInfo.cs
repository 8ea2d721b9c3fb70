namespace NortaNia.Models
{
    /// <summary>
    /// 变量信息（名称与类型，来自控件的 EnumVar）
    /// </summary>
    public class VarInfo
    {
        public string Name { get; set; }

        public VarType Type { get; set; }
    }
}
