using System.Diagnostics.CodeAnalysis;
using Syncfusion.SfRadialMenu.XForms;
using UMappe.Abstractions;
using UMappe.Helpers;
using UMappe.Models.EventArgs;
using UMappe.UI.Pages;
using UMappe.Utils;
using Xamarin.Forms;

namespace UMappe.UI.Controls
{
    public class CustomToolbarPage : BaseContentPage
    {
        public ImageSource MoreIcon { get; set; }

        public static readonly BindableProperty CancelButtonProperty =
            BindableProperty.Create(nameof(CancelButton), typeof(string), typeof(CustomToolbarPage), L10N.Translate("CancelButton"));
        public string CancelButton { get => (string)GetValue(CancelButtonProperty); set => SetValue(CancelButtonProperty, value); }

        public CustomToolbarPage()
        {
        }
    }
}
