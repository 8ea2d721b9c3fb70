/*
 * Holds the string keys and table variable names that the online table code looks up, grouped in
 * nested classes by data area and region. Keys in GlobalVars mostly start with "global_". Every
 * key in InfoNumberVars is built at compile time by chaining private prefixes: "infonum_", then a
 * region part, then, in every region except VelnoRen, a section part, then the field name. Most
 * other members are table variable names ending in "[]". Several of these names have the same text
 * in more than one class, so a caller that matches by value cannot tell which class a name came
 * from.
 */
using System;

namespace BraroRia {


/// <summary>
/// 线上表格使用的变量或key
/// </summary>
public class CellVars
{
    /// <summary>
    /// 全局变量
    /// </summary>
    public class GlobalVars
    {
        /// <summary>
        /// 建筑工程质量验收记录表-资料列表
        /// </summary>
        public const string JIAN_SETTING_DATA_V2 = "global_jian_data_v2";

        /// <summary>
        /// 报验申请表-资料列表
        /// </summary>
        public const string BAOYAN_DATA = "global_baoyan_data";


        //北京建设局
        public const string BYD_DATA_SETTINGS_4_WORKNAME = "global_BydData_Settings4_WorkName";

        /// <summary>
        /// Second key of the pair introduced by the comment above. It shares the
        /// "global_BydData_Settings4_" stem with the WORKNAME key and differs only in its last
        /// part, which keeps the two strings distinct.
        /// </summary>
        public const string BYD_DATA_SETTINGS_4_TABLENAME = "global_BydData_Settings4_TableName";




        /// <summary>
        /// 建筑工程质量验收记录表-资料列表
        /// </summary>
        public const string JIAN_SETTING_DATA_V3 = "global_jian_data_v3";

        /// <summary>
        /// 建筑工程质量资料表-资料列表
        /// </summary>
        public const string JIAN_SETTING_DATA_V4 = "global_jian_data_v4";

        /// <summary>
        /// 建筑工程质量资料表-资料列表v41(新版的广东内容表使用、非Don’t Touch)
        /// </summary>
        public const string JIAN_SETTING_DATA_V41 = "global_jian_data_v41";

        /// <summary>
        /// 广东房建--静态检验批的资料相关表
        /// </summary>
        public const string JIAN_GD_SETTING_DATA = "global_jian_gd_data";

        //广东房建--添充墙检验批的资料相关表
        public const string Jian_TF_SETTING_DATA = "global_jian_tf_data";

        /// <summary>
        /// 广东房建--已提交的资料数据
        /// </summary>
        public const string JianRealData = "global_jian_real_data";

        /// <summary>
        /// Follows the "global_" prefix convention of this class. As a const, its text is copied
        /// into every calling assembly at compile time, so a changed value only takes effect in
        /// those assemblies once they are rebuilt.
        /// </summary>
        public const string HIDDEN_ENGINEERING_EXTRACTION_CONFIG = "global_hidden_engineering_extraction_config";

        /// <summary>
        /// 公路工程项目施工实测项目-报告档主表
        /// </summary>
        public const string GongLuBaoGaoDang = "global_gl_bgd";

        /// <summary>
        /// 公路工程项目施工实测项目-报告档附表数据
        /// </summary>
        public const string GongLuUserDataBaoGaoDangData = "global_gl_ud_bgd";

        /// <summary>
        /// 公路工程项目施工实测项目-报告档附表录入的值
        /// </summary>
        public const string GongLuUserDataBaoGaoDangValueData = "global_gl_ud_bgd_value";

        /// <summary>
        /// 公路工程项目施工实测项目-报告档附表录入的值
        /// </summary>
        public const string GongLuUserDataBaoGaoDangValuePositionData = "global_gl_ud_bgd_value_position";

        /// <summary>
        /// 公路工程项目施工实测项目-报告档附表录入的所有的值
        /// </summary>
        public const string GongLuUserDataBaoGaoDangValuePositionAllData = "global_gl_ud_bgd_value_positionall";

        /// <summary>
        /// 公路工程项目施工实测项目-平定表
        /// </summary>
        public const string GongLuPingDingBiao = "global_gl_pdb";


