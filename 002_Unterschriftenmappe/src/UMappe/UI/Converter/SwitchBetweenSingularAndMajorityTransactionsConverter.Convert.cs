using System;
using System.Globalization;
using UMappe.Localization;

namespace UMappe.UI.Converter
{
	public partial class SwitchBetweenSingularAndMajorityTransactionsConverter
	{
		/// <summary>
		/// Number of transactions -> "1 Transaktion" / "3 Transaktionen".
		/// </summary>
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			int count = value == null ? 0 : System.Convert.ToInt32(value, CultureInfo.InvariantCulture);

			return count + " " + _languageUpdater[count == 1 ? LocalizedStrings.Transaction : LocalizedStrings.Transactions];
		}
	}
}
