/*
 * Registers the app's whole dependency graph with Microsoft.Extensions.DependencyInjection:
 * configuration-bound option types, the MAUI connectivity service, API clients, business wrappers,
 * app services and view models. The public ConfigureServices(config, services) runs six private
 * registration steps in turn, and each one only adds descriptors, so nothing is constructed until
 * the container later resolves a type. Every API client and NoticesService gets its HttpClient
 * from GetHttpClient, which chooses between a test handler and the default handler using the
 * shared ObbeZoApiConfiguration and the test settings. Lifetimes differ per registration: scoped
 * for clients, business objects and most wizard pages, transient for many single-use pages, and
 * singleton for shared state such as the event queue, feature flags and a few wallet and OvPas
 * overview view models.
 */
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Options;
using System.Diagnostics.CodeAnalysis;
using Galrivan.ObbeZo.App.Client.Services;
using Galrivan.ObbeZo.App.Implementation.Api;
using Galrivan.ObbeZo.App.Implementation.Api.Anonymous;
using Galrivan.ObbeZo.App.Implementation.Authentication;
using Galrivan.ObbeZo.App.Implementation.Business;
using Galrivan.ObbeZo.App.Implementation.Handlers;
using Galrivan.ObbeZo.App.Implementation.Helpers;
using Galrivan.ObbeZo.App.Implementation.Model.Options;
using Galrivan.ObbeZo.App.Implementation.Services;
using Galrivan.ObbeZo.App.Implementation.Services.DalvaNor;
using Galrivan.ObbeZo.App.Implementation.ViewModels;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Controls;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Onboarding;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Patterns;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.CardDetails;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Service;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Settings;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.BindToken;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.BindToken.ING;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.BindToken.Asn;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.BindToken.RegioBank;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.BindToken.Sns;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.BindToken.Other;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.RechargeBalance;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.Onboarding;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.Correction;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.Debt;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.Notices;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.Payment;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.TripExport;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.WithdrawBalance;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.CancelOvPas;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.BindToken.Rabobank;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.BindToken.Bunq;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.BindToken.Jalrevik;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.BindToken.Milaria;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.BindToken.AbnAmro;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.BindToken.Common;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.WhatsNew;
using Microsoft.Maui.Networking;
using Galrivan.ObbeZo.App.Content;
using Galrivan.ObbeZo.App.Implementation.Model.WhatsNew;
using AbnAmro = Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.BindToken.AbnAmro;
using Asn = Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.BindToken.Asn;
using Bunq = Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.BindToken.Bunq;
using ING = Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.BindToken.ING;
using Milaria = Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.BindToken.Milaria;
using Rabobank = Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.BindToken.Rabobank;
using Sns = Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.BindToken.Sns;
using Jalrevik = Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.BindToken.Jalrevik;