        //公路实测项目-实测项目分布——检验批
        public const string GongLuFenBuPingDingBiao = "实测得分[]";


        /// <summary>
        /// key：合并链接
        /// </summary>
        public const string MergeLinksKey = "global_merge_links";
    }

    /// <summary>
    /// 资料编号相关数据
    /// </summary>
    public class InfoNumberVars
    {
        /// <summary>
        /// 前缀
        /// </summary>
        const string VarPrefix1 = "infonum_";


        /// <summary>
        /// 河北省政数据
        /// </summary>
        public class HeBeiShiZheng
        {
            /// <summary>
            /// Regional prefix "infonum_hb_sz_". Because it is private, only HeBeiShiZheng and its
            /// nested classes can read it, and each of those classes appends its own section part.
            /// </summary>
            const string VarPrefix2 = VarPrefix1 + "hb_sz_";


            /// <summary>
            /// 检验批相关数据
            /// </summary>
            public class Jian
            {
                /// <summary>
                /// Section prefix "infonum_hb_sz_j_", so LeiXing resolves to
                /// "infonum_hb_sz_j_leixing". The j_ part keeps these keys apart from the Shi keys
                /// below, which use the same field names.
                /// </summary>
                const string InnerVarPrefix = VarPrefix2 + "j_";

                /// <summary>
                /// 类型代号
                /// </summary>
                public const string LeiXing = InnerVarPrefix + "leixing";

                /// <summary>
                /// 单位工程代号
                /// </summary>
                public const string UnitProject = InnerVarPrefix + "unitproject";

                /// <summary>
                /// 分部代号
                /// </summary>
                public const string FenBu = InnerVarPrefix + "fenbu";

                /// <summary>
                /// 子分部代号
                /// </summary>
                public const string ZhiFenBu = InnerVarPrefix + "zhifenbu";

                /// <summary>
                /// 分项代号
                /// </summary>
                public const string FenXiang = InnerVarPrefix + "fenxiang";

                /// <summary>
                /// 序号代号
                /// </summary>
                public const string XuHao = InnerVarPrefix + "xuhao";
            }


            /// <summary>
            /// 施工信息的资料编号
            /// </summary>
            public class Shi
            {
                /// <summary>
                /// Section prefix "infonum_hb_sz_s_". UnitProject here becomes
                /// "infonum_hb_sz_s_unitproject" and differs from Jian.UnitProject only in the s_
                /// part.
                /// </summary>
                const string InnerVarPrefix = VarPrefix2 + "s_";

                /// <summary>
                /// 单位工程代号（跟监理一致的）
                /// </summary>
                public const string UnitProject = InnerVarPrefix + "unitproject";

                /// <summary>
                /// 类型代号
                /// </summary>
                public const string LeiXing = InnerVarPrefix + "leixing";

                /// <summary>
                /// 分部代号
                /// </summary>
                public const string FenBu = InnerVarPrefix + "fenbu";

                /// <summary>
                /// 子分部代号
                /// </summary>
                public const string ZhiFenBu = InnerVarPrefix + "zhifenbu";

                /// <summary>
                /// 分类代号
                /// </summary>
                public const string FenLei = InnerVarPrefix + "fenlei";

                /// <summary>
                /// 序号代号
                /// </summary>
                public const string XuHao = InnerVarPrefix + "xuhao";
            }
        }

        /// <summary>
        /// 北京市方建局
        /// </summary>
        public class BeiJingFangJian
        {
            /// <summary>
            /// Regional prefix "infonum_bj_fj_". Only this segment keeps these keys apart from
            /// BeiJingShiZheng's "infonum_bj_sz_" keys, since both regions have a Shi class with
            /// the same four fields.
            /// </summary>
            const string VarPrefix2 = VarPrefix1 + "bj_fj_";

            /// <summary>
            /// 施工信息的资料编号
            /// </summary>
            public class Shi
            {
                /// <summary>
                /// Section prefix "infonum_bj_fj_s_", so FenBu becomes "infonum_bj_fj_s_fenbu".
                /// </summary>
                const string InnerVarPrefix = VarPrefix2 + "s_";

