/*
 * Declares LinkModel, a flat set of public string constants whose values are the lowercase
 * spelling of their own names, such as A1 = "a1" and E6020501 = "e6020501". The constants are
 * grouped into regions by letter (A, B, D, E, H). Inside a group, a longer value often extends a
 * shorter one by two digits, so "a140201" begins with "a1402", which begins with "a14". There is
 * no state, method or call order: each value is fixed at compile time and read through the type
 * name. Member names are distinct, and lowercasing these letter-plus-digit names cannot merge two
 * of them, so no two constants share a value.
 */
namespace WelvoZo.Models
{
    /// <summary>
    /// The class is not static, so new LinkModel() compiles, but it holds only constants, which C#
    /// lets you read only as LinkModel.X and never through an instance. The class is not partial,
    /// so every constant of the type is listed in this declaration. Because the fields are const,
    /// each value is copied into any assembly that reads it when that assembly is compiled. After
    /// changing a value here, rebuild every consumer or it keeps the old string. Const strings can
    /// also serve as switch case labels, which static readonly fields cannot.
    /// </summary>
    public class LinkModel
    {
        #region 封面页
        /// <summary>
        /// A1 through A7 form a seven-value run with single-digit suffixes. Default string equality
        /// in C# is ordinal and case-sensitive, so the text "A1" does not equal the value of A1,
        /// which is "a1". Note that "a1" is a prefix of a great many later values, for example
        /// "a100", "a1402" and "a143810". A StartsWith test on this value therefore reaches far
        /// beyond this region.
        /// </summary>
        public const string A1 = "a1";
        /// <summary>
        /// Likewise "a2" prefixes every value from "a201" to "a222", plus "a2102", "a2103", "a21",
        /// "a2002" and "a2003", none of which sit in this region. Compare whole values when only A2
        /// is meant.
        /// </summary>
        public const string A2 = "a2";
        public const string A3 = "a3";
        public const string A4 = "a4";
        public const string A5 = "a5";
        public const string A6 = "a6";
        public const string A7 = "a7";
        #endregion
        #region 试点地市统计表
        /// <summary>
        /// These 48 values are declared in ordinal string order. "b10902" sorts before "b11"
        /// because their third characters compare as '0' &lt; '1', and "b113" sorts before "b2" for
        /// the same reason. An ordinal sort of the values therefore reproduces the declaration
        /// order for this region. "b1" is a prefix of every b10x and b11x value here.
        /// </summary>
        public const string B1 = "b1";
        /// <summary>
        /// The three-digit suffixes under b1 skip 05 and 06, going from B104 straight to B107. Code
        /// that builds these values with a counter from "b101" upward would produce strings that no
        /// constant here holds.
        /// </summary>
        public const string B101 = "b101";
        public const string B102 = "b102";
        public const string B103 = "b103";
        public const string B104 = "b104";
        public const string B107 = "b107";
        public const string B108 = "b108";
        public const string B109 = "b109";
        /// <summary>
        /// B10902 is the only value that extends "b109" by two digits. Further down, B110 gets
        /// three such values, B1102 to B1104, numbered from 02 rather than 01.
        /// </summary>
        public const string B10902 = "b10902";
        /// <summary>
        /// B11 sits between B10902 and B110 only because of the ordinal order noted at the start of
        /// the region. Its value "b11" is also the prefix of the seven values from "b110" to
        /// "b113", so a prefix test on it returns those seven as well.
        /// </summary>
        public const string B11 = "b11";
        public const string B110 = "b110";
        public const string B1102 = "b1102";
        public const string B1103 = "b1103";
        public const string B1104 = "b1104";
        public const string B111 = "b111";
        public const string B112 = "b112";
        public const string B113 = "b113";
        public const string B2 = "b2";
        public const string B201 = "b201";
        /// <summary>
        /// B3 spans three levels: "b301" has five children (b30101 to b30105), while "b302" and
        /// "b303" have two each. Each child is its parent's value with two digits appended, for
        /// example "b30202" = "b302" + "02".
        /// </summary>
        public const string B3 = "b3";
        public const string B301 = "b301";
        public const string B30101 = "b30101";
        public const string B30102 = "b30102";
        public const string B30103 = "b30103";
        public const string B30104 = "b30104";
        public const string B30105 = "b30105";
        public const string B302 = "b302";
        public const string B30201 = "b30201";
        public const string B30202 = "b30202";
        public const string B303 = "b303";
        public const string B30301 = "b30301";
        public const string B30302 = "b30302";
        /// <summary>
        /// B4 and B5 follow the same three-level pattern. B401 has three children and B501 has
        /// four, while B502 has none.
        /// </summary>
        public const string B4 = "b4";
        public const string B401 = "b401";
        public const string B40101 = "b40101";
        public const string B40102 = "b40102";
        public const string B40103 = "b40103";
        public const string B5 = "b5";
        public const string B501 = "b501";
        public const string B50101 = "b50101";
        public const string B50102 = "b50102";
        public const string B50103 = "b50103";
        public const string B50104 = "b50104";
        public const string B502 = "b502";
        /// <summary>
        /// B6 to B9 have no children. None of "b6" to "b9" is a prefix of another constant, so an
        /// exact match and a prefix match give the same result for them.
        /// </summary>
        public const string B6 = "b6";
        public const string B7 = "b7";
        public const string B8 = "b8";
        public const string B9 = "b9";
        #endregion
        #region 1月试点统计表
        /// <summary>
        /// The six values a201 to a206 begin with "a20", the value of A20 in the city-table region
        /// further down, as do A2002 and A2003. Grouping values by their first three characters
        /// therefore mixes these two regions.
        /// </summary>
        public const string A201 = "a201";
        public const string A202 = "a202";
        public const string A203 = "a203";
        public const string A204 = "a204";
        public const string A205 = "a205";
        public const string A206 = "a206";
        #endregion
        #region 2月试点统计表
        /// <summary>
        /// The run goes from a207 to a210 and then continues with a2102 and a2103. Those two extend
        /// "a210" by two digits rather than continuing to a211; A211 opens the next region.
        /// </summary>
        public const string A207 = "a207";
        public const string A208 = "a208";
        public const string A209 = "a209";
        public const string A210 = "a210";
        /// <summary>
        /// "a2102" also begins with "a21", the value of A21, which is declared at the end of the
        /// January overall region. A prefix test for A21 therefore picks up these two values as
        /// well.
        /// </summary>
        public const string A2102 = "a2102";
        public const string A2103 = "a2103";
        #endregion
        #region 3月试点统计表
        public const string A211 = "a211";
        public const string A212 = "a212";
        /// <summary>
        /// No A213 or A214 is declared, so within this six-value run the suffixes jump from 212 to
        /// 215.
        /// </summary>
        public const string A215 = "a215";
        public const string A216 = "a216";
        public const string A217 = "a217";
        public const string A218 = "a218";
        #endregion
        #region 4月试点统计表
        /// <summary>
        /// This region holds only four values, a219 to a222. Across the pilot regions, the a2xx
        /// series therefore runs from a201 to a222 with no a213 or a214.
        /// </summary>
        public const string A219 = "a219";
        public const string A220 = "a220";
        public const string A221 = "a221";
        public const string A222 = "a222";
        #endregion
        #region 5月试点统计表
        public const string A301 = "a301"; //5月试点分项统计表第1月收集报表
        public const string A302 = "a302"; //5月试点分项统计表第2月收集报表
        public const string A303 = "a303"; //5月试点分项统计表第3月收集报表
        public const string A304 = "a304"; //5月试点分省情况统计表二报表
        public const string A305 = "a305"; //5月试点分省情况统计表三报表
        public const string A306 = "a306"; //5月试点分项指标情况统计表上报表
        #endregion
        #region 6月试点统计表
        /// <summary>
        /// From the May region on, each pilot region uses its own hundreds digit: a3xx, a4xx, a5xx,
        /// a6xx and a7xx. This region holds a401 to a405.
        /// </summary>
        public const string A401 = "a401";
        public const string A402 = "a402";
        public const string A403 = "a403";
        public const string A404 = "a404";
        public const string A405 = "a405";
        #endregion
        #region 7月试点统计表
        /// <summary>
        /// The July, August and September regions each hold exactly two values, ending in 01 and 02
        /// under their own hundreds digit.
        /// </summary>
        public const string A501 = "a501";
        public const string A502 = "a502";
        #endregion
        #region 8月试点统计表
        public const string A601 = "a601";
        public const string A602 = "a602";
        #endregion
        #region 9月试点统计表
        public const string A701 = "a701";
        public const string A702 = "a702";
        #endregion
        #region 一月整体统计表
        /// <summary>
        /// This region's 45 values start at a100 and are declared in ordinal order. No a106 exists,
        /// so the sequence goes from a105 and its children straight to a107. A105, A107 and A109
        /// each have three children, numbered 02 to 04, while A108 has none.
        /// </summary>
        public const string A100 = "a100";
        public const string A101 = "a101";
        public const string A102 = "a102";
        public const string A103 = "a103";
        public const string A104 = "a104";
        public const string A105 = "a105";
        /// <summary>
        /// Children under a three-digit parent here begin at 02, not 01. A lookup for "a10501"
        /// matches no constant.
        /// </summary>
        public const string A10502 = "a10502";
        public const string A10503 = "a10503";
        public const string A10504 = "a10504";
        public const string A107 = "a107";
        public const string A10702 = "a10702";
        public const string A10703 = "a10703";
        public const string A10704 = "a10704";
        public const string A108 = "a108";
        public const string A109 = "a109";
        public const string A10902 = "a10902";
        public const string A10903 = "a10903";
        public const string A10904 = "a10904";
        public const string A110 = "a110";
        public const string A111 = "a111";
        public const string A112 = "a112";
        public const string A113 = "a113";
        public const string A114 = "a114";
        public const string A115 = "a115";
        /// <summary>
        /// A115 has the largest family in this region: seventeen values, a11502 through a11518,
        /// each being "a115" with two digits appended.
        /// </summary>
        public const string A11502 = "a11502";
        public const string A11503 = "a11503";
        public const string A11504 = "a11504";
        public const string A11505 = "a11505";
        public const string A11506 = "a11506";
        public const string A11507 = "a11507";
        public const string A11508 = "a11508";
        public const string A11509 = "a11509";
        public const string A11510 = "a11510";
        public const string A11511 = "a11511";
        public const string A11512 = "a11512";
        public const string A11513 = "a11513";
        public const string A11514 = "a11514";
        public const string A11515 = "a11515";
        public const string A11516 = "a11516";
        public const string A11517 = "a11517";
        public const string A11518 = "a11518";
        public const string A116 = "a116";
        public const string A117 = "a117";
        public const string A118 = "a118";
        /// <summary>
        /// A21 is declared in this region, yet its value is a prefix of "a2102" and "a2103" in the
        /// February pilot region. Region membership therefore cannot be recovered from a value
        /// alone.
        /// </summary>
        public const string A21 = "a21";
        #endregion //一月整体统计表
        #region 二月整体统计表
        /// <summary>
        /// "a14" is a prefix of every value from a1402 to a143810. Those values span the monthly,
        /// half-year, yearly, overall and province regions below, so a single StartsWith("a14")
        /// covers all of them at once.
        /// </summary>
        public const string A14 = "a14";
        /// <summary>
        /// The header values a1402 through a1416 run consecutively, one per region, across the
        /// regions that follow. Each header has children numbered 01 to 09, except the
        /// second-half-year region, which goes up to 10.
        /// </summary>
        public const string A1402 = "a1402";
        public const string A140201 = "a140201";
        public const string A140202 = "a140202";
        public const string A140203 = "a140203";
        public const string A140204 = "a140204";
        public const string A140205 = "a140205";
        public const string A140206 = "a140206";
        public const string A140207 = "a140207";
        public const string A140208 = "a140208";
        public const string A140209 = "a140209";
        #endregion

