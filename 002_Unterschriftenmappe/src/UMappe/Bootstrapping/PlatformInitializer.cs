/*
 * Builds the app's whole container setup in one RegisterTypes call. It records core services as
 * singletons, then hands the same registry to the navigation initializer and to a
 * platform-specific initializer passed in from outside. It then adds repositories, managers and
 * the dialog registrations. Between these registrations it attaches three trace listeners
 * directly, which is a side effect and not a container entry. The navigation and dialog
 * initializers are created in the constructor, so only the platform-specific one can differ
 * between callers.
 */
namespace UMappe.Bootstrapping
{
    using Configuration;
    using Diagnostics;
    using Helpers;
    using Persistence.Repositories;
    using Prism;
    using Prism.Ioc;
    using Services.AccountCreator;
    using Services.AccountCreator.InitializationLetter;
    using Services.AccountExporter;
    using Services.AccountImporter;
    using Services.AccountMigrator;
    using Services.Channel;
    using Services.DialogService;
    using Services.EbicsTransaction;
    using Services.FKP;
    using Services.IKEA;
    using Services.InAppPurchase;
    using Services.Killswitch;
    using Services.LMS;
    using Services.Localization;
    using Services.Manager;
    using Services.Provider;
    using Services.Security;
    using Services.Security.Authentication;
    using Services.Security.SecureVaultStorage;
    using Services.SFMFingerprint;
    using Services.Statistics;

    /// <summary>
    /// Platform initializer.
    /// </summary>
    public class PlatformInitializer : IPlatformInitializer
    {
        /// <summary>
        /// Supplied by the caller and never checked for null; if it is null, RegisterTypes throws
        /// at its call, after the earlier registrations have already been made.
        /// </summary>
        private readonly IPlatformInitializer platformSpezificPlatformInitializer;
        private readonly IPlatformInitializer navigationInitializer;
        private readonly IPlatformInitializer dialogInitializer;

        /// <summary>
        /// The navigation and dialog initializers are built here and not injected, so every
        /// PlatformInitializer registers the same pages and dialogs.
        /// </summary>
        public PlatformInitializer(IPlatformInitializer platformSpezificPlatformInitializer)
        {
            this.navigationInitializer = new NavigationInitializer();
            this.platformSpezificPlatformInitializer = platformSpezificPlatformInitializer;
            this.dialogInitializer = new DialogInitializer();
        }

        /// <summary>
        /// RegisterSingleton maps each interface to one shared instance per container. None of
        /// these lines resolves a type, so the order of registrations does not have to follow
        /// constructor dependencies between the services.
        /// </summary>
        public void RegisterTypes(IContainerRegistry containerRegistry)
        {
            containerRegistry.RegisterSingleton<IConfigManager, ConfigManager>();
            containerRegistry.RegisterSingleton<IFKPConnectionManager, FKPConnectionManager>();
            containerRegistry.RegisterSingleton<ILMSManager, LMSManager>();
            containerRegistry.RegisterSingleton<IAuthenticator, Authenticator>();
            // Registered under its concrete type rather than an interface, so consumers must ask
            // for SFServicesHttpClient itself.
            containerRegistry.RegisterSingleton<SFServicesHttpClient, SFServicesHttpClient>();

            // Navigation keys are added to the same registry the services use, so pages and view
            // models can resolve any service registered in this method.
            this.navigationInitializer.RegisterTypes(containerRegistry);
            // Runs after the core singletons and page mappings and before the repositories and
            // managers below, all against one shared registry.
            this.platformSpezificPlatformInitializer.RegisterTypes(containerRegistry);

            containerRegistry.RegisterSingleton<IOriginatorInfoEntityRepository, OriginatorInfoEntityRepository>();
            containerRegistry.RegisterSingleton<ISignerInfoEntityRepository, SignerInfoEntityRepository>();
            containerRegistry.RegisterSingleton<IBankCodeEntityRepository, BankCodeEntityRepository>();
            containerRegistry.RegisterSingleton<IBaseDialogService, BaseDialogService>();
            containerRegistry.RegisterSingleton<IInAppPurchaseManager, InAppPurchaseManager>();
            containerRegistry.RegisterSingleton<IEbicsTransactionManager, EbicsTransactionManager>();

            // Providers
            containerRegistry.RegisterSingleton<IBankNameProvider, BankNameProvider>();
            containerRegistry.RegisterSingleton<IStatisticsManager, StatisticsManager>();

            // Services
            containerRegistry.RegisterSingleton<IKillswitchManager, KillswitchManager>();

            // Repository
            containerRegistry.RegisterSingleton<IContextRepository, ContextEntityRepository>();
            // These repositories, like every entry in this method, are singletons, so all
            // consumers of one interface share the same repository instance.
            containerRegistry.RegisterSingleton<IAccountEntityRepository, AccountEntityRepository>();
            containerRegistry.RegisterSingleton<IAccountInfoEntityRepository, AccountInfoEntityRepository>();

            // INIT: Dialog Init
            this.dialogInitializer.RegisterTypes(containerRegistry);

            // TraceListener
            Trace.TraceListeners.Add(new DebugTraceListener());
            // These lines attach listeners directly instead of registering them, so they take
            // effect as soon as RegisterTypes reaches them, in the order debug, AppCenter,
            // console.
            Trace.TraceListeners.Add(new AppCenterTraceListener());
            Trace.TraceListeners.Add(new ConsoleTraceListener());

            // Account, key and credential services follow, again as singletons that live for the
            // lifetime of the container.
            containerRegistry.RegisterSingleton<IAccountProvider, AccountProvider>();
            containerRegistry.RegisterSingleton<IAccountExporter, AccountExporter>();
            containerRegistry.RegisterSingleton<IAccountImporter, AccountImporter>();
            containerRegistry.RegisterSingleton<IAccountCreator, AccountCreator>();
            containerRegistry.RegisterSingleton<IBankOrdersManager, BankOrdersManager>();
            containerRegistry.RegisterSingleton<IKeyManager, KeyManager>();
            containerRegistry.RegisterSingleton<ICredentialService, CredentialService>();

            containerRegistry.RegisterSingleton<ILanguageUpdater, LanguageUpdater>();
            containerRegistry.RegisterSingleton<IChannelManager, ChannelManager>();

            containerRegistry.RegisterSingleton<ISFMFingerprintManager, SFMFingerprintManager>();
            containerRegistry.RegisterSingleton<IBankOrderEntityRepository, BankOrderEntityRepository>();
            containerRegistry.RegisterSingleton<IPushNotificationItemEntityRepository, PushNotificationItemEntityRepository>();
            containerRegistry.RegisterSingleton<IBankOrderInfoEntityRepository, BankOrderInfoEntityRepository>();

            // Two storage abstractions are registered separately, so ISecureStorage and
            // IUMappeSecureStorage each resolve to their own singleton.
            containerRegistry.RegisterSingleton<ISecureStorage, SecureStorage>();
            containerRegistry.RegisterSingleton<IUMappeSecureStorage, UMappeSecureStorage>();
            containerRegistry.RegisterSingleton<IBiometricAuthentication, BiometricAuthentication>();

            //IKEA
            containerRegistry.RegisterSingleton<IIKEAManager, IKEAManager>();

            containerRegistry.RegisterSingleton<IAccountMigrator, AccountMigrator>();

            // This is the last registration; anything added after it is still recorded before any
            // service is resolved, because resolution happens only when a type is requested.
            containerRegistry.RegisterSingleton<IInitializationLetterCreator, InitializationLetterCreator>();
        }
    }
}
