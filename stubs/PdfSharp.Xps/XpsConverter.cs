// Stand-in for PdfSharp.Xps's PdfSharp.Xps.XpsConverter (the outside library is not served here):
// converts an XPS document to PDF by drawing the text of each fixed page where it stands, handing
// the PDF writing on to PDFsharp. The pages' other drawings (lines, fills, images) are left out: an
// XPS renderer is not rebuilt here.
using System;
using System.IO.Compression;
using System.Linq;
using System.Xml.Linq;
using PdfSharp.Drawing;
using PdfSharp.Fonts;
using PdfSharp.Pdf;

namespace PdfSharp.Xps
{
    public static class XpsConverter
    {
        private const string FixedRepresentation = "http://schemas.microsoft.com/xps/2005/06/fixedrepresentation";

        /// <summary>
        /// Writes the document number docIndex of the XPS file's document sequence to a PDF file,
        /// one PDF page for each of its fixed pages, of the same size.
        /// </summary>
        public static void Convert(string xpsFilename, string pdfFilename, int docIndex)
        {
            if (GlobalFontSettings.FontResolver == null)
                GlobalFontSettings.FontResolver = new EmbeddedFontResolver();
            using (var xps = ZipFile.OpenRead(xpsFilename))
            using (var pdf = new PdfDocument())
            {
                string sequence = (string)ReadPart(xps, "/_rels/.rels").Elements()
                    .First(relationship => (string)relationship.Attribute("Type") == FixedRepresentation).Attribute("Target");
                string document = PartSources(ReadPart(xps, sequence), "DocumentReference", sequence).ElementAt(docIndex);
                foreach (string page in PartSources(ReadPart(xps, document), "PageContent", document))
                    DrawPage(pdf.AddPage(), ReadPart(xps, page));
                pdf.Save(pdfFilename);
            }
        }

        private static XElement ReadPart(ZipArchive xps, string partName)
        {
            string entryName = partName.TrimStart('/');
            var entry = xps.Entries.First(e => string.Equals(e.FullName, entryName, StringComparison.OrdinalIgnoreCase));
            using (var stream = entry.Open())
                return XDocument.Load(stream).Root;
        }

        /// <summary>
        /// The part names that the children called childName of a part point at, in their order.
        /// </summary>
        private static System.Collections.Generic.IEnumerable<string> PartSources(XElement part, string childName, string partName)
        {
            var baseUri = new Uri(new Uri("http://xps"), partName);
            return part.Elements().Where(child => child.Name.LocalName == childName)
                .Select(child => new Uri(baseUri, (string)child.Attribute("Source")).AbsolutePath);
        }

        private static void DrawPage(PdfPage page, XElement fixedPage)
        {
            page.Width = XUnit.FromPresentation((double)fixedPage.Attribute("Width"));
            page.Height = XUnit.FromPresentation((double)fixedPage.Attribute("Height"));
            using (var graphics = XGraphics.FromPdfPage(page, XGraphicsUnit.Presentation))
                DrawChildren(graphics, fixedPage);
        }

        /// <summary>
        /// Draws each Glyphs element under the element, inside the render transforms of it and of
        /// the canvases around it.
        /// </summary>
        private static void DrawChildren(XGraphics graphics, XElement element)
        {
            foreach (var child in element.Elements().Where(e => !e.Name.LocalName.Contains(".")))
            {
                var state = graphics.Save();
                var transform = RenderTransform(child);
                if (transform.HasValue)
                    graphics.MultiplyTransform(transform.Value);
                if (child.Name.LocalName == "Glyphs")
                    DrawGlyphs(graphics, child);
                else
                    DrawChildren(graphics, child);
                graphics.Restore(state);
            }
        }

        private static void DrawGlyphs(XGraphics graphics, XElement glyphs)
        {
            string text = (string)glyphs.Attribute("UnicodeString");
            if (text != null && text.StartsWith("{}"))
                text = text.Substring(2);
            if (string.IsNullOrEmpty(text))
                return;
            var font = new XFont(EmbeddedFontResolver.FamilyName, (double)glyphs.Attribute("FontRenderingEmSize"));
            var origin = new XPoint((double)glyphs.Attribute("OriginX"), (double)glyphs.Attribute("OriginY"));
            graphics.DrawString(text, font, XBrushes.Black, origin, XStringFormats.BaseLineLeft);
        }

        /// <summary>
        /// The matrix of an element's RenderTransform, written as its attribute or as a
        /// MatrixTransform in its property element; null when it has none.
        /// </summary>
        private static XMatrix? RenderTransform(XElement element)
        {
            string matrix = (string)element.Attribute("RenderTransform")
                ?? (string)element.Elements().Where(e => e.Name.LocalName.EndsWith(".RenderTransform"))
                    .Elements().FirstOrDefault(e => e.Name.LocalName == "MatrixTransform")?.Attribute("Matrix");
            if (matrix == null || matrix.StartsWith("{"))
                return null;
            double[] m = matrix.Split(',').Select(v => double.Parse(v, System.Globalization.CultureInfo.InvariantCulture)).ToArray();
            return new XMatrix(m[0], m[1], m[2], m[3], m[4], m[5]);
        }
    }
}
