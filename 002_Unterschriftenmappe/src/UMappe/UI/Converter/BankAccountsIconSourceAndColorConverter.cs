using System;
using System.Globalization;
using Xamarin.Forms;

namespace UMappe.UI.Converter
{
	/// <summary>
	/// Icon of a bank account in the list: its image (glyph name, "Delete" as parameter: the delete icon of the swipe
	/// action) or, bound to a colour, the icon colour of the theme.
	/// </summary>
	public class BankAccountsIconSourceAndColorConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			if (targetType == typeof(Color))
			{
				return Application.Current.Resources.TryGetValue("IconColor", out object color) ? color : Color.Gray;
			}

			return ImageSource.FromFile(string.Equals(parameter as string, "Delete", StringComparison.OrdinalIgnoreCase) ? "DELETE" : "BANK");
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotImplementedException();
		}
	}
}
