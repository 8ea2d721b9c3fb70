using System.Collections.Generic;

namespace BraroRia {


/// <summary>
/// 线上表格相关
/// </summary>
public class LinkCodes
{
    /// <summary>
    /// 单位工程名称
    /// </summary>
    public const string UnitProjectNameLinkCode = "a101";




    /// <summary>
    /// 初步验收所需要的附件的编码ID
    /// </summary>
    public const string GongLuJianYanPiFuFuJianCode = "e506";

    /// <summary>
    /// 自动拷贝时标签ID
    /// </summary>
    public static readonly List<string> AutoFillTagIds = new List<string>()
    {
        "e40101", "e40102", "e40301", "e40302", "e40303", "e40304", "e40305", "e40306", "e40307", "e40308", "e40401",
        "e40402", "e901", "e902", "e3"
    };

    /// <summary>
    /// 无效编码的集合
    /// </summary>
    public static readonly List<string> InvalidCodes = new List<string>()
    {
        "a114"
    };

    /// <summary>
    /// 特殊编码
    /// </summary>
    public class SpecialSNotes
    {
        /// <summary>
        /// Special codes that are compared as plain strings.
        /// </summary>
        public const string E1 = "e1";

        /// <summary>
        /// The same value as the last entry in AutoFillTagIds.
        /// </summary>
        public const string E3 = "e3";

        /// <summary>
        /// A special code whose meaning is not documented here.
        /// </summary>
        public const string E12 = "e12";

        /// <summary>
        /// A special code whose meaning is not documented here.
        /// </summary>
        public const string E13 = "e13";

        /// <summary>
        /// This example meets every IsStructuredDate test. It is 15 characters long, starts with
        /// "edw", and characters 6 to 8 are "001".
        /// </summary>
        public const string EDW001001001001 = "edw001001001001";

        /// <summary>
        /// 申请实施安全管理费用使用计划
        /// </summary>
        public const string E50702 = "e50702";


        /// <summary>
        /// 云南方建局监理的特殊格式的是否可以识别是否是结构化的接口
        /// </summary>
        /// <param name="link"></param>
        /// <returns></returns>
        /// <remarks>
        /// 1、检测报告编码：edw001001002008
        /// 2、检验批检测报告：edw001001001001
        /// 3、之后的5位表示检测报告的编码
        /// </remarks>
        public static bool IsStructuredDate(string link)
        {
            // Lowercasing lets "EDW..." match the "edw" test. A null link throws here.
            link = link.ToLower();
            // The length check runs first, so Substring(6, 3) always reads inside the string. For
            // example, "edw001001002008" gives "001" and the method returns true.
            if (link.Length == 15 && link.StartsWith("edw") && link.Substring(6, 3) == "001")
            {
                // The link is exactly 15 characters, begins with "edw", and has "001" in
                // characters 6 to 8.
                return true;
            }

            // Any other length or prefix, or other characters in positions 6 to 8, makes the link
            // not structured.
            return false;
        }
    }


    /// <summary>
    /// 资料编料相关
    /// </summary>
    public class InfoNum
    {
        /// <summary>
        /// 河北省政数据
        /// </summary>
        public class HeBeiShiZheng
        {
            /// <summary>
            /// 通用编料
            /// </summary>
            public const string Common = "e70302";

            /// <summary>
            /// 检验批编料
            /// </summary>
            public const string Jian = "e70303";
        }


        /// <summary>
        /// 北京市方建局
        /// </summary>
        public class BeiJingFangJian
        {
            /// <summary>
            /// 施工信息
            /// </summary>
            /// <remarks>
            /// 规则见：需求资料\说明及样例\北京市方建局\资料编号及资料入口.md
            /// </remarks>
            public const string Shi = "e70402";
        }


        /// <summary>
        /// 北京市政数据
        /// </summary>
        public class BeiJingShiZheng
        {
            /// <summary>
            /// 施工信息的资料编号
            /// </summary>
            public const string Shi = "e70502";
        }


        /// <summary>
        /// 云南方建局数据
        /// </summary>
        public class YunNanFangJian
        {
            /// <summary>
            /// 01分部编号
            /// </summary>
            public const string FenBu = "e70101";

            /// <summary>
            /// 02子分部
            /// </summary>
            public const string ZhiFenBu = "e70102";

            /// <summary>
            /// 03分项编号
            /// </summary>
            public const string FenXiang = "e70103";

