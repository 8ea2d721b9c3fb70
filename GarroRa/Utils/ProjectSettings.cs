using GarroRa.Models;

namespace GarroRa.Utils
{
    /// <summary>
    /// 省份
    /// </summary>
    public enum ProvinceWithAll
    {
        /// <summary>
        /// 全国
        /// </summary>
        [System.ComponentModel.Description("全国")]
        All = 0,

        /// <summary>
        /// 福建
        /// </summary>
        [System.ComponentModel.Description("福建")]
        FuJian = 1,

        /// <summary>
        /// 广东
        /// </summary>
        [System.ComponentModel.Description("广东")]
        GuangDong = 2,

        /// <summary>
        /// 安徽
        /// </summary>
        [System.ComponentModel.Description("安徽")]
        AnHui = 3,

        /// <summary>
        /// 北京
        /// </summary>
        [System.ComponentModel.Description("北京")]
        BeiJing = 4,

        /// <summary>
        /// 甘肃
        /// </summary>
        [System.ComponentModel.Description("甘肃")]
        GanSu = 5,

        /// <summary>
        /// 广西
        /// </summary>
        [System.ComponentModel.Description("广西")]
        GuangXi = 6,

        /// <summary>
        /// 贵州
        /// </summary>
        [System.ComponentModel.Description("贵州")]
        GuiZhou = 7,

        /// <summary>
        /// 海南
        /// </summary>
        [System.ComponentModel.Description("海南")]
        HaiNan = 8,

        /// <summary>
        /// 河北
        /// </summary>
        [System.ComponentModel.Description("河北")]
        HeBei = 9,

        /// <summary>
        /// 河南
        /// </summary>
        [System.ComponentModel.Description("河南")]
        HeNan = 10,

        /// <summary>
        /// 黑龙江
        /// </summary>
        [System.ComponentModel.Description("黑龙江")]
        HeiLongJiang = 11,

        /// <summary>
        /// 湖北
        /// </summary>
        [System.ComponentModel.Description("湖北")]
        HuBei = 12,

        /// <summary>
        /// 湖南
        /// </summary>
        [System.ComponentModel.Description("湖南")]
        HuNan = 13,


        /// <summary>
        /// 吉林
        /// </summary>
        [System.ComponentModel.Description("吉林")]
        JiLin = 14,

        /// <summary>
        /// 江苏
        /// </summary>
        [System.ComponentModel.Description("江苏")]
        JiangSu = 15,

        /// <summary>
        /// 江西
        /// </summary>
        [System.ComponentModel.Description("江西")]
        JiangXi = 16,

        /// <summary>
        /// 辽宁
        /// </summary>
        [System.ComponentModel.Description("辽宁")]
        LiaoNing = 17,

        /// <summary>
        /// 内蒙古
        /// </summary>
        [System.ComponentModel.Description("内蒙古")]
        NeiMengGu = 18,

        /// <summary>
        /// 宁夏
        /// </summary>
        [System.ComponentModel.Description("宁夏")]
        NingXia = 19,

        /// <summary>
        /// 青海
        /// </summary>
        [System.ComponentModel.Description("青海")]
        QingHai = 20,

        /// <summary>
        /// 山东
        /// </summary>
        [System.ComponentModel.Description("山东")]
        ShanDong = 21,

        /// <summary>
        /// 山西
        /// </summary>
        [System.ComponentModel.Description("山西")]
        ShanXi = 22,

        /// <summary>
        /// 陕西
        /// </summary>
        [System.ComponentModel.Description("陕西")]
        ShaanXi = 23,

        /// <summary>
        /// 上海
        /// </summary>
        [System.ComponentModel.Description("上海")]
        ShangHai = 24,

        /// <summary>
        /// 四川
        /// </summary>
        [System.ComponentModel.Description("四川")]
        SiChuan = 25,

        /// <summary>
        /// 天津
        /// </summary>
        [System.ComponentModel.Description("天津")]
        TianJin = 26,

        /// <summary>
        /// 西藏
        /// </summary>
        [System.ComponentModel.Description("西藏")]
        XiZang = 27,

        /// <summary>
        /// 新疆
        /// </summary>
        [System.ComponentModel.Description("新疆")]
        XinJiang = 28,

        /// <summary>
        /// 云南
        /// </summary>
        [System.ComponentModel.Description("云南")]
        YunNan = 29,

        /// <summary>
        /// 浙江
        /// </summary>
        [System.ComponentModel.Description("浙江")]
        ZheJiang = 30,

        /// <summary>
        /// 重庆
        /// </summary>
        [System.ComponentModel.Description("重庆")]
        ChongQing = 31,
    }

    /// <summary>
    /// 专业
    /// </summary>
    public enum ProfessionWithAll
    {
        /// <summary>
        /// 全专业
        /// </summary>
        [System.ComponentModel.Description("通用")]
        All = 0,

        /// <summary>
        /// 房建
        /// </summary>
        [System.ComponentModel.Description("房建")]
        FangJian = 1,

        /// <summary>
        /// 市政
        /// </summary>
        [System.ComponentModel.Description("市政")]
        ShiZheng = 2,

        /// <summary>
        /// 园林
        /// </summary>
        [System.ComponentModel.Description("园林")]
        YuanLin = 3,

        /// <summary>
        /// 水利
        /// </summary>
        [System.ComponentModel.Description("水利")]
        ShuiLi = 4,

        /// <summary>
        /// 公路
        /// </summary>
        [System.ComponentModel.Description("公路")]
        GongLu = 5,

        /// <summary>
        /// 安全
        /// </summary>
        [System.ComponentModel.Description("安全")]
        AnQuan = 6,

        /// <summary>
        /// 人防
        /// </summary>
        [System.ComponentModel.Description("人防")]
        RenFang = 7,

        /// <summary>
        /// 土地
        /// </summary>
        [System.ComponentModel.Description("土地整治整理")]
        TuDi = 8,

        /// <summary>
        /// 电力电网
        /// </summary>
        [System.ComponentModel.Description("电力电网")]
        DianLi = 9,

        /// <summary>
        /// 工业
        /// </summary>
        [System.ComponentModel.Description("工业设备及管道")]
        GongYe = 10,

        /// <summary>
        /// 水运
        /// </summary>
        [System.ComponentModel.Description("水运")]
        ShuiYun = 11,

        /// <summary>
        /// 铁路
        /// </summary>
        [System.ComponentModel.Description("铁路")]
        TieLu = 12,

        /// <summary>
        /// 石化
        /// </summary>
        [System.ComponentModel.Description("石化")]
        ShiHua = 13,

        /// <summary>
        /// 南方电网专业
        /// </summary>
        [System.ComponentModel.Description("南方电网")]
        NanFangDianWang = 14,

        /// <summary>
        /// 煤炭
        /// </summary>
        [System.ComponentModel.Description("煤炭")]
        KoGao = 15,
    }
}
