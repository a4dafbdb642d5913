// Part of the stand-in for PdfSharp.Xps (the outside library is not served here): answers every
// font that the converter asks PDFsharp for with the font that PDFsharp ships itself (Segoe WP), so
// that a conversion needs no font installed on the machine.
using PdfSharp.Fonts;
using PdfSharp.WPFonts;

namespace PdfSharp.Xps
{
    internal class EmbeddedFontResolver : IFontResolver
    {
        public const string FamilyName = "Segoe WP";

        public FontResolverInfo ResolveTypeface(string familyName, bool bold, bool italic)
        {
            return new FontResolverInfo("SegoeWP");
        }

        public byte[] GetFont(string faceName)
        {
            return FontDataHelper.SegoeWP;
        }
    }
}
