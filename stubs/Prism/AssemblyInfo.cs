// Stand-in for Prism.Forms: the XAML namespace "http://prismlibrary.com" and the Prism namespaces the app imports
// without using a type of them (Prism.Events, Prism.Logging).
using Xamarin.Forms;

[assembly: XmlnsDefinition("http://prismlibrary.com", "Prism.Behaviors")]
[assembly: XmlnsDefinition("http://prismlibrary.com", "Prism.Services.Dialogs")]
[assembly: XmlnsDefinition("http://prismlibrary.com", "Prism.Mvvm")]

namespace Prism.Events
{
    internal static class NamespacePlaceholder
    {
    }
}

namespace Prism.Logging
{
    internal static class NamespacePlaceholder
    {
    }
}
