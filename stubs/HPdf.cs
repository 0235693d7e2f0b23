// Stand-in for libharu's C# binding (namespace HPdf), which no package registry serves here: a
// small working replacement over Debian's libhpdf-2.3.0 through DllImport, holding only the calls
// that PEADoc and PEAPage make. A libhpdf error raises HPdfException with libhpdf's error code.
using System;
using System.Runtime.InteropServices;

namespace HPdf
{
    public class HPdfException : Exception
    {
        public readonly ulong ErrorCode;

        public HPdfException(ulong errorCode) : base("libhpdf error 0x" + errorCode.ToString("X4"))
        {
            ErrorCode = errorCode;
        }
    }

    public class HPdfDoc
    {
        const string Lib = "libhpdf-2.3.0.so";

        [DllImport(Lib)] static extern IntPtr HPDF_New(IntPtr errorFn, IntPtr userData);
        [DllImport(Lib)] static extern ulong HPDF_GetError(IntPtr pdf);
        [DllImport(Lib)] static extern void HPDF_ResetError(IntPtr pdf);
        [DllImport(Lib)] static extern IntPtr HPDF_GetFont(IntPtr pdf, string fontName, string encodingName);
        [DllImport(Lib)] static extern IntPtr HPDF_AddPage(IntPtr pdf);
        [DllImport(Lib)] static extern IntPtr HPDF_LoadPngImageFromFile(IntPtr pdf, string filename);
        [DllImport(Lib)] static extern ulong HPDF_SetCompressionMode(IntPtr pdf, uint mode);
        [DllImport(Lib)] static extern ulong HPDF_SaveToFile(IntPtr pdf, string fileName);
        [DllImport(Lib)] internal static extern float HPDF_Page_GetWidth(IntPtr page);
        [DllImport(Lib)] internal static extern float HPDF_Page_GetHeight(IntPtr page);

        IntPtr _doc;

        public HPdfDoc()
        {
            _doc = HPDF_New(IntPtr.Zero, IntPtr.Zero);
            if (_doc == IntPtr.Zero)
                throw new HPdfException(0);
        }

        internal void Check()
        {
            ulong error = HPDF_GetError(_doc);
            if (error != 0)
            {
                HPDF_ResetError(_doc);
                throw new HPdfException(error);
            }
        }

        public HPdfFont GetFont(string fontName, string encodingName)
        {
            IntPtr font = HPDF_GetFont(_doc, fontName, encodingName);
            Check();
            return new HPdfFont(font);
        }

        public HPdfPage AddPage()
        {
            IntPtr page = HPDF_AddPage(_doc);
            Check();
            return new HPdfPage(this, page);
        }

        public HPdfImage LoadPngImageFromFile(string filename)
        {
            IntPtr image = HPDF_LoadPngImageFromFile(_doc, filename);
            Check();
            return new HPdfImage(image);
        }

        public void SetCompressionMode(uint mode)
        {
            HPDF_SetCompressionMode(_doc, mode);
            Check();
        }

        public void SaveToFile(string fileName)
        {
            HPDF_SaveToFile(_doc, fileName);
            Check();
        }
    }

    public class HPdfPage
    {
        readonly HPdfDoc _doc;
        readonly IntPtr _page;

        internal HPdfPage(HPdfDoc doc, IntPtr page)
        {
            _doc = doc;
            _page = page;
        }

        public float GetWidth()
        {
            float width = HPdfDoc.HPDF_Page_GetWidth(_page);
            _doc.Check();
            return width;
        }

        public float GetHeight()
        {
            float height = HPdfDoc.HPDF_Page_GetHeight(_page);
            _doc.Check();
            return height;
        }
    }

    public class HPdfFont
    {
        internal readonly IntPtr _font;

        internal HPdfFont(IntPtr font)
        {
            _font = font;
        }
    }

    public class HPdfImage
    {
        internal readonly IntPtr _image;

        internal HPdfImage(IntPtr image)
        {
            _image = image;
        }
    }
}
