// Stand-in for Xamarin.Forms: NavigableElement, VisualElement and View (visibility, enabled state, colours, size requests,
// styles incl. implicit styles, resources, behaviors, gesture recognizers). Nothing is laid out or drawn; only pages get a size.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Threading.Tasks;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms
{
    public class NavigableElement : Element
    {
        public static readonly BindableProperty StyleProperty = BindableProperty.Create(nameof(Style), typeof(Style), typeof(VisualElement), null,
            propertyChanged: (bindable, oldValue, newValue) =>
            {
                ((Style)oldValue)?.UnApply(bindable, LayerStyle);
                ((Style)newValue)?.Apply(bindable, LayerStyle);
            });

        private Style _implicitStyle;

        internal NavigableElement()
        {
        }

        /// <summary>The navigation of the page this element is on.</summary>
        public INavigation Navigation
        {
            get
            {
                for (Element e = this; e != null; e = e.Parent)
                {
                    if (e is Page page)
                    {
                        return page.NavigationProxy;
                    }
                }
                return null;
            }
        }

        public Style Style
        {
            get => (Style)GetValue(StyleProperty);
            set => SetValue(StyleProperty, value);
        }

        internal override void OnResourcesChanged(ICollection<string> keys)
        {
            ApplyImplicitStyle();
            base.OnResourcesChanged(keys);
        }

        private void ApplyImplicitStyle()
        {
            Style found = null;
            for (Type t = GetType(); t != null && t != typeof(NavigableElement); t = t.BaseType)
            {
                if (TryFindResource(t.FullName, out object value) && value is Style style && (t == GetType() || style.ApplyToDerivedTypes)
                    && style.TargetType.IsInstanceOfType(this))
                {
                    found = style;
                    break;
                }
            }
            if (found == _implicitStyle)
            {
                return;
            }
            _implicitStyle?.UnApply(this, LayerImplicitStyle);
            _implicitStyle = found;
            found?.Apply(this, LayerImplicitStyle);
        }
    }

    public class VisualElement : NavigableElement, IResourcesProvider
    {
        public static readonly BindableProperty IsVisibleProperty = BindableProperty.Create(nameof(IsVisible), typeof(bool), typeof(VisualElement), true);

        public static readonly BindableProperty IsEnabledProperty = BindableProperty.Create(nameof(IsEnabled), typeof(bool), typeof(VisualElement), true);

        public static readonly BindableProperty OpacityProperty = BindableProperty.Create(nameof(Opacity), typeof(double), typeof(VisualElement), 1d,
            coerceValue: (bindable, value) => Math.Min(1, Math.Max(0, (double)value)));

        public static readonly BindableProperty BackgroundColorProperty = BindableProperty.Create(nameof(BackgroundColor), typeof(Color), typeof(VisualElement), Color.Default);

        public static readonly BindableProperty WidthRequestProperty = BindableProperty.Create(nameof(WidthRequest), typeof(double), typeof(VisualElement), -1d);

        public static readonly BindableProperty HeightRequestProperty = BindableProperty.Create(nameof(HeightRequest), typeof(double), typeof(VisualElement), -1d);

        public static readonly BindableProperty MinimumWidthRequestProperty = BindableProperty.Create(nameof(MinimumWidthRequest), typeof(double), typeof(VisualElement), -1d);

        public static readonly BindableProperty MinimumHeightRequestProperty = BindableProperty.Create(nameof(MinimumHeightRequest), typeof(double), typeof(VisualElement), -1d);

        public static readonly BindableProperty InputTransparentProperty = BindableProperty.Create(nameof(InputTransparent), typeof(bool), typeof(VisualElement), false);

        public static readonly BindableProperty TranslationXProperty = BindableProperty.Create(nameof(TranslationX), typeof(double), typeof(VisualElement), 0d);

        public static readonly BindableProperty TranslationYProperty = BindableProperty.Create(nameof(TranslationY), typeof(double), typeof(VisualElement), 0d);

        public static readonly BindableProperty RotationProperty = BindableProperty.Create(nameof(Rotation), typeof(double), typeof(VisualElement), 0d);

        private static readonly BindablePropertyKey XPropertyKey = BindableProperty.CreateReadOnly(nameof(X), typeof(double), typeof(VisualElement), 0d);
        public static readonly BindableProperty XProperty = XPropertyKey.BindableProperty;

        private static readonly BindablePropertyKey YPropertyKey = BindableProperty.CreateReadOnly(nameof(Y), typeof(double), typeof(VisualElement), 0d);
        public static readonly BindableProperty YProperty = YPropertyKey.BindableProperty;

        private static readonly BindablePropertyKey WidthPropertyKey = BindableProperty.CreateReadOnly(nameof(Width), typeof(double), typeof(VisualElement), -1d);
        public static readonly BindableProperty WidthProperty = WidthPropertyKey.BindableProperty;

        private static readonly BindablePropertyKey HeightPropertyKey = BindableProperty.CreateReadOnly(nameof(Height), typeof(double), typeof(VisualElement), -1d);
        public static readonly BindableProperty HeightProperty = HeightPropertyKey.BindableProperty;

        private static readonly BindablePropertyKey IsFocusedPropertyKey = BindableProperty.CreateReadOnly(nameof(IsFocused), typeof(bool), typeof(VisualElement), false);
        public static readonly BindableProperty IsFocusedProperty = IsFocusedPropertyKey.BindableProperty;

        private ResourceDictionary _resources;
        private AttachedCollection<Behavior> _behaviors;

        public event EventHandler<FocusEventArgs> Focused;

        public event EventHandler<FocusEventArgs> Unfocused;

        public event EventHandler SizeChanged;

        public bool IsVisible
        {
            get => (bool)GetValue(IsVisibleProperty);
            set => SetValue(IsVisibleProperty, value);
        }

        /// <summary>False when set so, or when the element itself cannot act (e.g. a button whose command cannot execute).</summary>
        public bool IsEnabled
        {
            get => (bool)GetValue(IsEnabledProperty) && IsEnabledCore;
            set => SetValue(IsEnabledProperty, value);
        }

        protected virtual bool IsEnabledCore => true;

        public double Opacity
        {
            get => (double)GetValue(OpacityProperty);
            set => SetValue(OpacityProperty, value);
        }

        public Color BackgroundColor
        {
            get => (Color)GetValue(BackgroundColorProperty);
            set => SetValue(BackgroundColorProperty, value);
        }

        public double WidthRequest
        {
            get => (double)GetValue(WidthRequestProperty);
            set => SetValue(WidthRequestProperty, value);
        }

        public double HeightRequest
        {
            get => (double)GetValue(HeightRequestProperty);
            set => SetValue(HeightRequestProperty, value);
        }

        public double MinimumWidthRequest
        {
            get => (double)GetValue(MinimumWidthRequestProperty);
            set => SetValue(MinimumWidthRequestProperty, value);
        }

        public double MinimumHeightRequest
        {
            get => (double)GetValue(MinimumHeightRequestProperty);
            set => SetValue(MinimumHeightRequestProperty, value);
        }

        public bool InputTransparent
        {
            get => (bool)GetValue(InputTransparentProperty);
            set => SetValue(InputTransparentProperty, value);
        }

        public double TranslationX
        {
            get => (double)GetValue(TranslationXProperty);
            set => SetValue(TranslationXProperty, value);
        }

        public double TranslationY
        {
            get => (double)GetValue(TranslationYProperty);
            set => SetValue(TranslationYProperty, value);
        }

        public double Rotation
        {
            get => (double)GetValue(RotationProperty);
            set => SetValue(RotationProperty, value);
        }

        public double X => (double)GetValue(XProperty);

        public double Y => (double)GetValue(YProperty);

        public double Width => (double)GetValue(WidthProperty);

        public double Height => (double)GetValue(HeightProperty);

        public Rectangle Bounds => new Rectangle(X, Y, Width, Height);

        public bool IsFocused => (bool)GetValue(IsFocusedProperty);

        public IList<Behavior> Behaviors => _behaviors ?? (_behaviors = new AttachedCollection<Behavior>(this));

        public ResourceDictionary Resources
        {
            get
            {
                if (_resources == null)
                {
                    Resources = new ResourceDictionary();
                }
                return _resources;
            }
            set
            {
                if (_resources == value)
                {
                    return;
                }
                OnPropertyChanging();
                if (_resources != null)
                {
                    _resources.ValuesChanged -= OnOwnResourcesChanged;
                }
                _resources = value;
                if (_resources != null)
                {
                    _resources.ValuesChanged += OnOwnResourcesChanged;
                }
                OnResourcesChanged(null);
                OnPropertyChanged();
            }
        }

        bool IResourcesProvider.IsResourcesCreated => _resources != null;

        public bool Focus()
        {
            if (IsFocused)
            {
                return true;
            }
            if (!IsEnabled || !IsVisible)
            {
                return false;
            }
            SetValue(IsFocusedPropertyKey, true);
            Focused?.Invoke(this, new FocusEventArgs(this, true));
            return true;
        }

        public void Unfocus()
        {
            if (!IsFocused)
            {
                return;
            }
            SetValue(IsFocusedPropertyKey, false);
            Unfocused?.Invoke(this, new FocusEventArgs(this, false));
        }

        /// <summary>Places the element (pages get the screen's size; views are not laid out).</summary>
        public void Layout(Rectangle bounds)
        {
            bool sizeChanged = Width != bounds.Width || Height != bounds.Height;
            SetValue(XPropertyKey, bounds.X);
            SetValue(YPropertyKey, bounds.Y);
            SetValue(WidthPropertyKey, bounds.Width);
            SetValue(HeightPropertyKey, bounds.Height);
            if (sizeChanged)
            {
                OnSizeAllocated(bounds.Width, bounds.Height);
                SizeChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        protected virtual void OnSizeAllocated(double width, double height)
        {
        }

        protected override void OnPropertyChanged(string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);
            if (propertyName == IsEnabledProperty.PropertyName && !IsEnabled)
            {
                Unfocus();
            }
        }

        /// <summary>Tells bindings and the screen that IsEnabledCore changed.</summary>
        protected void ChangeIsEnabledCore() => OnPropertyChanged(nameof(IsEnabled));

        private void OnOwnResourcesChanged(ICollection<string> keys) => OnResourcesChanged(keys);
    }

    public class FocusEventArgs : EventArgs
    {
        public FocusEventArgs(VisualElement visualElement, bool isFocused)
        {
            VisualElement = visualElement;
            IsFocused = isFocused;
        }

        public bool IsFocused { get; }

        public VisualElement VisualElement { get; }
    }

    public class View : VisualElement
    {
        public static readonly BindableProperty MarginProperty = BindableProperty.Create(nameof(Margin), typeof(Thickness), typeof(View), default(Thickness));

        public static readonly BindableProperty HorizontalOptionsProperty = BindableProperty.Create(nameof(HorizontalOptions), typeof(LayoutOptions), typeof(View), LayoutOptions.Fill);

        public static readonly BindableProperty VerticalOptionsProperty = BindableProperty.Create(nameof(VerticalOptions), typeof(LayoutOptions), typeof(View), LayoutOptions.Fill);

        protected internal View()
        {
            GestureRecognizers = new GestureCollection(this);
        }

        /// <summary>Tap/swipe/pan recognizers; they inherit the view's BindingContext.</summary>
        public IList<IGestureRecognizer> GestureRecognizers { get; }

        public Thickness Margin
        {
            get => (Thickness)GetValue(MarginProperty);
            set => SetValue(MarginProperty, value);
        }

        public LayoutOptions HorizontalOptions
        {
            get => (LayoutOptions)GetValue(HorizontalOptionsProperty);
            set => SetValue(HorizontalOptionsProperty, value);
        }

        public LayoutOptions VerticalOptions
        {
            get => (LayoutOptions)GetValue(VerticalOptionsProperty);
            set => SetValue(VerticalOptionsProperty, value);
        }
    }

    /// <summary>Gesture recognizers of a view or span: each gets the owner as parent (so it inherits the BindingContext).</summary>
    internal sealed class GestureCollection : ObservableCollection<IGestureRecognizer>
    {
        private readonly Element _owner;

        public GestureCollection(Element owner)
        {
            _owner = owner;
        }

        protected override void InsertItem(int index, IGestureRecognizer item)
        {
            base.InsertItem(index, item);
            if (item is BindableObject bindable)
            {
                _owner.AddContextChild(bindable);
            }
        }

        protected override void RemoveItem(int index)
        {
            IGestureRecognizer item = this[index];
            base.RemoveItem(index);
            if (item is BindableObject bindable)
            {
                _owner.RemoveContextChild(bindable);
            }
        }

        protected override void ClearItems()
        {
            foreach (IGestureRecognizer item in this)
            {
                if (item is BindableObject bindable)
                {
                    _owner.RemoveContextChild(bindable);
                }
            }
            base.ClearItems();
        }
    }

    public static class ViewExtensions
    {
        public static Task<bool> FadeTo(this VisualElement view, double opacity, uint length = 250, Easing easing = null)
        {
            view.Opacity = opacity;
            return Task.FromResult(false);
        }

        public static Task<bool> TranslateTo(this VisualElement view, double x, double y, uint length = 250, Easing easing = null)
        {
            view.TranslationX = x;
            view.TranslationY = y;
            return Task.FromResult(false);
        }
    }
}
