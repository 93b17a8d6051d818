using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Galrivan.ObbeZo.App.Content;
using Galrivan.ObbeZo.App.Implementation.Api;
using Galrivan.ObbeZo.App.Implementation.Authentication;
using Galrivan.ObbeZo.App.Implementation.Model;
using Galrivan.ObbeZo.App.Implementation.Services;

namespace Galrivan.ObbeZo.App.Implementation.ViewModels.Pages
{
    /// <summary>
    /// Viewmodel voor de Algemene Voorwaarden pagina
    /// </summary>
    public class TermsOfServicePageViewModel : BasePageViewModel
    {
        private readonly IAuthenticationService _authenticationService;
        private readonly IAnalyticsService _analyticsService;
        private readonly IBrowserService _browserService;
        private bool _busyWithCreateAccount;
        private bool _agreedToTermsOfUse;
        private bool _agreedToPrivacyStatement;

        /// <summary>
        /// Raised only when sign-up returns an access token. Subscribers may be called off the UI
        /// thread because of the ConfigureAwait(false) in OnCreateAccountAsync.
        /// </summary>
        public event EventHandler<AuthenticationActionEventArgs> Continue;

        /// <summary>
        /// Gets or sets ContinueCommand <see cref="ICommand"/>
        /// </summary>
        public ICommand ContinueCommand { get; set; }

        /// <summary>
        /// Gets or sets BusyWithCreateAccount
        /// </summary>
        public bool BusyWithCreateAccount
        {
            get => _busyWithCreateAccount;
            set => SetProperty(ref _busyWithCreateAccount, value);
        }

        /// <summary>
        /// Gets Voorwaarden url
        /// </summary>
        public Uri TermsAndConditionsUrl { get; private set; }

        /// <summary>
        /// Gets privacy policy url
        /// </summary>
        public Uri PrivacyPolicyUrl { get; private set; }

        /// <summary>
        /// Gets Terms and Condition Command
        /// </summary>
        public BrowserCommand TermsAndConditionsCommand =>
            new BrowserCommand(AppResources.TermsOfServicePage_TermsOfUseLabel, TermsAndConditionsUrl, _analyticsService,
                               _browserService);

        /// <summary>
        /// Gets privacy policy Command
        /// </summary>
        public BrowserCommand PrivacyPolicyCommand =>
            new BrowserCommand(AppResources.TermsOfServicePage_PrivacyStatementLabel, PrivacyPolicyUrl, _analyticsService,
                               _browserService);

        public TermsOfServicePageViewModel(IAuthenticationService authenticationService, IAnalyticsService analyticsService, IBrowserService browserService, ObbeZoApiConfiguration configuration) : base(analyticsService)
        {
            _authenticationService = authenticationService;
            _analyticsService = analyticsService;
            _browserService = browserService;
            var baseUrl = configuration.ApiOptions.WebBaseUrl.ToString();

            // Both URLs are plain text joins of the web base URL and a resource path. A malformed
            // result makes the constructor throw.
            TermsAndConditionsUrl = new Uri($"{baseUrl}{AppResources.TermsAndConditionsUrl}");
            PrivacyPolicyUrl = new Uri($"{baseUrl}{AppResources.PrivacyPolicyUrl}");
        }

        /// <summary>
        /// Resets both agreements and the busy flag each time the page is shown, so a returning
        /// user has to tick both boxes again.
        /// </summary>
        public void NavigatedToPage()
        {
            BusyWithCreateAccount = false;
            AgreedToTermsOfUse = false;
            AgreedToPrivacyStatement = false;
        }

        /// <summary>
        /// Gets or sets AgreedToTermsOfUse. This settings indicates if the person is agreed to terms of use
        /// </summary>
        public bool AgreedToTermsOfUse
        {
            get => _agreedToTermsOfUse;
            set
            {
                SetProperty(ref _agreedToTermsOfUse, value);
                // BothAgreed is computed, so each setter raises its change explicitly. This
                // happens even when SetProperty saw no change.
                OnPropertyChanged(nameof(BothAgreed));
            }
        }

        /// <summary>
        /// Gets the result for both agreed with Terms of us and Privacy statement
        /// </summary>
        public bool BothAgreed => AgreedToPrivacyStatement && AgreedToTermsOfUse;

        /// <summary>
        /// Gets or sets AgreedToPrivacyStatement. This settings indicates if the person is agreed to privacy statement
        /// </summary>
        public bool AgreedToPrivacyStatement
        {
            get => _agreedToPrivacyStatement;
            set
            {
                SetProperty(ref _agreedToPrivacyStatement, value);
                OnPropertyChanged(nameof(BothAgreed));
            }
        }

        public async Task OnCreateAccountAsync()
        {
                // Sign-up starts only when both documents are agreed. Otherwise the call does
                // nothing.
                if (BothAgreed)
                {
                    BusyWithCreateAccount = true;
                    // BusyWithCreateAccount stays true until HandleResult decides the outcome.
                    var signInResult = await _authenticationService.SignUpAsync().ConfigureAwait(false);
                    HandleResult(signInResult, AuthenticationAction.SignUp);
                }
        }

        private void HandleResult(SignInResult signInResult, AuthenticationAction authenticationAction)
        {
            // A null result or a missing access token counts as failure. Only then is the busy
            // flag cleared so the user can retry. On success it stays set while Continue moves on.
            if (signInResult?.AccessToken != null)
            {
                 Continue?.Invoke(this, new AuthenticationActionEventArgs { AuthenticationAction = authenticationAction});
                return;
            }

            BusyWithCreateAccount = false;
        }
    }
}
