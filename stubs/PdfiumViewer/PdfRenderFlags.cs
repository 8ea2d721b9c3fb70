// Stands in for PdfiumViewer.PdfRenderFlags: only the two flags GarroRa's PrintForm passes (Annotations, ForPrinting),
// with PdfiumViewer's values.
using System;

namespace PdfiumViewer
{
    /// <summary>
    /// 渲染选项
    /// </summary>
    [Flags]
    public enum PdfRenderFlags
    {
        /// <summary>
        /// 渲染注释
        /// </summary>
        Annotations = 0x01,

        /// <summary>
        /// 为打印渲染
        /// </summary>
        ForPrinting = 0x800
    }
}