namespace Galrivan.ObbeZo.App.Implementation
{
    /// <summary>
    /// The attribute keeps these registration-only methods out of code coverage results.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static class Startup
    {
        /// <summary>
        /// Call this on the app's service collection before the provider is built, because
        /// descriptors added after building have no effect on that provider. The order of the steps
        /// below matters only where a service type is registered more than once: a single resolve
        /// returns the last registration, and an IEnumerable resolve returns all of them in the
        /// order they were added.
        /// </summary>
        public static void ConfigureServices(IConfiguration config, IServiceCollection services)
        {
            // Options come first for readability only, since the Configure delegates do not run
            // until an IOptions<T> is first read.
            ConfigureOptions(config, services);
            ConfigureSystemServices(services);
            ConfigureApiClients(services);
            ConfigureBusiness(services);
            // This calls the single-parameter private overload further down, not this method
            // recursively, because the argument count differs.
            ConfigureServices(services);
            ConfigureViewModels(services);
        }

        /// <summary>
        /// Each Configure call binds one configuration section, named by the type's Position
        /// constant, onto a new options instance. Bind copies matching keys onto properties, and a
        /// missing or empty section leaves every property at its default, so absent configuration
        /// gives default option values instead of an error.
        /// </summary>
        private static void ConfigureOptions(IConfiguration config, IServiceCollection services)
        {
            services.Configure<ApiOptions>(apiOptions =>
            {
                // The lambda captures config and runs on the first read of
                // IOptions<ApiOptions>.Value. IOptions caches that result, so configuration
                // changes made after that first read are not seen through IOptions.
                config.GetSection(ApiOptions.Position).Bind(apiOptions);
            });

            services.Configure<AppCenterOptions>(appCenterOptions =>
            {
                config.GetSection(AppCenterOptions.Position).Bind(appCenterOptions);
            });

            services.Configure<AzureAdOptions>(azureAdOptions =>
            {
                config.GetSection(AzureAdOptions.Position).Bind(azureAdOptions);
            });

            services.Configure<TripHistoryOptions>(tripHistoryOptions =>
            {
                config.GetSection(TripHistoryOptions.Position).Bind(tripHistoryOptions);
            });

            services.Configure<BindTokenOptions>(bindTokenOptions =>
            {
                config.GetSection(BindTokenOptions.Position).Bind(bindTokenOptions);
            });

            services.Configure<OvPasOptions>(ovpasOptions =>
            {
                config.GetSection(OvPasOptions.Position).Bind(ovpasOptions);
            });

            services.Configure<DebtOptions>(debtOptions =>
            {
                config.GetSection(DebtOptions.Position).Bind(debtOptions);
            });

            services.Configure<NoticeOptions>(noticeOptions =>
            {
                config.GetSection(NoticeOptions.Position).Bind(noticeOptions);
            });

            services.Configure<DalvaNorOptions>(dalvanorOptions =>
            {
                config.GetSection(DalvaNorOptions.Position).Bind(dalvanorOptions);
            });
        }

        private static void ConfigureSystemServices(IServiceCollection services)
        {
            // Connectivity.Current is MAUI's static platform instance, so every scope receives the
            // same object despite the scoped lifetime. The lambda only delays reading it until the
            // first resolve in a scope.
            services.AddScoped<IConnectivity>((c) => Connectivity.Current);
        }

        private static void ConfigureApiClients(IServiceCollection services)
        {
            // Built once, on first resolve, from the authentication and version-tracking services
            // and the bound options. ApiOptions.Value is read at that moment and stored on the
            // configuration, so every client and every GetHttpClient call see that same ApiOptions
            // for the container's lifetime.
            services.AddSingleton((a) => new ObbeZoApiConfiguration
            {
                AuthenticationService = a.GetRequiredService<IAuthenticationService>(),
                VersionTrackingService = a.GetRequiredService<IVersionTrackingService>(),
                ApiOptions = a.GetRequiredService<IOptions<Model.Options.ApiOptions>>().Value
            });

            // Transient, so each test-mode HttpClient gets its own handler instance. The
            // HttpClient(handler) constructor disposes that handler when the client itself is
            // disposed.
            services.AddTransient<TestHttpHandler>();

            // Each client receives the shared ObbeZoApiConfiguration plus a fresh HttpClient from
            // GetHttpClient, so the choice of test or real handler is made per client when its
            // scope first resolves it.
            services.AddScoped<IProductsClient>((a) => new ProductsClient(a.GetRequiredService<ObbeZoApiConfiguration>(), GetHttpClient(a))).
                     AddScoped<ILookupAddressClient>((a) => new LookupAddressClient(a.GetRequiredService<ObbeZoApiConfiguration>(), GetHttpClient(a))).
                     AddScoped<IPersonalAccountDataClient>((a) => new PersonalAccountDataClient(a.GetRequiredService<ObbeZoApiConfiguration>(), GetHttpClient(a))).
                     AddScoped<IPassengerAccountsAnonymousClient>((a) => new PassengerAccountsAnonymousClient(a.GetRequiredService<ObbeZoApiConfiguration>(), GetHttpClient(a))).
                     AddScoped<IAppConfigAnonymousClient>((a) => new AppConfigAnonymousClient(a.GetRequiredService<ObbeZoApiConfiguration>(), GetHttpClient(a))).
                     AddScoped<IAppConfigClient>((a) => new AppConfigClient(a.GetRequiredService<ObbeZoApiConfiguration>(), GetHttpClient(a))).
                     AddScoped<ISecurityGatewayClient>((a) => new SecurityGatewayClient(a.GetRequiredService<ObbeZoApiConfiguration>(), GetHttpClient(a))).
                     AddScoped<IOvPasClient>((a) => new OvPasClient(a.GetRequiredService<ObbeZoApiConfiguration>(), GetHttpClient(a))).
                     AddScoped<ITransitAccountsClient>((a) => new TransitAccountsClient(a.GetRequiredService<ObbeZoApiConfiguration>(), GetHttpClient(a))).
                     AddScoped<ITransactionsClient>((a) => new TransactionsClient(a.GetRequiredService<ObbeZoApiConfiguration>(), GetHttpClient(a))).
                     AddScoped<IOvPasClient>((a) => new OvPasClient(a.GetRequiredService<ObbeZoApiConfiguration>(), GetHttpClient(a))).
                     AddScoped<ITokensClient>((a) => new TokensClient(a.GetRequiredService<ObbeZoApiConfiguration>(), GetHttpClient(a))).
                     AddScoped<ITripCorrectionClient>((a) => new TripCorrectionClient(a.GetRequiredService<ObbeZoApiConfiguration>(), GetHttpClient(a))).
                     AddScoped<ITripExportClient>((a) => new TripExportClient(a.GetRequiredService<ObbeZoApiConfiguration>(), GetHttpClient(a))).
                     AddScoped<ITripsClient>((a) => new TripsClient(a.GetRequiredService<ObbeZoApiConfiguration>(), GetHttpClient(a))).
                     AddScoped<IPaymentsClient>((a) => new PaymentsClient(a.GetRequiredService<ObbeZoApiConfiguration>(), GetHttpClient(a))).
                     AddScoped<IPassengerAccountsClient>((a) => new PassengerAccountsClient(a.GetRequiredService<ObbeZoApiConfiguration>(), GetHttpClient(a))).
                     AddScoped<INotificationsClient>((a) => new NotificationsClient(a.GetRequiredService<ObbeZoApiConfiguration>(), GetHttpClient(a)));

        }

        /// <summary>
        /// Builds a new HttpClient for every resolve, so each scoped API client and the singleton
        /// NoticesService own their own instance. The test-mode check runs at resolve time, so
        /// switching TestModeEnabled on only affects clients resolved afterwards; switching it off
        /// takes effect at once, as the handler reads it on every call.
        /// </summary>
        private static HttpClient GetHttpClient(IServiceProvider serviceProvider)
        {
            // Resolving the singleton here means the first client to be resolved also triggers
            // construction of ObbeZoApiConfiguration and the services it pulls in.
            var apiConfiguration = serviceProvider.GetRequiredService<ObbeZoApiConfiguration>();
            // Taken from the same provider that is building the client, so TestModeEnabled is read
            // from that provider's instance at the moment the client is created.
            var testSettings = serviceProvider.GetRequiredService<ITestSettingsService>();

            // Both conditions must hold. With an environment name that IsStagingEnvironment
            // accepts and TestModeEnabled true, the client gets the test handler. The same flag in
            // any other environment, or staging with the flag false, falls through to a plain
            // client.
            if (EnvironmentHelper.IsStagingEnvironment(apiConfiguration.ApiOptions.EnvironmentName) && testSettings.TestModeEnabled)
            {
                // The container supplies a new TestHttpHandler for this client because the handler
                // is registered as transient.
                return new HttpClient(serviceProvider.GetRequiredService<TestHttpHandler>());
            }
            else
            {
                // The parameterless constructor uses the default platform handler. No base
                // address, timeout or headers are set here.
                return new HttpClient();
            }
        }

        /// <summary>
        /// Business wrappers are registered by interface with scoped lifetime. When one of them
        /// depends on API clients, both are resolved from the same scope and share those scoped
        /// client instances.
        /// </summary>
        private static void ConfigureBusiness(IServiceCollection services)
        {
            // Each interface maps one-to-one to its implementation, and the container chooses the
            // constructor and injects its dependencies when the interface is first resolved in a
            // scope.
            services.AddScoped<IProducts, Products>().
                     AddScoped<ILookupAddress, LookupAddress>().
                     AddScoped<ISecurityGateway, SecurityGateway>().
                     AddScoped<ITransitAccounts, TransitAccounts>().
                     AddScoped<ITripCorrection, TripCorrection>().
                     AddScoped<ITransactions, Transactions>().
                     AddScoped<IOvPas, OvPas>().
                     AddScoped<ITokens, Tokens>().
                     AddScoped<IPayments, Payments>().
                     AddScoped<ITripExport, TripExport>().
                     AddScoped<ITrips, Trips>().
                     AddScoped<IPassengerAccounts, PassengerAccounts>().
                     AddScoped<INotifications, Notifications>().
                     AddScoped<INotices, Notices>();
        }

        /// <summary>
        /// Registers app services with mixed lifetimes. A singleton is created once, from the
        /// provider that first resolves it, and kept until the container is disposed. Scoped
        /// services get one instance per scope, and transient services get a new instance on every
        /// resolve. A singleton therefore holds whatever dependencies it received at its first
        /// resolve for the rest of the app's life.
        /// </summary>
        private static void ConfigureServices(IServiceCollection services)
        {
            // NoticesService is built by a factory so that it receives a GetHttpClient result, and
            // because it is a singleton that client, along with its test-or-real choice, is fixed
            // at its first resolve. The four IWhatsNewFeatureProvider registrations share one
            // interface, so resolving IEnumerable<IWhatsNewFeatureProvider> yields all four in the
            // order Settings, TripNotifications, MultipleTokens, AgeDiscount, while a single
            // resolve returns only AgeDiscount. The Settings and MultipleTokens predicates always
            // return true. The other two capture the provider and resolve
            // IDeviceInstallationService or IFeatureFlagService each time the predicate runs, not
            // at registration.
            services.AddScoped<IPanBindingService, PanBindingService>().
                     AddScoped<ITestSettingsService, TestSettingsService>().
                     AddTransient<IIProovResultHandler, DalvaNorResultHandler>().
                     AddTransient<IPersonalAccountData, PersonalAccountData>().
                     AddSingleton<IIProovService, DalvaNorService>().
                     AddSingleton<INoticesService, NoticesService>(e => new NoticesService(e.GetRequiredService<IOptions<NoticeOptions>>(), GetHttpClient(e))).
                     AddSingleton<IBindTokenContextService, BindTokenContextService>().
                     AddTransient<IFileShareService, FileShareService>().
                     AddScoped<IBrowserActionService, BrowserActionService>().
                     AddScoped<IConnectivityService, ConnectivityService>().
                     AddTransient<ILanguageInfo, Model.Localization.LanguageInfo>().
                     AddSingleton<IObbeZoEventQueueService, ObbeZoEventQueueService>().
                     AddTransient<IDocumentUpdateService, DocumentUpdateService>().
                     AddSingleton<IAppSettingsProcessingService, AppSettingsProcessingService>().
                     AddSingleton<IAppVersionCheckService, AppVersionCheckService>().
                     AddSingleton<IUserAppConfigService, UserAppConfigService>().
                     AddTransient<IUserAppConfig, UserAppConfig>().
                     AddSingleton<IFeatureFlagService, FeatureFlagService>().
                     AddScoped<IVersionTrackingService, VersionTrackingService>().
                     AddScoped<ITimeService, TimeService>().
                     AddScoped<IPreferencesService, PreferencesService>().
                     AddSingleton<IBrowserService, BrowserService>().
                     AddScoped<IAnalyticsService, AnalyticsService>().
                     AddSingleton<ITheme, Theme>().
                     AddSingleton<IResourceHelper, ResourceHelper>().
                     AddSingleton<IPaymentRedirectService, PaymentRedirectService>().
                     AddSingleton<ISecurityGatewayRedirectService, SecurityGatewayRedirectService>().
                     AddSingleton<IWhatsNewFeatureProvider>(e => new WhatsNewFeatureProvider(WhatsNewFeatureKey.Settings, () => true,
                         AppResources.WhatsNew_Settings_Title, AppResources.WhatsNew_Settings_Body, WhatsNewThemeValues.ExtrasImageSource)).
                     AddSingleton<IWhatsNewFeatureProvider>(e => new WhatsNewFeatureProvider(WhatsNewFeatureKey.TripNotifications,
                         () => e.GetRequiredService<IDeviceInstallationService>().NotificationsSupported,
                         AppResources.WhatsNew_TripNotifications_Title, AppResources.WhatsNew_TripNotifications_Body, WhatsNewThemeValues.CheckInNotificationAnimationSource)).
                     AddSingleton<IWhatsNewFeatureProvider>(e => new WhatsNewFeatureProvider(WhatsNewFeatureKey.MultipleTokens, () => true,
                         AppResources.WhatsNew_MultipleTokens_Title, AppResources.WhatsNew_MultipleTokens_Body, WhatsNewThemeValues.AddMultipleCardsImageSource)).
                     AddSingleton<IWhatsNewFeatureProvider>(e => new WhatsNewFeatureProvider(WhatsNewFeatureKey.AgeDiscount,
                         () => e.GetRequiredService<IFeatureFlagService>().IsEnabled(FeatureFlags.AccountBasedAgeDiscountEnabled),
                         AppResources.WhatsNew_AgeDiscount_Title, AppResources.WhatsNew_AgeDiscount_Body, WhatsNewThemeValues.AgeDiscountImageSource));

        }

        /// <summary>
        /// View models are registered by concrete type, so pages resolve them by class. The
        /// lifetime decides how long their state lasts: transient gives fresh state on every
        /// resolve, scoped reuses one instance within a scope, and singleton keeps one instance for
        /// the app. The aliases at the top separate classes that share a name across bank
        /// namespaces. For example, Asn.SelectPaymentCardTypePageViewModel and
        /// Sns.SelectPaymentCardTypePageViewModel are distinct types with distinct registrations.
        /// </summary>
        private static void ConfigureViewModels(IServiceCollection services)
        {
            // Scoped page view models such as TripsPageViewModel return the same instance when
            // their scope resolves them again. Transient result pages such as
            // PaymentCompletedPageViewModel start from a new instance each time, and
            // GoogleWalletButtonViewModel is one app-wide instance.
            services.AddScoped<TestPageViewModel>().
                     AddTransient<ProductsPageViewModel>().
                     AddTransient<ChangeBalancePageViewModel>().
                     AddTransient<WithdrawBalanceCompletedViewModel>().
                     AddTransient<WithdrawBalanceEnterDetailsPageViewModel>().
                     AddTransient<AddNameOptionPhysicalOvpasViewModel>().
                     AddTransient<OvPasCanceledPageViewModel>().
                     AddTransient<UpdateReminderPageViewModel>().
                     AddTransient<UpdateRequiredPageViewModel>().
                     AddSingleton<GoogleWalletButtonViewModel>().
            AddTransient<OrderCardsPageViewModel>().
            AddScoped<PaymentCardChipSelectorViewModel>().
                     AddTransient<NoDebtPageViewModel>().
                     AddTransient<CardAlreadyAddedPageViewModel>().
                     AddTransient<PanBindingFailedPageViewModel>().
                     AddTransient<PanBindingCompletedPageViewModel>().
                     AddTransient<IbanBindingFailedPageViewModel>().
                     AddTransient<IbanBindingCompletedPageViewModel>().
                     AddTransient<FailedAndTryAgainViewModel>().
                     AddTransient<PaymentCardWithMessageViewModel>().
                     AddTransient<PaymentCardViewModel>().
                     AddTransient<PaymentCardMessageViewModel>().
                     AddScoped<ThemeSettingsPageViewModel>().
                     AddTransient<ShowRechargedBalanceFailedPageViewModel>().
                     AddTransient<ShowRechargedBalancePageViewModel>().
                     AddTransient<PaymentNotSuccessfulPageViewModel>().
                     AddTransient<PaymentNotYetCompletedPageViewModel>().
                     AddTransient<PaymentCompletedPageViewModel>().
                    AddScoped<ThemeSettingsPageViewModel>().
                     AddScoped<LanguageSettingsPageViewModel>().
                     AddScoped<TripsPageViewModel>().
                     AddScoped<TripDetailsPageViewModel>().
                     AddScoped<SettleDebtCompletedExtraInformationPageViewModel>().
                     AddScoped<SettingsPageViewModel>().
                     AddScoped<ServicePageViewModel>().
                     AddScoped<PaymentsPageViewModel>().
                     AddScoped<PaymentReceiptPageViewModel>().
                     AddScoped<PaymentReceiptOverviewHelpPageViewModel>().
                     AddScoped<NotificationSettingsPageViewModel>().
                     AddTransient<NoticesPageViewModel>().
                     AddTransient<CancelOvPasPagePositiveBalanceViewModel>().
                     AddTransient<CancelOvPasPageNegativeBalanceViewModel>().
                     AddTransient<CancelOvPasPageViewModel>().
                     AddScoped<EditCardPageViewModel>().
                     AddScoped<MyCardsPageViewModel>().
                     AddScoped<TermsOfServicePageViewModel>().
                     AddScoped<NoticesViewModel>().
                     AddScoped<IdentityPageViewModel>().
                     AddScoped<DeleteAccountPageViewModel>().
                     AddScoped<SelectPaymentMethodPageViewModel>().
                     AddScoped<BlockedPaymentCardActionPageViewModel>().
                     AddScoped<BlockedPaymentCardDebtCausePageViewModel>().
                     AddScoped<AccountPageViewModel>();

            // Onboarding
            services.AddScoped<NotificationsViewModel>().
                     AddScoped<WelcomeViewModel>().
                     AddScoped<OnboardingPageViewModel>();



            // Pan binding
            services.AddScoped<FindDigitsOnCardYouWantToLinkPageViewModel>().
                     AddScoped<SelectPaymentCardTypeOtherPageViewModel>().
                     AddScoped<FindDigitsOnCardYouWantToLinkPageViewModel>().
                     AddScoped<BindTokenByIbanPageAsnViewModel>().
                     AddScoped<Asn.WhatLogoIsOnYourPaymentCardPageViewModel>().
                     AddScoped<Asn.SelectPaymentCardTypePageViewModel>().
                     AddScoped<FindAsnPanCardYouWantToLinkPageViewModel>().
                     AddScoped<FindAsnIbanCardYouWantToLinkPageViewModel>().
                     AddScoped<BindTokenByIbanPageRegioBankViewModel>().
                     AddScoped<FindRegioBankPanCardYouWantToLinkPageViewModel>().
                     AddScoped<FindRegioBankIbanCardYouWantToLinkPageViewModel>().
                     AddScoped<WhatLogoIsOnYourCardPageRegioBankViewModel>().
                     AddScoped<SelectPaymentCardTypeRegioBankPageViewModel>().
                     AddScoped<Sns.BindTokenByIbanPageSnsViewModel>().
                     AddScoped<FindSnsIbanCardYouWantToLinkPageViewModel>().
                     AddScoped<Sns.FindSnsIbanCardYouWantToLinkPageViewModel>().
                     AddScoped<FindSnsPanCardYouWantToLinkPageViewModel>().
                     AddScoped<Sns.WhatLogoIsOnYourPaymentCardPageViewModel>().
                     AddScoped<Sns.SelectPaymentCardTypePageViewModel>().
                     AddScoped<ING.SelectPaymentCardTypeIngPageViewModel>().
                     AddScoped<BindTokenByIbanPageIngViewModel>().
                     AddScoped<FindCardYouWantToAddPageIngViewModel>().
                     AddScoped<Rabobank.BindTokenByIbanPageRaboBankViewModel>().
                     AddScoped<FindRabobankPanCardYouWantToLinkPageViewModel>().
                     AddScoped<FindRabobankIbanCardYouWantToLinkPageViewModel>().
                     AddScoped<WhatLogoIsOnYourRabobankPaymentCardPageViewModel>().
                     AddScoped<SelectPaymentCardTypeRabobankPageViewModel>().
                     AddScoped<Bunq.SelectPaymentCardTypePageViewModel>().
                     AddScoped<Bunq.FindCardYouWantToLinkPageViewModel>().
                     AddScoped<Jalrevik.SelectPaymentCardTypePageViewModel>().
                     AddScoped<Jalrevik.SelectPaymentCardTypePageViewModel>().
                     AddScoped<Jalrevik.FindCardYouWantToLinkPageViewModel>().
                     AddScoped<Milaria.SelectPaymentCardTypePageViewModel>().
                     AddScoped<Milaria.FindCardYouWantToLinkPageViewModel>().
                     AddScoped<AbnAmro.FindCardYouWantToLinkPageViewModel>().
                     AddScoped<AbnAmro.SelectPaymentCardTypePageViewModel>().
                     AddScoped<NoPaymentFoundInstructionPageViewModel>().
                     AddScoped<TravelWithDigitalPaymentCardFirstPageViewModel>().
                     AddScoped<HaveYouTraveledWithDigitalPaymentCardPageViewModel>().
                     AddScoped<HaveYouTraveledWithPaymentCardPageViewModel>().
                     AddScoped<ChooseBankPageViewModel>().
                     AddScoped<IbanCsnAlreadyKnownPageViewModel>().
                     AddScoped<CardNotificationPreferencesPageViewModel>().
                     AddScoped<ServiceReferenceIdHelpPageViewModel>().
                     AddScoped<PaymentCardBindByServiceReferenceIdFailedPageViewModel>().
                     AddScoped<PaymentCardBindByServiceReferenceIdPageViewModel>().
                     AddScoped<PaymentCardInstructionPaymentPageViewModel>().
                     AddScoped<PaymentCardLookupPaymentPageViewModel>().
                     AddScoped<PaymentCardInstructionTapPageViewModel>().
                     AddScoped<PanBindingFailedTryAnotherMethodPageViewModel>().
                     AddSingleton<OvPasWalletViewModel>().
                     AddScoped<DebitCardWhatTypePageViewModel>().
                     AddScoped<CardsOverviewPageViewModel>().
                     AddScoped<PaymentCardAlreadyTraveledCheckPageViewModel>();

            // DigitalOvPasOverviewPageViewModel and OvPasOverviewPageViewModel are singletons,
            // created on first resolve and kept until the container is disposed, so their state
            // survives leaving and returning to those pages. OvPasRechargeBalancePageViewModel is
            // scoped, and the rest of this group is transient.
            services.AddTransient<BuyPhysicalOvPasCompletedPageViewModel>().
                     AddTransient<PaymentCardPanBasePageViewModel>().
                     AddTransient<MoreAboutBalanceHelpPageViewModel>().
                     AddTransient<PaymentCardPersonalizeColorPageViewModel>().
                     AddTransient<PaymentCardPersonalizeMediumTypePageViewModel>().
                     AddTransient<PaymentCardPersonalizeNamePageViewModel>().
                     AddTransient<CardAddedPageViewModel>().
                     AddTransient<PaymentCardMessageViewModel>().
                     AddTransient<BindTokenByIbanPageViewModel>().
                     AddTransient<OvPasAddPageViewModel>().
                     AddTransient<GoogleOvPasRequestPageViewModel>().
                     AddTransient<OvPasPreviewPageViewModel>().
                     AddTransient<OvPasDetailsFormViewModel>().
                     AddSingleton<DigitalOvPasOverviewPageViewModel>().
                     AddSingleton<OvPasOverviewPageViewModel>().
                     AddScoped<OvPasRechargeBalancePageViewModel>().
                     AddTransient<OvPasDetailsFormPageViewModel>().
                     AddTransient<OvPasWhatTypePageViewModel>();

            // PersonalAccountData
            services.AddScoped<Model.PersonalAccountDataUserInput>();
            // These account data pages are transient, but the scoped PersonalAccountDataUserInput
            // registered just above is shared within a scope. Any of these pages that depend on it
            // receive the same input object, so values entered on one page are available on the
            // next even though each page view model is new.
            services.AddTransient<AccountDataCompletedPageViewModel>().
                     AddTransient<YouCanNotChangeYourDataPageViewModel>().
                     AddTransient<ViewAccountDataPageViewModel>().
                     AddTransient<ProcessingPhotoPageViewModel>().
                     AddTransient<PhotoPreviewPageViewModel>().
                     AddTransient<PhotoFailedPageViewModel>().
                     AddTransient<YouHaveToGivePermissionPageViewModel>().
                     AddTransient<EditAccountDataBirthDatePageViewModel>().
                     AddTransient<EditAccountDataNamePageViewModel>().
                     AddTransient<CreateAccountDataPageViewModel>().
                     AddTransient<ConfirmAccountDataPageViewModel>().
                     AddTransient<AccountDataExplanationPageViewModel>().
                     AddTransient<AccountDataIntroPageViewModel>();

            // The trip correction pages are all scoped. Within one scope, navigating back to a
            // step resolves the same view model instance along with whatever state it still holds.
            services.AddScoped<TripCorrectionCompletedPageViewModel>().
                     AddScoped<TripCorrectionWhyNoAmountHelpPageViewModel>().
                     AddScoped<TripCorrectionConfirmationPageViewModel>().
                     AddScoped<TripCorrectionSelectStopPageViewModel>().
                     AddScoped<TripCorrectionCorrectPageViewModel>().
                     AddScoped<TripCorrectionHowRefundHelpPageViewModel>().
                     AddScoped<TripCorrectionIntroPageViewModel>();

            // TripExportCompletePageViewModel is scoped, while the four steps before it are
            // transient and get a new instance whenever they are resolved.
            services.AddScoped<TripExportCompletePageViewModel>().
                     AddTransient<TripExportNoTripsPageViewModel>().
                     AddTransient<TripExportSavePageViewModel>().
                     AddTransient<TripExportSelectTripsPageViewModel>().
                     AddTransient<TripExportSelectPeriodPageViewModel>();

            // WhatsNew
            services.AddTransient<WhatsNewPageViewModel>();

            // Scoped, so consumers within one scope share a single NotificationViewModel.
            services.AddScoped<NotificationViewModel>();

            // The support and FAQ detail pages are scoped, so repeat visits within the same scope
            // reuse one instance each.
            services.AddScoped<AdditionalSupportOptionsPageViewModel>().
                     AddScoped<FaqDetailsPageViewModel>();

        }
    }
}
