// Stand-in for Prism.Ioc (Prism.Core 7.2): the container abstraction the app registers into and resolves from.
using System;

namespace Prism.Ioc
{
    public interface IContainerRegistry
    {
        IContainerRegistry RegisterInstance(Type type, object instance);

        IContainerRegistry RegisterSingleton(Type from, Type to);

        IContainerRegistry Register(Type from, Type to);

        IContainerRegistry Register(Type from, Type to, string name);
    }

    public interface IContainerProvider
    {
        object Resolve(Type type);

        object Resolve(Type type, string name);

        /// <summary>Resolves <paramref name="type"/>, handing the given objects to its constructor for their types.</summary>
        object Resolve(Type type, params (Type Type, object Instance)[] parameters);
    }

    public interface IContainerExtension : IContainerRegistry, IContainerProvider
    {
    }

    public static class IContainerRegistryExtensions
    {
        public static IContainerRegistry RegisterSingleton<TFrom, TTo>(this IContainerRegistry containerRegistry)
            where TTo : TFrom
        {
            return containerRegistry.RegisterSingleton(typeof(TFrom), typeof(TTo));
        }
    }

    public static class IContainerProviderExtensions
    {
        public static T Resolve<T>(this IContainerProvider provider)
        {
            return (T)provider.Resolve(typeof(T));
        }
    }
}

namespace Prism.Ioc
{
    using System.Collections.Generic;
    using Prism.Mvvm;
    using Xamarin.Forms;

    /// <summary>Registration of pages for navigation and of views for dialogs (Prism.Forms 7.2).</summary>
    public static class IContainerRegistryFormsExtensions
    {
        /// <summary>Page types by navigation name.</summary>
        internal static readonly Dictionary<string, Type> Pages = new Dictionary<string, Type>();

        /// <summary>Dialog view types by dialog name.</summary>
        internal static readonly Dictionary<string, Type> Dialogs = new Dictionary<string, Type>();

        /// <summary>Registers the page under <paramref name="name"/>, by default the name of its type.</summary>
        public static void RegisterForNavigation<TView>(this IContainerRegistry containerRegistry, string name = null)
            where TView : Page
        {
            name = name ?? typeof(TView).Name;
            Pages[name] = typeof(TView);
            containerRegistry.Register(typeof(object), typeof(TView), name);
        }

        /// <summary>Registers the page under <paramref name="name"/> (by default the name of its type) with its view model.</summary>
        public static void RegisterForNavigation<TView, TViewModel>(this IContainerRegistry containerRegistry, string name = null)
            where TView : Page
            where TViewModel : class
        {
            ViewModelLocationProvider.Register(typeof(TView), typeof(TViewModel));
            containerRegistry.RegisterForNavigation<TView>(name);
        }

        /// <summary>Registers the dialog view under <paramref name="name"/> (by default the name of its type) with its view model.</summary>
        public static void RegisterDialog<TView, TViewModel>(this IContainerRegistry containerRegistry, string name = null)
            where TView : View
            where TViewModel : class
        {
            name = name ?? typeof(TView).Name;
            ViewModelLocationProvider.Register(typeof(TView), typeof(TViewModel));
            Dialogs[name] = typeof(TView);
            containerRegistry.Register(typeof(object), typeof(TView), name);
        }
    }
}
