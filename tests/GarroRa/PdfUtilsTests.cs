using System.Drawing;
using System.IO;
using System.Text;
using GarroRa.Utils;
using Xunit;

namespace NYCCPApp.Tests.GarroRa
{
    public class PdfUtilsTests
    {
        [Fact]
        public void ExportImages_WritesOnePngPerPageAt300Dpi()
        {
            var dir = Path.Combine(Path.GetTempPath(), "pdfutils-" + Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            var pdf = Path.Combine(dir, "two.pdf");
            File.WriteAllText(pdf, "%PDF-1.4\n1 0 obj << /Type /Catalog /Pages 2 0 R >> endobj\n"
                + "2 0 obj << /Type /Pages /Kids [3 0 R 4 0 R] /Count 2 /MediaBox [0 0 595 842] >> endobj\n"
                + "3 0 obj << /Type /Page /Parent 2 0 R >> endobj\n"
                + "4 0 obj << /Type /Page /Parent 2 0 R /MediaBox [0 0 144 72] >> endobj\n"
                + "trailer << /Root 1 0 R >>\n%%EOF\n", Encoding.ASCII);

            var files = PdfUtils.ExportImages(pdf, dir);

            Assert.Equal(2, files.Count);
            using (var second = Image.FromFile(files[1]))
            {
                Assert.Equal(new Size(600, 300), second.Size);
            }
            Directory.Delete(dir, true);
        }
    }
}