            /// <summary>
            /// 04检验批
            /// </summary>
            public const string Jian = "e70104";


            /// <summary>
            /// 05监理检测报告1期信息
            /// </summary>
            public const string JianLi1 = "e70105";

            /// <summary>
            /// 06监理检测报告2期信息
            /// </summary>
            public const string JianLi2 = "e70106";

            /// <summary>
            /// 07质控资料
            /// </summary>
            public const string ZhiKong = "e70107";

            /// <summary>
            /// 08技术资料
            /// </summary>
            public const string JiShu = "e70108";

            /// <summary>
            /// 09测量资料
            /// </summary>
            public const string CeLiang = "e70109";

            /// <summary>
            /// 10物资资料编码
            /// </summary>
            public const string WuZhi = "e70110";

            /// <summary>
            /// 11记录资料编码
            /// </summary>
            public const string JiLu = "e70111";

            /// <summary>
            /// 12试验资料编码
            /// </summary>
            public const string ShiYan = "e70112";


            /// <summary>
            /// 13施工检测报告1期信息
            /// </summary>
            public const string Shi1 = "e70113";

            /// <summary>
            /// 14施工检测报告2期信息
            /// </summary>
            public const string Shi2 = "e70114";


            /// <summary>
            /// 施工2021，一次验收
            /// </summary>
            public const string ShiOne2021 = "e70701";

            /// <summary>
            /// 验收2021，一次验收
            /// </summary>
            public const string YanShouOne2021 = "e70702";


            /// <summary>
            /// 施工和验收，2021，2次验收--分部编号
            /// </summary>
            public const string FenBu2021 = "e70703";

            /// <summary>
            /// 施工和验收，2021，2次验收--子分部
            /// </summary>
            public const string ZiFenBu2021 = "e70704";


            /// <summary>
            /// 施工和验收，2021，2次验收--分项编号
            /// </summary>
            public const string FenXiang2021 = "e70705";


            /// <summary>
            /// 施工和验收，2021，2次验收--检验批编号
            /// </summary>
            public const string Jian2021 = "e70706";

            /// <summary>
            /// 施工和验收，2021，2次验收--施工原始记录
            /// </summary>
            public const string YuanShi2021 = "e70707";

            /// <summary>
            /// 施工和验收，2021，2次验收--施工报验申请表
            /// </summary>
            public const string BaoShen2021 = "e70708";
        }



        /// <summary>
        /// 青海方建局资料相关
        /// </summary>
        public class QingHaiFangJian
        {
            /// <summary>
            /// 施工信息的资料编号
            /// </summary>
            public const string Shi = "e70801";
        }


        /// <summary>
        /// 华建E通
        /// </summary>
        public class VelnoRen
        {
            /// <summary>
            /// 04华建E通的平行检测报告接口
            /// </summary>
            public const string Number2 = "e71101";

            /// <summary>
            /// 05华建E通的平行检测报告接口
            /// </summary>
            public const string Number3 = "e71102";
        }
    }



    /// <summary>
    /// 浅埋暗挖相关的code
    /// </summary>
    public class QDDJCodes
    {
        /// <summary>
        /// 施工信息
        /// </summary>
        public const string D201 = "d201";

        /// <summary>
        /// 质量信息
        /// </summary>
        public const string D202 = "d202";


        /// <summary>
        /// 安全信息
        /// </summary>
        public const string D203 = "d203";
    }

    /// <summary>
    /// 分部(子分部)工程验收记录
    /// </summary>
    public class BuZiCodes
    {
        /// <summary>
        /// 分项工程名称
        /// </summary>
        public const string E6020501 = "e6020501";

        /// <summary>
        /// 检验批数量
        /// </summary>
        public const string E6020502 = "e6020502";

        /// <summary>
        /// 合格率数据
        /// </summary>
        public const string E6030709 = "e6030709";

        /// <summary>
        /// 平均合格率数据
        /// </summary>
        public const string E6030710 = "e6030710";



        /// <summary>
        /// 编号
        /// </summary>
        public const string E6020503 = "e6020503";
    }



    /// <summary>
    /// 分项工程验收记录-所有的常量均与分部(子分部)工程验收记录保持一致
    /// </summary>
    public class XiangCodes
    {
        /// <summary>
        /// 检验批编号
        /// </summary>
        public const string E6020601 = "e6020601";

        /// <summary>
        /// 合格率编号
        /// </summary>
        public const string E6020602 = "e6020602";

