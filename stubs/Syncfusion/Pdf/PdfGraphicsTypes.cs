// Stand-in for Syncfusion.Pdf.Graphics (fonts, brushes, pens, colours), handed on to PdfSharpCore.
using System;
using System.IO;
using System.Linq;
using PdfSharpCore.Drawing;
using PdfSharpCore.Fonts;
using Syncfusion.Drawing;

namespace Syncfusion.Pdf.Graphics
{
    public struct PdfColor
    {
        public PdfColor(byte r, byte g, byte b)
        {
            R = r;
            G = g;
            B = b;
        }

        public byte R { get; }

        public byte G { get; }

        public byte B { get; }

        public static implicit operator PdfColor(Color color) => new PdfColor(color.R, color.G, color.B);

        internal XColor ToXColor() => XColor.FromArgb(R, G, B);
    }

    public abstract class PdfBrush
    {
        internal abstract XBrush Brush { get; }

        internal abstract XColor Color { get; }
    }

    public class PdfSolidBrush : PdfBrush
    {
        private readonly PdfColor _color;

        public PdfSolidBrush(PdfColor color)
        {
            _color = color;
        }

        internal override XBrush Brush => new XSolidBrush(Color);

        internal override XColor Color => _color.ToXColor();
    }

    public static class PdfBrushes
    {
        public static PdfBrush Black => new PdfSolidBrush(Syncfusion.Drawing.Color.Black);
    }

    public class PdfPen
    {
        public PdfPen(PdfBrush brush, float width)
        {
            Pen = new XPen(brush.Color, width);
        }

        internal XPen Pen { get; }
    }

    public enum PdfFontFamily
    {
        Helvetica,
        Courier,
        TimesRoman,
        Symbol,
        ZapfDingbats
    }

    [Flags]
    public enum PdfFontStyle
    {
        Regular = 0,
        Bold = 1,
        Italic = 2
    }

    public abstract class PdfFont
    {
        internal XFont Font { get; set; }

        public SizeF MeasureString(string text)
        {
            using (var graphics = XGraphics.CreateMeasureContext(new XSize(2000, 2000), XGraphicsUnit.Point, XPageDirection.Downwards))
            {
                var size = graphics.MeasureString(text ?? string.Empty, Font);
                return new SizeF((float)size.Width, (float)size.Height);
            }
        }
    }

    public class PdfStandardFont : PdfFont
    {
        static PdfStandardFont()
        {
            if (GlobalFontSettings.FontResolver == null)
            {
                GlobalFontSettings.FontResolver = new SystemFontResolver();
            }
        }

        public PdfStandardFont(PdfFontFamily fontFamily, float size)
            : this(fontFamily, size, PdfFontStyle.Regular)
        {
        }

        public PdfStandardFont(PdfFontFamily fontFamily, float size, PdfFontStyle style)
        {
            var xStyle = style.HasFlag(PdfFontStyle.Bold) ? XFontStyle.Bold : XFontStyle.Regular;
            Font = new XFont(fontFamily.ToString(), size, xStyle);
        }
    }

    /// <summary>
    /// The standard PDF fonts are taken from the machine's TrueType fonts: Liberation Sans/Mono (metric twins of
    /// Helvetica/Courier) where installed, else DejaVu Sans/Sans Mono (Debian fonts-liberation / fonts-dejavu-core).
    /// </summary>
    internal class SystemFontResolver : IFontResolver
    {
        private static readonly string[] FontFolders = { "/usr/share/fonts", "/usr/local/share/fonts" };

        public string DefaultFontName => "Helvetica";

        public FontResolverInfo ResolveTypeface(string familyName, bool isBold, bool isItalic)
        {
            var mono = familyName.StartsWith("Courier", StringComparison.OrdinalIgnoreCase);
            return new FontResolverInfo((mono ? "mono" : "sans") + (isBold ? "-bold" : string.Empty));
        }

        public byte[] GetFont(string faceName)
        {
            var bold = faceName.EndsWith("-bold");
            var candidates = faceName.StartsWith("mono")
                ? new[] { bold ? "LiberationMono-Bold.ttf" : "LiberationMono-Regular.ttf", bold ? "DejaVuSansMono-Bold.ttf" : "DejaVuSansMono.ttf" }
                : new[] { bold ? "LiberationSans-Bold.ttf" : "LiberationSans-Regular.ttf", bold ? "DejaVuSans-Bold.ttf" : "DejaVuSans.ttf" };
            var files = FontFolders.Where(Directory.Exists)
                .SelectMany(folder => Directory.EnumerateFiles(folder, "*.ttf", SearchOption.AllDirectories)).ToList();
            foreach (var candidate in candidates)
            {
                var file = files.FirstOrDefault(f => Path.GetFileName(f) == candidate);
                if (file != null)
                {
                    return File.ReadAllBytes(file);
                }
            }
            throw new FileNotFoundException("No TrueType font for " + faceName + " (install fonts-liberation or fonts-dejavu-core).");
        }
    }
}
