/*
 * One-way converter that turns escaped line breaks in strings into real ones.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace UMappe.UI.Converter
{
	public class TextBreakConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			object convertedText = null;

			if (value is string stringValue)
			{
				// Matches the two characters backslash and n, so a value typed as a\nb becomes two
				// lines. Non-string input yields null.
				convertedText = stringValue.Replace("\\n", Environment.NewLine);
			}

			return convertedText;
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotImplementedException();
		}
	}
}
