/*
 * Sets up a help page whose navigation bar shows a back button titled "Hilfe" and whose
 * VideoPlayer gets the iOS or Android import tutorial clip for the running platform.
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
    public partial class SMBVideoPage : BaseContentPage
    {
        public SMBVideoPage()
        {
            // This must come before the FileName assignment, because InitializeComponent creates
            // the named VideoPlayer field.
            InitializeComponent();

            //Activate back-button
            NavigationPage.SetHasNavigationBar(this, true);
            NavigationPage.SetHasBackButton(this, true);

            string fileName;

            NavigationPage.SetBackButtonTitle(this, "Hilfe");

            if (DeviceInfo.Platform == DevicePlatform.iOS)
            {
                fileName = "IMPORT_MB_iOS.mp4";
            }
            else
            {
                fileName = "IMPORT_MB_Android.mp4";
            }

            VideoPlayer.FileName = fileName;
        }
    }
}
