/*
 * Detects and launches one of two external signature packages through the PackageManager. The
 * configured IsNeutralVersion decides which package is preferred. Both operations act only when
 * the current activity is MainActivity.
 */
using System.Threading.Tasks;
using Android.Content;
using Android.Content.PM;
using UMappe.Configuration;
using UMappe.Services;
using Xamarin.Essentials;
using Xamarin.Forms;
using PM = Android.Content.PM.PackageManager;

namespace UMappe.Droid.OldSignatureApp
{
	public class OldApp : IOldSignatureApp
	{
		private readonly IConfigManager _configManager;

		private const string UMappePackageName = "com.melvovan.umappe.sparkasse";
		private const string UMappePackageNameNeutral = "com.melvovan.umappe.neutral";

		private static Context CurrentContext => Platform.CurrentActivity;

		public OldApp(IConfigManager configManager)
		{
			_configManager = configManager;
		}

		public async Task OpenSignatureApp()
		{
			await Device.InvokeOnMainThreadAsync(() =>
			{
				// If the current activity is not MainActivity, including when it is null, nothing
				// is launched and the task completes normally.
				if (CurrentContext is MainActivity mainActivity)
				{
					// In the neutral version the neutral app has priority
					if (_configManager.IsNeutralVersion)
					{
						// Only the first installed package in the preferred order is launched. If
						// neither package is present, nothing happens.
						if (IsPackageInstalled(UMappePackageNameNeutral))
							LaunchPackage(UMappePackageNameNeutral);
						else if (IsPackageInstalled(UMappePackageName))
							LaunchPackage(UMappePackageName);
					}
					else
					{
						if (IsPackageInstalled(UMappePackageName))
							LaunchPackage(UMappePackageName);
						else if (IsPackageInstalled(UMappePackageNameNeutral))
							LaunchPackage(UMappePackageNameNeutral);
					}
				}
				return Task.CompletedTask;
			});
		}

		public async Task<bool> IsSignatureAppInstalled()
		{
			// The current activity is read on the calling thread before the package check is
			// dispatched to the main thread.
			if (!(CurrentContext is MainActivity))
				return false;

			var isInstalled = await Device.InvokeOnMainThreadAsync(() => IsPackageInstalled(UMappePackageName) || IsPackageInstalled(UMappePackageNameNeutral));
			return isInstalled;
		}

		private static bool IsPackageInstalled(string packageName)
		{
			try
			{
				// Presence is detected by GetPackageInfo throwing NameNotFoundException for an
				// unknown package; the returned info itself is not used.
				CurrentContext?.PackageManager?.GetPackageInfo(packageName, PackageInfoFlags.Activities);
				return true;
			}
			catch (PM.NameNotFoundException)
			{
				return false;
			}
		}

		private static void LaunchPackage(string packageName)
		{
			// A package with no launcher activity yields a null intent, and then nothing is
			// started.
			var intent = CurrentContext?.PackageManager?.GetLaunchIntentForPackage(packageName);
			if (intent != null)
			{
				CurrentContext?.StartActivity(intent);
			}
		}
	}
}
