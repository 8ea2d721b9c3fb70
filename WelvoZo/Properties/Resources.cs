namespace WelvoZo.Properties
{
    /// <summary>
    /// WelvoZo 的资源
    /// </summary>
    internal static class Resources
    {
        /// <summary>
        /// 特殊符号：每段以 “//标题” 开头，换行后为该页的字符（SpecialCharDialog 每段一个页签）。
        /// </summary>
        internal static string SpecialChars
        {
            get
            {
                return "//常用符号\r\n" + "Φ§№☉※√×÷±≤≥≈≠°℃‰%‘’“”、。·…—～《》【】〔〕（）①②③④⑤⑥⑦⑧⑨⑩"
                    + "//数学符号\r\n" + "＋－×÷±＜＞≤≥≈≠≡∽≌≮≯∝∞∫∮∑∏√∠⊥∥∵∴∈∪∩⊂⊃⊆⊇⊙⊕πΔ"
                    + "//希腊字母\r\n" + "ΑΒΓΔΕΖΗΘΙΚΛΜΝΞΟΠΡΣΤΥΦΧΨΩαβγδεζηθικλμνξοπρστυφχψω"
                    + "//单位符号\r\n" + "㎜㎝㎞㎡㎥㎎㎏㎾㏄°℃℉‰ΩμΦ㏕㎖㎘㎸㎹"
                    + "//图形符号\r\n" + "☆★○●◎◇◆□■△▲▽▼◢◣◤◥↑↓←→↖↗↘↙⇒⇔";
            }
        }
    }
}
