using System;
using System.Collections.Generic;
using Prism;
using Prism.Ioc;
using Prism.Mvvm;
using Unterschriftenmappe.Tests.Support;
using UMappe.Bootstrapping;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xunit;

namespace Unterschriftenmappe.Tests.UI
{
    /// <summary>Every page and dialog the app registers loads its XAML (theme resources, controls, templates) with its view model.</summary>
    [Collection(AppCollection.Name)]
    public class ViewsLoadTests
    {
        /// <summary>Takes down the names under which NavigationInitializer and DialogInitializer register their views.</summary>
        private class ViewNames : IContainerRegistry
        {
            public readonly List<string> Names = new List<string>();
            public IContainerRegistry RegisterInstance(Type type, object instance) => this;
            public IContainerRegistry RegisterSingleton(Type from, Type to) => this;
            public IContainerRegistry Register(Type from, Type to) => this;
            public IContainerRegistry Register(Type from, Type to, string name)
            {
                Names.Add(name);
                return this;
            }
        }

        [Fact]
        public void EveryRegisteredViewLoads()
        {
            using var phone = new PhoneSession();
            phone.SetFirstAppPassword();
            var views = new ViewNames();
            new NavigationInitializer().RegisterTypes(views);
            new DialogInitializer().RegisterTypes(views);
            var failures = new List<string>();
            foreach (var name in views.Names)
            {
                try
                {
                    var view = (BindableObject)PrismApplicationBase.Current.Container.Resolve(typeof(object), name);
                    ViewModelLocator.SetAutowireViewModel(view, true);
                    MainLoop.RunPending();
                }
                catch (Exception e)
                {
                    failures.Add(name + ": " + e.GetBaseException().Message);
                }
            }
            Assert.Empty(failures);
        }
    }
}
