// Stand-in for Prism.Services.IPageDialogService / PageDialogService (Prism.Forms 7.2): alerts and action sheets are
// shown by the application's main page (Page.DisplayAlert / DisplayActionSheet) and wait for the user's answer.
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Prism.Services
{
    public interface IPageDialogService
    {
        Task<bool> DisplayAlertAsync(string title, string message, string acceptButton, string cancelButton);

        Task DisplayAlertAsync(string title, string message, string cancelButton);

        Task<string> DisplayActionSheetAsync(string title, string cancelButton, string destroyButton, params string[] otherButtons);

        Task DisplayActionSheetAsync(string title, params IActionSheetButton[] buttons);
    }

    /// <summary>A button of an action sheet that does something when it is chosen.</summary>
    public interface IActionSheetButton
    {
        bool IsCancel { get; }

        bool IsDestroy { get; }

        string Text { get; }

        void PressButton();
    }

    public class PageDialogService : IPageDialogService
    {
        private static Page MainPage => Application.Current.MainPage;

        public Task<bool> DisplayAlertAsync(string title, string message, string acceptButton, string cancelButton)
        {
            return MainPage.DisplayAlert(title, message, acceptButton, cancelButton);
        }

        public Task DisplayAlertAsync(string title, string message, string cancelButton)
        {
            return MainPage.DisplayAlert(title, message, cancelButton);
        }

        public Task<string> DisplayActionSheetAsync(string title, string cancelButton, string destroyButton, params string[] otherButtons)
        {
            return MainPage.DisplayActionSheet(title, cancelButton, destroyButton, otherButtons);
        }

        public async Task DisplayActionSheetAsync(string title, params IActionSheetButton[] buttons)
        {
            var cancel = buttons.FirstOrDefault(b => b.IsCancel);
            var destroy = buttons.FirstOrDefault(b => b.IsDestroy);
            var others = buttons.Where(b => !b.IsCancel && !b.IsDestroy).Select(b => b.Text).ToArray();
            var pressed = await DisplayActionSheetAsync(title, cancel?.Text, destroy?.Text, others);
            buttons.FirstOrDefault(b => b.Text == pressed)?.PressButton();
        }
    }
}
