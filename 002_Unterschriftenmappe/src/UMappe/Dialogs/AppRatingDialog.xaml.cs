/*
 * A Grid-based dialog whose constructor builds its XAML layout, then calls PopupView.Show with
 * false.
 */
namespace UMappe.Dialogs {
    using System.Runtime.CompilerServices;
    using Prism.Behaviors;
    using UMappe.UI.Controls;
    using UMappe.UI.Converter;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;
    
    
    public partial class AppRatingDialog : global::Xamarin.Forms.Grid {
        
        public AppRatingDialog() {
            // Runs first so the XAML content exists before the next line uses PopupView.
            this.InitializeComponent();
            PopupView.Show(false);
        }
    }
}
