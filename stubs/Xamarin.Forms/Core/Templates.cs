// Stand-in for Xamarin.Forms: DataTemplate / ControlTemplate (content created on each CreateContent()) and DataTemplateSelector.
using System;
using System.Collections.Generic;

namespace Xamarin.Forms
{
    public class ElementTemplate
    {
        internal ElementTemplate()
        {
        }

        internal ElementTemplate(Type type)
            : this(() => Activator.CreateInstance(type))
        {
            if (type == null)
            {
                throw new ArgumentNullException(nameof(type));
            }
        }

        internal ElementTemplate(Func<object> loadTemplate)
        {
            LoadTemplate = loadTemplate ?? throw new ArgumentNullException(nameof(loadTemplate));
        }

        /// <summary>Creates one new copy of the template's content.</summary>
        public Func<object> LoadTemplate { get; set; }

        public object CreateContent()
        {
            if (LoadTemplate == null)
            {
                throw new InvalidOperationException("LoadTemplate should not be null");
            }
            if (this is DataTemplateSelector)
            {
                throw new InvalidOperationException("Cannot call CreateContent directly on a DataTemplateSelector");
            }
            object item = LoadTemplate();
            OnContentCreated(item);
            return item;
        }

        internal virtual void OnContentCreated(object item)
        {
        }
    }

    public class DataTemplate : ElementTemplate
    {
        public DataTemplate()
        {
        }

        public DataTemplate(Type type)
            : base(type)
        {
        }

        public DataTemplate(Func<object> loadTemplate)
            : base(loadTemplate)
        {
        }

        public IDictionary<BindableProperty, BindingBase> Bindings { get; } = new Dictionary<BindableProperty, BindingBase>();

        public IDictionary<BindableProperty, object> Values { get; } = new Dictionary<BindableProperty, object>();

        public void SetBinding(BindableProperty property, BindingBase binding)
        {
            Values.Remove(property);
            Bindings[property] = binding;
        }

        public void SetValue(BindableProperty property, object value)
        {
            Bindings.Remove(property);
            Values[property] = value;
        }

        internal override void OnContentCreated(object item)
        {
            if (item is BindableObject bindable)
            {
                foreach (KeyValuePair<BindableProperty, object> value in Values)
                {
                    bindable.SetValue(value.Key, value.Value);
                }
                foreach (KeyValuePair<BindableProperty, BindingBase> binding in Bindings)
                {
                    bindable.SetBinding(binding.Key, binding.Value);
                }
            }
        }
    }

    public class ControlTemplate : ElementTemplate
    {
        public ControlTemplate()
        {
        }

        public ControlTemplate(Type type)
            : base(type)
        {
        }

        public ControlTemplate(Func<object> createTemplate)
            : base(createTemplate)
        {
        }
    }

    public abstract class DataTemplateSelector : DataTemplate
    {
        public DataTemplate SelectTemplate(object item, BindableObject container)
        {
            DataTemplate result = OnSelectTemplate(item, container);
            if (result is DataTemplateSelector)
            {
                throw new NotSupportedException("DataTemplateSelector.OnSelectTemplate must not return another DataTemplateSelector");
            }
            return result;
        }

        protected abstract DataTemplate OnSelectTemplate(object item, BindableObject container);
    }
}

namespace Xamarin.Forms.Internals
{
    public static class DataTemplateExtensions
    {
        public static DataTemplate SelectDataTemplate(this DataTemplate self, object item, BindableObject container)
        {
            return self is DataTemplateSelector selector ? selector.SelectTemplate(item, container) : self;
        }

        public static object CreateContent(this DataTemplate self, object item, BindableObject container)
        {
            return self.SelectDataTemplate(item, container)?.CreateContent();
        }
    }
}