        #region 三月整体统计表
        /// <summary>
        /// This region has the same shape as the one above: a header and nine seven-character
        /// children, ten values in all.
        /// </summary>
        public const string A1403 = "a1403";
        public const string A140301 = "a140301";
        public const string A140302 = "a140302";
        public const string A140303 = "a140303";
        public const string A140304 = "a140304";
        public const string A140305 = "a140305";
        public const string A140306 = "a140306";
        public const string A140307 = "a140307";
        public const string A140308 = "a140308";
        public const string A140309 = "a140309";
        #endregion

        #region 四月整体统计表
        /// <summary>
        /// Each child is its header plus two digits, so "a140405" = "a1404" + "05". Each child is
        /// exactly two characters longer than its header.
        /// </summary>
        public const string A1404 = "a1404";
        public const string A140401 = "a140401";
        public const string A140402 = "a140402";
        public const string A140403 = "a140403";
        public const string A140404 = "a140404";
        public const string A140405 = "a140405";
        public const string A140406 = "a140406";
        public const string A140407 = "a140407";
        public const string A140408 = "a140408";
        public const string A140409 = "a140409";
        #endregion

        #region 五月整体统计表
        public const string A1405 = "a1405";
        public const string A140501 = "a140501";
        public const string A140502 = "a140502";
        public const string A140503 = "a140503";
        public const string A140504 = "a140504";
        public const string A140505 = "a140505";
        public const string A140506 = "a140506";
        public const string A140507 = "a140507";
        public const string A140508 = "a140508";
        public const string A140509 = "a140509";
        #endregion
        #region 六月整体统计表
        public const string A1406 = "a1406";
        public const string A140601 = "a140601";
        public const string A140602 = "a140602";
        public const string A140603 = "a140603";
        public const string A140604 = "a140604";
        public const string A140605 = "a140605";
        public const string A140606 = "a140606";
        public const string A140607 = "a140607";
        public const string A140608 = "a140608";
        public const string A140609 = "a140609";
        #endregion
        #region 七月整体统计表
        public const string A1407 = "a1407";
        public const string A140701 = "a140701";
        public const string A140702 = "a140702";
        public const string A140703 = "a140703";
        public const string A140704 = "a140704";
        public const string A140705 = "a140705";
        public const string A140706 = "a140706";
        public const string A140707 = "a140707";
        public const string A140708 = "a140708";
        public const string A140709 = "a140709";
        #endregion
        #region 八月整体统计表
        public const string A1408 = "a1408";
        public const string A140801 = "a140801";
        public const string A140802 = "a140802";
        public const string A140803 = "a140803";
        public const string A140804 = "a140804";
        public const string A140805 = "a140805";
        public const string A140806 = "a140806";
        public const string A140807 = "a140807";
        public const string A140808 = "a140808";
        public const string A140809 = "a140809";
        #endregion
        #region 九月整体统计表
        public const string A1409 = "a1409";
        public const string A140901 = "a140901";
        public const string A140902 = "a140902";
        public const string A140903 = "a140903";
        public const string A140904 = "a140904";
        public const string A140905 = "a140905";
        public const string A140906 = "a140906";
        public const string A140907 = "a140907";
        public const string A140908 = "a140908";
        public const string A140909 = "a140909";
        #endregion
        #region 十月整体统计表
        /// <summary>
        /// A1410 is the first header whose fifth character is '1'. This makes "a141" a prefix of
        /// a1410 through a1419 and all their children, so a prefix test on "a141" reaches from this
        /// region into the province regions.
        /// </summary>
        public const string A1410 = "a1410";
        public const string A141001 = "a141001";
        public const string A141002 = "a141002";
        public const string A141003 = "a141003";
        public const string A141004 = "a141004";
        public const string A141005 = "a141005";
        public const string A141006 = "a141006";
        public const string A141007 = "a141007";
        public const string A141008 = "a141008";
        public const string A141009 = "a141009";
        #endregion

