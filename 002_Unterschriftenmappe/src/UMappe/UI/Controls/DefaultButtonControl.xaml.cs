/*
 * Button that colors itself from application resources according to whether its Command can run.
 * Each binding context change recomputes the colors and hooks the command's CanExecuteChanged
 * event, so later availability changes recolor the button.
 */
using System;
using UMappe.Configuration;
using UMappe.Helpers;
using Prism;
using Prism.Ioc;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace UMappe.UI.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DefaultButtonControl : Button
    {
        public DefaultButtonControl()
        {
            InitializeComponent();
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            UpdateVisualState();
            if (Command != null)
                Command.CanExecuteChanged += Command_CanExecuteChanged;
        }

        void Command_CanExecuteChanged(object sender, EventArgs e)
        {
            UpdateVisualState();
        }


        void UpdateVisualState()
        {
            const string disabledKey = "ButtonDisabledBackgroundColor";
            const string disabledTextKey = "ButtonDisabledTextColor";
            const string backgroundKey = "DefaultButtonBackgroundColor";
            const string textKey = "DefaultTextColor";

            // CanExecute is asked with a null parameter, and a missing command counts as disabled.
            var isDisabled = Command == null || Command.CanExecute(null) == false;
            // When enabled, the neutral version uses the "FKPConfirmTextColor" resource instead of
            // the default background key; the config manager is resolved from the Prism container
            // on every update.
            var key = isDisabled ? disabledKey : Prism.PrismApplicationBase.Current.Container.Resolve<IConfigManager>().IsNeutralVersion ? "FKPConfirmTextColor" : backgroundKey;
            var keyText = isDisabled ? disabledTextKey : textKey;

            var bgrdFound = Application.Current.Resources.TryGetValue(key, out var backGround);
            var textFound = Application.Current.Resources.TryGetValue(keyText, out var defaultTextColor);

            // If either resource key is missing, neither color is applied and the button keeps its
            // current colors.
            if (!bgrdFound || !textFound)
                return;

            // Both resources must hold Color values, or these casts throw.
            this.BackgroundColor = (Color)backGround;
            this.TextColor = (Color)defaultTextColor;
        }
    }
}
