// Stand-in for Prism.Mvvm.ViewModelLocator / ViewModelLocationProvider (Prism.Forms 7.2): a view's BindingContext
// becomes its view model, resolved from the container.
using System;
using System.Collections.Generic;
using Prism.Ioc;
using Prism.Navigation;
using Xamarin.Forms;

namespace Prism.Mvvm
{
    public static class ViewModelLocator
    {
        public static readonly BindableProperty AutowireViewModelProperty = BindableProperty.CreateAttached("AutowireViewModel", typeof(bool?), typeof(ViewModelLocator), null,
            propertyChanged: (bindable, oldValue, newValue) =>
            {
                if ((bool?)newValue == true)
                {
                    ViewModelLocationProvider.AutowireViewModel(bindable);
                }
            });

        public static bool? GetAutowireViewModel(BindableObject bindable) => (bool?)bindable.GetValue(AutowireViewModelProperty);

        public static void SetAutowireViewModel(BindableObject bindable, bool? value) => bindable.SetValue(AutowireViewModelProperty, value);
    }

    internal static class ViewModelLocationProvider
    {
        private static readonly Dictionary<Type, Type> ViewModels = new Dictionary<Type, Type>();

        public static void Register(Type viewType, Type viewModelType) => ViewModels[viewType] = viewModelType;

        /// <summary>
        /// The view model registered for the view, else by Prism's naming rule (namespace ".Views." becomes ".ViewModels.",
        /// "ViewModel" is appended); resolved with a navigation service of the view's page.
        /// </summary>
        public static void AutowireViewModel(BindableObject view)
        {
            var viewModelType = GetViewModelType(view.GetType());
            if (viewModelType == null || PrismApplicationBase.Current == null)
            {
                return;
            }
            var container = (IContainerExtension)PrismApplicationBase.Current.Container;
            var navigationService = new PageNavigationService(container) { View = view };
            view.BindingContext = container.Resolve(viewModelType, (typeof(INavigationService), navigationService));
        }

        private static Type GetViewModelType(Type viewType)
        {
            if (ViewModels.TryGetValue(viewType, out var registered))
            {
                return registered;
            }
            var name = viewType.FullName.Replace(".Views.", ".ViewModels.");
            name += name.EndsWith("View") ? "Model" : "ViewModel";
            return viewType.Assembly.GetType(name);
        }
    }
}