        #region 十一月整体统计表
        /// <summary>
        /// The same ten-value shape holds here, with children a141101 to a141109.
        /// </summary>
        public const string A1411 = "a1411";
        public const string A141101 = "a141101";
        public const string A141102 = "a141102";
        public const string A141103 = "a141103";
        public const string A141104 = "a141104";
        public const string A141105 = "a141105";
        public const string A141106 = "a141106";
        public const string A141107 = "a141107";
        public const string A141108 = "a141108";
        public const string A141109 = "a141109";
        #endregion
        #region 十二月整体统计表
        public const string A1412 = "a1412";
        public const string A141201 = "a141201";
        public const string A141202 = "a141202";
        public const string A141203 = "a141203";
        public const string A141204 = "a141204";
        public const string A141205 = "a141205";
        public const string A141206 = "a141206";
        public const string A141207 = "a141207";
        public const string A141208 = "a141208";
        public const string A141209 = "a141209";
        #endregion

        #region 上半年整体统计表
        public const string A1413 = "a1413";
        public const string A141301 = "a141301";
        public const string A141302 = "a141302";
        public const string A141303 = "a141303";
        public const string A141304 = "a141304";
        public const string A141305 = "a141305";
        public const string A141306 = "a141306";
        public const string A141307 = "a141307";
        public const string A141308 = "a141308";
        public const string A141309 = "a141309";
        #endregion

