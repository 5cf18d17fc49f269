/*
 * Page base that adds a bindable cancel-button caption and a plain MoreIcon image property;
 * MoreIcon is an auto-property, so changing it raises no property-change notification for
 * bindings.
 */
using System.Diagnostics.CodeAnalysis;
using Syncfusion.SfRadialMenu.XForms;
using UMappe.Helpers;
using Xamarin.Forms;

namespace UMappe.UI.Controls
{
    public class CustomToolbarPage : BaseContentPage
    {
        public ImageSource MoreIcon { get; set; }

        /// <summary>
        /// The default comes from the localized "CancelButton" resource, read once when the type
        /// initializes; later changes to that resource don't alter the default.
        /// </summary>
        public static readonly BindableProperty CancelButtonProperty =
            BindableProperty.Create(nameof(CancelButton), typeof(string), typeof(CustomToolbarPage), LocalizationResourceManager.Instance["CancelButton"]);
        public string CancelButton { get => (string)GetValue(CancelButtonProperty); set => SetValue(CancelButtonProperty, value); }

        public CustomToolbarPage()
        {
        }
    }
}
