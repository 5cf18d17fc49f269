// Stand-in for Xamarin.Forms: the XAML markup extensions ({Binding}, {StaticResource} — a missing key is an error —,
// {DynamicResource}, {x:Reference}, {x:Static}, {x:Type}, {x:Null}, {OnPlatform} with Android as the platform, {OnIdiom}
// with Phone as the idiom) and OnPlatform<T>/OnIdiom<T> elements.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms.Xaml
{
    [ContentProperty("Path")]
    public sealed class BindingExtension : IMarkupExtension<BindingBase>
    {
        public string Path { get; set; } = Binding.SelfPath;

        public BindingMode Mode { get; set; } = BindingMode.Default;

        public IValueConverter Converter { get; set; }

        public object ConverterParameter { get; set; }

        public string StringFormat { get; set; }

        public object Source { get; set; }

        public string UpdateSourceEventName { get; set; }

        public object TargetNullValue { get; set; }

        public object FallbackValue { get; set; }

        BindingBase IMarkupExtension<BindingBase>.ProvideValue(IServiceProvider serviceProvider)
        {
            return new Binding(Path, Mode, Converter, ConverterParameter, StringFormat, Source)
            {
                UpdateSourceEventName = UpdateSourceEventName,
                TargetNullValue = TargetNullValue,
                FallbackValue = FallbackValue
            };
        }

        object IMarkupExtension.ProvideValue(IServiceProvider serviceProvider) => ((IMarkupExtension<BindingBase>)this).ProvideValue(serviceProvider);
    }

    [ContentProperty("Key")]
    public sealed class StaticResourceExtension : IMarkupExtension
    {
        public string Key { get; set; }

        public object ProvideValue(IServiceProvider serviceProvider)
        {
            if (Key == null)
            {
                throw new XamlParseException("you must specify a key in {StaticResource}");
            }
            var target = serviceProvider?.GetService(typeof(IProvideValueTarget)) as IProvideValueTarget;
            if (target is IProvideParentValues parents)
            {
                foreach (object parent in parents.ParentObjects)
                {
                    ResourceDictionary resources = parent as ResourceDictionary;
                    if (resources == null && parent is IResourcesProvider provider && provider.IsResourcesCreated)
                    {
                        resources = provider.Resources;
                    }
                    if (resources != null && resources.TryGetValue(Key, out object found))
                    {
                        return found;
                    }
                }
            }
            if (target?.TargetObject is Element element && element.TryFindResource(Key, out object value))
            {
                return value;
            }
            ResourceDictionary application = Application.Current?.ResourcesOrNull;
            if (application != null && application.TryGetValue(Key, out value))
            {
                return value;
            }
            throw new XamlParseException($"StaticResource not found for key {Key}", (serviceProvider?.GetService(typeof(IXmlLineInfoProvider)) as IXmlLineInfoProvider)?.XmlLineInfo);
        }
    }

    [ContentProperty("Key")]
    public sealed class DynamicResourceExtension : IMarkupExtension<DynamicResource>
    {
        public string Key { get; set; }

        public DynamicResource ProvideValue(IServiceProvider serviceProvider)
        {
            if (Key == null)
            {
                throw new XamlParseException("DynamicResource markup require a key");
            }
            return new DynamicResource(Key);
        }

        object IMarkupExtension.ProvideValue(IServiceProvider serviceProvider) => ProvideValue(serviceProvider);
    }

    [ContentProperty("Name")]
    public class ReferenceExtension : IMarkupExtension
    {
        public string Name { get; set; }

        public object ProvideValue(IServiceProvider serviceProvider)
        {
            var references = serviceProvider?.GetService(typeof(IReferenceProvider)) as IReferenceProvider;
            object found = references?.FindByName(Name);
            if (found == null)
            {
                throw new UnresolvedReferenceException($"Can not find the object referenced by `{Name}`", (serviceProvider?.GetService(typeof(IXmlLineInfoProvider)) as IXmlLineInfoProvider)?.XmlLineInfo);
            }
            return found;
        }
    }

    /// <summary>x:Reference to a name not (yet) registered; the loader retries once the document is built.</summary>
    internal sealed class UnresolvedReferenceException : XamlParseException
    {
        public UnresolvedReferenceException(string message, System.Xml.IXmlLineInfo lineInfo)
            : base(message, lineInfo)
        {
        }
    }

    [ContentProperty("Member")]
    public class StaticExtension : IMarkupExtension
    {
        public string Member { get; set; }

        public object ProvideValue(IServiceProvider serviceProvider)
        {
            if (string.IsNullOrEmpty(Member) || !Member.Contains("."))
            {
                throw new XamlParseException("Syntax for x:Static is [Member=][prefix:]typeName.staticMemberName");
            }
            var resolver = (IXamlTypeResolver)serviceProvider?.GetService(typeof(IXamlTypeResolver));
            int dot = Member.LastIndexOf('.');
            Type type = resolver?.Resolve(Member.Substring(0, dot), serviceProvider)
                ?? throw new XamlParseException($"Can not resolve the type of {Member}");
            string name = Member.Substring(dot + 1);
            FieldInfo field = type.GetField(name, BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy);
            if (field != null)
            {
                return field.GetValue(null);
            }
            PropertyInfo property = type.GetProperty(name, BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy);
            if (property != null)
            {
                return property.GetValue(null);
            }
            throw new XamlParseException($"No static member found for {Member}");
        }
    }

    [ContentProperty("TypeName")]
    public class TypeExtension : IMarkupExtension<Type>
    {
        public string TypeName { get; set; }

        public Type ProvideValue(IServiceProvider serviceProvider)
        {
            var resolver = (IXamlTypeResolver)serviceProvider?.GetService(typeof(IXamlTypeResolver));
            return resolver?.Resolve(TypeName, serviceProvider) ?? throw new XamlParseException($"Can not resolve type {TypeName}");
        }

        object IMarkupExtension.ProvideValue(IServiceProvider serviceProvider) => ProvideValue(serviceProvider);
    }

    public class NullExtension : IMarkupExtension
    {
        public object ProvideValue(IServiceProvider serviceProvider) => null;
    }

    /// <summary>Picks the Android value (else Default, else the property's default) and converts it to the target property's type.</summary>
    [ContentProperty("Default")]
    public class OnPlatformExtension : IMarkupExtension
    {
        public object Default { get; set; }

        public object Android { get; set; }

        public object iOS { get; set; }

        public object GTK { get; set; }

        public object macOS { get; set; }

        public object Tizen { get; set; }

        public object UWP { get; set; }

        public object WPF { get; set; }

        public IValueConverter Converter { get; set; }

        public object ConverterParameter { get; set; }

        public object ProvideValue(IServiceProvider serviceProvider)
        {
            return PlatformValues.Provide(Android ?? Default, Android != null || Default != null, Converter, ConverterParameter, serviceProvider);
        }
    }

    /// <summary>Picks the Phone value (else Default) and converts it to the target property's type.</summary>
    [ContentProperty("Default")]
    public class OnIdiomExtension : IMarkupExtension
    {
        public object Default { get; set; }

        public object Phone { get; set; }

        public object Tablet { get; set; }

        public object Desktop { get; set; }

        public object TV { get; set; }

        public object Watch { get; set; }

        public IValueConverter Converter { get; set; }

        public object ConverterParameter { get; set; }

        public object ProvideValue(IServiceProvider serviceProvider)
        {
            return PlatformValues.Provide(Phone ?? Default, Phone != null || Default != null, Converter, ConverterParameter, serviceProvider);
        }
    }

    internal static class PlatformValues
    {
        public static object Provide(object value, bool hasValue, IValueConverter converter, object parameter, IServiceProvider serviceProvider)
        {
            var target = serviceProvider?.GetService(typeof(IProvideValueTarget)) as IProvideValueTarget;
            Type type = typeof(object);
            MemberInfo member = null;
            BindableProperty bindable = target?.TargetProperty as BindableProperty;
            if (bindable != null)
            {
                type = bindable.ReturnType;
                member = target.TargetObject == null ? null : XamlLoader.FindClrProperty(target.TargetObject.GetType(), bindable.PropertyName);
            }
            else if (target?.TargetProperty is PropertyInfo property)
            {
                type = property.PropertyType;
                member = property;
            }
            if (!hasValue)
            {
                if (bindable != null)
                {
                    return bindable.GetDefaultValue(target.TargetObject as BindableObject);
                }
                return type.IsValueType ? Activator.CreateInstance(type) : null;
            }
            if (converter != null)
            {
                return converter.Convert(value, type, parameter, CultureInfo.CurrentUICulture);
            }
            if (value is string text && type != typeof(string) && type != typeof(object))
            {
                return TypeConversion.ConvertFromString(text, type, member);
            }
            return value;
        }
    }
}

