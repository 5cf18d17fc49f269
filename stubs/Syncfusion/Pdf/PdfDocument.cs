// Stand-in for Syncfusion.Pdf (PdfDocument, pages, graphics, text element): the drawing is handed on to PdfSharpCore.
using System.Collections.Generic;
using System.IO;
using PdfSharpCore.Drawing;
using PdfSharpCore.Drawing.Layout;
using PdfSharpCore.Drawing.Layout.enums;
using Syncfusion.Drawing;
using Syncfusion.Pdf.Graphics;

namespace Syncfusion.Pdf
{
    public class PdfDocument
    {
        internal readonly PdfSharpCore.Pdf.PdfDocument Document = new PdfSharpCore.Pdf.PdfDocument();

        public PdfDocument()
        {
            Pages = new PdfPageCollection(this);
        }

        public PdfPageCollection Pages { get; }

        public void Save(Stream stream)
        {
            foreach (var page in Pages.List)
            {
                page.Graphics.Finish();
            }
            Document.Save(stream, false);
        }

        public void Close(bool completely)
        {
            Document.Dispose();
        }
    }

    public class PdfPageCollection
    {
        private readonly PdfDocument _document;

        internal readonly List<PdfPage> List = new List<PdfPage>();

        internal PdfPageCollection(PdfDocument document)
        {
            _document = document;
        }

        public PdfPage this[int index] => List[index];

        public PdfPage Add()
        {
            var page = new PdfPage(_document.Document.AddPage());
            List.Add(page);
            return page;
        }
    }

    public abstract class PdfPageBase
    {
        protected PdfPageBase(PdfSharpCore.Pdf.PdfPage page)
        {
            Graphics = new PdfGraphics(page);
        }

        public PdfGraphics Graphics { get; }
    }

    public class PdfPage : PdfPageBase
    {
        internal PdfPage(PdfSharpCore.Pdf.PdfPage page)
            : base(page)
        {
        }
    }

    public enum PdfLayoutBreakType
    {
        FitPage,
        FitElement,
        OnlyOnePage
    }

    public class PdfLayoutFormat
    {
        public PdfLayoutBreakType Break { get; set; }
    }
}

namespace Syncfusion.Pdf.Graphics
{
    /// <summary>Draws onto one page; like Syncfusion, (0,0) is the corner of the client area inside the page margins.</summary>
    public class PdfGraphics
    {
        private const double Margin = 40;
        private readonly PdfSharpCore.Pdf.PdfPage _page;
        private XGraphics _graphics;

        internal PdfGraphics(PdfSharpCore.Pdf.PdfPage page)
        {
            _page = page;
        }

        public SizeF ClientSize => new SizeF((float)(_page.Width.Point - 2 * Margin), (float)(_page.Height.Point - 2 * Margin));

        internal XGraphics Target
        {
            get
            {
                if (_graphics == null)
                {
                    _graphics = XGraphics.FromPdfPage(_page);
                    _graphics.TranslateTransform(Margin, Margin);
                }
                return _graphics;
            }
        }

        public void DrawString(string s, PdfFont font, PdfBrush brush, PointF point)
        {
            Target.DrawString(s ?? string.Empty, font.Font, brush.Brush, point.X, point.Y, XStringFormats.TopLeft);
        }

        public void DrawLine(PdfPen pen, PointF point1, PointF point2)
        {
            Target.DrawLine(pen.Pen, point1.X, point1.Y, point2.X, point2.Y);
        }

        internal void Finish()
        {
            _graphics?.Dispose();
            _graphics = null;
        }
    }

    public class PdfTextElement
    {
        public PdfTextElement(string text)
        {
            Text = text;
        }

        public string Text { get; }

        public PdfBrush Brush { get; set; }

        public PdfFont Font { get; set; }

        /// <summary>Draws the text wrapped into the bounds (the letter's texts always fit on their page).</summary>
        public void Draw(PdfPage page, RectangleF bounds, PdfLayoutFormat format)
        {
            // left-aligned as Syncfusion draws it (the formatter's plain overload justifies each line to the bounds)
            var formatter = new XTextFormatter(page.Graphics.Target);
            formatter.DrawString(Text ?? string.Empty, Font.Font, (Brush ?? PdfBrushes.Black).Brush,
                new XRect(bounds.X, bounds.Y, bounds.Width, bounds.Height),
                new TextFormatAlignment { Horizontal = XParagraphAlignment.Left, Vertical = XVerticalAlignment.Top });
        }
    }
}
