using AxCELL50LibU;
using SyroRex.Bus;
using SyroRex.Delegates;
using BraroRia.Models;
using System.Collections.Generic;

namespace BraroRia.Commands.Yuans
{
    /// <summary>
    /// Command data for building a form. Content is passed as raw bytes, and the result comes back
    /// in ReturnCellContent.
    /// </summary>
    public class BuildYuanCommand : Command
    {
        public AxCell Cell { get; set; }
        /// <summary>
        /// 工程信息工序名
        /// </summary>
        public string ProjectInfoName { get; set; }
        /// <summary>
        /// 工程信息工序通用表单序号
        /// </summary>
        public int ProjectInfoSerialNumber { get; set; }
        /// <summary>
        /// 工程信息工序单元格实际内容
        /// </summary>
        public byte[] ProjectInfoCellContent { get; set; }
        /// <summary>
        /// 工程信息获取分部分项工程名称的函数
        /// </summary>
        public XFunc<string> GetProjectInfoFbfxName { get; set; }
        /// <summary>
        /// 工程信息获取分部分项工程编号的函数
        /// </summary>
        public XFunc<string> GetProjectInfoFbfxNumber { get; set; }
        /// <summary>
        /// 工程信息获取分部分项工程布子名称的函数
        /// </summary>
        public XFunc<string> GetProjectInfoFbfxBuZiName { get; set; }
        /// <summary>
        /// 工程信息获取分部分项路径的函数
        /// </summary>
        public XFunc<string[]> GetProjectInfoFbfxPath { get; set; }
        /// <summary>
        /// 容量及部件信息
        /// </summary>
        public Dictionary<string, string[]> CapacityAndPartes { get; set; }
        /// <summary>
        /// 原材料工序名
        /// </summary>
        public string YuanName { get; set; }
        /// <summary>
        /// 原材料工序单元格实际内容
        /// </summary>
        public byte[] YuanCellContent { get; set; }
        /// <summary>
        /// 原材料保留小数位数
        /// </summary>
        public int RandomDecimalDigits { get; set; }
        /// <summary>
        /// 小于3位数保留小数位数
        /// </summary>
        public int Less2RandomDecimalDigits { get; set; }
        /// <summary>
        /// 自动填写编号
        /// </summary>
        public bool AutoFillRandom { get; set; }
        /// <summary>
        /// 建筑工程主控项目检查记录格式
        /// </summary>
        public string JianPrimaryCheckRecordFormat { get; set; }
        /// <summary>
        /// 一般项目检查记录格式
        /// </summary>
        public string JianGeneralCheckRecordFormat { get; set; }
        /// <summary>
        /// 1#检验批全部符合主控项目检查记录格式
        /// </summary>
        public string JianPrimaryCheckRecordFormatAll { get; set; }
        /// <summary>
        /// 2#检验批全部符合一般项目检查记录格式
        /// </summary>
        public string JianGeneralCheckRecordFormatAll { get; set; }
        /// <summary>
        /// 特殊施工的过程控制检查记录格式
        /// </summary>
        public string JianTFCheckRecordFormatContent { get; set; }
        /// <summary>
        /// 分表
        /// </summary>
        public bool SplitCell { get; set; }
        /// <summary>
        /// 相同工程输出选项
        /// </summary>
        public YuanSameProjectOutputMode SameProjectOutputMode { get; set; }
        /// <summary>
        /// 自动修改编号
        /// </summary>
        public bool AutoFillTableNumber { get; set; }
        /// <summary>
        /// 主控项目检查情况
        /// </summary>
        public string PrimaryProjectCheckSituation { get; set; }
        /// <summary>
        /// 一般项目检查情况
        /// </summary>
        public string GeneralProjectCheckSituation { get; set; }
        /// <summary>
        /// Output property, filled by the handler rather than by the sender.
        /// </summary>
        public byte[] ReturnCellContent { get; set; }
    }
}
