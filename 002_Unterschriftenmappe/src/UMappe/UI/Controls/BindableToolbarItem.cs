/*
 * Toolbar item whose bindable IsVisible flag adds it to or removes it from its parent page's
 * ToolbarItems on the main thread whenever the value changes.
 */
using Xamarin.Forms;

namespace UMappe.UI.Controls
{
	public class BindableToolbarItem : ToolbarItem
	{
		public static readonly BindableProperty IsVisibleProperty =
			BindableProperty.Create(nameof(IsVisible),
				typeof(bool),
				typeof(ToolbarItem),
				true,
				BindingMode.TwoWay,
				propertyChanged: BindablePropertyChanged);

		public BindableToolbarItem()
		{
			SubscribeToToolbarChanges();
		}

		public bool IsVisible { get => (bool)GetValue(IsVisibleProperty); set => SetValue(IsVisibleProperty, value); }

		private void SubscribeToToolbarChanges()
		{
			// Runs the change handler with the current value, but during construction Parent is
			// still null, so the handler returns early.
			BindablePropertyChanged(this, false, IsVisible);
		}

		private static void BindablePropertyChanged(BindableObject bindable, object oldValue, object newValue)
		{
			var toolbarItem = bindable as BindableToolbarItem;

			if (toolbarItem != null && toolbarItem.Parent == null)
			{
				return;
			}

			if (toolbarItem == null)
			{
				return;
			}

			// The parent must be a BaseContentPage, because any other parent type makes this cast
			// throw.
			var navPage = (BaseContentPage)toolbarItem.Parent;

			var parentToolbarItems = navPage?.ToolbarItems;

			if (object.Equals(parentToolbarItems, null))
			{
				return;
			}

			if ((bool)newValue == false && !parentToolbarItems.Contains(toolbarItem))
			{
				return;
			}

			// Adding only when absent avoids duplicates, and hiding an item that is not in the
			// list was already handled above.
			if ((bool)newValue && !parentToolbarItems.Contains(toolbarItem))
			{
				Device.BeginInvokeOnMainThread(() => parentToolbarItems.Add(toolbarItem));
			}
			else if (!(bool)newValue)
			{
				Device.BeginInvokeOnMainThread(() => parentToolbarItems.Remove(toolbarItem));
			}
		}
	}
}
