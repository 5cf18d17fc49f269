/*
 * Lets callers await Prism dialogs, alerts and action sheets from any thread. ShowDialog starts a
 * background task that posts the Prism dialog call to the main thread. It then completes a
 * TaskCompletionSource when the dialog's close callback fires, mapping the returned parameters to
 * a DialogResult through GetDialogResult. Alerts are marshalled to the main thread with
 * InvokeOnMainThreadAsync, while action sheets are called directly with their exceptions
 * swallowed.
 */
using System;
using System.Threading.Tasks;
using Prism.Services;
using Prism.Services.Dialogs;
using Xamarin.Forms;

namespace UMappe.Services.DialogService
{
	public class BaseDialogService : IDialogService, IBaseDialogService, IPageDialogService
	{
		private readonly Prism.Services.Dialogs.IDialogService prismDialogService;
		private readonly IPageDialogService pageDialogService;

		public BaseDialogService(Prism.Services.Dialogs.IDialogService dialogService, IPageDialogService pageDialogService)
		{
			this.prismDialogService = dialogService;
			this.pageDialogService = pageDialogService;
		}

		/// <summary>
		/// The returned task finishes only when the dialog closes, not when the background task
		/// that schedules it ends.
		/// </summary>
		public Task<DialogResult> ShowDialog(string name)
		{
			Task<DialogResult> result;
			var tasksource = new TaskCompletionSource<DialogResult>();

			System.Action action = null;
			Task task;

			#region NOTE
			task = Task.Factory.StartNew(() =>
			{
				if (action == null)
				{
					action = () => prismDialogService.ShowDialog(name, null, (r) => tasksource.SetResult(GetDialogResult(r)));
				}

				Device.BeginInvokeOnMainThread(action);
			});
			#endregion
			result = tasksource.Task;

			return result;
		}

		/// <summary>
		/// Works like the one-argument overload but passes the given parameters to the dialog.
		/// </summary>
		public Task<DialogResult> ShowDialog(string name, IDialogParameters parameters)
		{

			Task<DialogResult> result;
			var tasksource = new TaskCompletionSource<DialogResult>();

			System.Action action = null;
			Task task;

			#region NOTE
			task = Task.Factory.StartNew(() =>
			{
				if (action == null)
				{
					action = () => prismDialogService.ShowDialog(name, parameters, (r) => tasksource.SetResult(GetDialogResult(r)));
				}
				Device.BeginInvokeOnMainThread(action);
			});
			#endregion
			result = tasksource.Task;

			return result;
		}

		/// <summary>
		/// Checks run in fixed order: no parameters gives CANCELED, a true "error" gives ERROR,
		/// then the first listed key found decides. Example: {error=false, success=true} skips the
		/// error branch, finds no "Accepted", and returns ACCEPTED from "success".
		/// </summary>
		static DialogResult GetDialogResult(IDialogResult langdialog)
		{
			// The dialogs close with "Accepted", "success" or "PasswordVerificationFinished" (true: accepted, false: not accepted),
			// "PasswordValid" false (not accepted), "error", or a parameter of their own when they are cancelled.
			if (langdialog?.Parameters == null)
			{
				return DialogResult.CANCELED;
			}

			if (langdialog.Parameters.TryGetValue("error", out bool error) && error)
			{
				return DialogResult.ERROR;
			}

			// The array order sets priority when a dialog returns more than one of these keys.
			foreach (var key in new[] { "Accepted", "success", "PasswordVerificationFinished", "PasswordValid" })
			{
				if (langdialog.Parameters.TryGetValue(key, out bool accepted))
				{
					return accepted ? DialogResult.ACCEPTED : DialogResult.NOT_ACCEPTED;
				}
			}

			return DialogResult.CANCELED;
		}

		public async Task<bool> DisplayAlertAsync(string title, string message, string acceptButton, string cancelButton)
		{
			bool res = await Device.InvokeOnMainThreadAsync(async () => await this.pageDialogService.DisplayAlertAsync(title, message, acceptButton, cancelButton));

			return res;

		}

		public async Task DisplayAlertAsync(string title, string message, string cancelButton)
		{

			await Device.InvokeOnMainThreadAsync(async () => await this.pageDialogService.DisplayAlertAsync(title, message, cancelButton));

		}

		/// <summary>
		/// Returns null if the underlying call throws.
		/// </summary>
		public async Task<string> DisplayActionSheetAsync(string title, string cancelButton, string destroyButton, params string[] otherButtons)
		{
			string res = null;

			try
			{
				res = await this.pageDialogService.DisplayActionSheetAsync(title, cancelButton, destroyButton, otherButtons);
			}
			catch
			{
			}

			return res;
		}

		/// <summary>
		/// Exceptions are discarded, so the caller cannot tell a failure from a normal close.
		/// </summary>
		public async Task DisplayActionSheetAsync(string title, params IActionSheetButton[] buttons)
		{
			try
			{
				await this.pageDialogService.DisplayActionSheetAsync(title, buttons);
			}
			catch
			{
			}
		}

	}
}
