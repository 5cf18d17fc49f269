using System;
using System.Threading.Tasks;
using UMappe.Services.FKP.Models;

namespace UMappe.ViewModels
{
	public partial class FirmenkundenportalPageViewModel
	{
		/// <summary>
		/// Logs in to the Firmenkundenportal with the credentials just saved and tells the user whether they were accepted.
		/// </summary>
		private async Task CheckFKPConnectionAsync()
		{
			bool loggedIn;
			try
			{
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
