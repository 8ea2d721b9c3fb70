namespace GarroRa.Models.Wbs1
{
    /// <summary>
    /// 判断是否走wbs1的方法，不然就走wbs2的方法。目前 结构和质保资料加载方式不一样
    /// </summary>
    class GetWbsTool
    {
        /// <summary>
        /// 是否走wbs1
        /// </summary>
        public bool IsWbs1 { get; set; }
    }
}
