// Stand-in for Xamarin.Forms: Style and Setter (values applied below local values), Behavior / Behavior<T>.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms
{
    [ContentProperty("Setters")]
    public sealed class Style
    {
        public Style(Type targetType)
        {
            TargetType = targetType ?? throw new ArgumentNullException(nameof(targetType));
        }

        public Type TargetType { get; }

        public IList<Setter> Setters { get; } = new List<Setter>();

        public Style BasedOn { get; set; }

        public bool ApplyToDerivedTypes { get; set; }

        public bool CanCascade { get; set; }

        public string Class { get; set; }

        internal void Apply(BindableObject target, int layer)
        {
            BasedOn?.Apply(target, layer);
            foreach (Setter setter in Setters)
            {
                setter.Apply(target, layer);
            }
        }

        internal void UnApply(BindableObject target, int layer)
        {
            foreach (Setter setter in Setters)
            {
                setter.UnApply(target, layer);
            }
            BasedOn?.UnApply(target, layer);
        }
    }

    [ContentProperty("Value")]
    public sealed class Setter
    {
        public BindableProperty Property { get; set; }

        public object Value { get; set; }

        public string TargetName { get; set; }

        internal void Apply(BindableObject target, int layer)
        {
            if (Property == null)
            {
                return;
            }
            if (Value is BindingBase binding)
            {
                target.SetBindingCore(Property, binding, layer);
            }
            else if (Value is DynamicResource dynamic)
            {
                target.SetDynamicResourceCore(Property, dynamic.Key, layer);
            }
            else
            {
                object value = Value;
                if (ValueConverter.TryConvert(ref value, Property.ReturnType, true))
                {
                    target.SetValueCore(Property, value, layer, BindableObject.SetFlags.None);
                }
            }
        }

        internal void UnApply(BindableObject target, int layer)
        {
            if (Property == null)
            {
                return;
            }
            target.RemoveBindingAtLayer(Property, layer);
            target.RemoveDynamicResourceAtLayer(Property, layer);
            target.ClearLayer(Property, layer);
        }
    }

    public interface IAttachedObject
    {
        void AttachTo(BindableObject bindable);

        void DetachFrom(BindableObject bindable);
    }

    public abstract class Behavior : BindableObject, IAttachedObject
    {
        protected Behavior()
            : this(typeof(BindableObject))
        {
        }

        internal Behavior(Type associatedType)
        {
            AssociatedType = associatedType ?? throw new ArgumentNullException(nameof(associatedType));
        }

        protected Type AssociatedType { get; }

        void IAttachedObject.AttachTo(BindableObject bindable)
        {
            if (bindable == null)
            {
                throw new ArgumentNullException(nameof(bindable));
            }
            if (!AssociatedType.IsInstanceOfType(bindable))
            {
                throw new InvalidOperationException("bindable not an instance of AssociatedType");
            }
            OnAttachedTo(bindable);
        }

        void IAttachedObject.DetachFrom(BindableObject bindable)
        {
            OnDetachingFrom(bindable);
        }

        protected virtual void OnAttachedTo(BindableObject bindable)
        {
        }

        protected virtual void OnDetachingFrom(BindableObject bindable)
        {
        }
    }

    public abstract class Behavior<T> : Behavior where T : BindableObject
    {
        protected Behavior()
            : base(typeof(T))
        {
        }

        protected override void OnAttachedTo(BindableObject bindable)
        {
            base.OnAttachedTo(bindable);
            OnAttachedTo((T)bindable);
        }

        protected virtual void OnAttachedTo(T bindable)
        {
        }

        protected override void OnDetachingFrom(BindableObject bindable)
        {
            OnDetachingFrom((T)bindable);
            base.OnDetachingFrom(bindable);
        }

        protected virtual void OnDetachingFrom(T bindable)
        {
        }
    }
}

namespace Xamarin.Forms.Internals
{
    /// <summary>A collection whose items (behaviors) are attached to its owner when added and detached when removed.
    /// Public so that other stand-ins can give their controls a Behaviors list.</summary>
    public class AttachedCollection<T> : ObservableCollection<T> where T : BindableObject, IAttachedObject
    {
        private readonly BindableObject _owner;

        public AttachedCollection(BindableObject owner)
        {
            _owner = owner;
        }

        protected override void InsertItem(int index, T item)
        {
            base.InsertItem(index, item);
            item.AttachTo(_owner);
        }

        protected override void RemoveItem(int index)
        {
            T item = this[index];
            base.RemoveItem(index);
            item.DetachFrom(_owner);
        }

        protected override void SetItem(int index, T item)
        {
            this[index].DetachFrom(_owner);
            base.SetItem(index, item);
            item.AttachTo(_owner);
        }

        protected override void ClearItems()
        {
            foreach (T item in this)
            {
                item.DetachFrom(_owner);
            }
            base.ClearItems();
        }
    }

    /// <summary>The value of a {DynamicResource key}: the property follows the resource as it changes.</summary>
    public class DynamicResource
    {
        public DynamicResource(string key)
        {
            Key = key;
        }

        public string Key { get; }
    }
}
