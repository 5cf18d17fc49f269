/*
 * Partial value converter whose back conversion throws NotImplementedException, so bindings must
 * not write values back through it.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace UMappe.UI.Converter
{

	public partial class TimestampToReadableDateConverter : IValueConverter
	{
		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotImplementedException();
		}
	}
}
