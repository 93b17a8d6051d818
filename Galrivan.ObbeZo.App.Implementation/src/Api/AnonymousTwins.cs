/*
 * Supplies the app-config and passenger-account calls that an authenticated client and an
 * anonymous client share, as default interface implementations. Each interface inherits the client
 * interface it implements and IApiSender, so its explicit implementations can call SendAsync,
 * which the implementing class must provide. Every call has two forms: the one without a token
 * forwards to the one with CancellationToken.None, and that one builds the HTTP method, route and
 * body for SendAsync. A class only has to list the interface to get every call, and callers reach
 * these calls through a client-interface reference.
 */
using Galrivan.ObbeZo.App.Implementation.Api.Anonymous;

namespace Galrivan.ObbeZo.App.Implementation.Api;

/// <summary>
/// The app-config calls, the same for AppConfigClient and AppConfigAnonymousClient.
/// </summary>
internal interface IAppConfigCalls : IAppConfigAnonymousClient, IApiSender
{
    /// <summary>
    /// The unqualified call resolves to the inherited interface member and dispatches virtually to
    /// whichever implementation the object has for the token overload.
    /// </summary>
    Task<AppConfigResponseData> IAppConfigAnonymousClient.RetrieveAppConfigAsync() => RetrieveAppConfigAsync(CancellationToken.None);
    Task<AppConfigResponseData> IAppConfigAnonymousClient.RetrieveAppConfigAsync(CancellationToken cancellationToken) =>
        SendAsync<AppConfigResponseData>(HttpMethod.Get, "app-config", null, cancellationToken);
    Task IAppConfigAnonymousClient.PutWhatIsNewKeyAsync(string key) => PutWhatIsNewKeyAsync(key, CancellationToken.None);
    /// <summary>
    /// Uri.EscapeDataString keeps the key a single path segment: a key such as "a/b" is sent as
    /// "a%2Fb" under app-config/whats-new/.
    /// </summary>
    Task IAppConfigAnonymousClient.PutWhatIsNewKeyAsync(string key, CancellationToken cancellationToken) =>
        SendAsync<object>(HttpMethod.Put, $"app-config/whats-new/{Uri.EscapeDataString(key)}", null, cancellationToken);
    Task IAppConfigAnonymousClient.PutDocumentUpdatesKeyAsync(string key) => PutDocumentUpdatesKeyAsync(key, CancellationToken.None);
    /// <summary>
    /// Uses the same escaping as the what's-new key, under its own route.
    /// </summary>
    Task IAppConfigAnonymousClient.PutDocumentUpdatesKeyAsync(string key, CancellationToken cancellationToken) =>
        SendAsync<object>(HttpMethod.Put, $"app-config/document-updates/{Uri.EscapeDataString(key)}", null, cancellationToken);
    Task<AppConfigResponseDataAnonymous> IAppConfigAnonymousClient.RetrieveAppConfig2Async() => RetrieveAppConfig2Async(CancellationToken.None);
    /// <summary>
    /// Reads a different response type than RetrieveAppConfigAsync, from the app-config/anonymous
    /// route.
    /// </summary>
    Task<AppConfigResponseDataAnonymous> IAppConfigAnonymousClient.RetrieveAppConfig2Async(CancellationToken cancellationToken) =>
        SendAsync<AppConfigResponseDataAnonymous>(HttpMethod.Get, "app-config/anonymous", null, cancellationToken);
}

