using System;
using System.Globalization;

namespace UMappe.UI.Converter
{
	public partial class TimestampToReadableDateConverter
	{
		/// <summary>
		/// Timestamp of an order or a signature (ticks of a DateTime) -> date and time in the culture's short form.
		/// </summary>
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			if (value is long ticks && ticks > 0)
			{
				return new DateTime(ticks).ToString("g", culture);
			}

			return string.Empty;
		}
	}
}
