using iTextSharp.text;
using iTextSharp.text.pdf;
using QRCoder;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace WelvoZo.Utils
{
    /// <summary>
    /// 二维码：生成二维码图片，给 PDF 每页加二维码。
    /// </summary>
    public static class QrCodeUtils
    {
        /// <summary>
        /// PDF 中二维码的边长（磅）及与页面右、上边的距离
        /// </summary>
        private const float PdfQrCodeSize = 60f;
        private const float PdfQrCodeMargin = 20f;

        /// <summary>
        /// 生成二维码位图（bmp 格式字节），含四个模块宽的白边。
        /// The modules are scaled to the largest whole size that fits the requested size and
        /// centred, so the code stays sharp; the rest is white.
        /// </summary>
        public static byte[] GenerateQrCode(string content, int width, int height)
        {
            var matrix = GetModuleMatrix(content);
            int count = matrix.Count;
            int moduleSize = Math.Max(1, Math.Min(width, height) / count);
            int offsetX = Math.Max(0, (width - moduleSize * count) / 2);
            int offsetY = Math.Max(0, (height - moduleSize * count) / 2);
            using (var bitmap = new Bitmap(width, height, PixelFormat.Format24bppRgb))
            {
                using (var graphics = Graphics.FromImage(bitmap))
                {
                    graphics.Clear(Color.White);
                    for (int y = 0; y < count; y++)
                    {
                        for (int x = 0; x < count; x++)
                        {
                            if (matrix[y][x])
                            {
                                graphics.FillRectangle(Brushes.Black, offsetX + x * moduleSize, offsetY + y * moduleSize, moduleSize, moduleSize);
                            }
                        }
                    }
                }
                using (var stream = new MemoryStream())
                {
                    bitmap.Save(stream, ImageFormat.Bmp);
                    return stream.ToArray();
                }
            }
        }

        /// <summary>
        /// 复制 PDF 并在每页右上角加二维码。
        /// The code is drawn as vector squares, so it prints sharply at any size.
        /// </summary>
        public static void AddQrCodeToPdf(string sourceFilePath, string targetFilePath, string content)
        {
            var matrix = GetModuleMatrix(content);
            int count = matrix.Count;
            float moduleSize = PdfQrCodeSize / count;
            var reader = new PdfReader(sourceFilePath);
            try
            {
                using (var stream = new FileStream(targetFilePath, FileMode.Create, FileAccess.Write))
                {
                    var stamper = new PdfStamper(reader, stream);
                    for (int page = 1; page <= reader.NumberOfPages; page++)
                    {
                        var pageSize = reader.GetPageSizeWithRotation(page);
                        float left = pageSize.Right - PdfQrCodeMargin - PdfQrCodeSize;
                        float top = pageSize.Top - PdfQrCodeMargin;
                        var canvas = stamper.GetOverContent(page);
                        canvas.SetColorFill(BaseColor.White);
                        canvas.Rectangle(left, top - PdfQrCodeSize, PdfQrCodeSize, PdfQrCodeSize);
                        canvas.Fill();
                        canvas.SetColorFill(BaseColor.Black);
                        for (int y = 0; y < count; y++)
                        {
                            for (int x = 0; x < count; x++)
                            {
                                if (matrix[y][x])
                                {
                                    canvas.Rectangle(left + x * moduleSize, top - (y + 1) * moduleSize, moduleSize, moduleSize);
                                }
                            }
                        }
                        canvas.Fill();
                    }
                    stamper.Close();
                }
            }
            finally
            {
                reader.Close();
            }
        }

        private static List<BitArray> GetModuleMatrix(string content)
        {
            using (var generator = new QRCodeGenerator())
            {
                using (var data = generator.CreateQrCode(content, QRCodeGenerator.ECCLevel.M))
                {
                    return data.ModuleMatrix;
                }
            }
        }
    }
}
