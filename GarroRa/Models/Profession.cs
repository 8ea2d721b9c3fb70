using System.ComponentModel;

namespace GarroRa.Models
{
    /// <summary>
    /// 专业
    /// </summary>
    public enum Profession
    {
        /// <summary>
        /// 房建
        /// </summary>
        [Description("房建")]
        FangJian = 1,
        /// <summary>
        /// 市政
        /// </summary>
        [Description("市政")]
        ShiZheng = 2,
        /// <summary>
        /// 园林
        /// </summary>
        [Description("园林")]
        YuanLin = 3,
        /// <summary>
        /// 水利
        /// </summary>
        [Description("水利")]
        ShuiLi = 4,
        /// <summary>
        /// 公路
        /// </summary>
        [Description("公路")]
        GongLu = 5,
        /// <summary>
        /// 安全
        /// </summary>
        [Description("安全")]
        AnQuan = 6,
        /// <summary>
        /// 人防
        /// </summary>
        [Description("人防")]
        RenFang = 7,
        /// <summary>
        /// 土地
        /// </summary>
        [Description("土地整治整理")]
        TuDi = 8,
        /// <summary>
        /// 电力电网
        /// </summary>
        [Description("电力电网")]
        DianLi = 9,
        /// <summary>
        /// 工业
        /// </summary>
        [Description("工业设备及管道")]
        GongYe = 10,
        /// <summary>
        /// 水运
        /// </summary>
        [Description("水运")]
        ShuiYun = 11,
        /// <summary>
        /// 铁路
        /// </summary>
        [Description("铁路")]
        TieLu = 12,
        /// <summary>
        /// 石化
        /// </summary>
        [Description("石化")]
        ShiHua = 13,
        /// <summary>
        /// 南方电网专业
        /// </summary>
        [Description("南方电网")]
        NanFangDianWang = 14,
        /// <summary>
        /// 煤炭
        /// </summary>
        [Description("煤炭")]
        KoGao = 15,
    }
}
