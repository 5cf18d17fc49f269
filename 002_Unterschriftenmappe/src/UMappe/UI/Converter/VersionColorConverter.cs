/*
 * In the neutral version, swaps the bound value for a Color passed as parameter. Otherwise the
 * bound value passes through unchanged.
 */
using System;
using System.Globalization;
using Prism;
using Prism.Ioc;
using UMappe.Configuration;
using Xamarin.Forms;

namespace UMappe.UI.Converter
{
	public class VersionColorConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			// Resolved from the Prism container on every conversion, so the configuration flag is
			// read each time.
			IConfigManager configManager = PrismApplicationBase.Current.Container.Resolve<IConfigManager>();
			bool nonNeutral = !configManager.IsNeutralVersion;

			if (!nonNeutral)
			{
				if (parameter is Color)
				{
					return parameter;
				}

				return value;
			}

			return value;
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotImplementedException();
		}
	}
}
