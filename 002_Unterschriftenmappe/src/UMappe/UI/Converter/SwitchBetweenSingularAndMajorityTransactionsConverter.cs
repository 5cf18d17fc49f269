/*
 * Partial converter holding an injected ILanguageUpdater for localized text. Converting back is
 * unsupported and throws NotImplementedException.
 */
using System;
using System.Globalization;
using UMappe.Services.Localization;
using Xamarin.Forms;

namespace UMappe.UI.Converter
{
	public partial class SwitchBetweenSingularAndMajorityTransactionsConverter : IValueConverter
	{
		/// <summary>
		/// Supplied by the constructor and kept for the object's lifetime. It is not null-checked
		/// here.
		/// </summary>
		private readonly ILanguageUpdater _languageUpdater;

		public SwitchBetweenSingularAndMajorityTransactionsConverter(ILanguageUpdater languageUpdater)
		{
			_languageUpdater = languageUpdater;
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotImplementedException();
		}
	}
}