        #region 下半年整体统计表
        /// <summary>
        /// Unlike its neighbours, this region has ten children, a141401 to a141410, making eleven
        /// values.
        /// </summary>
        public const string A1414 = "a1414";
        public const string A141401 = "a141401";
        public const string A141402 = "a141402";
        public const string A141403 = "a141403";
        public const string A141404 = "a141404";
        public const string A141405 = "a141405";
        public const string A141406 = "a141406";
        public const string A141407 = "a141407";
        public const string A141408 = "a141408";
        public const string A141409 = "a141409";
        public const string A141410 = "a141410";
        #endregion

        #region 年度整体统计表
        /// <summary>
        /// A1415 and A1416 return to the shape of one header with nine children.
        /// </summary>
        public const string A1415 = "a1415";
        public const string A141501 = "a141501";
        public const string A141502 = "a141502";
        public const string A141503 = "a141503";
        public const string A141504 = "a141504";
        public const string A141505 = "a141505";
        public const string A141506 = "a141506";
        public const string A141507 = "a141507";
        public const string A141508 = "a141508";
        public const string A141509 = "a141509";
        #endregion

        #region 整体统计表
        public const string A1416 = "a1416";
        public const string A141601 = "a141601";
        public const string A141602 = "a141602";
        public const string A141603 = "a141603";
        public const string A141604 = "a141604";
        public const string A141605 = "a141605";
        public const string A141606 = "a141606";
        public const string A141607 = "a141607";
        public const string A141608 = "a141608";
        public const string A141609 = "a141609";
        #endregion

        #region 各省情况统计表第一张（2、3、4、5、6、7、8、9月）

        /// <summary>
        /// The headers here continue the same series, from a1417 to a1438, but their children start
        /// at 02. This region has nine values because a141707 is not declared, so the run jumps
        /// from a141706 to a141708.
        /// </summary>
        public const string A1417 = "a1417";
        public const string A141702 = "a141702";
        public const string A141703 = "a141703";
        public const string A141704 = "a141704";
        public const string A141705 = "a141705";
        public const string A141706 = "a141706";
        public const string A141708 = "a141708";
        public const string A141709 = "a141709";
        public const string A141710 = "a141710";
        #endregion
        #region 各省情况统计表第一张（10、11、12月）
        /// <summary>
        /// This region has ten values: the header plus children 02 to 10, with none skipped.
        /// </summary>
        public const string A1418 = "a1418";
        public const string A141802 = "a141802";
        public const string A141803 = "a141803";
        public const string A141804 = "a141804";
        public const string A141805 = "a141805";
        public const string A141806 = "a141806";
        public const string A141807 = "a141807";
        public const string A141808 = "a141808";
        public const string A141809 = "a141809";
        public const string A141810 = "a141810";
        #endregion

        #region 各省情况统计表第三张（半年）