                /// <summary>
                /// 分部代号
                /// </summary>
                public const string FenBu = InnerVarPrefix + "fenbu";

                /// <summary>
                /// 子分部代号
                /// </summary>
                public const string ZhiFenBu = InnerVarPrefix + "zhifenbu";

                /// <summary>
                /// 分类代号
                /// </summary>
                public const string FenLei = InnerVarPrefix + "fenlei";

                /// <summary>
                /// 序号代号
                /// </summary>
                public const string XuHao = InnerVarPrefix + "xuhao";
            }
        }


        /// <summary>
        /// 北京市政数据
        /// </summary>
        public class BeiJingShiZheng
        {
            /// <summary>
            /// Regional prefix "infonum_bj_sz_". It differs from BeiJingFangJian's prefix only in
            /// the sz and fj letters.
            /// </summary>
            const string VarPrefix2 = VarPrefix1 + "bj_sz_";


            /// <summary>
            /// 施工信息的资料编号
            /// </summary>
            public class Shi
            {
                /// <summary>
                /// Section prefix "infonum_bj_sz_s_", so XuHao becomes "infonum_bj_sz_s_xuhao".
                /// </summary>
                const string InnerVarPrefix = VarPrefix2 + "s_";

                /// <summary>
                /// 分部代号
                /// </summary>
                public const string FenBu = InnerVarPrefix + "fenbu";

                /// <summary>
                /// 子分部代号
                /// </summary>
                public const string ZhiFenBu = InnerVarPrefix + "zhifenbu";

                /// <summary>
                /// 分类代号
                /// </summary>
                public const string FenLei = InnerVarPrefix + "fenlei";

                /// <summary>
                /// 序号代号
                /// </summary>
                public const string XuHao = InnerVarPrefix + "xuhao";
            }
        }

        /// <summary>
        /// 华宫E通
        /// </summary>
        public class VelnoRen
        {
            /// <summary>
            /// This scheme has no section level. BianMa becomes "infonum_velnoren_bianma".
            /// </summary>
            const string VarPrefix2 = VarPrefix1 + "velnoren_";

            /// <summary>
            /// 华宫E通编码
            /// </summary>
            public const string BianMa = VarPrefix2 + "bianma";
        }


        /// <summary>
        /// 云南方建局数据
        /// </summary>
        public class YunNanFangJian
        {
            /// <summary>
            /// Regional prefix "infonum_yn_fj_", shared by the JianLi, Shi and Jian classes below.
            /// </summary>
            const string VarPrefix2 = VarPrefix1 + "yn_fj_";

            /// <summary>
            /// 监理部分
            /// </summary>
            public class JianLi
            {
                /// <summary>
                /// Section prefix "infonum_yn_fj_jianli_". Here the section part is a whole word
                /// rather than a single letter, so BianMa becomes "infonum_yn_fj_jianli_bianma".
                /// </summary>
                const string InnerVarPrefix = VarPrefix2 + "jianli_";

                /// <summary>
                /// 资料入口(检测报告编码，此需求最初的是没有此项的，有此项的是在发现检测报告编号中带有分部工程代码时增加的额外属性)
                /// </summary>
                public const string Code = InnerVarPrefix + "code";

                /// <summary>
                /// 单位工程代码
                /// </summary>
                public const string Project = InnerVarPrefix + "project";

                /// <summary>
                /// 类别一
                /// </summary>
                public const string LeiBie = InnerVarPrefix + "leibie";

                /// <summary>
                /// 类别二
                /// </summary>
                public const string ZhiLeiBie = InnerVarPrefix + "zhileibie";

                /// <summary>
                /// 完整编码
                /// </summary>
                public const string BianMa = InnerVarPrefix + "bianma";

                /// <summary>
                /// 流水号
                /// </summary>
                public const string XuHao = InnerVarPrefix + "xuhao";
            }


