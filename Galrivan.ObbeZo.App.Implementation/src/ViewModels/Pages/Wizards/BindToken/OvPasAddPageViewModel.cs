/*
 * Handles the wizard step where the user enters an OvPas card number and sequence number and binds
 * them to the account. NextCommand validates both fields and calls the passenger accounts service.
 * On success it stores the returned card and its default personalization in the bind-token
 * context, then runs GotoNextPage. Field errors first appear on submit and are then re-checked on
 * each edit.
 */
using System;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AppCenter.Crashes;
using Microsoft.Maui.Controls;
using Microsoft.Extensions.Options;
using Galrivan.ObbeZo.App.Content;
using Galrivan.ObbeZo.App.Implementation.Api;
using Galrivan.ObbeZo.App.Implementation.Business;
using Galrivan.ObbeZo.App.Implementation.Model.Options;
using Galrivan.ObbeZo.App.Implementation.Services;

namespace Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.BindToken
{
    public partial class OvPasAddPageViewModel : AddCardBasePageViewModel
    {
        private readonly IPassengerAccounts _passengerAccounts;
        private readonly IBindTokenContextService _bindTokenContextService;
        private string _cardNumber;
        private bool _invalidCardNumber;
        private string _sequenceNumber;
        private bool _invalidSequenceNumber;
        private const int CardNumberMaxLength = 7;
        private const int SequenceNumberMaxLength = 4;

        public OvPasAddPageViewModel(IAnalyticsService analyticsService, 
            ITransitAccounts transitAccounts,
            IOptions<BindTokenOptions> bindTokensOptions,
            IPassengerAccounts passengerAccounts,
            IBindTokenContextService bindTokenContextService) : base(analyticsService, transitAccounts, bindTokensOptions)
        {
            _passengerAccounts = passengerAccounts;
            _bindTokenContextService = bindTokenContextService;

            NextCommand = new Command(async () =>
            {
                ErrorMessage = null;
                // Both validations run before the check, not in one short-circuiting condition, so
                // both fields get flagged in the same tap.
                var isInvalidCardNumber = !ValidateCardNumber();
                var isInvalidSequenceNumber = !ValidateSequenceNumber();
                if (isInvalidCardNumber || isInvalidSequenceNumber)
                    return;

                var panBindInfo = await BindOvPasAsync();
                // Null means the bind threw or returned nothing; whatever error message
                // BindOvPasAsync set stays visible and the page stays put.
                if (panBindInfo == null)
                {
                    return;
                }

                var paymentCard = new TokenSummaryWithXtat()
                {
                    Xbot = panBindInfo.Xbot,
                    MediumType = panBindInfo.MediumType,
                };

                // The card is stored before GotoNextPage runs; if GotoNextPage was never assigned,
                // nothing navigates.
                _bindTokenContextService.SetPaymentCardAndDefaultTokenPersonalization(paymentCard, panBindInfo.DefaultTokenPersonalization);

                // navigate to next page
                GotoNextPage?.Execute(null);
            });
        }

        public override async Task InitializeAsync(CancellationToken token)
        {
            await SetBindTokenFlow();

            CheckCardStatusAndSetErrorMessage();
        }

        public string CardNumber
        {
            get { return _cardNumber; }
            set
            {
                // Uppercasing lets lowercase input match the uppercase-only regex; null stays
                // null.
                var cardNumber = value?.ToUpper(System.Globalization.CultureInfo.CurrentCulture) ;

                SetProperty(ref _cardNumber, cardNumber);
                // Revalidates only once a submit has flagged the field, so no error shows while
                // the user first types, and the error clears as soon as the input is valid.
                if (InvalidCardNumber)
                {
                    ValidateCardNumber();
                }
            }
        }

        public bool InvalidCardNumber
        {
            get { return _invalidCardNumber; }
            set { SetProperty(ref _invalidCardNumber, value); }
        }

        public string SequenceNumber
        {
            get { return _sequenceNumber; }
            set
            {
                var sequenceNumber = value?.ToUpper(System.Globalization.CultureInfo.CurrentCulture);
                SetProperty(ref _sequenceNumber, sequenceNumber);
                if (InvalidSequenceNumber)
                {
                    ValidateSequenceNumber();
                }
            }
        }

        public bool InvalidSequenceNumber
        {
            get { return _invalidSequenceNumber; }
            set { SetProperty(ref _invalidSequenceNumber, value); }
        }

        public Command NextCommand { get; set; }
        public Command GotoNextPage { get; set; }

        private bool ValidateCardNumber()
        {
            // A null CardNumber makes the lifted comparison false, so IsMatch never sees null. The
            // length cap plus the end-anchored seven-character match forces exactly seven allowed
            // characters: ACD2345 passes, ACD23456 fails the length check even though its last
            // seven match, and ACB2345 fails on B.
            var isValidCardNumber= CardNumber?.Length <= CardNumberMaxLength && CardNumberRegex().IsMatch(CardNumber);
            InvalidCardNumber = !isValidCardNumber;
            return isValidCardNumber;
        }

        private bool ValidateSequenceNumber()
        {
            // Same scheme with four characters and no lookahead: 2A9Z passes, 2A9 fails.
            var isValidSequenceNumber = SequenceNumber?.Length <= SequenceNumberMaxLength && SequenceNumberRegex().IsMatch(SequenceNumber);
            InvalidSequenceNumber = !isValidSequenceNumber;
            return isValidSequenceNumber;
        }

        private async Task<PassengerAccountsResponseData> BindOvPasAsync()
        {
            try
            {
                return await _passengerAccounts.BindOvPasAsync(CardNumber, SequenceNumber).ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                // Every exception is reported to App Center first. A 404 is treated as an unknown
                // card and sequence combination, with its own message and the request button
                // shown; other failures get the base class handling. Both paths return null.
                Crashes.TrackError(ex);
                if (ex is ApiException {StatusCode: 404})
                {
                    ErrorMessage = AppResources.Wizard_BindToken_OvPasAddPage_InvalidCombinationErrorMessage;
                    ShowRequestButton = true;
                    return null;
                }
                SetErrorMessageAfterExceptionInRequest(ex);
            }

            return null;
        }

        public async Task SetBindTokenFlow()
        {
            // InitializeAsync awaits this before the base class checks the card status.
            await _bindTokenContextService.SetBindTokenFlow(BindTokenFlow.ConnectEmvClt);
        }

        /// <summary>
        /// The pattern is anchored only at the end. The lookahead rejects a match whose first
        /// character sits at the string start followed by "35".
        /// </summary>
        [GeneratedRegex(@"((?!^35)[AC-HJ-NP-Z2-79]){7}$")]
        private static partial Regex CardNumberRegex();

        [GeneratedRegex(@"[AC-HJ-NP-Z2-79]{4}$")]
        private static partial Regex SequenceNumberRegex();
    }
}
