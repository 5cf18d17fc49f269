// Stand-in for Xamarin.Forms: value types and enums (Color, Thickness, GridLength, LayoutOptions, Font, Keyboard, ...).
using System;
using System.Diagnostics;
using System.Globalization;

namespace Xamarin.Forms
{
    [DebuggerDisplay("R={R}, G={G}, B={B}, A={A}")]
    [TypeConverter(typeof(ColorTypeConverter))]
    public readonly struct Color : IEquatable<Color>
    {
        private readonly bool _isSet;

        public Color(double r, double g, double b, double a)
        {
            R = Clamp(r);
            G = Clamp(g);
            B = Clamp(b);
            A = Clamp(a);
            _isSet = true;
        }

        public Color(double r, double g, double b)
            : this(r, g, b, 1)
        {
        }

        public Color(double value)
            : this(value, value, value, 1)
        {
        }

        public double R { get; }

        public double G { get; }

        public double B { get; }

        public double A { get; }

        public bool IsDefault => !_isSet;

        /// <summary>
        /// Default here is default(Color), so R, G, B and A all read 0. In Xamarin.Forms,
        /// Color.Default reports -1 for each component.
        /// </summary>
        public static Color Default => default(Color);

        public static Color Transparent => FromRgba(255, 255, 255, 0);

        public static Color Black => FromRgb(0, 0, 0);

        public static Color White => FromRgb(255, 255, 255);

        public static Color LightGray => FromRgb(211, 211, 211);

        public static Color Gray => FromRgb(128, 128, 128);

        public static Color DarkSlateGray => FromRgb(47, 79, 79);

        public static Color Red => FromRgb(255, 0, 0);

        public static Color Green => FromRgb(0, 128, 0);

        public static Color Blue => FromRgb(0, 0, 255);

        public static Color FromRgb(int r, int g, int b) => FromRgba(r, g, b, 255);

        public static Color FromRgb(double r, double g, double b) => new Color(r, g, b);

        public static Color FromRgba(int r, int g, int b, int a) => new Color(r / 255.0, g / 255.0, b / 255.0, a / 255.0);

        public static Color FromRgba(double r, double g, double b, double a) => new Color(r, g, b, a);

        public static Color FromHex(string hex)
        {
            if (hex == null)
            {
                return Default;
            }
            string h = hex.Trim().TrimStart('#');
            if (!uint.TryParse(h, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out uint v))
            {
                return Default;
            }
            switch (h.Length)
            {
                case 3:
                    return FromRgb((int)((v >> 8) & 0xF) * 17, (int)((v >> 4) & 0xF) * 17, (int)(v & 0xF) * 17);
                case 4:
                    return FromRgba((int)((v >> 8) & 0xF) * 17, (int)((v >> 4) & 0xF) * 17, (int)(v & 0xF) * 17, (int)((v >> 12) & 0xF) * 17);
                case 6:
                    return FromRgb((int)((v >> 16) & 0xFF), (int)((v >> 8) & 0xFF), (int)(v & 0xFF));
                case 8:
                    return FromRgba((int)((v >> 16) & 0xFF), (int)((v >> 8) & 0xFF), (int)(v & 0xFF), (int)((v >> 24) & 0xFF));
                default:
                    return Default;
            }
        }

        /// <summary>Named colours as in XAML ("Red", "LightGray", "Transparent", "Default").</summary>
        internal static bool TryFromName(string name, out Color color)
        {
            if (string.Equals(name, "Default", StringComparison.OrdinalIgnoreCase))
            {
                color = Default;
                return true;
            }
            System.Drawing.Color known = System.Drawing.Color.FromName(name);
            if (known.IsKnownColor)
            {
                color = FromRgba(known.R, known.G, known.B, known.A);
                return true;
            }
            color = Default;
            return false;
        }

        public string ToHex()
        {
            return IsDefault ? "" : $"#{Byte(A):X2}{Byte(R):X2}{Byte(G):X2}{Byte(B):X2}";
        }

        public bool Equals(Color other)
        {
            return _isSet == other._isSet && R == other.R && G == other.G && B == other.B && A == other.A;
        }

        public override bool Equals(object obj) => obj is Color other && Equals(other);

        public override int GetHashCode() => HashCode.Combine(_isSet, R, G, B, A);

        public static bool operator ==(Color a, Color b) => a.Equals(b);

        public static bool operator !=(Color a, Color b) => !a.Equals(b);

        /// <summary>
        /// This stub's text shows the hex form. Xamarin.Forms prints A, R, G and B followed by Hue,
        /// Saturation and Luminosity instead.
        /// </summary>
        public override string ToString() => IsDefault ? "[Color: Default]" : $"[Color: A={A}, R={R}, G={G}, B={B}, Hex={ToHex()}]";

        private static int Byte(double v) => (int)Math.Round(v * 255);

        private static double Clamp(double v) => v < 0 ? 0 : v > 1 ? 1 : v;
    }

