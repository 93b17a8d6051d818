/*
 * Backs the order summary for a physical OvPas: the holder's name and address, the card price, the
 * optional balance recharge and their total in the pay button text. The details come from
 * Initialize(details, amount), or Initialize(TransactionDetails) restores them from preferences,
 * where SavePaymentSession stored them. FinishOrderAsync submits the physical card request for an
 * order id and then clears the stored copy. The card price is read from options in the
 * constructor.
 */
using Galrivan.ObbeZo.App.Content;
using Microsoft.Extensions.Options;
using Galrivan.ObbeZo.App.Implementation.Api;
using Galrivan.ObbeZo.App.Implementation.Model;
using Galrivan.ObbeZo.App.Implementation.Model.Currency;
using Galrivan.ObbeZo.App.Implementation.Model.Options;
using Galrivan.ObbeZo.App.Implementation.Services;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages;
using System.Windows.Input;
using System.Globalization;
using CommunityToolkit.Mvvm.Input;
using Microsoft.Maui.Controls;
using System;
using System.Threading.Tasks;

namespace Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.BindToken
{
    public partial class OvPasOverviewPageViewModel : BasePageViewModel
    {
        private readonly ITransitAccountsClient _transitAccountsClient;
        private readonly IAnalyticsService _analyticsService;
        private readonly IBrowserService _browserService;
        private readonly IPreferencesService _preferencesService;
        private readonly IFeatureFlagService _featureFlagService;

        public OvPasDetails OvPasDetails { get; private set; }
        /// <summary>
        /// Static, so each construction overwrites the price seen by all instances; the constructor
        /// falls back to zero cents when the options or their value are absent.
        /// </summary>
        public static Money OvPasPrice;
        public Money BalanceRechargeAmount { get; set; }

        public string FullName => GetFullName();
        /// <summary>
        /// Example: a recharge of 10.00 and a card price of 7.50 give a total of 17.50; with a zero
        /// recharge the total is just the card price.
        /// </summary>
        public Money TotalAmount => BalanceRechargeAmount + OvPasPrice;

        /// <summary>
        /// The house number addition is appended with no space, so number 12 with addition A reads
        /// 12A; the other parts are separated by a comma and a space.
        /// </summary>
        public string Address => $"{OvPasDetails.Street} {OvPasDetails.HouseNumber}{OvPasDetails.HouseNumberAddition}, {OvPasDetails.PostalCode}, {OvPasDetails.City}";

        public string OvPasPriceText { get; set; }

        public string PayButtonText => string.Format(CultureInfo.CurrentCulture, AppResources.Wizard_BindToken_OvPasOverviewPage_Pay, FormattedMoney(TotalAmount));

        public string Line1 => string.Format(CultureInfo.CurrentCulture, AppResources.Wizard_BindToken_OvPasOverviewPage_Line1, OvPasDetails.NameLine1);
        public string Line2 => string.Format(CultureInfo.CurrentCulture, AppResources.Wizard_BindToken_OvPasOverviewPage_Line2, OvPasDetails.NameLine2);

        /// <summary>
        /// Only NameLine1 decides the four name-dependent values below: adjust texts and a pencil
        /// icon when it has text, add texts and a plus icon when it is null or empty.
        /// </summary>
        public bool Line1HasValue => !string.IsNullOrEmpty(OvPasDetails.NameLine1);
        public bool Line2HasValue => !string.IsNullOrEmpty(OvPasDetails.NameLine2);

        public string NameHeaderText => Line1HasValue ? AppResources.Wizard_BindToken_OvPasOverviewPage_TextOnYourOvPas : AppResources.Wizard_BindToken_OvPasOverviewPage_NoNameOnOvPas;
        public string AddEditIconText => Line1HasValue ? AppResources.Wizard_BindToken_OvPasOverviewPage_AdjustName : AppResources.Wizard_BindToken_OvPasOverviewPage_AddName;
        public string AddEditIconTextAccessibilityLabel => Line1HasValue ? AppResources.Wizard_BindToken_OvPasOverviewPage_AdjustNameButton_AccessibilityLabel : AppResources.Wizard_BindToken_OvPasOverviewPage_AddNameButton_AccessibilityLabel;
        public string AddEditTextIconSource => Line1HasValue ? "pencil_outline_regular.png" : "plus_outline_regular.png";

        private static string FormattedMoney(Money amount)
        {
            var formatOptions = new MoneyFormatOptions(CentFormat.IncludeCentsOnNonZeroFractional, false, true);
            return amount.Format(formatOptions);
        }

