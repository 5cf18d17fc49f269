// Stand-in for Xamarin.Forms: bindings (Binding with paths incl. indexers like "[Key]", MultiBinding), converters and the
// expressions that keep a target property and its source in step (INotifyPropertyChanged, both ways for TwoWay).
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;
using System.Text;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms
{
    public enum BindingMode
    {
        Default,
        TwoWay,
        OneWay,
        OneWayToSource,
        OneTime
    }

    public interface IValueConverter
    {
        object Convert(object value, Type targetType, object parameter, CultureInfo culture);

        object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture);
    }

    public interface IMultiValueConverter
    {
        object Convert(object[] values, Type targetType, object parameter, CultureInfo culture);

        object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture);
    }

    public abstract class BindingBase
    {
        public BindingMode Mode { get; set; } = BindingMode.Default;

        public string StringFormat { get; set; }

        public object TargetNullValue { get; set; }

        public object FallbackValue { get; set; }

        internal abstract BindingExpressionBase CreateExpression(BindableObject target, BindableProperty property, int layer);

        internal BindingMode GetRealizedMode(BindableProperty property)
        {
            return Mode != BindingMode.Default ? Mode : property.DefaultBindingMode;
        }
    }

    public sealed class Binding : BindingBase
    {
        public const string SelfPath = ".";

        public Binding()
        {
        }

        public Binding(string path, BindingMode mode = BindingMode.Default, IValueConverter converter = null, object converterParameter = null,
            string stringFormat = null, object source = null)
        {
            Path = path;
            Mode = mode;
            Converter = converter;
            ConverterParameter = converterParameter;
            StringFormat = stringFormat;
            Source = source;
        }

        public string Path { get; set; }

        public IValueConverter Converter { get; set; }

        public object ConverterParameter { get; set; }

        public object Source { get; set; }

        public string UpdateSourceEventName { get; set; }

        internal override BindingExpressionBase CreateExpression(BindableObject target, BindableProperty property, int layer)
        {
            return new BindingExpression(this, target, property, layer);
        }

        public override string ToString() => $"{{Binding {Path}}}";
    }

    public sealed class MultiBinding : BindingBase
    {
        public IList<BindingBase> Bindings { get; set; } = new List<BindingBase>();

        public IMultiValueConverter Converter { get; set; }

        public object ConverterParameter { get; set; }

        internal override BindingExpressionBase CreateExpression(BindableObject target, BindableProperty property, int layer)
        {
            return new MultiBindingExpression(this, target, property, layer);
        }
    }

    internal abstract class BindingExpressionBase
    {
        protected BindingExpressionBase(BindingBase binding, BindableObject target, BindableProperty property, int layer)
        {
            Target = target;
            Property = property;
            Layer = layer;
            Mode = binding.GetRealizedMode(property);
        }

        public BindableObject Target { get; }

        public BindableProperty Property { get; }

        public int Layer { get; }

        public BindingMode Mode { get; }

        /// <summary>Attaches to a new context (the target's BindingContext; ignored when the binding has its own Source).</summary>
        public abstract void Apply(object context);

        public abstract void Unapply();

        /// <summary>The target property was changed by something other than this binding.</summary>
        public virtual void TargetChanged()
        {
        }

        protected void SetTarget(object value)
        {
            if (value == BindableProperty.UnsetValue || !ValueConverter.TryConvert(ref value, Property.ReturnType, true))
            {
                value = Property.GetDefaultValue(Target);
            }
            Target.SetValueCore(Property, value, Layer, BindableObject.SetFlags.FromBinding);
        }

        protected static void RunOnMainThread(Action action)
        {
            if (MainLoop.IsAttached && !MainLoop.IsMainThread)
            {
                MainLoop.Post(action);
            }
            else
            {
                action();
            }
        }
    }

    internal sealed class BindingExpression : BindingExpressionBase
    {
        private static readonly ConcurrentDictionary<(Type, string), PropertyInfo> s_properties = new ConcurrentDictionary<(Type, string), PropertyInfo>();

        private readonly Binding _binding;
        private readonly PathPart[] _parts;
        private readonly object[] _objects;
        private readonly PropertyListener[] _listeners;
        private bool _applied;

        public BindingExpression(Binding binding, BindableObject target, BindableProperty property, int layer)
            : base(binding, target, property, layer)
        {
            _binding = binding;
            _parts = PathPart.Parse(binding.Path);
            _objects = new object[_parts.Length];
            _listeners = new PropertyListener[_parts.Length];
        }

        public override void Apply(object context)
        {
            Unsubscribe(0);
            _applied = true;
            _objects[0] = _binding.Source ?? context;
            Resolve(0);
            if (Mode == BindingMode.OneWayToSource)
            {
                PushToSource();
            }
            else
            {
                PushToTarget();
            }
        }

        public override void Unapply()
        {
            _applied = false;
            Unsubscribe(0);
            Array.Clear(_objects, 0, _objects.Length);
        }

        public override void TargetChanged()
        {
            if (_applied && (Mode == BindingMode.TwoWay || Mode == BindingMode.OneWayToSource))
            {
                PushToSource();
            }
        }

        internal void SourceChanged(int index, string propertyName)
        {
            if (!_applied || !_parts[index].Matches(propertyName))
            {
                return;
            }
            RunOnMainThread(() =>
            {
                if (!_applied)
                {
                    return;
                }
                Unsubscribe(index + 1);
                Resolve(index);
                if (Mode == BindingMode.OneWay || Mode == BindingMode.TwoWay)
                {
                    PushToTarget();
                }
            });
        }

        private void Resolve(int start)
        {
            for (int i = start; i < _parts.Length; i++)
            {
                object obj = _objects[i];
                if (obj == null)
                {
                    break;
                }
                if (Mode != BindingMode.OneTime && _listeners[i] == null && obj is INotifyPropertyChanged npc)
                {
                    _listeners[i] = new PropertyListener(this, npc, i);
                }
                if (i + 1 < _parts.Length)
                {
                    _objects[i + 1] = TryGetPartValue(obj, _parts[i], out object next) ? next : null;
                }
            }
        }

        private void Unsubscribe(int start)
        {
            for (int i = start; i < _listeners.Length; i++)
            {
                _listeners[i]?.Detach();
                _listeners[i] = null;
                if (i > 0)
                {
                    _objects[i] = null;
                }
            }
        }

        private void PushToTarget()
        {
            int last = _parts.Length - 1;
            object host = _objects[last];
            object value;
            if (host == null || !TryGetPartValue(host, _parts[last], out value))
            {
                SetTarget(_binding.FallbackValue ?? Property.GetDefaultValue(Target));
                return;
            }
            if (_binding.Converter != null)
            {
                value = _binding.Converter.Convert(value, Property.ReturnType, _binding.ConverterParameter, CultureInfo.CurrentUICulture);
            }
            if (value == null && _binding.TargetNullValue != null)
            {
                value = _binding.TargetNullValue;
            }
            if (_binding.StringFormat != null && value != BindableProperty.UnsetValue)
            {
                value = string.Format(CultureInfo.CurrentCulture, _binding.StringFormat, value);
            }
            if (value == BindableProperty.UnsetValue)
            {
                value = _binding.FallbackValue ?? Property.GetDefaultValue(Target);
            }
            SetTarget(value);
        }

        private void PushToSource()
        {
            int last = _parts.Length - 1;
            object host = _objects[last];
            PathPart part = _parts[last];
            if (host == null || part.IsSelf)
            {
                return;
            }
            object value = Target.GetValue(Property);
            Type sourceType = GetPartType(host, part);
            if (_binding.Converter != null)
            {
                value = _binding.Converter.ConvertBack(value, sourceType, _binding.ConverterParameter, CultureInfo.CurrentUICulture);
            }
            if (value == BindableProperty.UnsetValue || !ValueConverter.TryConvert(ref value, sourceType, true))
            {
                return;
            }
            SetPartValue(host, part, value);
        }

        private static PropertyInfo FindProperty(Type type, string name)
        {
            return s_properties.GetOrAdd((type, name), key =>
            {
                PropertyInfo found = null;
                foreach (PropertyInfo p in key.Item1.GetProperties(BindingFlags.Public | BindingFlags.Instance))
                {
                    if (p.Name == key.Item2 && p.GetIndexParameters().Length == 0
                        && (found == null || found.DeclaringType.IsAssignableFrom(p.DeclaringType)))
                    {
                        found = p;
                    }
                }
                return found;
            });
        }

        private static PropertyInfo FindIndexer(Type type, string arg, out object index)
        {
            PropertyInfo best = null;
            index = null;
            foreach (PropertyInfo p in type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                ParameterInfo[] parameters = p.GetIndexParameters();
                if (parameters.Length != 1)
                {
                    continue;
                }
                Type pt = parameters[0].ParameterType;
                if (pt == typeof(string))
                {
                    index = arg;
                    return p;
                }
                if (best == null && (pt == typeof(int) && int.TryParse(arg, NumberStyles.Integer, CultureInfo.InvariantCulture, out _) || pt == typeof(object)))
                {
                    best = p;
                }
            }
            if (best != null)
            {
                Type pt = best.GetIndexParameters()[0].ParameterType;
                index = pt == typeof(int) ? (object)int.Parse(arg, CultureInfo.InvariantCulture) : arg;
            }
            return best;
        }

        private static bool TryGetPartValue(object obj, PathPart part, out object value)
        {
            value = null;
            if (part.IsSelf)
            {
                value = obj;
                return true;
            }
            try
            {
                if (part.IsIndexer)
                {
                    if (obj is Array array && int.TryParse(part.Index, out int ai))
                    {
                        value = ai >= 0 && ai < array.Length ? array.GetValue(ai) : null;
                        return ai >= 0 && ai < array.Length;
                    }
                    PropertyInfo indexer = FindIndexer(obj.GetType(), part.Index, out object index);
                    if (indexer == null)
                    {
                        if (obj is IList list && int.TryParse(part.Index, out int li) && li >= 0 && li < list.Count)
                        {
                            value = list[li];
                            return true;
                        }
                        return false;
                    }
                    value = indexer.GetValue(obj, new[] { index });
                    return true;
                }
                PropertyInfo property = FindProperty(obj.GetType(), part.Name);
                if (property == null || property.GetMethod == null || !property.GetMethod.IsPublic)
                {
                    return false;
                }
                value = property.GetValue(obj);
                return true;
            }
            catch (TargetInvocationException e) when (e.InnerException is ArgumentOutOfRangeException || e.InnerException is KeyNotFoundException)
            {
                return false;
            }
        }

        private static Type GetPartType(object obj, PathPart part)
        {
            if (part.IsIndexer)
            {
                return FindIndexer(obj.GetType(), part.Index, out _)?.PropertyType ?? typeof(object);
            }
            return FindProperty(obj.GetType(), part.Name)?.PropertyType ?? typeof(object);
        }

        private static void SetPartValue(object obj, PathPart part, object value)
        {
            if (part.IsIndexer)
            {
                PropertyInfo indexer = FindIndexer(obj.GetType(), part.Index, out object index);
                if (indexer != null && indexer.SetMethod != null && indexer.SetMethod.IsPublic)
                {
                    indexer.SetValue(obj, value, new[] { index });
                }
                return;
            }
            PropertyInfo property = FindProperty(obj.GetType(), part.Name);
            if (property != null && property.SetMethod != null && property.SetMethod.IsPublic)
            {
                property.SetValue(obj, value);
            }
        }

        private sealed class PropertyListener
        {
            private readonly WeakReference<BindingExpression> _owner;
            private readonly INotifyPropertyChanged _source;
            private readonly int _index;

            public PropertyListener(BindingExpression owner, INotifyPropertyChanged source, int index)
            {
                _owner = new WeakReference<BindingExpression>(owner);
                _source = source;
                _index = index;
                _source.PropertyChanged += OnPropertyChanged;
            }

            public void Detach() => _source.PropertyChanged -= OnPropertyChanged;

            private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
            {
                if (_owner.TryGetTarget(out BindingExpression owner))
                {
                    owner.SourceChanged(_index, e.PropertyName);
                }
                else
                {
                    Detach();
                }
            }
        }

        private sealed class PathPart
        {
            private static readonly PathPart Self = new PathPart { IsSelf = true };

            public string Name { get; private set; }

            public string Index { get; private set; }

            public bool IsIndexer => Index != null;

            public bool IsSelf { get; private set; }

            public bool Matches(string propertyName)
            {
                if (string.IsNullOrEmpty(propertyName) || IsSelf)
                {
                    return true;
                }
                if (IsIndexer)
                {
                    return propertyName == "Item" || propertyName == "Item[]" || propertyName == "Item[" + Index + "]"
                        || propertyName == "[" + Index + "]" || propertyName == Index;
                }
                return propertyName == Name;
            }

            public static PathPart[] Parse(string path)
            {
                path = path?.Trim();
                if (string.IsNullOrEmpty(path) || path == Binding.SelfPath)
                {
                    return new[] { Self };
                }
                var parts = new List<PathPart>();
                var name = new StringBuilder();
                for (int i = 0; i < path.Length; i++)
                {
                    char c = path[i];
                    if (c == '.')
                    {
                        Flush(parts, name);
                    }
                    else if (c == '[')
                    {
                        Flush(parts, name);
                        int end = path.IndexOf(']', i + 1);
                        if (end < 0)
                        {
                            throw new ArgumentException($"Binding path \"{path}\": missing ']'");
                        }
                        parts.Add(new PathPart { Index = path.Substring(i + 1, end - i - 1) });
                        i = end;
                    }
                    else
                    {
                        name.Append(c);
                    }
                }
                Flush(parts, name);
                return parts.Count == 0 ? new[] { Self } : parts.ToArray();
            }

            private static void Flush(List<PathPart> parts, StringBuilder name)
            {
                string text = name.ToString().Trim();
                name.Clear();
                if (text.Length > 0)
                {
                    parts.Add(new PathPart { Name = text });
                }
            }
        }
    }

    internal sealed class MultiBindingExpression : BindingExpressionBase
    {
        private readonly MultiBinding _binding;
        private readonly List<Proxy> _proxies = new List<Proxy>();

        public MultiBindingExpression(MultiBinding binding, BindableObject target, BindableProperty property, int layer)
            : base(binding, target, property, layer)
        {
            _binding = binding;
        }

        public override void Apply(object context)
        {
            Unapply();
            foreach (BindingBase child in _binding.Bindings)
            {
                var proxy = new Proxy();
                BindableObject.SetInheritedBindingContext(proxy, context);
                proxy.SetBinding(Proxy.ValueProperty, child);
                proxy.PropertyChanged += OnProxyChanged;
                _proxies.Add(proxy);
            }
            Update();
        }

        public override void Unapply()
        {
            foreach (Proxy proxy in _proxies)
            {
                proxy.PropertyChanged -= OnProxyChanged;
                proxy.RemoveBinding(Proxy.ValueProperty);
            }
            _proxies.Clear();
        }

        private void OnProxyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Value")
            {
                Update();
            }
        }

        private void Update()
        {
            var values = new object[_proxies.Count];
            for (int i = 0; i < values.Length; i++)
            {
                values[i] = _proxies[i].GetValue(Proxy.ValueProperty);
            }
            object value;
            if (_binding.Converter != null)
            {
                value = _binding.Converter.Convert(values, Property.ReturnType, _binding.ConverterParameter, CultureInfo.CurrentUICulture);
            }
            else if (_binding.StringFormat != null)
            {
                value = string.Format(CultureInfo.CurrentCulture, _binding.StringFormat, values);
            }
            else
            {
                value = values.Length > 0 ? values[0] : null;
            }
            SetTarget(value ?? _binding.TargetNullValue);
        }

        private sealed class Proxy : BindableObject
        {
            public static readonly BindableProperty ValueProperty = BindableProperty.Create("Value", typeof(object), typeof(Proxy));
        }
    }
}
