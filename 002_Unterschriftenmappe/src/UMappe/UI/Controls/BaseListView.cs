/*
 * Extends a Syncfusion list view so it invokes a callback whenever a non-empty items source
 * arrives, reapplies the group header template to existing header views on binding context
 * changes, and lets its owner dispose disposable items.
 */
using System;
using System.Collections;
using System.Linq;
using Xamarin.Forms;

namespace UMappe.UI.Controls
{
    public class BaseListView : Syncfusion.ListView.XForms.SfListView
    {
        public static readonly BindableProperty CallbackHasBeenPopulatedProperty = BindableProperty.Create(nameof(CallbackHasBeenPopulated), typeof(Action), typeof(BaseListView), null, BindingMode.OneWayToSource);

        private Action _callbackHasBeenPopulated;

        public Action CallbackHasBeenPopulated
        {
            get => (Action)GetValue(CallbackHasBeenPopulatedProperty);
            set
            {
                _callbackHasBeenPopulated = value;
                SetValue(CallbackHasBeenPopulatedProperty, value);
            }
        }

        protected override void OnBindingContextChanged()
        {
            foreach (var Item in this.GroupHeaderItems)
            {
                BindableLayout.SetItemTemplate(Item.View, this.GroupHeaderTemplate);
            }

            base.OnBindingContextChanged();
        }

        protected override void OnItemsSourceChanged(IEnumerable oldValue, IEnumerable newValue)
        {
            base.OnItemsSourceChanged(oldValue, newValue);

            // Any() stops at the first element, so an empty collection, like null, triggers no
            // callback.
            if (
                (newValue != null)
                && newValue.Cast<object>().Any())
            {
                // The callback is read from the field, which only the property setter fills, so a
                // value stored with SetValue alone is never invoked.
                _callbackHasBeenPopulated?.Invoke();
            }
        }

        public void Dispose()
        {
            for (int i = Items.Count - 1; i >= 0; i--)
            {
                if (Items[i] is IDisposable)
                {
                    ((IDisposable)Items[i]).Dispose();
                }
            }
            // Clearing the template after disposing detaches the item views from their templates.
            if (ItemTemplate != null)
            {
                ItemTemplate = null;
            }
        }
    }
}