        /// <summary>
        /// This region also has ten values, but a141907 is not declared, so the children run 02 to
        /// 06 and then 08 to 11.
        /// </summary>
        public const string A1419 = "a1419";
        public const string A141902 = "a141902";
        public const string A141903 = "a141903";
        public const string A141904 = "a141904";
        public const string A141905 = "a141905";
        public const string A141906 = "a141906";
        public const string A141908 = "a141908";
        public const string A141909 = "a141909";
        public const string A141910 = "a141910";
        public const string A141911 = "a141911";
        #endregion
        #region 各省情况统计表第三张（年）
        /// <summary>
        /// From A1420 to A1438, every region holds exactly ten values: a header plus children 02 to
        /// 10. For example, "a142010" is "a1420" followed by "10".
        /// </summary>
        public const string A1420 = "a1420";
        public const string A142002 = "a142002";
        public const string A142003 = "a142003";
        public const string A142004 = "a142004";
        public const string A142005 = "a142005";
        public const string A142006 = "a142006";
        public const string A142007 = "a142007";
        public const string A142008 = "a142008";
        public const string A142009 = "a142009";
        public const string A142010 = "a142010";
        #endregion
        #region 各省情况统计表第三张（三月）
        public const string A1421 = "a1421";
        public const string A142102 = "a142102";
        public const string A142103 = "a142103";
        public const string A142104 = "a142104";
        public const string A142105 = "a142105";
        public const string A142106 = "a142106";
        public const string A142107 = "a142107";
        public const string A142108 = "a142108";
        public const string A142109 = "a142109";
        public const string A142110 = "a142110";
        #endregion
        #region 各省情况统计表第三张（四月）
        public const string A1422 = "a1422";
        public const string A142202 = "a142202";
        public const string A142203 = "a142203";
        public const string A142204 = "a142204";
        public const string A142205 = "a142205";
        public const string A142206 = "a142206";
        public const string A142207 = "a142207";
        public const string A142208 = "a142208";
        public const string A142209 = "a142209";
        public const string A142210 = "a142210";
        #endregion
        #region 各省情况统计表第三张（五月）
        public const string A1423 = "a1423";
        public const string A142302 = "a142302";
        public const string A142303 = "a142303";
        public const string A142304 = "a142304";
        public const string A142305 = "a142305";
        public const string A142306 = "a142306";
        public const string A142307 = "a142307";
        public const string A142308 = "a142308";
        public const string A142309 = "a142309";
        public const string A142310 = "a142310";
        #endregion
        #region 各省情况统计表第三张（六月）
        public const string A1424 = "a1424";
        public const string A142402 = "a142402";
        public const string A142403 = "a142403";
        public const string A142404 = "a142404";
        public const string A142405 = "a142405";
        public const string A142406 = "a142406";
        public const string A142407 = "a142407";
        public const string A142408 = "a142408";
        public const string A142409 = "a142409";
        public const string A142410 = "a142410";
        #endregion
        #region 各省情况统计表第三张（七月）
        public const string A1425 = "a1425";
        public const string A142502 = "a142502";
        public const string A142503 = "a142503";
        public const string A142504 = "a142504";
        public const string A142505 = "a142505";
        public const string A142506 = "a142506";
        public const string A142507 = "a142507";
        public const string A142508 = "a142508";
        public const string A142509 = "a142509";
        public const string A142510 = "a142510";
        #endregion
        #region 各省情况统计表第三张（八月）
        public const string A1426 = "a1426";
        public const string A142602 = "a142602";
        public const string A142603 = "a142603";
        public const string A142604 = "a142604";
        public const string A142605 = "a142605";
        public const string A142606 = "a142606";
        public const string A142607 = "a142607";
        public const string A142608 = "a142608";
        public const string A142609 = "a142609";
        public const string A142610 = "a142610";
        #endregion
        #region 各省情况统计表第三张（九月）
        public const string A1427 = "a1427";
        public const string A142702 = "a142702";
        public const string A142703 = "a142703";
        public const string A142704 = "a142704";
        public const string A142705 = "a142705";
        public const string A142706 = "a142706";
        public const string A142707 = "a142707";
        public const string A142708 = "a142708";
        public const string A142709 = "a142709";
        public const string A142710 = "a142710";
        #endregion
        #region 各省情况统计表第三张（十月）
        public const string A1428 = "a1428";
        public const string A142802 = "a142802";
        public const string A142803 = "a142803";
        public const string A142804 = "a142804";
        public const string A142805 = "a142805";
        public const string A142806 = "a142806";
        public const string A142807 = "a142807";
        public const string A142808 = "a142808";
        public const string A142809 = "a142809";
        public const string A142810 = "a142810";
        #endregion
        #region 各省情况统计表第三张（十一月）
        public const string A1429 = "a1429";
        public const string A142902 = "a142902";
        public const string A142903 = "a142903";
        public const string A142904 = "a142904";
        public const string A142905 = "a142905";
        public const string A142906 = "a142906";
        public const string A142907 = "a142907";
        public const string A142908 = "a142908";
        public const string A142909 = "a142909";
        public const string A142910 = "a142910";
        #endregion
        #region 各省情况统计表第三张（十二月）
        public const string A1430 = "a1430";
        public const string A143002 = "a143002";
        public const string A143003 = "a143003";
        public const string A143004 = "a143004";
        public const string A143005 = "a143005";
        public const string A143006 = "a143006";
        public const string A143007 = "a143007";
        public const string A143008 = "a143008";
        public const string A143009 = "a143009";
        public const string A143010 = "a143010";
        #endregion
        #region 各省情况统计表第三张（前五个月）
        public const string A1431 = "a1431";
        public const string A143102 = "a143102";
        public const string A143103 = "a143103";
        public const string A143104 = "a143104";
        public const string A143105 = "a143105";
        public const string A143106 = "a143106";
        public const string A143107 = "a143107";
        public const string A143108 = "a143108";
        public const string A143109 = "a143109";
        public const string A143110 = "a143110";
        #endregion
        #region 各省情况统计表第三张（六至九月）
        public const string A1432 = "a1432";
        public const string A143202 = "a143202";
        public const string A143203 = "a143203";
        public const string A143204 = "a143204";
        public const string A143205 = "a143205";
        public const string A143206 = "a143206";
        public const string A143207 = "a143207";
        public const string A143208 = "a143208";
        public const string A143209 = "a143209";
        public const string A143210 = "a143210";
        #endregion
        #region 各省情况统计表第三张（十至十二月）
        public const string A1433 = "a1433";
        public const string A143302 = "a143302";
        public const string A143303 = "a143303";
        public const string A143304 = "a143304";
        public const string A143305 = "a143305";
        public const string A143306 = "a143306";
        public const string A143307 = "a143307";
        public const string A143308 = "a143308";
        public const string A143309 = "a143309";
        public const string A143310 = "a143310";
        #endregion
        #region 各省情况统计表第三张（上半年）
        public const string A1434 = "a1434";
        public const string A143402 = "a143402";
        public const string A143403 = "a143403";
        public const string A143404 = "a143404";
        public const string A143405 = "a143405";
        public const string A143406 = "a143406";
        public const string A143407 = "a143407";
        public const string A143408 = "a143408";
        public const string A143409 = "a143409";
        public const string A143410 = "a143410";
        #endregion
        #region 各省情况统计表第三张（下半年）
        public const string A1435 = "a1435";
        public const string A143502 = "a143502";
        public const string A143503 = "a143503";
        public const string A143504 = "a143504";
        public const string A143505 = "a143505";
        public const string A143506 = "a143506";
        public const string A143507 = "a143507";
        public const string A143508 = "a143508";
        public const string A143509 = "a143509";
        public const string A143510 = "a143510";
        #endregion
        #region 各省情况统计表第三张（年度累计）
        public const string A1436 = "a1436";
        public const string A143602 = "a143602";
        public const string A143603 = "a143603";
        public const string A143604 = "a143604";
        public const string A143605 = "a143605";
        public const string A143606 = "a143606";
        public const string A143607 = "a143607";
        public const string A143608 = "a143608";
        public const string A143609 = "a143609";
        public const string A143610 = "a143610";
        #endregion
        #region 各省情况统计表第三张（全部数据）
        /// <summary>
        /// "a1437" and "a1438" are siblings that differ only in their last digit. A prefix test on
        /// "a143" covers both of them, along with every header from a1430 up.
        /// </summary>
        public const string A1437 = "a1437";
        public const string A143702 = "a143702";
        public const string A143703 = "a143703";
        public const string A143704 = "a143704";
        public const string A143705 = "a143705";
        public const string A143706 = "a143706";
        public const string A143707 = "a143707";
        public const string A143708 = "a143708";
        public const string A143709 = "a143709";
        public const string A143710 = "a143710";

