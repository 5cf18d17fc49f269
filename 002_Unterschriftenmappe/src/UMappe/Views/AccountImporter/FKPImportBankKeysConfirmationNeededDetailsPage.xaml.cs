#region libraries
using Prism.Navigation;

using UMappe.UI.Controls;
using UMappe.Services;
using UMappe;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using FFImageLoading.Forms;
using UMappe.Models;
using Xamarin.Essentials;
using UMappe.Resources;
using UMappe.Extensions;
using UMappe.Services.FKP;
using UMappe.Services.FKP.Models;
using UMappe.Resx;
#endregion

namespace UMappe.Views.AccountImporter
{
    /// <summary>
    /// Diese Seite zeigt Details zu der Aktion, die die Bank nach Ansicht des Kunden bestätigt haben möchte.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FKPImportBankKeysConfirmationNeededDetailsPage : BaseContentPage
    {
        #region Initialisierung
        /// <summary>
        /// KOnstruiert die Seite und sorgt für die Inhalte.
        /// </summary>
        public FKPImportBankKeysConfirmationNeededDetailsPage()
        {
            // Übernehmen XAML-Inhalte
            this.InitializeComponent();

            NavigationPage.SetBackButtonTitle(this, AppUmappeResources.ButtonTextBack);
            NavigationPage.SetHasBackButton(this, true);
            NavigationPage.SetHasNavigationBar(this, true);
        }
        #endregion
    }
}