            /// <summary>
            /// 施工信息
            /// </summary>
            public class Shi
            {
                /// <summary>
                /// Section prefix "infonum_yn_fj_shi_", so Code becomes "infonum_yn_fj_shi_code".
                /// </summary>
                const string InnerVarPrefix = VarPrefix2 + "shi_";


                /// <summary>
                /// 资料入口(同监理部分的)
                /// </summary>
                public const string Code = InnerVarPrefix + "code";

                /// <summary>
                /// 单位工程
                /// </summary>
                public const string Project = InnerVarPrefix + "project";

                /// <summary>
                /// 一级类别
                /// </summary>
                public const string LeiBie = InnerVarPrefix + "leibie";

                /// <summary>
                /// 分部工程
                /// </summary>
                public const string FenBu = InnerVarPrefix + "fenbu";

                /// <summary>
                /// 分项或者子项
                /// </summary>
                public const string Word = InnerVarPrefix + "word";

                /// <summary>
                /// 完整编码
                /// </summary>
                public const string BianMa = InnerVarPrefix + "bianma";

                /// <summary>
                /// 流水号
                /// </summary>
                public const string XuHao = InnerVarPrefix + "xuhao";
            }

            /// <summary>
            /// This class uses the same "shi_" section part as Shi. Its Code, Project, LeiBie,
            /// FenBu, BianMa and XuHao therefore have exactly the same text as the Shi fields of
            /// the same names, and cannot be told apart by value. Only ZhiFenBu and FenXiang are
            /// keys that Shi does not define.
            /// </summary>
            public class Jian
            {
                //属性的key重复的原因是因为接口中对字段有严格的规定，不允许从一个属性再去拼接新的属性
                const string InnerVarPrefix = VarPrefix2 + "shi_";

                /// <summary>
                /// 资料入口(同监理部分的)
                /// </summary>
                public const string Code = InnerVarPrefix + "code";

                /// <summary>
                /// 单位工程
                /// </summary>
                public const string Project = InnerVarPrefix + "project";

                /// <summary>
                /// 一级类别
                /// </summary>
                public const string LeiBie = InnerVarPrefix + "leibie";

                /// <summary>
                /// 分部工程
                /// </summary>
                public const string FenBu = InnerVarPrefix + "fenbu";


                /// <summary>
                /// 分项工程
                /// </summary>
                public const string ZhiFenBu = InnerVarPrefix + "zhifenbu";

                /// <summary>
                /// 检验批
                /// </summary>
                public const string FenXiang = InnerVarPrefix + "fenxiang";

                /// <summary>
                /// 完整编码
                /// </summary>
                public const string BianMa = InnerVarPrefix + "bianma";

                /// <summary>
                /// 流水号
                /// </summary>
                public const string XuHao = InnerVarPrefix + "xuhao";
            }
        }


        /// <summary>
        /// 青海方建局资料相关
        /// </summary>
        public class QingHaiFangJian
        {
            /// <summary>
            /// Regional prefix "infonum_qh_fj_".
            /// </summary>
            const string VarPrefix2 = VarPrefix1 + "qh_fj_";


            /// <summary>
            /// 施工信息的资料编号
            /// </summary>
            public class Shi
            {
                /// <summary>
                /// Section prefix "infonum_qh_fj_shi_". This region spells the section part "shi_",
                /// where the Beijing classes use "s_", so FenBu becomes "infonum_qh_fj_shi_fenbu".
                /// </summary>
                const string InnerVarPrefix = VarPrefix2 + "shi_";

                /// <summary>
                /// 分部代号
                /// </summary>
                public const string FenBu = InnerVarPrefix + "fenbu";

                /// <summary>
                /// 子分部代号
                /// </summary>
                public const string ZhiFenBu = InnerVarPrefix + "zhifenbu";

                /// <summary>
                /// 分类代号
                /// </summary>
                public const string FenLei = InnerVarPrefix + "fenlei";

                /// <summary>
                /// 序号代号
                /// </summary>
                public const string XuHao = InnerVarPrefix + "xuhao";
            }
        }
    }




    /// <summary>
    /// 所有区表格的的名称
    /// </summary>
    public class AreaVar
    {
        /// <summary>
        /// 每组强度值
        /// </summary>
        public static readonly string MZJDZ = "每组强度值[]";
    }



