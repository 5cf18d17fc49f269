/*
 * Forwards alerts, the button-object action sheet and Prism dialogs to the injected
 * IBaseDialogService. Only the string-label DisplayActionSheetAsync is handled natively: on the
 * main thread it builds an Android AlertDialog and maps the labels onto its positive, negative and
 * neutral slots. The returned task finishes with the label that was tapped, or null if the dialog
 * is cancelled.
 */
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using UMappe.Services.DialogService;
using Prism.Services;
using Prism.Services.Dialogs;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace UMappe.Droid.Dialogs
{
	/// <summary>
	/// Platform depended dialog service for Android.
	/// Additionally new handling problem of native dialogs/alerts opening and closing on Android.
	/// See: https://github.com/xamarin/Xamarin.Forms/issues/12557
	/// </summary>
	public class DialogService : UMappe.Services.DialogService.IDialogService
	{
		private readonly IBaseDialogService _dialogService;

		private static Context CurrentContext => Platform.CurrentActivity;

		public DialogService(IBaseDialogService dialogService)
		{
			_dialogService = dialogService;
		}

		public Task<bool> DisplayAlertAsync(string title, string message, string acceptButton, string cancelButton)
		{
			return _dialogService.DisplayAlertAsync(title, message, acceptButton, cancelButton);
		}

		public Task DisplayAlertAsync(string title, string message, string cancelButton)
		{
			return _dialogService.DisplayAlertAsync(title, message, cancelButton);
		}

		public Task<string> DisplayActionSheetAsync(string title, string cancelButton, string destroyButton, params string[] otherButtons)
		{
			// The lambda returns tcs.Task, so the outer task completes only when the user taps a
			// button or cancels, not when the dialog opens.
			return Device.InvokeOnMainThreadAsync(() =>
			{
				var tcs = new TaskCompletionSource<string>();
				// Disposing the builder after Show leaves the shown dialog itself in place.
				using (var alert = new AlertDialog.Builder(CurrentContext))
				{
					alert.SetMessage(title);
					string positiveButton = otherButtons?.FirstOrDefault() ?? string.Empty;
					string negativeButton = destroyButton ?? string.Empty;
					string neutralButton;

					// With no destroy button, the labels spread over the slots as follows. Cancel
					// null with ["A","B","C"] gives positive A, negative C and neutral B. With
					// ["A","B","C","D"], D is not shown. Cancel "X" with ["A","B"] gives A, X and
					// B.
					if (string.IsNullOrEmpty(negativeButton))
					{
						negativeButton = cancelButton ?? (otherButtons?.Length > 1
                                ? otherButtons.Length <= 3
                                    ? otherButtons.Last()
                                    : otherButtons[2]
                                : string.Empty);
						neutralButton = cancelButton == null
                                ? otherButtons?.Length > 2 ? otherButtons[1] : string.Empty
                                : otherButtons?.Length > 1 ? otherButtons[1] : string.Empty;
					}
					else
					{
						// With a destroy button it takes the negative slot, and neutral goes to
						// cancel or else to the second other label.
						neutralButton = cancelButton ?? (otherButtons?.Length > 1 ? otherButtons[1] : string.Empty);
					}

					// Empty labels get no button, so the dialog shows at most three buttons.
					if (!string.IsNullOrEmpty(positiveButton))
					{
						alert.SetPositiveButton(positiveButton, (sender, args) =>
						{
							// TrySetResult lets only the first completion win, whether it comes
							// from a click or from a cancel.
							tcs.TrySetResult(positiveButton);
						});
					}

					if (!string.IsNullOrEmpty(negativeButton))
					{
						alert.SetNegativeButton(negativeButton, (sender, args) =>
						{
							tcs.TrySetResult(negativeButton);
						});
					}

					if (!string.IsNullOrEmpty(neutralButton))
					{
						alert.SetNeutralButton(neutralButton, (sender, args) =>
						{
							tcs.TrySetResult(neutralButton);
						});
					}
					var dialog = alert.Show();
					// Dismissing with Back or by tapping outside the dialog fires CancelEvent,
					// which yields null.
					dialog.CancelEvent += (sender, args) =>
					{
						tcs.TrySetResult(null);
					};
					return tcs.Task;
				}
			});
		}

		public Task DisplayActionSheetAsync(string title, params IActionSheetButton[] buttons)
		{
			return _dialogService.DisplayActionSheetAsync(title, buttons);
		}

		public Task<DialogResult> ShowDialog(string name)
		{
			return _dialogService.ShowDialog(name);
		}

		public Task<DialogResult> ShowDialog(string name, IDialogParameters parameters)
		{
			return _dialogService.ShowDialog(name, parameters);
		}
	}
}