        #endregion
        #region 各省情况统计表第三张（统计截止时间内全部数据）
        /// <summary>
        /// A1438 is the last header in the a14 series, and its ten values end at a143810.
        /// </summary>
        public const string A1438 = "a1438";
        public const string A143802 = "a143802";
        public const string A143803 = "a143803";
        public const string A143804 = "a143804";
        public const string A143805 = "a143805";
        public const string A143806 = "a143806";
        public const string A143807 = "a143807";
        public const string A143808 = "a143808";
        public const string A143809 = "a143809";
        public const string A143810 = "a143810";
        #endregion

        #region 各省情况统计表第二张（2、3、4、5、6、7、8、9月）
        /// <summary>
        /// These four regions use the two-digit headers a15 to a18. Only the first region has a 04
        /// child, giving it four values against three in each of the others.
        /// </summary>
        public const string A15 = "a15";
        public const string A1502 = "a1502";
        public const string A1503 = "a1503";
        public const string A1504 = "a1504";
        #endregion
        #region 各省情况统计表第二张（10、11、12月）
        public const string A16 = "a16";
        public const string A1602 = "a1602";
        public const string A1603 = "a1603";
        #endregion
        #region 各省情况统计表第二张（半年）
        /// <summary>
        /// Each header in this series prefixes only its own children; for example, "a17" matches
        /// a1702 and a1703 and nothing else.
        /// </summary>
        public const string A17 = "a17";
        public const string A1702 = "a1702";
        public const string A1703 = "a1703";
        #endregion
        #region 各省情况统计表第二张（年度）
        public const string A18 = "a18";
        public const string A1802 = "a1802";
        public const string A1803 = "a1803";
        #endregion

        #region 地市表第一张报表
        /// <summary>
        /// "a19" is also a prefix of A1903 and A1904, which sit in their own single-value regions
        /// below. These three regions therefore share one prefix.
        /// </summary>
        public const string A19 = "a19";
        public const string A1902 = "a1902";
        #endregion
        #region 地市表第二张上报表
        /// <summary>
        /// This region and the next each hold a single value. Both values continue the a19xx
        /// numbering begun by A1902.
        /// </summary>
        public const string A1903 = "a1903";
        #endregion
        #region 地市表第二张合并报表
        public const string A1904 = "a1904";
        #endregion
        #region 地市表第三张统计表
        /// <summary>
        /// Here "a20" prefixes a2002 and a2003, but it also prefixes a201 to a206 in the January
        /// pilot region.
        /// </summary>
        public const string A20 = "a20";
        public const string A2002 = "a2002";
        public const string A2003 = "a2003";
        #endregion
        #region 全省农民负担统计表-现金奖励统计表
        /// <summary>
        /// In the D, E and H letters, a prefix test on a region's header value matches exactly that
        /// region. For example, "d1" matches D1 and its children and nothing else. D1 heads 23
        /// children, d101 to d123, numbered from 01.
        /// </summary>
        public const string D1 = "d1";
        public const string D101 = "d101";
        public const string D102 = "d102";
        public const string D103 = "d103";
        public const string D104 = "d104";
        public const string D105 = "d105";
        public const string D106 = "d106";
        public const string D107 = "d107";
        public const string D108 = "d108";
        public const string D109 = "d109";
        public const string D110 = "d110";
        public const string D111 = "d111";
        public const string D112 = "d112";
        public const string D113 = "d113";
        public const string D114 = "d114";
        public const string D115 = "d115";
        public const string D116 = "d116";
        public const string D117 = "d117";
        public const string D118 = "d118";
        public const string D119 = "d119";
        public const string D120 = "d120";
        public const string D121 = "d121";
        public const string D122 = "d122";
        public const string D123 = "d123";
        #endregion
        #region 全省农负负担统计表-现金奖励拖欠情况统计
        /// <summary>
        /// D2 holds three children, d201 to d203, numbered from 01.
        /// </summary>
        public const string D2 = "d2";
        public const string D201 = "d201";
        public const string D202 = "d202";
        public const string D203 = "d203";
        #endregion
        #region 全省农民负担统计表-一卡通(IC卡)统计表
        /// <summary>
        /// D3's children are d302 to d304 and D4's children are d402 to d405. Neither region
        /// declares an 01 value, so "d301" and "d401" match nothing.
        /// </summary>
        public const string D3 = "d3";
        public const string D302 = "d302";
        public const string D303 = "d303";
        public const string D304 = "d304";
        #endregion
        #region 全省农民负担统计表-一卡通(IC卡)使用情况统计表
        public const string D4 = "d4";
        public const string D402 = "d402";
        public const string D403 = "d403";
        public const string D404 = "d404";
        public const string D405 = "d405";
        #endregion
        #region 考核表-专项扣分数据统计
        /// <summary>
        /// This 35-value region is not in ordinal order: e1001 to e1022 are declared before e10,
        /// even though "e10" sorts first. All 22 of those values begin with "e10" as well as "e1",
        /// so a prefix test on E10 returns them too.
        /// </summary>
        public const string E1 = "e1";
        public const string E1001 = "e1001";
        public const string E1002 = "e1002";
        public const string E1003 = "e1003";
        public const string E1004 = "e1004";
        public const string E1005 = "e1005";
        public const string E1006 = "e1006";
        public const string E1007 = "e1007";
        public const string E1008 = "e1008";
        public const string E1009 = "e1009";
        public const string E1010 = "e1010";
        public const string E1011 = "e1011";
        public const string E1012 = "e1012";
        public const string E1013 = "e1013";
        public const string E1014 = "e1014";
        public const string E1015 = "e1015";
        public const string E1016 = "e1016";
        public const string E1017 = "e1017";
        public const string E1018 = "e1018";
        public const string E1019 = "e1019";
        public const string E1020 = "e1020";
        public const string E1021 = "e1021";
        public const string E1022 = "e1022";
        /// <summary>
        /// E10 to E17 are two-digit siblings. Only E13, E14 and E15 have four-digit children, which
        /// are listed directly after each of them.
        /// </summary>
        public const string E10 = "e10";
        public const string E11 = "e11";
        public const string E12 = "e12";
        public const string E13 = "e13";
        public const string E1301 = "e1301"; //农民负担减轻机制是否健全
        public const string E1302 = "e1302"; //是否存在重大负担反弹问题
        public const string E14 = "e14";
        public const string E1401 = "e1401"; //是否按要求上报统计信息
        public const string E15 = "e15";
        public const string E1501 = "e1501"; //工作走在前列，对其他地市起到示范引导作用的，加1-3分
        /// <summary>
        /// E16 and E17 have no children and close the region. "e1" is a prefix of no value outside
        /// it.
        /// </summary>
        public const string E16 = "e16";
        public const string E17 = "e17";
        #endregion
        #region 考核表-工作推进计划落实情况评分
        /// <summary>
        /// E2 and E3 each form a single-value region. Neither "e2" nor "e3" is a prefix of any
        /// other constant.
        /// </summary>
        public const string E2 = "e2";
        #endregion
        #region 考核表-月数据分析评分
        public const string E3 = "e3";
        #endregion
        #region 考核表-承包地确权情况评分表
        /// <summary>
        /// E4 has three second-level values, e401, e403 and e404, with no e402. They have two,
        /// eight and two children respectively, for sixteen values in all.
        /// </summary>
        public const string E4 = "e4";
        public const string E401 = "e401";
        public const string E40101 = "e40101";
        public const string E40102 = "e40102";
        public const string E403 = "e403";
        public const string E40301 = "e40301";
        public const string E40302 = "e40302";
        public const string E40303 = "e40303";
        public const string E40304 = "e40304";
        public const string E40305 = "e40305";
        public const string E40306 = "e40306";
        public const string E40307 = "e40307";
        public const string E40308 = "e40308";
        public const string E404 = "e404";
        public const string E40401 = "e40401";
        public const string E40402 = "e40402";
        #endregion

