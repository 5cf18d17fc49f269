using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace UMappe.Dialogs
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AppPasswordDialog : Grid
    {
        public AppPasswordDialog()
        {
            InitializeComponent();
            popupLayout.Show(false);
        }
    }
}
