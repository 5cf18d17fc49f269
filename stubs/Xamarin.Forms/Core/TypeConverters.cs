// Stand-in for Xamarin.Forms: TypeConverter and the converters XAML uses to turn attribute strings into values.
using System;
using System.Globalization;

namespace Xamarin.Forms
{
    public abstract class TypeConverter
    {
        public virtual bool CanConvertFrom(Type sourceType) => sourceType == typeof(string);

        public virtual object ConvertFromInvariantString(string value)
        {
            throw new NotSupportedException($"{GetType().Name} cannot convert from a string.");
        }

        public virtual string ConvertToInvariantString(object value) => value?.ToString();
    }

    [AttributeUsage(AttributeTargets.All)]
    public sealed class TypeConverterAttribute : Attribute
    {
        public TypeConverterAttribute(string typeName)
        {
            ConverterTypeName = typeName;
        }

        public TypeConverterAttribute(Type type)
        {
            ConverterTypeName = type.AssemblyQualifiedName;
        }

        public string ConverterTypeName { get; }
    }

    public class ColorTypeConverter : TypeConverter
    {
        public override object ConvertFromInvariantString(string value)
        {
            if (value == null)
            {
                throw new InvalidOperationException("Cannot convert null into Xamarin.Forms.Color");
            }
            string s = value.Trim();
            if (s.StartsWith("#", StringComparison.Ordinal))
            {
                return Color.FromHex(s);
            }
            if (s.StartsWith("Color.", StringComparison.Ordinal))
            {
                s = s.Substring(6);
            }
            if (Color.TryFromName(s, out Color color))
            {
                return color;
            }
            throw new InvalidOperationException($"Cannot convert \"{value}\" into Xamarin.Forms.Color");
        }
    }

    public class ThicknessTypeConverter : TypeConverter
    {
        public override object ConvertFromInvariantString(string value)
        {
            if (value != null)
            {
                string[] parts = value.Split(',');
                var n = new double[parts.Length];
                bool ok = parts.Length == 1 || parts.Length == 2 || parts.Length == 4;
                for (int i = 0; ok && i < parts.Length; i++)
                {
                    ok = double.TryParse(parts[i], NumberStyles.Number, CultureInfo.InvariantCulture, out n[i]);
                }
                if (ok)
                {
                    switch (parts.Length)
                    {
                        case 1:
                            return new Thickness(n[0]);
                        case 2:
                            return new Thickness(n[0], n[1]);
                        default:
                            return new Thickness(n[0], n[1], n[2], n[3]);
                    }
                }
            }
            throw new InvalidOperationException($"Cannot convert \"{value}\" into Xamarin.Forms.Thickness");
        }
    }

    public class GridLengthTypeConverter : TypeConverter
    {
        public override object ConvertFromInvariantString(string value)
        {
            string s = value?.Trim();
            if (string.Equals(s, "auto", StringComparison.OrdinalIgnoreCase))
            {
                return GridLength.Auto;
            }
            if (s == "*")
            {
                return GridLength.Star;
            }
            if (s != null && s.EndsWith("*", StringComparison.Ordinal)
                && double.TryParse(s.Substring(0, s.Length - 1), NumberStyles.Number, CultureInfo.InvariantCulture, out double stars))
            {
                return new GridLength(stars, GridUnitType.Star);
            }
            if (double.TryParse(s, NumberStyles.Number, CultureInfo.InvariantCulture, out double length))
            {
                return new GridLength(length);
            }
            throw new FormatException($"Cannot convert \"{value}\" into Xamarin.Forms.GridLength");
        }
    }

    public class LayoutOptionsConverter : TypeConverter
    {
        public override object ConvertFromInvariantString(string value)
        {
            string s = value?.Trim() ?? "";
            if (s.StartsWith("LayoutOptions.", StringComparison.Ordinal))
            {
                s = s.Substring(14);
            }
            switch (s)
            {
                case "Start": return LayoutOptions.Start;
                case "Center": return LayoutOptions.Center;
                case "End": return LayoutOptions.End;
                case "Fill": return LayoutOptions.Fill;
                case "StartAndExpand": return LayoutOptions.StartAndExpand;
                case "CenterAndExpand": return LayoutOptions.CenterAndExpand;
                case "EndAndExpand": return LayoutOptions.EndAndExpand;
                case "FillAndExpand": return LayoutOptions.FillAndExpand;
            }
            throw new InvalidOperationException($"Cannot convert \"{value}\" into Xamarin.Forms.LayoutOptions");
        }
    }