namespace Xamarin.Forms
{
    [ContentProperty("Value")]
    public class On
    {
        [TypeConverter(typeof(ListStringTypeConverter))]
        public IList<string> Platform { get; set; }

        public object Value { get; set; }
    }

    public class ListStringTypeConverter : TypeConverter
    {
        public override object ConvertFromInvariantString(string value)
        {
            var list = new List<string>();
            foreach (string part in (value ?? "").Split(','))
            {
                if (part.Trim().Length > 0)
                {
                    list.Add(part.Trim());
                }
            }
            return list;
        }
    }

    /// <summary>A value per platform; converts implicitly to T with the Android value (else Default).</summary>
    [ContentProperty("Platforms")]
    public class OnPlatform<T>
    {
        private T _default;
        private bool _hasDefault;
        private T _android;
        private bool _hasAndroid;

        public OnPlatform()
        {
            Platforms = new List<On>();
        }

        public T Default
        {
            get => _default;
            set
            {
                _default = value;
                _hasDefault = true;
            }
        }

        public T Android
        {
            get => _android;
            set
            {
                _android = value;
                _hasAndroid = true;
            }
        }

        public T iOS { get; set; }

        public IList<On> Platforms { get; }

        public static implicit operator T(OnPlatform<T> onPlatform)
        {
            foreach (On on in onPlatform.Platforms)
            {
                if (on.Platform != null && on.Platform.Contains(Device.RuntimePlatform))
                {
                    return ConvertValue(on.Value);
                }
            }
            if (onPlatform._hasAndroid)
            {
                return onPlatform._android;
            }
            return onPlatform._hasDefault ? onPlatform._default : default(T);
        }

        internal static T ConvertValue(object value)
        {
            if (value is T typed)
            {
                return typed;
            }
            if (value is string text)
            {
                return (T)TypeConversion.ConvertFromString(text, typeof(T), null);
            }
            object converted = value;
            return ValueConverter.TryConvert(ref converted, typeof(T), true) ? (T)converted : default(T);
        }
    }

    /// <summary>A value per idiom; converts implicitly to T with the Phone value (else Default).</summary>
    public class OnIdiom<T>
    {
        private T _phone;
        private bool _hasPhone;

        public T Phone
        {
            get => _phone;
            set
            {
                _phone = value;
                _hasPhone = true;
            }
        }

        public T Tablet { get; set; }

        public T Desktop { get; set; }

        public T Default { get; set; }

        public static implicit operator T(OnIdiom<T> onIdiom) => onIdiom._hasPhone ? onIdiom._phone : onIdiom.Default;
    }
}
