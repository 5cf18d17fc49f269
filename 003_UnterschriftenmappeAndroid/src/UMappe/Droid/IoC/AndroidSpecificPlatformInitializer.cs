/*
 * Registers each Android implementation of the app's cross-platform services with the Prism
 * container as a singleton, so resolving an interface always returns the same shared instance. The
 * Android DialogService in turn needs an IBaseDialogService that the container can resolve.
 */
using Prism.Ioc;
using UMappe.Configuration;
using UMappe.Droid.Configuration;
using UMappe.Droid.Dialogs;
using UMappe.Droid.OldSignatureApp;
using UMappe.IO;
using UMappe.IO.Droid;
using UMappe.Persistence.ContextMgmt;
using UMappe.Persistence.PersistenceContext.SQLite.Droid;
using UMappe.Services;
using UMappe.Services.DialogService;

namespace UMappe.Droid.IoC
{
	public class AndroidSpecificPlatformInitializer : Prism.IPlatformInitializer
	{
		public void RegisterTypes(IContainerRegistry containerRegistry)
		{
			containerRegistry.RegisterSingleton<IPersistenceContextBase, PersistenceContext>();
			containerRegistry.RegisterSingleton<IFileManager, FileManager>();
			containerRegistry.RegisterSingleton<IAppInfos, AppInfos>();
			containerRegistry.RegisterSingleton<IOldSignatureApp, OldApp>();
			containerRegistry.RegisterSingleton<IDialogService, DialogService>();
		}
	}
}
