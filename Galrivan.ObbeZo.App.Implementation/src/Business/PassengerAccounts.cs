/*
 * Wraps the passenger accounts client and passes most calls straight through. The exception is a
 * 404 from binding an EMV payment card, which becomes a PaymentNotFoundException. When that 404
 * carries problem details, the exception gets a bind term and a not-EMV flag read from their extra
 * properties. Otherwise it gets only the default term from the bind-token options, which the
 * constructor reads once.
 */
using System.Globalization;
using Microsoft.Extensions.Options;
using Galrivan.ObbeZo.App.Implementation.Api;
using Galrivan.ObbeZo.App.Implementation.Exceptions;
using Galrivan.ObbeZo.App.Implementation.Extensions;
using Galrivan.ObbeZo.App.Implementation.Model;
using Galrivan.ObbeZo.App.Implementation.Model.Options;

namespace Galrivan.ObbeZo.App.Implementation.Business;

public class PassengerAccounts : IPassengerAccounts
{
    private readonly IPassengerAccountsClient _passengerAccountsClient;

    /// <summary>
    /// Its BindPaymentCardBySrfidTerm is the fallback term used when the error response gives none.
    /// </summary>
    private readonly BindTokenOptions
        _bindTokenOptions;

    public PassengerAccounts(IPassengerAccountsClient passengerAccountsClient,
        IOptions<BindTokenOptions> bindTokenOptions)
    {
        _passengerAccountsClient = passengerAccountsClient ??
                                   throw new ArgumentNullException(nameof(passengerAccountsClient));
        // A null options wrapper and a null Value both end in ArgumentNullException, so the
        // default-term lookup never meets null options.
        BindTokenOptions? options = bindTokenOptions?.Value;
        _bindTokenOptions = options ?? throw new ArgumentNullException(nameof(bindTokenOptions));
    }

    public async Task<PassengerAccountsResponseData> BindEmvPaymentCardAsync(string serviceReferenceId, int amountInCents)
    {
        try
        {
            return await _passengerAccountsClient
                .BindTransitAccountOfPaymentCardAsync(serviceReferenceId, amountInCents)
                .ConfigureAwait(false);
        }
        catch (ApiException<ProblemDetails> ex) when (ex.StatusCode == 404)
        {
            // Catch clauses are tried in order, so a 404 with problem details is handled here with
            // its extra properties. A 404 without them falls to the next clause. Any other status
            // code or exception type propagates unchanged.
            throw new PaymentNotFoundException
            {
                BindPaymentCardBySrfidTerm = DetermineBindPaymentCardBySrfidTerm(ex),
                ReasonIsMediumTypeIsNotEmv = DetermineReasonIsMediumTypeIsNotEmv(ex)
            };
        }
        catch (ApiException ex) when (ex.StatusCode == 404)
        {
            // No problem details are available here, so the reason flag keeps its default and only
            // the configured term is set.
            throw new PaymentNotFoundException
            {
                BindPaymentCardBySrfidTerm = DetermineDefaultBindPaymentCardBySrfidTerm()
            };
        }
    }

    /// <summary>
    /// Reads the term from the problem details' extra properties and passes the configured default
    /// as the fallback value.
    /// </summary>
    private TimeSpan DetermineBindPaymentCardBySrfidTerm(ApiException<ProblemDetails> apiExceptionWithProblemDetails)
    {
        var defaultBindPaymentCardBySrfidTerm = DetermineDefaultBindPaymentCardBySrfidTerm();
        return apiExceptionWithProblemDetails.TryGetTimeSpanValue(
            Constants.ExceptionAdditionalProperties.BindPaymentCardBySrfidTerm,
            defaultBindPaymentCardBySrfidTerm);
    }

    /// <summary>
    /// Returns true only when the property parses as boolean true. The lookup gets "False" as its
    /// default, and an unparsable value also gives false.
    /// </summary>
    private static bool DetermineReasonIsMediumTypeIsNotEmv(ApiException<ProblemDetails> apiExceptionWithProblemDetails)
    {
        return bool.TryParse(apiExceptionWithProblemDetails.TryGetValueOrDefault(
            Constants.ExceptionAdditionalProperties.ReasonIsMediumTypeIsNotEmv,
            false.ToString(CultureInfo.InvariantCulture)), out var parsedReasonIsMediumTypeIsNotEmv) &&
               parsedReasonIsMediumTypeIsNotEmv;
    }

    private TimeSpan DetermineDefaultBindPaymentCardBySrfidTerm()
    {
        return _bindTokenOptions.BindPaymentCardBySrfidTerm;
    }

    public async Task UnbindEmvPaymentCardAsync(Guid xtat)
    {
        await _passengerAccountsClient.UnbindTransitAccountAsync(xtat);
    }

    /// <summary>
    /// The client takes the email inside a request object rather than as a bare string.
    /// </summary>
    public async Task DeleteAccountAsync(string email)
    {
        await _passengerAccountsClient.DeletePassengerAccountAsync(new DeletePassengerAccountRequestData()
        {
            Email = email
        });
    }

    public async Task<GetPassengerAccountResponseData> GetPassengerAccountAsync()
    {
        return await _passengerAccountsClient.GetPassengerAccountAsync();
    }

    public async Task<PassengerAccountsResponseData> BindOvPasAsync(string cardNumber, string cardSequenceNumber)
    {
        return await _passengerAccountsClient.BindOvPasAsync(cardNumber, cardSequenceNumber);
    }

    public async Task<PassengerAccountsResponseData> BindTransitAccountOfCardBasedOnPanAsync(string eToken)
    {
        return await _passengerAccountsClient.BindTransitAccountOfCardBasedOnPanAsync(eToken);
    }
}
