// Stands in for PdfiumViewer.PdfDocument, which renders pages through pdfium. This one renders nothing: Load reads
// the page objects of the file (each "/Type /Page" object, in file order, with its /MediaBox or the one it inherits
// from its /Parent), and Render returns a blank white page image of that page's size at the asked resolution.
// Only the members GarroRa calls: Load(path), Load(stream), PageCount, PageSizes, Render (two overloads), Dispose.
// Page objects inside compressed object streams are not read.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace PdfiumViewer
{
    /// <summary>
    /// PDF 文档：页数与页面尺寸（点，1/72 英寸）
    /// </summary>
    public class PdfDocument : IDisposable
    {
        // US Letter, the default page size of the PDF specification when no /MediaBox is given.
        private static readonly SizeF DefaultPageSize = new SizeF(612, 792);

        private static readonly Regex ObjectRegex = new Regex(@"(\d+)\s+(\d+)\s+obj\b(.*?)\bendobj", RegexOptions.Singleline);
        private static readonly Regex PageTypeRegex = new Regex(@"/Type\s*/Page(?![A-Za-z])");
        private static readonly Regex MediaBoxRegex = new Regex(@"/MediaBox\s*\[\s*([-+\d.]+)\s+([-+\d.]+)\s+([-+\d.]+)\s+([-+\d.]+)\s*\]");
        private static readonly Regex ParentRegex = new Regex(@"/Parent\s+(\d+)\s+\d+\s+R");

        private readonly SizeF[] _pageSizes;

        private PdfDocument(byte[] data)
        {
            // Latin-1 keeps one char per byte, so the PDF's ASCII syntax reads as it stands.
            var text = Encoding.GetEncoding("ISO-8859-1").GetString(data);
            if (!text.StartsWith("%PDF-"))
            {
                throw new FormatException("不是PDF文件");
            }

            var objects = new Dictionary<string, string>();
            var pages = new List<string>();
            foreach (Match m in ObjectRegex.Matches(text))
            {
                // A later object with the same number (an incremental update) replaces the earlier one.
                objects[m.Groups[1].Value] = m.Groups[3].Value;
                if (PageTypeRegex.IsMatch(m.Groups[3].Value) && !pages.Contains(m.Groups[1].Value))
                {
                    pages.Add(m.Groups[1].Value);
                }
            }

            _pageSizes = new SizeF[pages.Count];
            for (var i = 0; i < pages.Count; i++)
            {
                _pageSizes[i] = GetMediaBox(objects, pages[i]);
            }
        }

        private static SizeF GetMediaBox(Dictionary<string, string> objects, string number)
        {
            // Walks up the page tree until an object carries a /MediaBox; a loop in the tree ends the walk.
            var visited = new HashSet<string>();
            while (number != null && visited.Add(number) && objects.TryGetValue(number, out var body))
            {
                var box = MediaBoxRegex.Match(body);
                if (box.Success)
                {
                    var x0 = Parse(box.Groups[1].Value);
                    var y0 = Parse(box.Groups[2].Value);
                    var x1 = Parse(box.Groups[3].Value);
                    var y1 = Parse(box.Groups[4].Value);
                    return new SizeF(Math.Abs(x1 - x0), Math.Abs(y1 - y0));
                }
                var parent = ParentRegex.Match(body);
                number = parent.Success ? parent.Groups[1].Value : null;
            }
            return DefaultPageSize;
        }

        private static float Parse(string value)
        {
            return float.Parse(value, NumberStyles.Float, CultureInfo.InvariantCulture);
        }

        public static PdfDocument Load(string path)
        {
            return new PdfDocument(File.ReadAllBytes(path));
        }

        public static PdfDocument Load(Stream stream)
        {
            using (var memory = new MemoryStream())
            {
                stream.CopyTo(memory);
                return new PdfDocument(memory.ToArray());
            }
        }

        /// <summary>
        /// 页数
        /// </summary>
        public int PageCount => _pageSizes.Length;

        /// <summary>
        /// 各页尺寸（点）
        /// </summary>
        public IList<SizeF> PageSizes => _pageSizes;

        /// <summary>
        /// 按分辨率渲染一页：页面尺寸（点）/ 72 × dpi 像素的空白页
        /// </summary>
        public Image Render(int page, float dpiX, float dpiY, bool forPrinting)
        {
            var size = _pageSizes[page];
            return BlankPage((int)Math.Round(size.Width / 72f * dpiX), (int)Math.Round(size.Height / 72f * dpiY), dpiX, dpiY);
        }

        /// <summary>
        /// 按给定像素尺寸渲染一页（空白页）
        /// </summary>
        public Image Render(int page, int width, int height, float dpiX, float dpiY, PdfRenderFlags flags)
        {
            if (page < 0 || page >= _pageSizes.Length)
            {
                throw new ArgumentOutOfRangeException(nameof(page));
            }
            return BlankPage(width, height, dpiX, dpiY);
        }

        private static Image BlankPage(int width, int height, float dpiX, float dpiY)
        {
            var bitmap = new Bitmap(Math.Max(1, width), Math.Max(1, height));
            bitmap.SetResolution(dpiX, dpiY);
            using (var g = Graphics.FromImage(bitmap))
            {
                g.Clear(Color.White);
            }
            return bitmap;
        }

        public void Dispose()
        {
        }
    }
}