        /// <summary>
        /// 施工单位检查结果编号
        /// </summary>
        public const string E6020603 = "e6020603";

        /// <summary>
        /// 监理单位验收结论编号
        /// </summary>
        public const string E6020604 = "e6020604";

        /// <summary>
        /// 设计单位设计编号
        /// </summary>
        public const string E6020605 = "e6020605";



        /// <summary>
        /// 合格率数据
        /// </summary>
        public const string E6030809 = "e6030809";

        /// <summary>
        /// 平均合格率数据
        /// </summary>
        public const string E6030810 = "e6030810";
    }


    /// <summary>
    /// 北京市政质量验收记录（市政接口）
    /// </summary>
    public class YuanCodes
    {
        /// <summary>
        /// 记录编号
        /// </summary>
        public const string E140202 = "e140202";

        /// <summary>
        /// 验收项目
        /// </summary>
        public const string E140203 = "e140203";

        /// <summary>
        /// 验收部位
        /// </summary>
        public const string E140204 = "e140204";

        /// <summary>
        /// 验收情况记录
        /// </summary>
        public const string E140205 = "e140205";

        /// <summary>
        /// 验收规定
        /// </summary>
        public const string E140206 = "e140206";

        /// <summary>
        /// 验收依据名称
        /// </summary>
        public const string E140207 = "e140207";

        /// <summary>
        /// 施工依据规定
        /// </summary>
        public const string E140208 = "e140208";

        /// <summary>
        /// 总共页
        /// </summary>
        public const string E140209 = "e140209";

        /// <summary>
        /// 第几页
        /// </summary>
        public const string E140210 = "e140210";

        /// <summary>
        /// 检验批名称
        /// </summary>
        public const string E140211 = "e140211";

        /// <summary>
        /// 分部工程名称
        /// </summary>
        public const string E140212 = "e140212";

        /// <summary>
        /// 子分部工程名称
        /// </summary>
        public const string E140213 = "e140213";
    }


    /// <summary>
    /// 报验申请相关
    /// </summary>
    /// <remarks>
    /// 参考文档：需求资料\说明及样例\执行优化\20200306\DLL表格优化需求.md
    /// </remarks>
    public class BaoYanCodes
    {
        /// <summary>
        /// 工程名称
        /// </summary>
        public const string WorkName = "e902";

        /// <summary>
        /// 表名称
        /// </summary>
        public const string TableName = "e901";

        /// <summary>
        /// 表标题
        /// </summary>
        /// <remarks>
        /// 如果编辑了则使用的是编辑之后的，如果没有编辑则使用的是表名+工程名拼接出来的
        /// </remarks>
        public const string TableTitle = "e903";
    }



    /// <summary>
    /// 公路工程项目施工实测项目-报告档附表
    /// </summary>
    public class GongLuBaoGaoDangFuBiaoCodes
    {
        /// <summary>
        /// 公路附表表格-总页
        /// </summary>
        public const string PageTotal = "e50302";

        /// <summary>
        /// 公路附表表格-页码
        /// </summary>
        public const string PageNo = "e50301";


        /// <summary>
        /// 公路附表表格-表名称
        /// </summary>
        public const string TableName = "e50303";

        /// <summary>
        /// 公路附表表格-编号
        /// </summary>
        public const string TableNumber = "e50304";

        /// <summary>
        /// 公路附表表格-平定表-表名称
        /// </summary>

        public const string TableName_Pingding = "e50403";

        /// <summary>
        /// 公路附表表格-平定表-编号
        /// </summary>
        public const string TableNumber_Pingding = "e50404";
    }

    /// <summary>
    /// 公路工程项目施工实测项目-报告档主表
    /// </summary>
    public class GongLuBaoGaoDangZhuBiaoCodes
    {
        /// <summary>
        /// 公路主表表格-总页
        /// </summary>
        public const string PageTotal = "e50102";

        /// <summary>
        /// 公路主表表格-页码
        /// </summary>

        public const string PageNo = "e50101";
    }

    /// <summary>
    /// 公路工程项目施工实测项目-平定表
    /// </summary>
    public class GongLuPingDingBiaoFuBiaoCodes
    {
        /// <summary>
        /// 公路平定表格-总页
        /// </summary>
        public const string PageTotal = "";

        /// <summary>
        /// 公路平定表格-页码
        /// </summary>

        public const string PageNo = "";
    }
}
}