        #region 考核表-村组经费保障对照表E6

        /// <summary>
        /// With 49 values, this is the deepest region. E6 owns e601, e602 and e603, and some of
        /// their children have eight-character children of their own, such as e6020501 under e60205
        /// under e602.
        /// </summary>
        public const string E6 = "e6";
        public const string E601 = "e601";
        public const string E60101 = "e60101";
        public const string E60102 = "e60102";
        public const string E60103 = "e60103";
        public const string E602 = "e602";
        public const string E60201 = "e60201";
        public const string E60202 = "e60202";
        public const string E60203 = "e60203";
        public const string E60204 = "e60204";
        public const string E60205 = "e60205";
        /// <summary>
        /// E60205 and E60206 are the only children of E602 that have deeper values, with three and
        /// five respectively. E60201 to E60204 and E60207 have none.
        /// </summary>
        public const string E6020501 = "e6020501";
        public const string E6020502 = "e6020502";
        public const string E6020503 = "e6020503";
        public const string E60206 = "e60206";
        public const string E6020601 = "e6020601";
        public const string E6020602 = "e6020602";
        public const string E6020603 = "e6020603";
        public const string E6020604 = "e6020604";
        public const string E6020605 = "e6020605";
        public const string E60207 = "e60207";
        public const string E603 = "e603";
        public const string E60301 = "e60301";
        public const string E60302 = "e60302";
        public const string E60303 = "e60303";
        public const string E60304 = "e60304";
        public const string E60305 = "e60305";
        public const string E60306 = "e60306";
        public const string E60307 = "e60307";
        /// <summary>
        /// E60307 owns ten values, e6030701 to e6030710.
        /// </summary>
        public const string E6030701 = "e6030701";
        public const string E6030702 = "e6030702";
        public const string E6030703 = "e6030703";
        public const string E6030704 = "e6030704";
        public const string E6030705 = "e6030705";
        public const string E6030706 = "e6030706";
        public const string E6030707 = "e6030707";
        public const string E6030708 = "e6030708";
        public const string E6030709 = "e6030709";
        public const string E6030710 = "e6030710";
        public const string E60308 = "e60308";
        /// <summary>
        /// E60308 owns eight values. e6030807 is not declared, so the run jumps from e6030806 to
        /// e6030808.
        /// </summary>
        public const string E6030801 = "e6030801";
        public const string E6030802 = "e6030802";
        public const string E6030803 = "e6030803";
        public const string E6030804 = "e6030804";
        public const string E6030805 = "e6030805";
        public const string E6030806 = "e6030806";
        public const string E6030808 = "e6030808";
        public const string E6030809 = "e6030809";
        public const string E6030810 = "e6030810";
        #endregion
        #region 考核表-度月数据问题反馈情况评分表
        /// <summary>
        /// E701 has fourteen children numbered from 01. E702 to E706 number their children from 02,
        /// and E703 is the only one of those with two.
        /// </summary>
        public const string E7 = "e7";
        public const string E701 = "e701";
        public const string E70101 = "e70101";
        public const string E70102 = "e70102";
        public const string E70103 = "e70103";
        public const string E70104 = "e70104";
        public const string E70105 = "e70105";
        public const string E70106 = "e70106";
        public const string E70107 = "e70107";
        public const string E70108 = "e70108";
        public const string E70109 = "e70109";
        public const string E70110 = "e70110";
        public const string E70111 = "e70111";
        public const string E70112 = "e70112";
        public const string E70113 = "e70113";
        public const string E70114 = "e70114";
        public const string E702 = "e702";
        public const string E70202 = "e70202";
        public const string E703 = "e703";
        public const string E70302 = "e70302";
        public const string E70303 = "e70303";
        public const string E704 = "e704";
        public const string E70402 = "e70402";
        public const string E705 = "e705";
        public const string E70502 = "e70502";
        public const string E706 = "e706";
        public const string E70602 = "e70602";
        #endregion
        #region 考核表-绩效考评得分统计表
        /// <summary>
        /// E9 closes the E letter, and LinkModel declares no E5 or E8.
        /// </summary>
        public const string E9 = "e9";
        public const string E901 = "e901"; //单项工作指标
        public const string E902 = "e902"; //其他工作
        public const string E903 = "e903"; //合计
        #endregion

