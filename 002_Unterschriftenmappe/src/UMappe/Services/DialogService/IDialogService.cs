using System.Threading.Tasks;
using Prism.Services;
using Prism.Services.Dialogs;

namespace UMappe.Services.DialogService
{
    /// <summary>
    /// Alerts, action sheets and dialogs of the app.
    /// </summary>
    public interface IDialogService
    {
        Task<bool> DisplayAlertAsync(string title, string message, string acceptButton, string cancelButton);
        Task DisplayAlertAsync(string title, string message, string buttonText);
        Task<string> DisplayActionSheetAsync(string title, string cancelButton, string destroyButton, params string[] otherButtons);
        Task DisplayActionSheetAsync(string title, params IActionSheetButton[] buttons);
        Task<DialogResult> ShowDialog(string name);
        Task<DialogResult> ShowDialog(string name, IDialogParameters parameters);
    }
}