    [DebuggerDisplay("Left={Left}, Top={Top}, Right={Right}, Bottom={Bottom}")]
    [TypeConverter(typeof(ThicknessTypeConverter))]
    public struct Thickness : IEquatable<Thickness>
    {
        public Thickness(double uniformSize)
            : this(uniformSize, uniformSize, uniformSize, uniformSize)
        {
        }

        public Thickness(double horizontalSize, double verticalSize)
            : this(horizontalSize, verticalSize, horizontalSize, verticalSize)
        {
        }

        public Thickness(double left, double top, double right, double bottom)
        {
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
        }

        public double Left { get; set; }

        public double Top { get; set; }

        public double Right { get; set; }

        public double Bottom { get; set; }

        public double HorizontalThickness => Left + Right;

        public double VerticalThickness => Top + Bottom;

        public static implicit operator Thickness(double uniformSize) => new Thickness(uniformSize);

        public bool Equals(Thickness other) => Left == other.Left && Top == other.Top && Right == other.Right && Bottom == other.Bottom;

        public override bool Equals(object obj) => obj is Thickness other && Equals(other);

        public override int GetHashCode() => HashCode.Combine(Left, Top, Right, Bottom);

        public static bool operator ==(Thickness a, Thickness b) => a.Equals(b);

        public static bool operator !=(Thickness a, Thickness b) => !a.Equals(b);

        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "{0},{1},{2},{3}", Left, Top, Right, Bottom);
    }

    public enum GridUnitType
    {
        Absolute,
        Star,
        Auto
    }

    [TypeConverter(typeof(GridLengthTypeConverter))]
    public struct GridLength : IEquatable<GridLength>
    {
        public static readonly GridLength Auto = new GridLength(1, GridUnitType.Auto);

        public static readonly GridLength Star = new GridLength(1, GridUnitType.Star);

        public GridLength(double value)
            : this(value, GridUnitType.Absolute)
        {
        }

        public GridLength(double value, GridUnitType type)
        {
            if (value < 0 || double.IsNaN(value))
            {
                throw new ArgumentException("value is less than 0 or is not a number", nameof(value));
            }
            Value = value;
            GridUnitType = type;
        }

        public double Value { get; }

        public GridUnitType GridUnitType { get; }

        public bool IsAbsolute => GridUnitType == GridUnitType.Absolute;

        public bool IsAuto => GridUnitType == GridUnitType.Auto;

        public bool IsStar => GridUnitType == GridUnitType.Star;

        public static implicit operator GridLength(double absoluteValue) => new GridLength(absoluteValue);

        public bool Equals(GridLength other) => Value == other.Value && GridUnitType == other.GridUnitType;

        public override bool Equals(object obj) => obj is GridLength other && Equals(other);

        public override int GetHashCode() => HashCode.Combine(Value, GridUnitType);

        public static bool operator ==(GridLength a, GridLength b) => a.Equals(b);

        public static bool operator !=(GridLength a, GridLength b) => !a.Equals(b);

        /// <summary>
        /// This stub gives "Auto", "2*" or "30". Xamarin.Forms joins the value and the unit type
        /// with a dot, as in "2.Star".
        /// </summary>
        public override string ToString() => IsAuto ? "Auto" : IsStar ? $"{Value.ToString(CultureInfo.InvariantCulture)}*" : Value.ToString(CultureInfo.InvariantCulture);
    }

    public enum LayoutAlignment
    {
        Start,
        Center,
        End,
        Fill
    }

    [TypeConverter(typeof(LayoutOptionsConverter))]
    public struct LayoutOptions : IEquatable<LayoutOptions>
    {
        public static readonly LayoutOptions Start = new LayoutOptions(LayoutAlignment.Start, false);
        public static readonly LayoutOptions Center = new LayoutOptions(LayoutAlignment.Center, false);
        public static readonly LayoutOptions End = new LayoutOptions(LayoutAlignment.End, false);
        public static readonly LayoutOptions Fill = new LayoutOptions(LayoutAlignment.Fill, false);
        public static readonly LayoutOptions StartAndExpand = new LayoutOptions(LayoutAlignment.Start, true);
        public static readonly LayoutOptions CenterAndExpand = new LayoutOptions(LayoutAlignment.Center, true);
        public static readonly LayoutOptions EndAndExpand = new LayoutOptions(LayoutAlignment.End, true);
        public static readonly LayoutOptions FillAndExpand = new LayoutOptions(LayoutAlignment.Fill, true);

        public LayoutOptions(LayoutAlignment alignment, bool expands)
        {
            Alignment = alignment;
            Expands = expands;
        }

        public LayoutAlignment Alignment { get; set; }

        public bool Expands { get; set; }

        public bool Equals(LayoutOptions other) => Alignment == other.Alignment && Expands == other.Expands;

        public override bool Equals(object obj) => obj is LayoutOptions other && Equals(other);

        public override int GetHashCode() => HashCode.Combine(Alignment, Expands);

        public override string ToString() => Alignment + (Expands ? "AndExpand" : "");
    }

    public enum NamedSize
    {
        Default,
        Micro,
        Small,
        Medium,
        Large,
        Body,
        Header,
        Title,
        Subtitle,
        Caption
    }

    [Flags]
    public enum FontAttributes
    {
        None = 0,
        Bold = 1,
        Italic = 2
    }

    public struct Font
    {
        public string FontFamily { get; private set; }

        public double FontSize { get; private set; }

        public NamedSize NamedSize { get; private set; }

        public FontAttributes FontAttributes { get; private set; }

        public static Font Default => default(Font);

        public static Font SystemFontOfSize(double size) => new Font { FontSize = size };

        public static Font SystemFontOfSize(NamedSize size) => new Font { NamedSize = size, FontSize = Device.GetNamedSize(size, typeof(Label)) };

        public static Font OfSize(string name, double size) => new Font { FontFamily = name, FontSize = size };
    }

    [Flags]
    public enum TextDecorations
    {
        None = 0,
        Underline = 1,
        Strikethrough = 2
    }

    public enum TextAlignment
    {
        Start,
        Center,
        End
    }

    public enum LineBreakMode
    {
        NoWrap,
        WordWrap,
        CharacterWrap,
        HeadTruncation,
        TailTruncation,
        MiddleTruncation
    }

    public enum StackOrientation
    {
        Vertical,
        Horizontal
    }

    public enum ScrollOrientation
    {
        Vertical,
        Horizontal,
        Both,
        Neither
    }

    public enum ScrollToPosition
    {
        MakeVisible,
        Start,
        Center,
        End
    }

    public enum Aspect
    {
        AspectFit,
        AspectFill,
        Fill
    }

    public enum SeparatorVisibility
    {
        Default,
        None
    }

    public enum ListViewSelectionMode
    {
        None,
        Single
    }

    public enum ToolbarItemOrder
    {
        Default,
        Primary,
        Secondary
    }

    public enum ReturnType
    {
        Default,
        Done,
        Go,
        Next,
        Search,
        Send
    }

    public enum EditorAutoSizeOption
    {
        Disabled,
        TextChanges
    }

    public enum MasterBehavior
    {
        Default,
        Popover,
        Split,
        SplitOnLandscape,
        SplitOnPortrait
    }

    [Flags]
    public enum SwipeDirection
    {
        Right = 1,
        Left = 2,
        Up = 4,
        Down = 8
    }

    public enum GestureStatus
    {
        Started,
        Running,
        Completed,
        Canceled
    }

    public enum TargetIdiom
    {
        Unsupported,
        Phone,
        Tablet,
        Desktop,
        TV,
        Watch
    }

    [TypeConverter(typeof(PointTypeConverter))]
    public struct Point
    {
        public Point(double x, double y)
        {
            X = x;
            Y = y;
        }

        public double X { get; set; }

        public double Y { get; set; }

        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "{{X={0} Y={1}}}", X, Y);
    }

    /// <summary>
    /// Size in this stub has no ToString override, so it prints its type name. Xamarin.Forms gives
    /// "{Width=.. Height=..}".
    /// </summary>
    public struct Size
    {
        public Size(double width, double height)
        {
            Width = width;
            Height = height;
        }

        public double Width { get; set; }

        public double Height { get; set; }
    }

    [TypeConverter(typeof(RectangleTypeConverter))]
    public struct Rectangle
    {
        public Rectangle(double x, double y, double width, double height)
        {
            X = x;
            Y = y;
            Width = width;
            Height = height;
        }

        public double X { get; set; }

        public double Y { get; set; }

        public double Width { get; set; }

        public double Height { get; set; }

        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "{{X={0} Y={1} Width={2} Height={3}}}", X, Y, Width, Height);
    }

    [TypeConverter(typeof(KeyboardTypeConverter))]
    public class Keyboard
    {
        private readonly string _name;

        internal Keyboard(string name)
        {
            _name = name;
        }

        public static Keyboard Default { get; } = new Keyboard("Default");

        public static Keyboard Plain { get; } = new Keyboard("Plain");

        public static Keyboard Text { get; } = new Keyboard("Text");

        public static Keyboard Chat { get; } = new Keyboard("Chat");

        public static Keyboard Email { get; } = new Keyboard("Email");

        public static Keyboard Numeric { get; } = new Keyboard("Numeric");

        public static Keyboard Telephone { get; } = new Keyboard("Telephone");

        public static Keyboard Url { get; } = new Keyboard("Url");

        public override string ToString() => _name;
    }

    public class Easing
    {
        private readonly Func<double, double> _function;

        public Easing(Func<double, double> easingFunc)
        {
            _function = easingFunc ?? throw new ArgumentNullException(nameof(easingFunc));
        }

        public static readonly Easing Linear = new Easing(x => x);

        public double Ease(double v) => _function(v);
    }
}
