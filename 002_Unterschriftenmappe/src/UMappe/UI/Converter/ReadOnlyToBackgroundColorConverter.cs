using System;
using System.Globalization;
using Xamarin.Forms;

namespace UMappe.UI.Converter
{
	/// <summary>
	/// Background of an input field: grey when it is read-only, white when it can be edited.
	/// </summary>
	public class ReadOnlyToBackgroundColorConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			return value is bool isReadOnly && isReadOnly ? Color.FromHex("#EEEEEE") : Color.White;
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotImplementedException();
		}
	}
}
