/*
 * Markup extension that turns a resource name given in XAML into an ImageSource; a null name
 * yields null.
 */
using System.Reflection;
using System;
using Xamarin.Forms.Xaml;
using Xamarin.Forms;

namespace UMappe.Extensions
{
    // You exclude the 'Extension' suffix when using in Xaml markup

    [ContentProperty(nameof(Source))]
    public class ImageResourceExtension : IMarkupExtension
    {
        public string Source { get; set; }

        public object ProvideValue(IServiceProvider serviceProvider)
        {
            if (Source == null)
            {
                return null;
            }

            // The image is looked up among the embedded resources of the assembly that contains
            // this class, by its full resource name.
            var imageSource = ImageSource.FromResource(Source, typeof(ImageResourceExtension).GetTypeInfo().Assembly);

            return imageSource;
        }
    }

}
