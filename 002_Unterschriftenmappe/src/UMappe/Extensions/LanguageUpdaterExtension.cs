/*
 * Markup extension that gives XAML a one-way binding to the language updater's indexer, keyed by
 * the Text value, so the shown string comes from that service rather than being fixed in the
 * markup.
 */
using Prism.Ioc;
using System;
using UMappe.Services.Localization;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace UMappe.Extensions
{
    [ContentProperty(nameof(Text))]
    public class LanguageUpdaterExtension : IMarkupExtension, IMarkupExtension<BindingBase>
    {
        private readonly ILanguageUpdater _languageUpdater;

        public LanguageUpdaterExtension()
        {
            // Resolving here needs the Prism application and its container to be ready before this
            // XAML is loaded.
            _languageUpdater = Prism.PrismApplicationBase.Current.Container.Resolve<ILanguageUpdater>();
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        public string Text { get; set; }

        /// <summary>
        /// The non-generic call routes to the generic one, so both return the same binding.
        /// </summary>
        object IMarkupExtension.ProvideValue(IServiceProvider serviceProvider)
        {
            return (this as IMarkupExtension<BindingBase>).ProvideValue(serviceProvider);
        }

        /// <summary>
        /// For Text "Save" the path is "[Save]", which binds to the source's indexer with the key
        /// Save.
        /// </summary>
        BindingBase IMarkupExtension<BindingBase>.ProvideValue(IServiceProvider serviceProvider)
        {
            return new Binding
            {
                Mode = BindingMode.OneWay,
                Path = "[" + Text + "]",

                Source = _languageUpdater
            };
        }
    }
}