        #region 附2-3.整体性指标考评情况表
        /// <summary>
        /// H1, H2, H4 and H5 each hold a header plus six children numbered 01 to 06, seven values
        /// apiece.
        /// </summary>
        public const string H1 = "h1";
        public const string H101 = "h101";
        public const string H102 = "h102";
        public const string H103 = "h103";
        public const string H104 = "h104";
        public const string H105 = "h105";
        public const string H106 = "h106";
        #endregion
        #region 附2-4.专项性指标考评情况表
        public const string H2 = "h2";
        public const string H201 = "h201";
        public const string H202 = "h202";
        public const string H203 = "h203";
        public const string H204 = "h204";
        public const string H205 = "h205";
        public const string H206 = "h206";
        #endregion
        #region 附2-5.单项性指标考评情况表
        /// <summary>
        /// H3 is the largest H region, with 51 values. H302 has twenty children, H306 has fourteen,
        /// H303 has seven, and H301, H304 and H305 have one each, all numbered from 01.
        /// </summary>
        public const string H3 = "h3";
        public const string H301 = "h301";
        /// <summary>
        /// H30101 is the only child of H301. A prefix test on "h301" therefore returns just these
        /// two values.
        /// </summary>
        public const string H30101 = "h30101";
        public const string H302 = "h302";
        public const string H30201 = "h30201";
        public const string H30202 = "h30202";
        public const string H30203 = "h30203";
        public const string H30204 = "h30204";
        public const string H30205 = "h30205";
        public const string H30206 = "h30206";
        public const string H30207 = "h30207";
        public const string H30208 = "h30208";
        public const string H30209 = "h30209";
        public const string H30210 = "h30210";
        public const string H30211 = "h30211";
        public const string H30212 = "h30212";
        public const string H30213 = "h30213";
        /// <summary>
        /// "h302" prefixes all twenty values from h30201 to h30220, and "h3021" prefixes h30210 to
        /// h30219.
        /// </summary>
        public const string H30214 = "h30214";
        public const string H30215 = "h30215";
        public const string H30216 = "h30216";
        public const string H30217 = "h30217";
        public const string H30218 = "h30218";
        public const string H30219 = "h30219";
        public const string H30220 = "h30220";
        public const string H303 = "h303";
        public const string H30301 = "h30301";
        public const string H30302 = "h30302";
        public const string H30303 = "h30303";
        public const string H30304 = "h30304";
        public const string H30305 = "h30305";
        public const string H30306 = "h30306";
        public const string H30307 = "h30307";
        public const string H304 = "h304";
        public const string H30401 = "h30401";
        public const string H305 = "h305";
        public const string H30501 = "h30501";
        public const string H306 = "h306";
        public const string H30601 = "h30601";
        public const string H30602 = "h30602";
        public const string H30603 = "h30603";
        public const string H30604 = "h30604";
        public const string H30605 = "h30605";
        public const string H30606 = "h30606";
        public const string H30607 = "h30607";
        public const string H30608 = "h30608";
        public const string H30609 = "h30609";
        public const string H30610 = "h30610";
        public const string H30611 = "h30611";
        public const string H30612 = "h30612";
        public const string H30613 = "h30613";
        public const string H30614 = "h30614";
        #endregion
        #region 附2-6.单项性指标满分数统计表
        public const string H4 = "h4";
        public const string H401 = "h401";
        public const string H402 = "h402";
        public const string H403 = "h403";
        public const string H404 = "h404";
        public const string H405 = "h405";
        public const string H406 = "h406";
        #endregion
        #region 附2-7.部分指标取值参考
        /// <summary>
        /// H5 is the last region, and its values h501 to h506 end the class.
        /// </summary>
        public const string H5 = "h5";
        public const string H501 = "h501";
        public const string H502 = "h502";
        public const string H503 = "h503";
        public const string H504 = "h504";
        public const string H505 = "h505";
        public const string H506 = "h506";
        #endregion

    }
}
