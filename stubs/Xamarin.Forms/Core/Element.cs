// Stand-in for Xamarin.Forms: Element — the logical tree (Parent, LogicalChildren), BindingContext inheritance,
// name scopes (FindByName), resource lookup up the tree and dynamic resources.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms
{
    internal interface IResourcesProvider
    {
        bool IsResourcesCreated { get; }

        ResourceDictionary Resources { get; set; }
    }

    public class ElementEventArgs : EventArgs
    {
        public ElementEventArgs(Element element)
        {
            Element = element ?? throw new ArgumentNullException(nameof(element));
        }

        public Element Element { get; }
    }

    public abstract class Element : BindableObject
    {
        public static readonly BindableProperty AutomationIdProperty = BindableProperty.Create(nameof(AutomationId), typeof(string), typeof(Element), null);

        public static readonly BindableProperty ClassIdProperty = BindableProperty.Create(nameof(ClassId), typeof(string), typeof(Element), null);

        private readonly List<Element> _logicalChildren = new List<Element>();
        private readonly List<BindableObject> _contextChildren = new List<BindableObject>();
        private Element _parent;
        private string _styleId;

        protected Element()
        {
            LogicalChildren = new ReadOnlyCollection<Element>(_logicalChildren);
        }

        public event EventHandler<ElementEventArgs> ChildAdded;

        public event EventHandler<ElementEventArgs> ChildRemoved;

        public event EventHandler ParentSet;

        public Guid Id { get; } = Guid.NewGuid();

        public string AutomationId
        {
            get => (string)GetValue(AutomationIdProperty);
            set => SetValue(AutomationIdProperty, value);
        }

        public string ClassId
        {
            get => (string)GetValue(ClassIdProperty);
            set => SetValue(ClassIdProperty, value);
        }

        public string StyleId
        {
            get => _styleId;
            set
            {
                if (_styleId != value)
                {
                    _styleId = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>The children that make up the tree below this element (content, layout children, cells, template roots).</summary>
        public ReadOnlyCollection<Element> LogicalChildren { get; }

        public Element Parent
        {
            get => _parent;
            set
            {
                if (_parent == value)
                {
                    return;
                }
                OnPropertyChanging();
                _parent = value;
                if (value != null)
                {
                    SetInheritedBindingContext(this, value.BindingContext);
                }
                OnParentSet();
                OnPropertyChanged();
            }
        }

        /// <summary>Finds a named element (x:Name) in the nearest name scope up the tree.</summary>
        public object FindByName(string name)
        {
            INameScope scope = GetNameScope();
            if (scope == null)
            {
                throw new InvalidOperationException("this element is not in a namescope");
            }
            return scope.FindByName(name);
        }

        public void SetDynamicResource(BindableProperty property, string key)
        {
            SetDynamicResourceCore(property, key, LayerLocal);
        }

        internal INameScope GetNameScope()
        {
            for (Element e = this; e != null; e = e.Parent)
            {
                INameScope scope = NameScope.GetNameScope(e);
                if (scope != null)
                {
                    return scope;
                }
            }
            return null;
        }

        protected virtual void OnParentSet()
        {
            ParentSet?.Invoke(this, EventArgs.Empty);
            OnResourcesChanged(null);
        }

        protected virtual void OnChildAdded(Element child)
        {
            child.Parent = this;
            ChildAdded?.Invoke(this, new ElementEventArgs(child));
        }

        protected virtual void OnChildRemoved(Element child)
        {
            if (child.Parent == this)
            {
                child.Parent = null;
            }
            ChildRemoved?.Invoke(this, new ElementEventArgs(child));
        }

        protected override void OnBindingContextChanged()
        {
            object context = BindingContext;
            foreach (BindableObject child in _contextChildren.ToArray())
            {
                SetInheritedBindingContext(child, context);
            }
            base.OnBindingContextChanged();
        }

        /// <summary>Adds a logical child (it gets this element as parent and inherits the BindingContext).</summary>
        internal void AddLogicalChild(Element child, int index = -1)
        {
            if (child == null || _logicalChildren.Contains(child))
            {
                return;
            }
            if (index < 0 || index > _logicalChildren.Count)
            {
                _logicalChildren.Add(child);
            }
            else
            {
                _logicalChildren.Insert(index, child);
            }
            _contextChildren.Add(child);
            OnChildAdded(child);
        }

        internal void RemoveLogicalChild(Element child)
        {
            if (child == null || !_logicalChildren.Remove(child))
            {
                return;
            }
            _contextChildren.Remove(child);
            OnChildRemoved(child);
        }

        internal void ClearLogicalChildren()
        {
            foreach (Element child in _logicalChildren.ToArray())
            {
                RemoveLogicalChild(child);
            }
        }

        /// <summary>A child that is not part of the logical tree but inherits the BindingContext (gestures, toolbar items, definitions).</summary>
        internal void AddContextChild(BindableObject child)
        {
            if (child == null || _contextChildren.Contains(child))
            {
                return;
            }
            _contextChildren.Add(child);
            if (child is Element element)
            {
                element.Parent = this;
            }
            else
            {
                SetInheritedBindingContext(child, BindingContext);
            }
        }

        internal void RemoveContextChild(BindableObject child)
        {
            if (child != null && _contextChildren.Remove(child) && child is Element element && element.Parent == this)
            {
                element.Parent = null;
            }
        }

        internal override bool TryFindResource(string key, out object value)
        {
            for (Element e = this; e != null; e = e.Parent)
            {
                if (e is IResourcesProvider provider && provider.IsResourcesCreated && provider.Resources.TryGetValue(key, out value))
                {
                    return true;
                }
            }
            return base.TryFindResource(key, out value);
        }

        /// <summary>Resources seen by this element changed (keys null: all): dynamic resources and implicit styles are looked up again.</summary>
        internal virtual void OnResourcesChanged(ICollection<string> keys)
        {
            ApplyDynamicResources(keys);
            foreach (BindableObject child in _contextChildren.ToArray())
            {
                if (child is Element element && element.Parent == this)
                {
                    element.OnResourcesChanged(keys);
                }
                else
                {
                    child.ApplyDynamicResources(keys);
                }
            }
        }
    }
}