    /// <summary>
    /// 检验批变量
    /// </summary>
    public class JianVars
    {
        /// <summary>
        /// 获取检查的批容量代号
        /// </summary>
        [Obsolete("旧版检验批用v1v2")]
        public const string CELLVAR_CAPATION = "检验批容量[]";

        //检验批容量的内置xml中使用的 d2代码
        public const string CELLVAR_PZHGL = "平均合格率[]";

        /// <summary>
        /// 平均合格率位置标记
        /// </summary>
        public const string CELLVAR_PZHGL_WZ = "平均合格率[位置标记]";

        //需要计算取平均数的合格率的检验批容量前缀
        public const string CELLVAR_HGL = "0&合格率[";



        /// <summary>
        /// 拷贝资料时为数据源打上已经拷贝的标记
        /// </summary>
        public const string IsCopySourceKey = "Source";

        /// <summary>
        /// 拷贝资料时为数据源打上已经拷贝的标记 --值
        /// </summary>
        public const string IsCopySourceValue = "CopySource";
    }



    /// <summary>
    /// 合格率相关变量
    /// </summary>
    public class HGLVars
    {
        /// <summary>
        /// 检验批平均合格率位置[0]
        /// </summary>
        public const string PZHGLWZ0 = "平均合格率位置[0]";

        /// <summary>
        /// 平均合格率位置
        /// </summary>
        public const string PZHGLWZ = "平均合格率位置";

        /// <summary>
        /// 合格率位置
        /// </summary>
        public const string HGLWZ = "合格率位置";
    }


    /// <summary>
    /// 项目资料目录相关
    /// </summary>
    public class XiangCollectionVars
    {
        /// <summary>
        /// 检验批表格编号[]
        /// </summary>
        public const string AREAVAR_JIAN_TABLE_NUMBER = "检验批表格编号[]";

        /// <summary>
        /// Unlike the const members around it, this is static readonly, so its value is read at run
        /// time. It cannot be used as a switch case label or an attribute argument, but changing it
        /// only needs this assembly rebuilt. BuZiCollectionVars.AREAVAR_XH and
        /// JianGDPingDingBiao.AreaVars.SerialNo hold the same text "序号[]".
        /// </summary>
        public static readonly string AREAVAR_XH = "序号[]";
        /// <summary>
        /// The extra words before 序号 make this a separate name from AREAVAR_XH, so neither matches
        /// the other.
        /// </summary>
        public static readonly string AREAVAR_GUANGDONG_FANGJIAN_XH = "广东房建序号[]";
        /// <summary>
        /// Same text as YuanCommon.CELLVAR_JIAN_NAME, so a value match cannot tell the two apart.
        /// </summary>
        public static readonly string AREAVAR_JYPMC = "检验批名称[]";
        /// <summary>
        /// Same text as JianVars.CELLVAR_CAPATION, which is marked Obsolete. This member has no
        /// such attribute, so using it raises no compiler warning.
        /// </summary>
        public static readonly string AREAVAR_JYPRL = "检验批容量[]";

        /// <summary>
        /// 合格率[]
        /// </summary>
        public const string AREAVAR_PASS_RATE = "合格率[]";

        /// <summary>
        /// 合格率不带百分号[]
        /// </summary>
        public const string AREAVAR_PASS_RATE_WITHOUT_SIGN = "合格率不带百分号[]";


        /// <summary>
        /// Obsolete makes the compiler warn at each reference, and its message says these names are
        /// replaced by the link form during statistics. YuanCommon.CELLVAR_BU_ZI_NAME holds the
        /// same text.
        /// </summary>
        [Obsolete("统计时替换为链接形式")]
        /// <summary>
        /// 分部(子分部)工程名称[]
        /// </summary>
        public const string CELLVAR_BU_ZI_NAME = "分部(子分部)工程名称[]";

        /// <summary>
        /// Carries the same obsolete message as the other cell names in this class.
        /// </summary>
        [Obsolete("统计时替换为链接形式")]
        /// <summary>
        /// 分项工程工程量[]
        /// </summary>
        public const string CELLVAR_JIAN_CAPACITY_TOTAL = "分项工程工程量[]";

