using System;
using System.Globalization;
using Xamarin.Forms;

namespace UMappe.UI.Converter
{
	/// <summary>
	/// true -> false and false -> true (both ways).
	/// </summary>
	public class BooleanInverseConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			return !(value is bool boolValue && boolValue);
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			return Convert(value, targetType, parameter, culture);
		}
	}
}
