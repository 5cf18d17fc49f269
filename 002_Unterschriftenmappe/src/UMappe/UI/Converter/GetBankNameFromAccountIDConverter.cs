using System;
using System.Globalization;
using Prism;
using Prism.Ioc;
using UMappe.Services.Provider;
using Xamarin.Forms;

namespace UMappe.UI.Converter
{
	/// <summary>
	/// Id of an account -> name of its bank (from the bank code list).
	/// </summary>
	public class GetBankNameFromAccountIDConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			if (!(value is Guid id))
			{
				return string.Empty;
			}

			var container = PrismApplicationBase.Current.Container;
			var account = container.Resolve<IAccountProvider>().GetAccountById(id);

			return container.Resolve<IBankNameProvider>().GetBankNameForAccount(account) ?? string.Empty;
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotImplementedException();
		}
	}
}
