/*
 * Configures a help page that shows the navigation bar with a back button titled "Hilfe" and plays
 * the iOS or Android version of an import tutorial video, chosen by the running platform.
 */
using UMappe.Enums;
using UMappe.Extensions;
using UMappe.UI.Controls;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace UMappe.Views.AccountImporter
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SFirmVideoPage : BaseContentPage
    {
        public SFirmVideoPage()
        {
            InitializeComponent();

            //Activate back-button
            NavigationPage.SetHasNavigationBar(this, true);
            NavigationPage.SetHasBackButton(this, true);

            string fileName;

            NavigationPage.SetBackButtonTitle(this, "Hilfe");

            // Every platform other than iOS, not only Android, gets the Android clip.
            if (DeviceInfo.Platform == DevicePlatform.iOS)
            {
                fileName = "IMPORT_Sparkasse_de_iOS.mp4";
            }
            else
            {
                fileName = "IMPORT_Sparkasse_de_Android.mp4";
            }

            VideoPlayer.FileName = fileName;
        }
    }
}
