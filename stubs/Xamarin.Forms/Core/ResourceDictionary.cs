// Stand-in for Xamarin.Forms: ResourceDictionary (keyed resources, implicit styles keyed by their TargetType,
// merged dictionaries, and Source= loading another XAML resource dictionary).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Reflection;

namespace Xamarin.Forms
{
    public class ResourceDictionary : IDictionary<string, object>
    {
        private readonly Dictionary<string, object> _inner = new Dictionary<string, object>();
        private ObservableCollection<ResourceDictionary> _merged;
        private ResourceDictionary _sourceInstance;
        private Uri _source;

        /// <summary>Raised when resources visible through this dictionary change (keys; null means any).</summary>
        internal event Action<ICollection<string>> ValuesChanged;

        public ICollection<ResourceDictionary> MergedDictionaries
        {
            get
            {
                if (_merged == null)
                {
                    _merged = new ObservableCollection<ResourceDictionary>();
                    _merged.CollectionChanged += OnMergedChanged;
                }
                return _merged;
            }
        }

        /// <summary>The XAML resource dictionary merged into this one ("Themes/X.xaml" relative to the including XAML, "/X.xaml" from the project root).</summary>
        [TypeConverter(typeof(UriTypeConverter))]
        public Uri Source
        {
            get => _source;
            set
            {
                if (value == null)
                {
                    return;
                }
                SetAndLoadSource(value, value.OriginalString, Assembly.GetCallingAssembly(), null);
            }
        }

        /// <summary>Loads the dictionary at <paramref name="resourcePath"/> (an embedded .xaml of <paramref name="assembly"/>) and merges it in.</summary>
        public void SetAndLoadSource(Uri value, string resourcePath, Assembly assembly, object lineInfo)
        {
            _source = value;
            ResourceDictionary loaded = Xaml.XamlLoader.LoadResourceDictionary(resourcePath, assembly);
            SetSourceInstance(loaded);
        }

        internal void SetSourceInstance(ResourceDictionary loaded)
        {
            if (_sourceInstance != null)
            {
                _sourceInstance.ValuesChanged -= OnInnerChanged;
            }
            _sourceInstance = loaded;
            if (loaded != null)
            {
                loaded.ValuesChanged += OnInnerChanged;
            }
            ValuesChanged?.Invoke(null);
        }

        public int Count => _inner.Count;

        public ICollection<string> Keys => _inner.Keys;

        public ICollection<object> Values => _inner.Values;

        bool ICollection<KeyValuePair<string, object>>.IsReadOnly => false;

        public object this[string index]
        {
            get
            {
                if (TryGetValue(index, out object value))
                {
                    return value;
                }
                throw new KeyNotFoundException($"The resource '{index}' is not present in the dictionary.");
            }
            set
            {
                _inner[index] = value;
                ValuesChanged?.Invoke(new[] { index });
            }
        }

        public void Add(string key, object value)
        {
            if (_inner.ContainsKey(key))
            {
                throw new ArgumentException($"A resource with the key '{key}' is already present in the ResourceDictionary.");
            }
            _inner.Add(key, value);
            ValuesChanged?.Invoke(new[] { key });
        }

        /// <summary>Adds an implicit style (applied to every element of its TargetType below this dictionary).</summary>
        public void Add(Style implicitStyle)
        {
            if (implicitStyle == null)
            {
                throw new ArgumentNullException(nameof(implicitStyle));
            }
            Add(implicitStyle.TargetType.FullName, implicitStyle);
        }

        public void Add(ResourceDictionary mergedResourceDictionary)
        {
            MergedDictionaries.Add(mergedResourceDictionary);
        }

        public void Clear()
        {
            _inner.Clear();
            ValuesChanged?.Invoke(null);
        }

        public bool ContainsKey(string key) => _inner.ContainsKey(key);

        public bool Remove(string key)
        {
            bool removed = _inner.Remove(key);
            if (removed)
            {
                ValuesChanged?.Invoke(new[] { key });
            }
            return removed;
        }

        /// <summary>Looks the key up here, then in the Source dictionary, then in the merged dictionaries (last first).</summary>
        public bool TryGetValue(string key, out object value)
        {
            if (key != null)
            {
                if (_inner.TryGetValue(key, out value))
                {
                    return true;
                }
                if (_sourceInstance != null && _sourceInstance.TryGetValue(key, out value))
                {
                    return true;
                }
                if (_merged != null)
                {
                    for (int i = _merged.Count - 1; i >= 0; i--)
                    {
                        if (_merged[i] != null && _merged[i].TryGetValue(key, out value))
                        {
                            return true;
                        }
                    }
                }
            }
            value = null;
            return false;
        }

        public IEnumerator<KeyValuePair<string, object>> GetEnumerator() => _inner.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        void ICollection<KeyValuePair<string, object>>.Add(KeyValuePair<string, object> item) => Add(item.Key, item.Value);

        bool ICollection<KeyValuePair<string, object>>.Contains(KeyValuePair<string, object> item) => ((ICollection<KeyValuePair<string, object>>)_inner).Contains(item);

        void ICollection<KeyValuePair<string, object>>.CopyTo(KeyValuePair<string, object>[] array, int arrayIndex) => ((ICollection<KeyValuePair<string, object>>)_inner).CopyTo(array, arrayIndex);

        bool ICollection<KeyValuePair<string, object>>.Remove(KeyValuePair<string, object> item) => Remove(item.Key);

        private void OnMergedChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            foreach (ResourceDictionary old in e.OldItems?.OfType<ResourceDictionary>() ?? Enumerable.Empty<ResourceDictionary>())
            {
                old.ValuesChanged -= OnInnerChanged;
            }
            foreach (ResourceDictionary added in e.NewItems?.OfType<ResourceDictionary>() ?? Enumerable.Empty<ResourceDictionary>())
            {
                added.ValuesChanged += OnInnerChanged;
            }
            ValuesChanged?.Invoke(null);
        }

        private void OnInnerChanged(ICollection<string> keys) => ValuesChanged?.Invoke(keys);
    }
}
