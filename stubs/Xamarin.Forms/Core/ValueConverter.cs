// Stand-in for Xamarin.Forms: value conversions — for SetValue (numbers widen, implicit operators) and, leniently, for
// bindings and XAML (strings parsed through the type converters, anything to string).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;

namespace Xamarin.Forms
{
    internal static class ValueConverter
    {
        public static bool TryConvert(ref object value, Type target, bool lenient)
        {
            if (target == null || target == typeof(object))
            {
                return true;
            }
            if (value == null)
            {
                if (!target.IsValueType || Nullable.GetUnderlyingType(target) != null)
                {
                    return true;
                }
                if (lenient)
                {
                    value = Activator.CreateInstance(target);
                }
                return lenient;
            }
            if (target.IsInstanceOfType(value))
            {
                return true;
            }
            Type underlying = Nullable.GetUnderlyingType(target);
            if (underlying != null)
            {
                return TryConvert(ref value, underlying, lenient);
            }
            if (TryImplicit(ref value, target))
            {
                return true;
            }
            Type valueType = value.GetType();
            if (target.IsEnum)
            {
                if (IsNumber(valueType))
                {
                    value = Enum.ToObject(target, value);
                    return true;
                }
                if (lenient && value is string es)
                {
                    return TryFromString(es, target, ref value);
                }
                return false;
            }
            if (IsNumber(target) && (IsNumber(valueType) || valueType.IsEnum))
            {
                try
                {
                    value = System.Convert.ChangeType(valueType.IsEnum ? System.Convert.ChangeType(value, Enum.GetUnderlyingType(valueType)) : value,
                        target, CultureInfo.InvariantCulture);
                    return true;
                }
                catch (OverflowException)
                {
                    return false;
                }
            }
            if (!lenient)
            {
                return false;
            }
            if (target == typeof(string))
            {
                value = value is IFormattable f ? f.ToString(null, CultureInfo.CurrentCulture) : value.ToString();
                return true;
            }
            if (value is string s)
            {
                if (IsNumber(target) || target == typeof(bool))
                {
                    try
                    {
                        value = System.Convert.ChangeType(s, target, CultureInfo.CurrentCulture);
                        return true;
                    }
                    catch (FormatException)
                    {
                        return TryFromString(s, target, ref value);
                    }
                    catch (OverflowException)
                    {
                        return false;
                    }
                }
                return TryFromString(s, target, ref value);
            }
            if (value is IConvertible && typeof(IConvertible).IsAssignableFrom(target))
            {
                try
                {
                    value = System.Convert.ChangeType(value, target, CultureInfo.CurrentCulture);
                    return true;
                }
                catch (Exception e) when (e is InvalidCastException || e is FormatException || e is OverflowException)
                {
                    return false;
                }
            }
            return false;
        }

        private static bool TryFromString(string s, Type target, ref object value)
        {
            try
            {
                value = TypeConversion.ConvertFromString(s, target, null);
                return true;
            }
            catch (Exception e) when (e is FormatException || e is InvalidOperationException || e is ArgumentException || e is Xaml.XamlParseException)
            {
                return false;
            }
        }

        internal static bool IsNumber(Type t)
        {
            switch (Type.GetTypeCode(t))
            {
                case TypeCode.Byte:
                case TypeCode.SByte:
                case TypeCode.Int16:
                case TypeCode.UInt16:
                case TypeCode.Int32:
                case TypeCode.UInt32:
                case TypeCode.Int64:
                case TypeCode.UInt64:
                case TypeCode.Single:
                case TypeCode.Double:
                case TypeCode.Decimal:
                    return !t.IsEnum;
                default:
                    return false;
            }
        }

        internal static bool TryImplicit(ref object value, Type target)
        {
            Type valueType = value.GetType();
            MethodInfo op = FindImplicit(valueType, valueType, target) ?? FindImplicit(target, valueType, target);
            if (op == null)
            {
                return false;
            }
            value = op.Invoke(null, new[] { value });
            return true;
        }

