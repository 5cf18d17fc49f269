/*
 * Registers four dialog views, each paired with its view model, in the Prism container, so each
 * one can later be opened through Prism's dialog service under its view type's name; nothing else
 * is registered here.
 */
namespace UMappe.Bootstrapping
{
    using Dialogs;
    using Prism;
    using Prism.Ioc;

    /// <summary>
    /// Dialog initializer.
    /// </summary>
    public class DialogInitializer : IPlatformInitializer
    {
        public void RegisterTypes(IContainerRegistry containerRegistry)
        {
            containerRegistry.RegisterDialog<AuthPasswordDialog, AuthPasswordDialogViewModel>();
            containerRegistry.RegisterDialog<SignPasswordDialog, SignPasswordDialogViewModel>();
            containerRegistry.RegisterDialog<AppPasswordDialog, AppPasswordDialogViewModel>();
            containerRegistry.RegisterDialog<AppRatingDialog, AppRatingDialogViewModel>();
        }
    }
}
