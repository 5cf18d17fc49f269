using System;
using System.Globalization;
using Xamarin.Forms;

namespace UMappe.UI.Converter
{
	/// <summary>
	/// Converter für die Datenbindung, die true zurückgibt, wenn der Wert der Eigenschaft nicht mit dem Konverterparameter übereinstimmt.
	/// </summary>
	public class StringUnequalToParameterConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			string compareValue = null;
			// If either value or parameter is not a string, including null, the result is true.
			if (value is string stringValue && parameter is string parameterValue)
			{
				compareValue = parameterValue;

				// Ordinal, case-sensitive comparison: "Abc" against "abc" yields true.
				return stringValue != compareValue;
			}

			return true;
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotImplementedException();
		}
	}
}