        /// <summary>
        /// Same text as BuZiCollectionVars.AREAVAR_JIAN_AMOUNT, which is not marked obsolete.
        /// </summary>
        [Obsolete("统计时替换为链接形式")]
        /// <summary>
        /// 检验批数量[]
        /// </summary>
        public const string CELLVAR_JIAN_AMOUNT = "检验批数量[]";


        /// <summary>
        /// Area name for part or section. The variant below adds a parenthesised qualifier before
        /// the brackets, which makes it a distinct string.
        /// </summary>
        public static readonly string AREAVAR_PART = "部位/区段[]";
        /// <summary>
        /// Not equal to AREAVAR_PART, so a lookup for one will not find cells named with the other.
        /// </summary>
        public static readonly string AREAVAR_PART_ONLY = "部位/区段(部位名称)[]";


        /// <summary>
        /// AREAVAR_CHECK_RESULT2 holds the shorter wording and AREAVAR_CHECK_RESULT1 the longer
        /// one. BuZiCollectionVars.AREAVAR_CHECK_RESULT has the same text as the longer one.
        /// </summary>
        public static readonly string AREAVAR_CHECK_RESULT2 = "施工单位检查结果[]";
        public static readonly string AREAVAR_CHECK_RESULT1 = "施工单位检查评定结果[]";


        /// <summary>
        /// Same text as YuanCommon.AREAVAR_BH, which is a live const there rather than an obsolete
        /// one.
        /// </summary>
        [Obsolete("统计时替换为链接形式")]
        /// <summary>
        /// 编号[]
        /// </summary>
        public const string CELLVAR_BH = "编号[]";

        /// <summary>
        /// Differs from CELLVAR_BH only by the 二 before the brackets.
        /// </summary>
        [Obsolete("统计时替换为链接形式")]
        /// <summary>
        /// 编号二[]
        /// </summary>
        public const string CELLVAR_BH2 = "编号二[]";


        /// <summary>
        /// This average pass rate name and the one without the percent sign below are repeated with
        /// identical text, and also marked obsolete, in BuZiCollectionVars.
        /// </summary>
        [Obsolete("统计时替换为链接形式")]
        /// <summary>
        /// 汇总表平均合格率[]
        /// </summary>
        public const string CELLVAR_AVERAGE_PASS_RATE = "汇总表平均合格率[]";

        [Obsolete("统计时替换为链接形式")]
        /// <summary>
        /// 汇总表平均合格率不带百分号[]
        /// </summary>
        public const string CELLVAR_AVERAGE_PASS_RATE_WITHOUT_SIGN = "汇总表平均合格率不带百分号[]";
    }



    /// <summary>
    /// 子分布的资料目录相关
    /// </summary>
    public class BuZiCollectionVars
    {
        /// <summary>
        /// Same text as XiangCollectionVars.AREAVAR_XH.
        /// </summary>
        public static readonly string AREAVAR_XH = "序号[]";

        /// <summary>
        /// Same text as YuanCommon.CELLVAR_ZI_NAME, which is obsolete there. Here it is a live area
        /// name.
        /// </summary>
        public static readonly string AREAVAR_ZI = "子分部工程名称[]";
        /// <summary>
        /// Same text as YuanCommon.CELLVAR_XIANG_NAME.
        /// </summary>
        public static readonly string AREAVAR_XIANG = "分项工程名称[]";
        /// <summary>
        /// Same text as the obsolete XiangCollectionVars.CELLVAR_JIAN_AMOUNT.
        /// </summary>
        public static readonly string AREAVAR_JIAN_AMOUNT = "检验批数量[]";
        /// <summary>
        /// Distinct from CELLVAR_XIANG_AMOUNT below, whose text lacks the part before 分项.
        /// </summary>
        public static readonly string AREAVAR_XIANG_AMOUNT = "分部(子分部)分项工程数量[]";