        private static MethodInfo FindImplicit(Type owner, Type from, Type to)
        {
            for (Type t = owner; t != null && t != typeof(object); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Public | BindingFlags.Static | BindingFlags.DeclaredOnly))
                {
                    if (m.Name != "op_Implicit" || !to.IsAssignableFrom(m.ReturnType))
                    {
                        continue;
                    }
                    ParameterInfo[] ps = m.GetParameters();
                    if (ps.Length == 1 && ps[0].ParameterType.IsAssignableFrom(from))
                    {
                        return m;
                    }
                }
            }
            return null;
        }
    }

    /// <summary>String to value conversion as XAML does it (type converters, enums, numbers, named font sizes).</summary>
    internal static class TypeConversion
    {
        private static readonly Dictionary<Type, TypeConverter> s_known = new Dictionary<Type, TypeConverter>
        {
            { typeof(Color), new ColorTypeConverter() },
            { typeof(Thickness), new ThicknessTypeConverter() },
            { typeof(GridLength), new GridLengthTypeConverter() },
            { typeof(LayoutOptions), new LayoutOptionsConverter() },
            { typeof(ImageSource), new ImageSourceConverter() },
            { typeof(Keyboard), new KeyboardTypeConverter() },
            { typeof(WebViewSource), new WebViewSourceTypeConverter() },
            { typeof(Point), new PointTypeConverter() },
            { typeof(Rectangle), new RectangleTypeConverter() },
            { typeof(Uri), new UriTypeConverter() },
        };

        public static object ConvertFromString(string s, Type target, MemberInfo member)
        {
            object converter = GetConverter(member);
            if (converter != null)
            {
                return Use(converter, s);
            }
            if (target == typeof(string) || target == typeof(object))
            {
                return s;
            }
            Type underlying = Nullable.GetUnderlyingType(target);
            if (underlying != null)
            {
                return string.IsNullOrWhiteSpace(s) ? null : ConvertFromString(s, underlying, null);
            }
            if (target.IsEnum)
            {
                return ParseEnum(s, target);
            }
            if (target == typeof(bool))
            {
                return bool.Parse(s.Trim());
            }
            if (ValueConverter.IsNumber(target))
            {
                if (double.TryParse(s, NumberStyles.Number | NumberStyles.AllowExponent, CultureInfo.InvariantCulture, out double d))
                {
                    return System.Convert.ChangeType(d, target, CultureInfo.InvariantCulture);
                }
                if (Enum.TryParse(s.Trim(), true, out NamedSize named))
                {
                    return System.Convert.ChangeType(Device.GetNamedSize(named, typeof(Label)), target, CultureInfo.InvariantCulture);
                }
                throw new FormatException($"Cannot convert \"{s}\" into {target}");
            }
            if (target == typeof(char))
            {
                return s.Length > 0 ? s[0] : '\0';
            }
            if (target == typeof(TimeSpan))
            {
                return TimeSpan.Parse(s, CultureInfo.InvariantCulture);
            }
            if (target == typeof(DateTime))
            {
                return DateTime.Parse(s, CultureInfo.InvariantCulture);
            }
            for (Type t = target; t != null; t = t.BaseType)
            {
                if (s_known.TryGetValue(t, out TypeConverter known))
                {
                    return known.ConvertFromInvariantString(s);
                }
            }
            converter = GetConverter(target);
            if (converter != null)
            {
                return Use(converter, s);
            }
            object value = s;
            if (ValueConverter.TryImplicit(ref value, target))
            {
                return value;
            }
            MethodInfo parse = target.GetMethod("Parse", BindingFlags.Public | BindingFlags.Static, null, new[] { typeof(string) }, null);
            if (parse != null && target.IsAssignableFrom(parse.ReturnType))
            {
                return parse.Invoke(null, new object[] { s });
            }
            throw new InvalidOperationException($"Cannot convert \"{s}\" into {target}");
        }

        private static object ParseEnum(string s, Type target)
        {
            long bits = 0;
            foreach (string piece in s.Split(new[] { ',', '|' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string name = piece.Trim();
                if (name.Length == 0)
                {
                    continue;
                }
                object one = Enum.Parse(target, name, true);
                bits |= System.Convert.ToInt64(one, CultureInfo.InvariantCulture);
            }
            return Enum.ToObject(target, bits);
        }

        private static object GetConverter(MemberInfo member)
        {
            if (member == null)
            {
                return null;
            }
            foreach (object attribute in member.GetCustomAttributes(false))
            {
                Type converterType = null;
                if (attribute is TypeConverterAttribute xf)
                {
                    converterType = Type.GetType(xf.ConverterTypeName);
                }
                else if (attribute is System.ComponentModel.TypeConverterAttribute cm && !string.IsNullOrEmpty(cm.ConverterTypeName))
                {
                    converterType = Type.GetType(cm.ConverterTypeName);
                }
                if (converterType != null && converterType != typeof(BindablePropertyConverter))
                {
                    return Activator.CreateInstance(converterType);
                }
            }
            return null;
        }

        private static object Use(object converter, string s)
        {
            if (converter is TypeConverter xf)
            {
                return xf.ConvertFromInvariantString(s);
            }
            return ((System.ComponentModel.TypeConverter)converter).ConvertFromInvariantString(s);
        }
    }
}
