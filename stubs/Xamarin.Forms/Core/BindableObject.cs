// Stand-in for Xamarin.Forms: BindableObject — property store with value layers (default < inherited < implicit style <
// style < local), bindings (one per property), dynamic resources and the inherited BindingContext.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Xamarin.Forms
{
    public abstract class BindableObject : INotifyPropertyChanged
    {
        internal const int LayerDefault = 0;
        internal const int LayerInherited = 1;
        internal const int LayerImplicitStyle = 2;
        internal const int LayerStyle = 3;
        internal const int LayerLocal = 4;

        [Flags]
        internal enum SetFlags
        {
            None = 0,
            ClearOneWayBindings = 1,
            ClearDynamicResource = 2,
            FromBinding = 4
        }

        internal sealed class Slot
        {
            public readonly object[] Values = new object[5];
            public int Mask;
            public BindingExpressionBase Expression;
            public string DynamicKey;
            public int DynamicLayer;

            public int Top
            {
                get
                {
                    for (int i = LayerLocal; i >= 0; i--)
                    {
                        if ((Mask & (1 << i)) != 0)
                        {
                            return i;
                        }
                    }
                    return -1;
                }
            }
        }

        public static readonly BindableProperty BindingContextProperty = BindableProperty.Create(nameof(BindingContext), typeof(object),
            typeof(BindableObject), null, propertyChanged: (bindable, oldValue, newValue) => bindable.BindingContextChangedCore());

        private readonly Dictionary<BindableProperty, Slot> _slots = new Dictionary<BindableProperty, Slot>();

        public event PropertyChangedEventHandler PropertyChanged;

        public event PropertyChangingEventHandler PropertyChanging;

        public event EventHandler BindingContextChanged;

        public object BindingContext
        {
            get => GetValue(BindingContextProperty);
            set => SetValue(BindingContextProperty, value);
        }

        public object GetValue(BindableProperty property)
        {
            if (property == null)
            {
                throw new ArgumentNullException(nameof(property));
            }
            if (_slots.TryGetValue(property, out Slot slot))
            {
                int top = slot.Top;
                if (top >= 0)
                {
                    return slot.Values[top];
                }
            }
            if (property.DefaultValueCreator != null)
            {
                // a created default is kept, so it stays the same object
                slot = GetSlot(property);
                slot.Values[LayerDefault] = property.DefaultValueCreator(this);
                slot.Mask |= 1 << LayerDefault;
                return slot.Values[LayerDefault];
            }
            return property.DefaultValue;
        }

        public void SetValue(BindableProperty property, object value)
        {
            if (property == null)
            {
                throw new ArgumentNullException(nameof(property));
            }
            if (property.IsReadOnly)
            {
                throw new InvalidOperationException($"The BindableProperty \"{property.PropertyName}\" is readonly.");
            }
            SetValueCore(property, value, LayerLocal, SetFlags.ClearOneWayBindings | SetFlags.ClearDynamicResource);
        }

        public void SetValue(BindablePropertyKey propertyKey, object value)
        {
            if (propertyKey == null)
            {
                throw new ArgumentNullException(nameof(propertyKey));
            }
            SetValueCore(propertyKey.BindableProperty, value, LayerLocal, SetFlags.ClearOneWayBindings | SetFlags.ClearDynamicResource);
        }

        public void ClearValue(BindableProperty property)
        {
            if (property.IsReadOnly)
            {
                throw new InvalidOperationException($"The BindableProperty \"{property.PropertyName}\" is readonly.");
            }
            ClearLayer(property, LayerLocal);
        }

        public void ClearValue(BindablePropertyKey propertyKey) => ClearLayer(propertyKey.BindableProperty, LayerLocal);

        public bool IsSet(BindableProperty targetProperty)
        {
            return _slots.TryGetValue(targetProperty, out Slot slot) && (slot.Mask & ~1) != 0;
        }

        public void SetBinding(BindableProperty targetProperty, BindingBase binding)
        {
            if (targetProperty == null)
            {
                throw new ArgumentNullException(nameof(targetProperty));
            }
            if (binding == null)
            {
                throw new ArgumentNullException(nameof(binding));
            }
            SetBindingCore(targetProperty, binding, LayerLocal);
        }

        public void RemoveBinding(BindableProperty property)
        {
            if (_slots.TryGetValue(property, out Slot slot) && slot.Expression != null)
            {
                slot.Expression.Unapply();
                slot.Expression = null;
            }
        }

        /// <summary>Gives a child the BindingContext of its parent (kept below a context set on the child itself).</summary>
        public static void SetInheritedBindingContext(BindableObject bindable, object value)
        {
            if (bindable == null)
            {
                return;
            }
            Slot slot = bindable.GetSlot(BindingContextProperty);
            bool hasInherited = (slot.Mask & (1 << LayerInherited)) != 0;
            if (hasInherited && ReferenceEquals(slot.Values[LayerInherited], value))
            {
                return;
            }
            if (slot.Expression != null)
            {
                // a binding on BindingContext takes its source from the parent's context
                slot.Values[LayerInherited] = value;
                slot.Mask |= 1 << LayerInherited;
                slot.Expression.Apply(value);
                return;
            }
            bindable.SetValueCore(BindingContextProperty, value, LayerInherited, SetFlags.None);
        }

        protected void ApplyBindings()
        {
            object context = BindingContext;
            foreach (KeyValuePair<BindableProperty, Slot> pair in new List<KeyValuePair<BindableProperty, Slot>>(_slots))
            {
                if (pair.Key != BindingContextProperty && pair.Value.Expression != null)
                {
                    pair.Value.Expression.Apply(context);
                }
            }
        }

        protected void UnapplyBindings()
        {
            foreach (Slot slot in _slots.Values)
            {
                slot.Expression?.Unapply();
            }
        }

        protected virtual void OnBindingContextChanged()
        {
            BindingContextChanged?.Invoke(this, EventArgs.Empty);
        }

        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        protected virtual void OnPropertyChanging([CallerMemberName] string propertyName = null)
        {
            PropertyChanging?.Invoke(this, new PropertyChangingEventArgs(propertyName));
        }

        private void BindingContextChangedCore()
        {
            ApplyBindings();
            OnBindingContextChanged();
        }

        internal Slot GetSlot(BindableProperty property)
        {
            if (!_slots.TryGetValue(property, out Slot slot))
            {
                slot = new Slot();
                _slots.Add(property, slot);
            }
            return slot;
        }

        internal bool TryGetSlot(BindableProperty property, out Slot slot) => _slots.TryGetValue(property, out slot);

        internal IEnumerable<KeyValuePair<BindableProperty, Slot>> Slots => _slots;

        internal void SetValueCore(BindableProperty property, object value, int layer, SetFlags flags)
        {
            if (!property.TryConvert(ref value))
            {
                throw new ArgumentException($"Value is an invalid value for {property.PropertyName}: {value}", nameof(value));
            }
            if (property.ValidateValue != null && !property.ValidateValue(this, value))
            {
                throw new ArgumentException($"Value is an invalid value for {property.PropertyName}: {value}", nameof(value));
            }
            if (property.CoerceValue != null)
            {
                value = property.CoerceValue(this, value);
            }

            Slot slot = GetSlot(property);
            if ((flags & SetFlags.ClearOneWayBindings) != 0 && slot.Expression != null && slot.Expression.Layer == layer
                && (slot.Expression.Mode == BindingMode.OneWay || slot.Expression.Mode == BindingMode.OneTime))
            {
                RemoveBinding(property);
            }
            if ((flags & SetFlags.ClearDynamicResource) != 0 && slot.DynamicKey != null && slot.DynamicLayer == layer)
            {
                slot.DynamicKey = null;
            }

            object old = GetValue(property);
            bool visible = layer >= slot.Top;
            bool changed = visible && !Equals(old, value);
            if (changed)
            {
                property.PropertyChanging?.Invoke(this, old, value);
                OnPropertyChanging(property.PropertyName);
            }
            slot.Values[layer] = value;
            slot.Mask |= 1 << layer;
            // as Xamarin.Forms does: the binding's source gets the value before the property's changed handlers run
            if ((flags & SetFlags.FromBinding) == 0 && visible && slot.Expression != null && slot.Expression.Layer == layer)
            {
                slot.Expression.TargetChanged();
            }
            if (changed)
            {
                OnPropertyChanged(property.PropertyName);
                property.PropertyChanged?.Invoke(this, old, value);
            }
        }

        internal void ClearLayer(BindableProperty property, int layer)
        {
            if (!_slots.TryGetValue(property, out Slot slot) || (slot.Mask & (1 << layer)) == 0)
            {
                return;
            }
            object old = GetValue(property);
            bool visible = layer == slot.Top;
            slot.Mask &= ~(1 << layer);
            slot.Values[layer] = null;
            if (!visible)
            {
                return;
            }
            object value = GetValue(property);
            if (!Equals(old, value))
            {
                property.PropertyChanging?.Invoke(this, old, value);
                OnPropertyChanging(property.PropertyName);
                OnPropertyChanged(property.PropertyName);
                property.PropertyChanged?.Invoke(this, old, value);
            }
        }

        internal void SetBindingCore(BindableProperty property, BindingBase binding, int layer)
        {
            Slot slot = GetSlot(property);
            if (slot.Expression != null)
            {
                if (slot.Expression.Layer > layer)
                {
                    return;
                }
                RemoveBinding(property);
            }
            if (slot.DynamicKey != null && slot.DynamicLayer <= layer)
            {
                slot.DynamicKey = null;
            }
            BindingExpressionBase expression = binding.CreateExpression(this, property, layer);
            slot.Expression = expression;
            object context = property == BindingContextProperty
                ? ((slot.Mask & (1 << LayerInherited)) != 0 ? slot.Values[LayerInherited] : null)
                : BindingContext;
            expression.Apply(context);
        }

        internal void RemoveBindingAtLayer(BindableProperty property, int layer)
        {
            if (_slots.TryGetValue(property, out Slot slot) && slot.Expression != null && slot.Expression.Layer == layer)
            {
                RemoveBinding(property);
            }
        }

        internal void SetDynamicResourceCore(BindableProperty property, string key, int layer)
        {
            Slot slot = GetSlot(property);
            if (slot.Expression != null && slot.Expression.Layer <= layer)
            {
                RemoveBinding(property);
            }
            slot.DynamicKey = key;
            slot.DynamicLayer = layer;
            ApplyDynamicResource(property, slot);
        }

        internal void RemoveDynamicResourceAtLayer(BindableProperty property, int layer)
        {
            if (_slots.TryGetValue(property, out Slot slot) && slot.DynamicKey != null && slot.DynamicLayer == layer)
            {
                slot.DynamicKey = null;
            }
        }

        /// <summary>Resolves the dynamic resources of this object again (after its parent or resources changed).</summary>
        internal void ApplyDynamicResources(ICollection<string> keys = null)
        {
            foreach (KeyValuePair<BindableProperty, Slot> pair in new List<KeyValuePair<BindableProperty, Slot>>(_slots))
            {
                if (pair.Value.DynamicKey != null && (keys == null || keys.Contains(pair.Value.DynamicKey)))
                {
                    ApplyDynamicResource(pair.Key, pair.Value);
                }
            }
        }

        private void ApplyDynamicResource(BindableProperty property, Slot slot)
        {
            string key = slot.DynamicKey;
            if (key != null && TryFindResource(key, out object value))
            {
                if (value is BindingBase binding)
                {
                    return;
                }
                if (!ValueConverter.TryConvert(ref value, property.ReturnType, true))
                {
                    return;
                }
                SetValueCore(property, value, slot.DynamicLayer, SetFlags.None);
                slot.DynamicKey = key;
            }
        }

        /// <summary>Looks a resource up for this object (elements: up the tree, then in Application.Current.Resources).</summary>
        internal virtual bool TryFindResource(string key, out object value)
        {
            ResourceDictionary resources = Application.Current?.ResourcesOrNull;
            if (resources != null && resources.TryGetValue(key, out value))
            {
                return true;
            }
            value = null;
            return false;
        }
    }
}
