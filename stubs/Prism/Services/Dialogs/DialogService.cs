// Stand-in for Prism.Services.Dialogs (IDialogService, IDialogAware, DialogService, DialogLayout; Prism.Forms 7.2).
// A dialog is its registered view in a page pushed onto the modal stack; it stays until its view model asks to close.
using System;
using System.Linq;
using Prism.AppModel;
using Prism.Ioc;
using Prism.Mvvm;
using Prism.Navigation;
using Xamarin.Forms;

namespace Prism.Services.Dialogs
{
    public interface IDialogService
    {
        void ShowDialog(string name, IDialogParameters parameters, Action<IDialogResult> callback);
    }

    public interface IDialogAware
    {
        event Action<IDialogParameters> RequestClose;

        bool CanCloseDialog();

        void OnDialogClosed();

        void OnDialogOpened(IDialogParameters parameters);
    }

    public static class DialogLayout
    {
        public static readonly BindableProperty UseMaskProperty = BindableProperty.CreateAttached("UseMask", typeof(bool?), typeof(DialogLayout), null);

        public static bool? GetUseMask(BindableObject bindable) => (bool?)bindable.GetValue(UseMaskProperty);

        public static void SetUseMask(BindableObject bindable, bool? value) => bindable.SetValue(UseMaskProperty, value);
    }

    public class DialogService : IDialogService
    {
        private readonly IContainerExtension _container;

        public DialogService(IContainerExtension container)
        {
            _container = container;
        }

        /// <summary>
        /// Shows the dialog registered under <paramref name="name"/> ("Name?key=value" adds parameters): its view model
        /// is auto-initialized and opened; when it requests to close and CanCloseDialog agrees, the page is popped and
        /// the callback gets the parameters it closed with. A failure is handed to the callback as the result's Exception.
        /// </summary>
        public void ShowDialog(string name, IDialogParameters parameters, Action<IDialogResult> callback)
        {
            try
            {
                var index = name.IndexOf('?');
                var dialogParameters = new DialogParameters(index >= 0 ? name.Substring(index) : null);
                foreach (var parameter in parameters ?? Enumerable.Empty<System.Collections.Generic.KeyValuePair<string, object>>())
                {
                    dialogParameters.Add(parameter.Key, parameter.Value);
                }
                name = index >= 0 ? name.Substring(0, index) : name;
                if (!IContainerRegistryFormsExtensions.Dialogs.ContainsKey(name))
                {
                    throw new InvalidOperationException($"No dialog is registered with the name '{name}'.");
                }

                var view = (View)_container.Resolve(typeof(object), name);
                if (ViewModelLocator.GetAutowireViewModel(view) == null)
                {
                    ViewModelLocator.SetAutowireViewModel(view, true);
                }
                var dialogAware = view.BindingContext as IDialogAware
                    ?? throw new InvalidOperationException($"The view model of the dialog '{name}' does not implement IDialogAware.");
                PageNavigationService.InvokeOnViewAndViewModel<IAutoInitialize>(view, target => AutoInitializer.Initialize(target, dialogParameters));

                var page = new DialogPage { Content = view };
                Action<IDialogParameters> requestClose = null;
                requestClose = closeParameters =>
                {
                    try
                    {
                        if (!dialogAware.CanCloseDialog())
                        {
                            return;
                        }
                        dialogAware.RequestClose -= requestClose;
                        dialogAware.OnDialogClosed();
                        var navigation = Application.Current.MainPage.Navigation;
                        if (navigation.ModalStack.LastOrDefault() == page)
                        {
                            navigation.PopModalAsync();
                        }
                        callback?.Invoke(new DialogResult { Parameters = closeParameters ?? new DialogParameters() });
                    }
                    catch (Exception ex)
                    {
                        callback?.Invoke(new DialogResult { Exception = ex, Parameters = closeParameters });
                    }
                };
                page.BackButtonPressed = () => requestClose(new DialogParameters());
                dialogAware.RequestClose += requestClose;
                dialogAware.OnDialogOpened(dialogParameters);
                Application.Current.MainPage.Navigation.PushModalAsync(page);
            }
            catch (Exception ex)
            {
                callback?.Invoke(new DialogResult { Exception = ex, Parameters = new DialogParameters() });
            }
        }

        /// <summary>The page a dialog is shown in; the back button asks the dialog to close.</summary>
        private class DialogPage : ContentPage
        {
            public Action BackButtonPressed { get; set; }

            protected override bool OnBackButtonPressed()
            {
                BackButtonPressed?.Invoke();
                return true;
            }
        }
    }
}
