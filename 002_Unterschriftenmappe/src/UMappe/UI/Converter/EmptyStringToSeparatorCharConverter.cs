using System;
using System.Globalization;
using Xamarin.Forms;

namespace UMappe.UI.Converter
{
	/// <summary>
	/// Shows a separator character ("-") instead of an empty text; the separator alone is read back as an empty text.
	/// </summary>
	public class EmptyStringToSeparatorCharConverter : IValueConverter
	{
		private const string Separator = "-";

		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			return string.IsNullOrEmpty(value as string) ? Separator : value;
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			return value as string == Separator ? string.Empty : value;
		}
	}
}
