namespace GarroRa.Utils
{
    /// <summary>
    /// Keys used to identify popup windows.
    /// </summary>
    class PopUpWindowKeys
    {
        /// <summary>
        /// 购买
        /// </summary>
        public const string Buy = "buy";

        /// <summary>
        /// 切换项目
        /// </summary>
        public const string SwitchProject = "switchProject";
    }
}
