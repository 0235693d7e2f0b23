/*
 * Builds a two-page PEADoc with a font and a PNG image, saves it as a PDF and counts the page
 * objects. It then prints the document onto a bitmap to check page sizing, centring and how pages
 * are used up.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

namespace NorreRen.Tests
{
    public class PEADocTests
    {
        [Fact]
        public void SavesPagesFontAndImageAsPdf()
        {
            string png = Path.GetTempFileName() + ".png";
            string pdf = Path.GetTempFileName() + ".pdf";
            using (Bitmap bitmap = new Bitmap(8, 4))
                bitmap.Save(png, ImageFormat.Png);

            PEADoc doc = new PEADoc();
            doc.AddPage();
            doc.AddPage();
            Assert.NotNull(doc.GetFont("Helvetica", "WinAnsiEncoding")._pdf);
            PEAImage image = doc.LoadPngImageFromFile(png);
            Assert.Equal(new Size(8, 4), image._img.Size);
            doc.SaveToFile(pdf);

            string text = File.ReadAllText(pdf);
            Assert.StartsWith("%PDF", text);
            // The lookahead keeps the /Pages tree node out of the count, so two matches correspond
            // to the two AddPage calls.
            Assert.Equal(2, Regex.Matches(text, @"/Type /Page\b(?!s)").Count);
        }

        [Fact]
        public void PrintsEachPageOnceInItsProportions()
        {
            PEADoc doc = new PEADoc();
            doc.AddPage();
            doc.AddPage();
            // 595 by 842 is A4 portrait in points. Fitted into 1000 by 1000, the height fills the
            // box and the width is about 707, starting near x 146, so the page's middle lands
            // between 499 and 501 after rounding.
            Rectangle rect = doc.PageRect(new Rectangle(0, 0, 1000, 1000));
            Assert.Equal(1000, rect.Height);
            Assert.Equal(595.0 / 842, (double)rect.Width / rect.Height, 2);
            Assert.InRange(rect.X + rect.Width / 2, 499, 501);

            using (Bitmap bitmap = new Bitmap(200, 200))
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                g.Clear(Color.Black);
                Rectangle bounds = new Rectangle(0, 0, 200, 200);
                PrintPageEventArgs e = new PrintPageEventArgs(g, bounds, bounds, null);
                // Each call prints one page and removes it: the count goes 2, 1, 0, and
                // HasMorePages turns false on the last page.
                doc.PrintNextPage(e);
                Assert.True(e.HasMorePages);
                Assert.Equal(1, doc.NumPages());
                Assert.Equal(Color.White.ToArgb(), bitmap.GetPixel(100, 100).ToArgb());
                // On the 200-pixel bitmap the page is about 141 wide and starts near x 29, so x 5
                // keeps the black background while the centre is painted white.
                Assert.Equal(Color.Black.ToArgb(), bitmap.GetPixel(5, 100).ToArgb());
                doc.PrintNextPage(e);
                Assert.False(e.HasMorePages);
                Assert.Equal(0, doc.NumPages());
            }
        }
    }
}