        /// <summary>
        /// Obsolete count name, so the compiler warns wherever it is referenced.
        /// </summary>
        [Obsolete("统计时替换为链接形式")]
        /// <summary>
        /// 分项工程数量[]
        /// </summary>
        public const string CELLVAR_XIANG_AMOUNT = "分项工程数量[]";

        [Obsolete("统计时替换为链接形式")]
        /// <summary>
        /// 子分部工程数量 [] 用于分部统计解析的时候
        /// </summary>
        public const string CELLVAR_ZI_AMOUNT = "子分部工程数量[]";



        /// <summary>
        /// 合格率[]
        /// </summary>
        public const string AREAVAR_PASS_RATE = "合格率[]";

        /// <summary>
        /// 合格率不带百分号[]
        /// </summary>
        public const string AREAVAR_PASS_RATE_WITHOUT_SIGN = "合格率不带百分号[]";


        /// <summary>
        /// Same text as XiangCollectionVars.AREAVAR_CHECK_RESULT1.
        /// </summary>
        public static readonly string AREAVAR_CHECK_RESULT = "施工单位检查评定结果[]";


        /// <summary>
        /// Identical text to the XiangCollectionVars member of the same name, and both are
        /// obsolete.
        /// </summary>
        [Obsolete("统计时替换为链接形式")]
        /// <summary>
        /// 汇总表平均合格率[]
        /// </summary>
        public const string CELLVAR_AVERAGE_PASS_RATE = "汇总表平均合格率[]";

        [Obsolete("统计时替换为链接形式")]
        /// <summary>
        /// 汇总表平均合格率不带百分号[]
        /// </summary>
        public const string CELLVAR_AVERAGE_PASS_RATE_WITHOUT_SIGN = "汇总表平均合格率不带百分号[]";
    }



    /// <summary>
    /// 评定表格的相关数据
    /// </summary>
    public class YuanCommon
    {
        /// <summary>
        /// These seven area names are live consts. LinkCodes.YuanCodes lists codes E140202 to
        /// E140208, whose comments name the same fields in the same order.
        /// </summary>
        public const string AREAVAR_BH = "编号[]";
        public const string AREAVAR_XM = "验收项目[]";
        public const string AREAVAR_BW = "验收部位[]";
        public const string AREAVAR_RESULT = "验收情况记录[]";
        public const string AREAVAR_YSGD = "验收规定[]";
        public const string AREAVAR_YSYJMC = "验收依据名称[]";
        public const string AREAVAR_SGYJGD = "施工依据规定[]";


        /// <summary>
        /// Obsolete, with a message saying it is replaced by the link form. LinkCodes.YuanCodes
        /// E140209 and E140210 are commented as the same total-page and page-number fields.
        /// </summary>
        [Obsolete("替换为链接形式")]
        /// <summary>
        /// 总共页[]
        /// </summary>
        public const string CELLVAR_PAGE_TOTAL = "总共页[]";
        [Obsolete("替换为链接形式")]
        /// <summary>
        /// 第几页[]
        /// </summary>
        public const string CELLVAR_PAGE_INDEX = "第几页[]";


        /// <summary>
        /// Same text as XiangCollectionVars.AREAVAR_JYPMC. This one is obsolete and that one is
        /// not; LinkCodes.YuanCodes.E140211 is commented with the same field.
        /// </summary>
        [Obsolete("替换为链接形式")]
        /// <summary>
        /// 检验批名称[]
        /// </summary>
        public const string CELLVAR_JIAN_NAME = "检验批名称[]";


        /// <summary>
        /// The comments on LinkCodes.YuanCodes E140212 and E140213 name this field and the
        /// sub-division name that follows.
        /// </summary>
        [Obsolete("替换为链接形式")]
        /// <summary>
        /// 分部工程名称
        /// </summary>
        public const string CELLVAR_BU_NAME = "分部工程名称[]";


        /// <summary>
        /// Same text as BuZiCollectionVars.AREAVAR_ZI.
        /// </summary>
        [Obsolete("替换为链接形式")]
        /// <summary>
        /// 子分部工程名称[]
        /// </summary>
        public const string CELLVAR_ZI_NAME = "子分部工程名称[]";


