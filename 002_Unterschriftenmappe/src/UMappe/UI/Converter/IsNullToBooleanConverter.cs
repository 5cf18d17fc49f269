using System;
using System.Globalization;
using Xamarin.Forms;

namespace UMappe.UI.Converter
{
	/// <summary>
	/// true when the value is set (not null); the parameter "True" inverts the result (true when the value is null).
	/// </summary>
	public class IsNullToBooleanConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			bool isSet = value != null;
			bool invert = string.Equals(parameter?.ToString(), bool.TrueString, StringComparison.OrdinalIgnoreCase);

			return invert ? !isSet : isSet;
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotImplementedException();
		}
	}
}
