using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Prism;
using Prism.Ioc;
using Prism.Mvvm;
using Unterschriftenmappe.Tests.Services;
using UMappe.Bootstrapping;
using UMappe.Configuration;
using UMappe.IO;
using UMappe.Persistence.ContextMgmt;
using UMappe.Services;
using UMappe.Services.DialogService;
using UMappe.Services.Security.SecureVaultStorage;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xunit;

namespace Unterschriftenmappe.Tests.UI
{
    [CollectionDefinition(Name, DisableParallelization = true)]
    public class AppCollection
    {
        public const string Name = "App";
    }

    /// <summary>
    /// The app as the phone starts it (the Android head's services played by the test): it comes up on the login page,
    /// and every page and dialog it registers loads its XAML (resources of the theme, controls, templates) with its view model.
    /// </summary>
    [Collection(AppCollection.Name)]
    public class ViewsLoadTests
    {
        private class HeadServices : IPlatformInitializer
        {
            private readonly string folder;

            public HeadServices(string folder) => this.folder = folder;

            public void RegisterTypes(IContainerRegistry containerRegistry)
            {
                containerRegistry.RegisterInstance(typeof(IFileManager), new FolderFileManager(folder));
                containerRegistry.RegisterInstance(typeof(ISecureStorage), new MemorySecureStorage());
                containerRegistry.RegisterSingleton<IPersistenceContextBase, FolderPersistenceContext>();
                containerRegistry.RegisterSingleton<IDialogService, BaseDialogService>();
                containerRegistry.RegisterSingleton<IAppInfos, TestAppInfos>();
                containerRegistry.RegisterSingleton<IOldSignatureApp, NoOldApp>();
            }
        }

        private class TestAppInfos : IAppInfos
        {
            public string Identifier => "de.example.umappe";
            public string BuildNumber => "1";
            public string Version => "1.0";
            public string DeviceID => "test-device";
            public string GetUserAgent() => "test";
            public double ScreenWidth => 400;
            public double ScreenHeight => 800;
            public string DevicePushToken => null;
            public string RuntimePlatform => Device.Android;
        }

        private class NoOldApp : IOldSignatureApp
        {
            public Task OpenSignatureApp() => Task.CompletedTask;
            public Task<bool> IsSignatureAppInstalled() => Task.FromResult(false);
        }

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
        public void TheAppStartsOnTheLoginPageAndEveryViewLoads()
        {
            var folder = Path.Combine(Path.GetTempPath(), "umappe-ui-phone-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("PHONE_DATA_DIR")))
            {
                Environment.SetEnvironmentVariable("PHONE_DATA_DIR", folder);
            }
            MainLoop.Attach();

            var app = new UMappe.App(new PlatformInitializer(new HeadServices(folder)));
            app.SendStart();
            MainLoop.Settle(TimeSpan.FromMilliseconds(100), TimeSpan.FromSeconds(5));
            Assert.IsType<UMappe.Views.Security.LoginPage>(app.MainPage);

            Assert.True(app.Container.Resolve<IPersistenceContextBase>().Login("App-Passwort-1"));
            var views = new ViewNames();
            new NavigationInitializer().RegisterTypes(views);
            new DialogInitializer().RegisterTypes(views);
            var failures = new List<string>();
            foreach (var name in views.Names)
            {
                try
                {
                    var view = (BindableObject)app.Container.Resolve(typeof(object), name);
                    ViewModelLocator.SetAutowireViewModel(view, true);
                    MainLoop.RunPending();
                }
                catch (Exception e)
                {
                    while (e.InnerException != null)
                    {
                        e = e.InnerException;
                    }
                    failures.Add(name + ": " + e.Message);
                }
            }
            Assert.Empty(failures);
        }
    }
}