        /// <summary>
        /// Same text as BuZiCollectionVars.AREAVAR_XIANG.
        /// </summary>
        [Obsolete("替换为链接形式")]
        /// <summary>
        /// 分项工程名称
        /// </summary>
        public const string CELLVAR_XIANG_NAME = "分项工程名称[]";


        /// <summary>
        /// Same text as XiangCollectionVars.CELLVAR_BU_ZI_NAME.
        /// </summary>
        [Obsolete("替换为链接形式")]
        /// <summary>
        /// 分部(子分部)工程名称[]
        /// </summary>
        public const string CELLVAR_BU_ZI_NAME = "分部(子分部)工程名称[]";

        [Obsolete("替换为链接形式")]
        /// <summary>
        /// 检验批目录名称
        /// </summary>
        public const string CELLVAR_JIAN_CATEGORY_NAME = "检验批目录名称[]";


        /// <summary>
        /// Distinct from XiangCollectionVars.AREAVAR_PART, whose text is "部位/区段[]".
        /// </summary>
        [Obsolete("替换为链接形式")]
        /// <summary>
        /// 检验批部位
        /// </summary>
        public const string CELLVAR_JIAN_PART = "检验批部位[]";

        /// <summary>
        /// Differs from XiangCollectionVars.AREAVAR_JIAN_TABLE_NUMBER, whose text has 表格 between
        /// the two words.
        /// </summary>
        [Obsolete("替换为链接形式")]
        /// <summary>
        /// 检验批编号[]
        /// </summary>
        public const string CELLVAR_JIAN_NUMBER = "检验批编号[]";
    }




    /// <summary>
    /// 台账页
    /// </summary>
    public class SummaryVars
    {
        /// <summary>
        /// Every ledger name shares the 台账 prefix and the trailing "[]". All of them are static
        /// readonly, so none can be used as a switch case label.
        /// </summary>
        public static readonly string AREAVAR_TZXH = "台账序号[]";
        public static readonly string AREAVAR_TZZLLB = "台账资料类别[]";
        public static readonly string AREAVAR_TZBWMC = "台账部位名称[]";
        public static readonly string AREAVAR_TZRQ = "台账日期[]";
        public static readonly string AREAVAR_TZBH = "台账编号[]";
    }

    /// <summary>
    /// 公路工程项目施工实测项目-报告档附表
    /// </summary>
    public class GongLuBaoGaoDangFuBiaoVars
    {
        /// <summary>
        /// 区段的key
        /// </summary>
        public class AreaVars
        {
            //序号
            public const string ProjectNo = "项次[]";

            //检查项目
            public const string ProjectName = "检查项目[]";

            //规定值或允许偏差
            public const string ValueDescription = "规定值或允许偏差[]";

            //设计值
            public const string DesignValue = "设计值[]";

            //实测值与偏差值
            public const string MeasuredDeviationValueTitle = "实测值与偏差值[]";

            //检验结果
            public const string Values = "检验结果[]";
        }
    }


    /// <summary>
    /// 广东房建-评定表格
    /// </summary>
    public class JianGDPingDingBiao
    {
        /// <summary>
        /// SerialNo has the same text as XiangCollectionVars.AREAVAR_XH, and QualifiedRate matches
        /// the AREAVAR_PASS_RATE members of the collection classes.
        /// </summary>
        public class AreaVars
        {
            //序号
            public const string SerialNo = "序号[]";

            //检验记录
            public const string CheckRecord = "检查记录[]";

            //检验数量
            public const string CheckAmount = "抽样数量[]";

            //合格点数
            public const string QualifiedAmount = "合格点数[]";

            //合格率
            public const string QualifiedRate = "合格率[]";
        }

        /// <summary>
        /// Holds names without the trailing "[]" that the area names above use.
        /// </summary>
        public class Vars
        {
            /// <summary>
            /// Uses the same words as XiangCollectionVars.AREAVAR_JYPMC but without "[]", so the
            /// two strings are not equal.
            /// </summary>
            public const string Title = "检验批名称";
        }
    }
}
}
