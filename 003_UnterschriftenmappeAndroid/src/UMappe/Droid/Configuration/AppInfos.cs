/*
 * Supplies Android device and app facts through IAppInfos: package identifier, build number,
 * version name, Android ID, user agent, screen size, Notification Hubs push channel and runtime
 * platform. The context is picked once when the instance is created and then read by every member.
 * Width and Height turn pixels into density-independent units, and Height subtracts the status
 * bar. ScreenWidth and ScreenHeight then take the smaller and the larger of the two, so their
 * values do not depend on orientation.
 */
using Android.Content;
using Android.Content.PM;
using Android.Provider;
using Android.Runtime;
using Android.Views;
using Java.Lang;
using System;
using UMappe.Configuration;
using Xamarin.Essentials;
using Xamarin.Forms;
using AndroidApplication = Android.App.Application;

namespace UMappe.Droid.Configuration
{
	public class AppInfos : IAppInfos
	{
		/// <summary>
		/// Prefers the Xamarin.Essentials app context and falls back to Application.Context;
		/// because the class is registered as a singleton, this one context serves the whole app.
		/// </summary>
		private readonly Context _context = Platform.AppContext ?? AndroidApplication.Context;

		public string Identifier => _context?.PackageName?.ToLowerInvariant();

		[Obsolete]
		public string BuildNumber
		{
			get
			{
#pragma warning disable 618
				// LongVersionCode is tried first; if reading it throws, the package info is
				// fetched again and the older int VersionCode is returned instead.
				try
				{
					return _context?.PackageManager?.GetPackageInfo(Identifier, PackageInfoFlags.MetaData)?.LongVersionCode.ToString();
				}
				catch
				{
					return _context?.PackageManager?.GetPackageInfo(Identifier, PackageInfoFlags.MetaData)?.VersionCode.ToString();
				}
#pragma warning restore 618
			}
		}

		public string Version => _context?.PackageManager?.GetPackageInfo(Identifier, 0)?.VersionName;
		public string DeviceID => Settings.Secure.GetString(_context.ContentResolver, Settings.Secure.AndroidId);
		public string GetUserAgent()
		{
			var userAgent = JavaSystem.GetProperty("http.agent");
			return userAgent;
		}

		public double ScreenWidth
		{
			get
			{
				double height = Height;
				double width = Width;
				// Example at density 2, 1080×2340 px and a 48 px status bar: Width = 540 and
				// Height = (2340−48)/2 = 1146, so ScreenWidth is 540 and ScreenHeight is 1146. In
				// landscape, Width = 1170 and Height = 516, so ScreenWidth is 516.
				if (height < width)
					return height;

				return width;
			}
		}

		public double ScreenHeight
		{
			get
			{
				double height = Height;
				double width = Width;
				if (height < width)
					return width;

				return height;
			}
		}

		private double Width
		{
			get
			{
				if (_context?.Resources?.DisplayMetrics == null)
					return double.NaN;

				return _context.Resources.DisplayMetrics.WidthPixels / _context.Resources.DisplayMetrics.Density;
			}
		}

		private double Height
		{
			get
			{
				if (_context?.Resources?.DisplayMetrics == null)
					return double.NaN;

				// The status bar is subtracted from whichever axis is currently vertical, so the
				// value can change with rotation.
				return (_context.Resources.DisplayMetrics.HeightPixels - GetStatusBarHeight()) / _context.Resources.DisplayMetrics.Density;
			}
		}

		public string DevicePushToken
		{
			get
			{
				// Any exception while reading the push channel is swallowed and reported as null.
				try
				{
					return WindowsAzure.Messaging.NotificationHubs.NotificationHub.PushChannel;
				}
				catch
				{
					return null;
				}
			}
		}

		public string RuntimePlatform => Device.RuntimePlatform;

		private int GetStatusBarHeight()
		{
			// GetIdentifier returns 0 when the system dimension is unknown; that case, and a
			// missing context, count as a status bar of zero height.
			int? identifier = _context?.Resources?.GetIdentifier("status_bar_height", "dimen", "android");
			if (!identifier.HasValue || identifier <= 0)
				return 0;

			return _context.Resources.GetDimensionPixelSize(identifier.Value);
		}
	}
}
