/*
 * Bindable model for one burger menu entry. Each setter stores its value and then raises
 * PropertyChanged for that property through Prism's BindableBase, so bound views refresh. It
 * raises the event even when the new value equals the old one.
 */
using Prism.Mvvm;

namespace UMappe.Navigation
{
	public class BurgerMenuItem : BindableBase
	{
		private BurgerMenuItemType _type;
		public BurgerMenuItemType Type
		{
			get { return _type; }
			set { _type = value; RaisePropertyChanged(); }
		}

		private string _icon;
		public string Icon
		{
			get { return _icon; }
			set { _icon = value; RaisePropertyChanged(); }
		}

		private string _description;
		public string Description
		{
			get { return _description; }
			set { _description = value; RaisePropertyChanged(); }
		}

		private string _navigationPath;
		public string NavigationPath
		{
			get { return _navigationPath; }
			set { _navigationPath = value; RaisePropertyChanged(); }
		}

		private bool _selected;
		/// <summary>
		/// Selected is a plain flag: setting it on one item does not clear it on any other item.
		/// </summary>
		public bool Selected
		{
			get { return _selected; }
			set { _selected = value; RaisePropertyChanged(); }
		}

		private bool _separatorVisible;
		public bool SeparatorVisible
		{
			get { return _separatorVisible; }
			set { _separatorVisible = value; RaisePropertyChanged(); }
		}
	}
}