        public ICommand ActionEditRechargeBalance { get; set; }
        public ICommand ActionEditPersonalInformation { get; set; }
        public ICommand ActionEditName { get; set; }
        public ICommand ActionOvPasPay { get; set; }
        public Uri TermsOfUseUrl { get; private set; }
        /// <summary>
        /// A new BrowserCommand is created on every read, using the TermsOfUseUrl built in the
        /// constructor.
        /// </summary>
        public BrowserCommand TermsOfUseCommand => new BrowserCommand(AppResources.PrivacyPolicy, TermsOfUseUrl, _analyticsService, _browserService);
        public bool IsOrderOVpasWithBalanceEnabled => _featureFlagService.IsEnabled(FeatureFlags.OrderOVpasWithBalanceEnabled);

        public OvPasOverviewPageViewModel(IAnalyticsService analyticsService,
            ITransitAccountsClient transitAccountsClient,
            IFeatureFlagService featureFlagService,
            IOptions<OvPasOptions> ovPasOptions,
            IBrowserService browserService,
            ObbeZoApiConfiguration configuration,
            IPreferencesService preferencesService)
            : base(analyticsService)
        {
            _analyticsService = analyticsService;
            _transitAccountsClient = transitAccountsClient;
            _featureFlagService = featureFlagService;
            _browserService = browserService;
            _preferencesService = preferencesService;

            OvPasPrice = Money.FromCents(ovPasOptions?.Value?.PhysicalOvPasPriceInCents ?? 0);
            OvPasPriceText = FormattedMoney(OvPasPrice);

            OnPropertyChanged(nameof(OvPasPrice));
            OnPropertyChanged(nameof(OvPasPriceText));
            OnPropertyChanged(nameof(TotalAmount));

            var startAddress = configuration.ApiOptions.WebBaseUrl.ToString();

            // The base URL string and the resource path are joined as plain text, with nothing
            // inserted between them.
            TermsOfUseUrl = new Uri(startAddress + AppResources.OvPasTermsOfUseUrl);
        }

        /// <summary>
        /// Needs OvPasDetails from one of the Initialize overloads first. The stored copy is
        /// cleared only after the request completes; if the request throws, the saved details
        /// remain in preferences.
        /// </summary>
        public async Task FinishOrderAsync(Guid orderId)
        {
            await _transitAccountsClient.RequestPhysicalOvPasAsync(OvPasDetails.ToOvPasRequest(orderId)).ConfigureAwait(false);
            CleanupPaymentSession();
        }

        public void Initialize(TransactionDetails transactionDetails)
        {
            // Existing details are kept and only the balance is replaced; preferences are read
            // only when this instance has no details yet.
            if (OvPasDetails == null)
            {
                var restoredOvPasDetails = _preferencesService.OvPasDetails;
                if (restoredOvPasDetails == null)
                {
                    throw new InvalidOperationException("Not allowed to initialize without OvPasDetails if not present in localStorage");
                }
                OvPasDetails = restoredOvPasDetails;
            }

            // A missing initial balance becomes zero cents.
            BalanceRechargeAmount = Money.FromCents(transactionDetails.InitialOvPasBalance.GetValueOrDefault());
        }

        /// <summary>
        /// Overwrites both values without any check, unlike the other overload.
        /// </summary>
        public void Initialize(OvPasDetails ovPasDetails, Money balanceRechargeAmount)
        {
            OvPasDetails = ovPasDetails;
            BalanceRechargeAmount = balanceRechargeAmount;
        }

        private string GetFullName()
        {
            // A null middle name is left out together with its space: initials A., middle name de
            // and last name B give A. de B; without the middle name the result is A. B.
            var middle = OvPasDetails.MiddleName != null ? " " + OvPasDetails.MiddleName : string.Empty;
            return OvPasDetails.Initials + middle + " " + OvPasDetails.LastName;
        }

        #region Commands

        /// <summary>
        /// The RelayCommand attribute generates a SavePaymentSessionCommand, which persists the
        /// current details so a later Initialize(TransactionDetails) on an instance without details
        /// can restore them.
        /// </summary>
        [RelayCommand]
        private void SavePaymentSession()
        {
            _preferencesService.OvPasDetails = OvPasDetails;
        }

        private void CleanupPaymentSession()
        {
            _preferencesService.OvPasDetails = null;
        }

        #endregion
    }
}