    public sealed class ImageSourceConverter : TypeConverter
    {
        public override object ConvertFromInvariantString(string value)
        {
            if (value == null)
            {
                throw new InvalidOperationException("Cannot convert null into Xamarin.Forms.ImageSource");
            }
            return Uri.TryCreate(value, UriKind.Absolute, out Uri uri) && uri.Scheme != "file"
                ? ImageSource.FromUri(uri)
                : ImageSource.FromFile(value);
        }
    }

    public class FontSizeConverter : TypeConverter
    {
        public override object ConvertFromInvariantString(string value)
        {
            if (double.TryParse(value, NumberStyles.Number, CultureInfo.InvariantCulture, out double size))
            {
                return size;
            }
            string s = value?.Trim() ?? "";
            if (s.StartsWith("NamedSize.", StringComparison.Ordinal))
            {
                s = s.Substring(10);
            }
            if (Enum.TryParse(s, true, out NamedSize named))
            {
                return Device.GetNamedSize(named, typeof(Label));
            }
            throw new InvalidOperationException($"Cannot convert \"{value}\" into System.Double");
        }
    }

    public class KeyboardTypeConverter : TypeConverter
    {
        public override object ConvertFromInvariantString(string value)
        {
            string s = value?.Trim() ?? "";
            if (s.StartsWith("Keyboard.", StringComparison.Ordinal))
            {
                s = s.Substring(9);
            }
            switch (s)
            {
                case "Default": return Keyboard.Default;
                case "Plain": return Keyboard.Plain;
                case "Text": return Keyboard.Text;
                case "Chat": return Keyboard.Chat;
                case "Email": return Keyboard.Email;
                case "Numeric": return Keyboard.Numeric;
                case "Telephone": return Keyboard.Telephone;
                case "Url": return Keyboard.Url;
            }
            throw new InvalidOperationException($"Cannot convert \"{value}\" into Xamarin.Forms.Keyboard");
        }
    }

    public class WebViewSourceTypeConverter : TypeConverter
    {
        public override object ConvertFromInvariantString(string value) => new UrlWebViewSource { Url = value };
    }

    public class PointTypeConverter : TypeConverter
    {
        public override object ConvertFromInvariantString(string value)
        {
            string[] parts = value?.Split(',');
            if (parts != null && parts.Length == 2
                && double.TryParse(parts[0], NumberStyles.Number, CultureInfo.InvariantCulture, out double x)
                && double.TryParse(parts[1], NumberStyles.Number, CultureInfo.InvariantCulture, out double y))
            {
                return new Point(x, y);
            }
            throw new InvalidOperationException($"Cannot convert \"{value}\" into Xamarin.Forms.Point");
        }
    }

    public class RectangleTypeConverter : TypeConverter
    {
        public override object ConvertFromInvariantString(string value)
        {
            string[] parts = value?.Split(',');
            var n = new double[4];
            if (parts != null && parts.Length == 4)
            {
                bool ok = true;
                for (int i = 0; i < 4 && ok; i++)
                {
                    ok = double.TryParse(parts[i], NumberStyles.Number, CultureInfo.InvariantCulture, out n[i]);
                }
                if (ok)
                {
                    return new Rectangle(n[0], n[1], n[2], n[3]);
                }
            }
            throw new InvalidOperationException($"Cannot convert \"{value}\" into Xamarin.Forms.Rectangle");
        }
    }

    public class UriTypeConverter : TypeConverter
    {
        public override object ConvertFromInvariantString(string value)
        {
            return string.IsNullOrWhiteSpace(value) ? null : new Uri(value, UriKind.RelativeOrAbsolute);
        }
    }

    /// <summary>Names a bindable property in XAML ("Text", "Grid.Row"); the XAML loader resolves it against the Style's TargetType.</summary>
    public sealed class BindablePropertyConverter : TypeConverter
    {
    }
}
