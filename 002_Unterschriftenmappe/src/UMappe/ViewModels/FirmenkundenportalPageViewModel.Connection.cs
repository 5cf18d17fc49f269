using System;
using System.Threading.Tasks;
using UMappe.Services.FKP.Models;

namespace UMappe.ViewModels
{
	public partial class FirmenkundenportalPageViewModel
	{
		/// <summary>
		/// Looks up the portal's URL for the bank code (as the login does), logs in to the Firmenkundenportal with the credentials just
		/// saved and tells the user whether they were accepted.
		/// </summary>
		private async Task CheckFKPConnectionAsync()
		{
			bool loggedIn;
			try
			{
				FKPUrlAbfragenResult urlResult = await _fkpConnectionManager.UrlAbfragenAsync(new FKPUrlAbfragenParameters { BLZ = Bankcode });
				if (!string.IsNullOrEmpty(urlResult?.Url))
				{
					_secureStorage.SaveFKPUrl(urlResult.Url);
				}
				FKPLoginResult loginResult = await _fkpConnectionManager.LoginAsync(new FKPLoginParameters
				{
					BLZ = Bankcode,
					UserId = UserID,
					Password = Password
				});
				loggedIn = loginResult != null && loginResult.Success;
			}
			catch (Exception)
			{
				loggedIn = false;
			}

			await _dialogService.DisplayAlertAsync(
				_languageUpdater["DialogFKPLoginTitle"],
				_languageUpdater[loggedIn ? "DialogFKPLoginSucceded" : "DialogFKPLoginFailed"],
				_languageUpdater["Ok"]);
		}
	}
}
