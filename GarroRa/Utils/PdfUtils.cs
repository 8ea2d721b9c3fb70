/*
 * Renders each page of a PDF with PdfiumViewer into a PNG file in the given folder. It returns the
 * saved paths in page order, with an empty list for a document with no pages.
 */
using SyroRex.Utils;
using System;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace GarroRa.Utils
{
    class PdfUtils
    {
        public static List<string> ExportImages(string pdfFile, string exportDirecotry)
        {
            var files = new List<string>();

            using (var doc = PdfiumViewer.PdfDocument.Load(pdfFile))
            {
                for (var i = 0; i < doc.PageCount; i++)
                {
                    // Renders at 300 by 300 DPI. Each file gets a new Guid name, so repeated
                    // exports into one folder do not overwrite earlier images.
                    using (var img = doc.Render(i, 300, 300, false))
                    {
                        var imgSavePath = IOUtils.PathCombine(exportDirecotry, $"pdfimg_{Guid.NewGuid()}.png");
                        img.Save(imgSavePath, ImageFormat.Png);
                        files.Add(imgSavePath);
                    }
                }
            }

            return files;
        }
    }
}
