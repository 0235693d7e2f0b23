/*
 * Wraps an HPdf document so that pages, fonts and PNG images created through it are also kept for
 * drawing or printing. PEADoc records each added page in a list in creation order, and each
 * wrapper exposes its HPdf object through a public _pdf field. PrintNextPage removes pages from
 * the front of that list, so later counts and lookups see only unprinted pages.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;

namespace NorreRen
{
    public class PEADoc
    {
        private HPdf.HPdfDoc _pdf;
        private List<PEAPage> _pages;

        public PEADoc()
        {
            _pdf = new HPdf.HPdfDoc();
            _pages = new List<PEAPage>();
        }

        public PEAFont GetFont(string name, string param)
        {
            PEAFont r = new PEAFont(name);
            r._pdf = _pdf.GetFont(name, param);
            return r;
        }

        public PEAPage AddPage()
        {
            PEAPage r = new PEAPage();
            r._pdf = _pdf.AddPage();
            _pages.Add(r);
            return r;
        }

        public PEAImage LoadPngImageFromFile(string filename)
        {
            PEAImage r = new PEAImage();
            r._pdf = _pdf.LoadPngImageFromFile(filename);
            Image i = Image.FromFile(filename);
            // Copying into a new bitmap lets the file-loaded image be disposed at once, and giving
            // the copy the source resolution makes DrawImage at 0,0 fill it pixel for pixel.
            r._img = new Bitmap(i.Width, i.Height);
            r._img.SetResolution(i.HorizontalResolution, i.VerticalResolution);
            Graphics g = Graphics.FromImage(r._img);
            g.DrawImage(i, 0, 0);
            g.Dispose();
            i.Dispose();
            return r;
        }

        public void SetCompressionMode(uint mode)
        {
            _pdf.SetCompressionMode(mode);
        }

        public void SaveToFile(String filename)
        {
            _pdf.SaveToFile(filename);
        }

        public void PrintNextPage(PrintPageEventArgs e)
        {
            // Each call prints the first remaining page to the page bounds, removes it and sets
            // HasMorePages while any remain; on an empty list the indexing throws.
            _pages[0].PrintPage(e.Graphics, e.PageBounds);
            _pages.RemoveAt(0);
            e.HasMorePages = _pages.Count > 0;
        }

        public void PrintPage(int p, Graphics g, Rectangle r)
        {
            _pages[p].PrintPage(g, r);
        }

        public int NumPages()
        {
            return _pages.Count;
        }

        public PEAPage GetPage(int i)
        {
            return _pages[i];
        }

        public Rectangle PageRect(Rectangle wr)
        {
            // Uses the first page's proportions for every page, and throws when no pages exist.
            return _pages[0].PageRect(wr);
        }
    }

    public class PEAImage
    {
        public HPdf.HPdfImage _pdf;
        public Bitmap _img;
    }

    public class PEAFont
    {
        public HPdf.HPdfFont _pdf;
        public string _name;

        public PEAFont(string name)
        {
            _name = name;
        }
    }

    public class PEAPage
    {
        public HPdf.HPdfPage _pdf;

        /// <summary>
        /// The page's rectangle, in the proportions of the PDF page, fitted and centred in wr.
        /// </summary>
        public Rectangle PageRect(Rectangle wr)
        {
            float w = _pdf.GetWidth();
            float h = _pdf.GetHeight();
            // Example: a 600 by 800 page in a 1000 by 1000 area gives scale min(1.67, 1.25) =
            // 1.25, so a 750 by 1000 rectangle shifted 125 right.
            float scale = Math.Min(wr.Width / w, wr.Height / h);
            int pw = (int)(w * scale);
            int ph = (int)(h * scale);
            return new Rectangle(wr.X + (wr.Width - pw) / 2, wr.Y + (wr.Height - ph) / 2, pw, ph);
        }

        /// <summary>
        /// Draws the page as the PDF holds it, a blank sheet, into PageRect of r.
        /// </summary>
        public void PrintPage(Graphics g, Rectangle r)
        {
            g.FillRectangle(Brushes.White, PageRect(r));
        }
    }
}