/// <summary>
/// The passenger-account calls, the same for PassengerAccountsClient and
/// PassengerAccountsAnonymousClient.
/// </summary>
internal interface IPassengerAccountsCalls : IPassengerAccountsAnonymousClient, IApiSender
{
    Task IPassengerAccountsAnonymousClient.UnbindTransitAccountAsync(Guid xtat) => UnbindTransitAccountAsync(xtat, CancellationToken.None);
    /// <summary>
    /// xtat is a Guid, so it goes into the path unescaped in its default hyphenated form.
    /// </summary>
    Task IPassengerAccountsAnonymousClient.UnbindTransitAccountAsync(Guid xtat, CancellationToken cancellationToken) =>
        SendAsync<object>(HttpMethod.Delete, $"passenger-account/transit-accounts/{xtat}", null, cancellationToken);
    Task<GetPassengerAccountResponseData> IPassengerAccountsAnonymousClient.GetPassengerAccountAsync() => GetPassengerAccountAsync(CancellationToken.None);
    Task<GetPassengerAccountResponseData> IPassengerAccountsAnonymousClient.GetPassengerAccountAsync(CancellationToken cancellationToken) =>
        SendAsync<GetPassengerAccountResponseData>(HttpMethod.Get, "passenger-account", null, cancellationToken);
    Task<PassengerAccountsResponseData> IPassengerAccountsAnonymousClient.BindOvPasAsync(string cardNumber, string cardSequenceNumber) =>
        BindOvPasAsync(cardNumber, cardSequenceNumber, CancellationToken.None);
    /// <summary>
    /// Both card values go through Query into the query string, and the POST itself has no body.
    /// </summary>
    Task<PassengerAccountsResponseData> IPassengerAccountsAnonymousClient.BindOvPasAsync(string cardNumber, string cardSequenceNumber, CancellationToken cancellationToken) =>
        SendAsync<PassengerAccountsResponseData>(HttpMethod.Post,
            $"passenger-account/ov-pas?cardNumber={ObbeZoApiClientBase.Query(cardNumber)}&cardSequenceNumber={ObbeZoApiClientBase.Query(cardSequenceNumber)}", null, cancellationToken);
    Task<PassengerAccountsResponseData> IPassengerAccountsAnonymousClient.BindTransitAccountOfCardBasedOnPanAsync(string eToken) =>
        BindTransitAccountOfCardBasedOnPanAsync(eToken, CancellationToken.None);
    Task<PassengerAccountsResponseData> IPassengerAccountsAnonymousClient.BindTransitAccountOfCardBasedOnPanAsync(string eToken, CancellationToken cancellationToken) =>
        SendAsync<PassengerAccountsResponseData>(HttpMethod.Post, $"passenger-account/pan?eToken={ObbeZoApiClientBase.Query(eToken)}", null, cancellationToken);
    Task IPassengerAccountsAnonymousClient.DeletePassengerAccountAsync(DeletePassengerAccountRequestData data) => DeletePassengerAccountAsync(data, CancellationToken.None);
    /// <summary>
    /// This DELETE carries the request data as a body, unlike UnbindTransitAccountAsync, whose
    /// DELETE has none.
    /// </summary>
    Task IPassengerAccountsAnonymousClient.DeletePassengerAccountAsync(DeletePassengerAccountRequestData data, CancellationToken cancellationToken) =>
        SendAsync<object>(HttpMethod.Delete, "passenger-account", data, cancellationToken);
    Task<PassengerAccountsResponseData> IPassengerAccountsAnonymousClient.BindTransitAccountOfPaymentCardAsync(string serviceReferenceId, int? amountInCents) =>
        BindTransitAccountOfPaymentCardAsync(serviceReferenceId, amountInCents, CancellationToken.None);
    /// <summary>
    /// amountInCents is interpolated raw: 250 gives "amountInCents=250", while null gives
    /// "amountInCents=" with an empty value.
    /// </summary>
    Task<PassengerAccountsResponseData> IPassengerAccountsAnonymousClient.BindTransitAccountOfPaymentCardAsync(string serviceReferenceId, int? amountInCents, CancellationToken cancellationToken) =>
        SendAsync<PassengerAccountsResponseData>(HttpMethod.Post,
            $"passenger-account/payment-card?serviceReferenceId={ObbeZoApiClientBase.Query(serviceReferenceId)}&amountInCents={amountInCents}", null, cancellationToken);
}
