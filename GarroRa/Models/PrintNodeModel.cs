/*
 * Builds a print tree whose nodes are either title-only nodes with an optional id and a child
 * list, or table nodes that wrap an InfoModel and its template node. The factory constructor calls
 * each supplied factory once with the info and stores the returned getters for QR codes, cell data
 * and a post-print action. The copy constructor reuses all of that with a new child list, so a
 * tree can be rebuilt or filtered without running the factories again. The derived properties read
 * through Info and InfoMbNode and fall back to defaults when either is null.
 */
using GarroRa.Utils;
using SyroRex.Delegates;
using System;
using System.Collections.Generic;

namespace GarroRa.Models
{
    public class PrintNodeModel
    {
        public PrintNodeModel(string title)
        {
            this.Title = title;
            ChildNodes = new List<PrintNodeModel>();
        }

        public PrintNodeModel(string title, string id)
        {
            this.Title = title;
            this.Id = id;
            ChildNodes = new List<PrintNodeModel>();
        }

        /// <summary>
        /// Title falls back to info.Title when none is given; with a null info, Title (if not
        /// passed) and Id both end up null. ChildNodes is left null here, so the copy constructor
        /// is the way to give a table node children.
        /// </summary>
        public PrintNodeModel(InfoModel info, UniteMbNodeModel infoMbNode, string title = null)
        {
            this.Info = info;
            this.InfoMbNode = infoMbNode;
            this.Title = title ?? info?.Title;
            this.Id = info?.Id.ToString();
        }

        /// <summary>
        /// Each factory is optional: a null factory leaves its getter null, so callers must
        /// null-check before invoking it.
        /// </summary>
        public PrintNodeModel(InfoModel info, UniteMbNodeModel infoMbNode, XFunc< XFunc<string>, InfoModel> createInfoPrintQrCodeFunc,XFunc<XFunc<string>,InfoModel> createInfoPdfQrCodeFunc,XFunc<XFunc<byte[]>, InfoModel> createPrimaryCellDataFunc,XFunc<XFunc<byte[]>, InfoModel> createBaoYanCellDataFunc,XFunc<XFunc<byte[]>, InfoModel> createYuanShiCellDataFunc,XFunc<XAction, InfoModel> createPrintedActionFunc, string title = null)
            : this(info, infoMbNode, title)
        {
            GetPrintQrCodeFunc = createInfoPrintQrCodeFunc?.Invoke(info);
            GetPdfQrCodeFunc = createInfoPdfQrCodeFunc?.Invoke(info);
            GetPrimaryCellDataFunc = createPrimaryCellDataFunc?.Invoke(info);
            GetBaoYanCellDataFunc = createBaoYanCellDataFunc?.Invoke(info);
            GetYuanShiCellDataFunc = createYuanShiCellDataFunc?.Invoke(info);
            PrintedAction = createPrintedActionFunc?.Invoke(info);
        }

        /// <summary>
        /// Shallow copy: Info, InfoMbNode and the delegates are shared with source, and a null
        /// childNodes becomes an empty list.
        /// </summary>
        public PrintNodeModel(PrintNodeModel source, List<PrintNodeModel> childNodes)
        {
            this.Info = source.Info;
            this.InfoMbNode = source.InfoMbNode;
            Title = source.Title;
            Id = source.Id;
            GetPrimaryCellDataFunc = source.GetPrimaryCellDataFunc;
            GetBaoYanCellDataFunc = source.GetBaoYanCellDataFunc;
            GetYuanShiCellDataFunc = source.GetYuanShiCellDataFunc;
            GetPrintQrCodeFunc = source.GetPrintQrCodeFunc;
            GetPdfQrCodeFunc = source.GetPdfQrCodeFunc;
            PrintedAction = source.PrintedAction;
            ChildNodes = childNodes ?? new List<PrintNodeModel>();
        }

        public string Id { get; set; }

        public string Title { get; set; }

        /// <summary>
        /// Example with template title "A": info title "B" gives "A(B)", while an empty info title
        /// or "A" gives "A". With no template title it returns Title, or the info title when Title
        /// is null; with no Info it returns Title. Comparisons are ordinal and case-sensitive.
        /// </summary>
        public string DisplayTitle
        {
            get
            {
                if (Info == null)
                {
                    return this.Title;
                }
                var mbTitle = this.InfoMbNode?.Title;
                var infoTitle = this.Info.Title;
                if (string.IsNullOrEmpty(mbTitle))
                {
                    return this.Title ?? infoTitle;
                }
                if (string.IsNullOrEmpty(infoTitle) || string.Equals(mbTitle, infoTitle, StringComparison.Ordinal))
                {
                    return mbTitle;
                }
                var displayTitle = $"{mbTitle}({infoTitle})";
                return string.Equals(this.Title, displayTitle, StringComparison.Ordinal) ? this.Title : displayTitle;
            }
        }

        /// <summary>
        /// A node counts as a table exactly when it wraps an InfoModel; nodes built from a title
        /// alone have no Info.
        /// </summary>
        public bool IsTable => Info != null;

        /// <summary>
        /// Null when there is no template node, even if Info is set.
        /// </summary>
        public MbNodeType? TableType => InfoMbNode?.NodeType;

        /// <summary>
        /// Without Info, Printed reads false and SerialNumber reads 0.
        /// </summary>
        public bool Printed => Info?.Printed ?? false;

        public long? XmlTemplateId => InfoMbNode?.XmlTemplateId;

        public int SerialNumber => Info?.SerialNumber ?? 0;

        /// <summary>
        /// 获取当前节点对应的主表格数据
        /// </summary>
        public XFunc<byte[]> GetPrimaryCellDataFunc { get; }

        /// <summary>
        /// 获取当前节点对应的报验单数据
        /// </summary>
        public XFunc<byte[]> GetBaoYanCellDataFunc { get; }

        /// <summary>
        /// 获取当前节点对应的原始表格数据
        /// </summary>
        public XFunc<byte[]> GetYuanShiCellDataFunc { get; }

        /// <summary>
        /// 获取当前节点对应的表格二维码
        /// </summary>
        public XFunc<string> GetPrintQrCodeFunc { get; }

        /// <summary>
        /// 获取当前节点对应的报验单PDF下载验证地址
        /// </summary>
        public XFunc<string> GetPdfQrCodeFunc { get; }

        /// <summary>
        /// 获取当前节点对应的打印后执行的动作
        /// </summary>
        public XAction PrintedAction { get; }

        /// <summary>
        /// Null for nodes made by the info constructors, an empty list for those made by the title
        /// constructors.
        /// </summary>
        public List<PrintNodeModel> ChildNodes { get; set; }

        /// <summary>
        /// Get-only, so Info and InfoMbNode can be set only through the constructors.
        /// </summary>
        public InfoModel Info { get; }

        public UniteMbNodeModel InfoMbNode { get; }
    }
}
