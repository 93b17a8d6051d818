/*
 * Typed HTTP clients for the app's backend. Each class takes the shared configuration and an
 * HttpClient. Each method turns its arguments into an HTTP method, a relative route and an
 * optional body, then hands them to the inherited SendAsync, whose type argument names the result
 * read from the answer. AppConfigClient and PassengerAccountsClient, together with their anonymous
 * twins on ObbeZoApiClientBase, declare no calls and get them from the IAppConfigCalls and
 * IPassengerAccountsCalls default implementations. Guid and numeric arguments enter routes as
 * string interpolation formats them, while string, nullable date, flag and transactionReason
 * arguments go through Query.
 */
namespace Galrivan.ObbeZo.App.Implementation.Api;

// Every client sends through SendAsync (ObbeZoApiClientBase.Send.cs); the routes are listed in
// ROUTES.md. The overload without a CancellationToken passes CancellationToken.None.

public class ProductsClient : ObbeZoApiAuthenticatedClientBase, IProductsClient
{
    /// <summary>
    /// base(configuration) runs first and HttpClient is assigned only afterwards, so the base
    /// constructor cannot use the client passed here. Every constructor in this file follows the
    /// same order.
    /// </summary>
    public ProductsClient(ObbeZoApiConfiguration configuration, HttpClient httpClient) : base(configuration) => HttpClient = httpClient;

    /// <summary>
    /// Only an uncancellable overload exists, so a caller cannot abort this request. The same holds
    /// for the single methods of LookupAddressClient, SecurityGatewayClient, OvPasClient and
    /// TripCorrectionClient.
    /// </summary>
    public Task<ICollection<Product>> GetProductsAsync(Guid xtat) =>
        SendAsync<ICollection<Product>>(HttpMethod.Get, $"tokens/{xtat}/products", null, CancellationToken.None);
}

public class LookupAddressClient : ObbeZoApiAuthenticatedClientBase, ILookupAddressClient
{
    public LookupAddressClient(ObbeZoApiConfiguration configuration, HttpClient httpClient) : base(configuration) => HttpClient = httpClient;

    /// <summary>
    /// For example, houseNumber 12 gives "addresses?houseNumber=12&amp;postalCode=" followed by
    /// Query(postalCode): the int is written by interpolation, and the postal code only through
    /// Query.
    /// </summary>
    public Task<AddressDetails> GetAddressDetailsAsync(int houseNumber, string postalCode) =>
        SendAsync<AddressDetails>(HttpMethod.Get, $"addresses?houseNumber={houseNumber}&postalCode={Query(postalCode)}", null, CancellationToken.None);
}

public class SecurityGatewayClient : ObbeZoApiAuthenticatedClientBase, ISecurityGatewayClient
{
    public SecurityGatewayClient(ObbeZoApiConfiguration configuration, HttpClient httpClient) : base(configuration) => HttpClient = httpClient;

    /// <summary>
    /// A POST with no body, whose answer is read as a Uri, like the transaction start calls in
    /// TransactionsClient.
    /// </summary>
    public Task<Uri> GenerateSecurityGatewayUrlForPanBindingAsync() =>
        SendAsync<Uri>(HttpMethod.Post, "security-gateway/pan-binding", null, CancellationToken.None);
}

public class OvPasClient : ObbeZoApiAuthenticatedClientBase, IOvPasClient
{
    public OvPasClient(ObbeZoApiConfiguration configuration, HttpClient httpClient) : base(configuration) => HttpClient = httpClient;

    /// <summary>
    /// The answer body is not kept: SendAsync&lt;object&gt; returns a Task&lt;object&gt;, which
    /// converts to the declared Task, so callers see only completion or failure. Every
    /// Task-returning call below works this way.
    /// </summary>
    public Task EndTokenOrderAsync(EndTokenRequest endTokenRequest) =>
        SendAsync<object>(HttpMethod.Post, "ov-pas/end-token-order", endTokenRequest, CancellationToken.None);
}

public class TripCorrectionClient : ObbeZoApiAuthenticatedClientBase, ITripCorrectionClient
{
    public TripCorrectionClient(ObbeZoApiConfiguration configuration, HttpClient httpClient) : base(configuration) => HttpClient = httpClient;

    /// <summary>
    /// tripId is a long written straight into the path as digits, while the stop code is a query
    /// value passed through Query.
    /// </summary>
    public Task<CorrectionResult> PutTripCorrectionAsync(Guid xbot, long tripId, string stopPrivateCode) =>
        SendAsync<CorrectionResult>(HttpMethod.Put, $"tokens/{xbot}/trips/{tripId}/correction?stopPrivateCode={Query(stopPrivateCode)}", null, CancellationToken.None);
}

/// <summary>
/// The IAppConfigCalls members are default interface implementations, so they are called through an
/// interface-typed reference such as IAppConfigAnonymousClient.
/// </summary>
public class AppConfigClient : ObbeZoApiAuthenticatedClientBase, IAppConfigClient, IAppConfigCalls
{
    public AppConfigClient(ObbeZoApiConfiguration configuration, HttpClient httpClient) : base(configuration) => HttpClient = httpClient;
}

/// <summary>
/// Sends no bearer token: the splash screen asks for the minimum version before sign-in.
/// </summary>
public class AppConfigAnonymousClient : ObbeZoApiClientBase, IAppConfigCalls
{
    /// <summary>
    /// Sends the same routes as AppConfigClient through IAppConfigCalls; only the base class
    /// differs, ObbeZoApiClientBase instead of ObbeZoApiAuthenticatedClientBase.
    /// </summary>
    public AppConfigAnonymousClient(ObbeZoApiConfiguration configuration, HttpClient httpClient) : base(configuration) => HttpClient = httpClient;
}

/// <summary>
/// Like AppConfigClient, this class takes its passenger-account calls from the
/// IPassengerAccountsCalls default implementations, which it shares with
/// PassengerAccountsAnonymousClient.
/// </summary>
public class PassengerAccountsClient : ObbeZoApiAuthenticatedClientBase, IPassengerAccountsClient, IPassengerAccountsCalls
{
    public PassengerAccountsClient(ObbeZoApiConfiguration configuration, HttpClient httpClient) : base(configuration) => HttpClient = httpClient;
}

public class PassengerAccountsAnonymousClient : ObbeZoApiClientBase, IPassengerAccountsCalls
{
    public PassengerAccountsAnonymousClient(ObbeZoApiConfiguration configuration, HttpClient httpClient) : base(configuration) => HttpClient = httpClient;
}

public class PersonalAccountDataClient : ObbeZoApiAuthenticatedClientBase, IPersonalAccountDataClient
{
    public PersonalAccountDataClient(ObbeZoApiConfiguration configuration, HttpClient httpClient) : base(configuration) => HttpClient = httpClient;

    public Task<GetTokenResponse> GetTokenAsync(Guid? userId) => GetTokenAsync(userId, CancellationToken.None);

    /// <summary>
    /// A null userId gives "personal-account-data/photo-token?userId=" with an empty value, and a
    /// set Guid is written in its default hyphenated form.
    /// </summary>
    public Task<GetTokenResponse> GetTokenAsync(Guid? userId, CancellationToken cancellationToken) =>
        SendAsync<GetTokenResponse>(HttpMethod.Get, $"personal-account-data/photo-token?userId={userId}", null, cancellationToken);

    public Task<GetPhotoResponse> GetPhotoAsync(GetPhotoRequest getPhotoResponse) => GetPhotoAsync(getPhotoResponse, CancellationToken.None);

    /// <summary>
    /// Sends the request object as the POST body, whereas GetPhoto2Async below asks for a photo
    /// with a token in the query instead.
    /// </summary>
    public Task<GetPhotoResponse> GetPhotoAsync(GetPhotoRequest getPhotoResponse, CancellationToken cancellationToken) =>
        SendAsync<GetPhotoResponse>(HttpMethod.Post, "personal-account-data/photo", getPhotoResponse, cancellationToken);

    public Task<EncryptedPersonalAccountDataDto> GetAsync(Guid xtat, string pemRsaPublicKey) => GetAsync(xtat, pemRsaPublicKey, CancellationToken.None);

    /// <summary>
    /// The PEM text holds characters such as '+', '/', '=' and line breaks, which are special in a
    /// URL. It goes through Query, as every string argument in this file does, while the Guid is
    /// interpolated into the path.
    /// </summary>
    public Task<EncryptedPersonalAccountDataDto> GetAsync(Guid xtat, string pemRsaPublicKey, CancellationToken cancellationToken) =>
        SendAsync<EncryptedPersonalAccountDataDto>(HttpMethod.Get, $"personal-account-data/{xtat}?pemRsaPublicKey={Query(pemRsaPublicKey)}", null, cancellationToken);

    public Task PostAsync(Guid xtat, PersonalAccountDataCreationDto personalAccountData) => PostAsync(xtat, personalAccountData, CancellationToken.None);

    /// <summary>
    /// Posts the creation data to the xtat route. The three Put methods below each send one record
    /// to a sub-route under the same xtat.
    /// </summary>
    public Task PostAsync(Guid xtat, PersonalAccountDataCreationDto personalAccountData, CancellationToken cancellationToken) =>
        SendAsync<object>(HttpMethod.Post, $"personal-account-data/{xtat}", personalAccountData, cancellationToken);

    public Task DeleteAsync(Guid xtat) => DeleteAsync(xtat, CancellationToken.None);

    /// <summary>
    /// A DELETE with no body, where the xtat in the path is the only argument sent.
    /// </summary>
    public Task DeleteAsync(Guid xtat, CancellationToken cancellationToken) =>
        SendAsync<object>(HttpMethod.Delete, $"personal-account-data/{xtat}", null, cancellationToken);

    public Task PutNameAsync(Guid xtat, NameRecordDto nameRecord) => PutNameAsync(xtat, nameRecord, CancellationToken.None);

    public Task PutNameAsync(Guid xtat, NameRecordDto nameRecord, CancellationToken cancellationToken) =>
        SendAsync<object>(HttpMethod.Put, $"personal-account-data/{xtat}/name", nameRecord, cancellationToken);

    public Task PutBirthDateAsync(Guid xtat, BirthdateRecordDto birthdateRecord) => PutBirthDateAsync(xtat, birthdateRecord, CancellationToken.None);

    public Task PutBirthDateAsync(Guid xtat, BirthdateRecordDto birthdateRecord, CancellationToken cancellationToken) =>
        SendAsync<object>(HttpMethod.Put, $"personal-account-data/{xtat}/birthdate", birthdateRecord, cancellationToken);

    public Task PutPhotoAsync(Guid xtat, PhotoRecordDto photoRecord) => PutPhotoAsync(xtat, photoRecord, CancellationToken.None);

    public Task PutPhotoAsync(Guid xtat, PhotoRecordDto photoRecord, CancellationToken cancellationToken) =>
        SendAsync<object>(HttpMethod.Put, $"personal-account-data/{xtat}/photo", photoRecord, cancellationToken);

    public Task<GetTokenResponse> GetToken2Async() => GetToken2Async(CancellationToken.None);

    /// <summary>
    /// Uses the same photo-token route as GetTokenAsync, but with no userId query at all rather
    /// than an empty one.
    /// </summary>
    public Task<GetTokenResponse> GetToken2Async(CancellationToken cancellationToken) =>
        SendAsync<GetTokenResponse>(HttpMethod.Get, "personal-account-data/photo-token", null, cancellationToken);

    public Task<GetPhotoResponse> GetPhoto2Async(string token) => GetPhoto2Async(token, CancellationToken.None);

    /// <summary>
    /// The token travels in the query through Query on a GET, not in a body as in GetPhotoAsync.
    /// </summary>
    public Task<GetPhotoResponse> GetPhoto2Async(string token, CancellationToken cancellationToken) =>
        SendAsync<GetPhotoResponse>(HttpMethod.Get, $"personal-account-data/photo?token={Query(token)}", null, cancellationToken);
}

public class TokensClient : ObbeZoApiAuthenticatedClientBase, ITokensClient
{
    public TokensClient(ObbeZoApiConfiguration configuration, HttpClient httpClient) : base(configuration) => HttpClient = httpClient;

    public Task<TokenDetails> GetTokenDetailsAsync(Guid xbot) => GetTokenDetailsAsync(xbot, CancellationToken.None);

    public Task<TokenDetails> GetTokenDetailsAsync(Guid xbot, CancellationToken cancellationToken) =>
        SendAsync<TokenDetails>(HttpMethod.Get, $"tokens/{xbot}/details", null, cancellationToken);

    public Task<TokenPersonalization> PutPersonalizationAsync(Guid xbot, TokenPersonalization personalization) =>
        PutPersonalizationAsync(xbot, personalization, CancellationToken.None);

    public Task<TokenPersonalization> PutPersonalizationAsync(Guid xbot, TokenPersonalization personalization, CancellationToken cancellationToken) =>
        SendAsync<TokenPersonalization>(HttpMethod.Put, $"tokens/{xbot}/personalization", personalization, cancellationToken);

    public Task<ICollection<TokenPersonalizationWithOrder>> PutOrderAsync(IEnumerable<Guid> orderedXbots) => PutOrderAsync(orderedXbots, CancellationToken.None);

    /// <summary>
    /// The Guid sequence itself is the PUT body, so the order in which the caller lists the xbots
    /// is the order sent. The answer is read as a collection of personalizations with their order.
    /// </summary>
    public Task<ICollection<TokenPersonalizationWithOrder>> PutOrderAsync(IEnumerable<Guid> orderedXbots, CancellationToken cancellationToken) =>
        SendAsync<ICollection<TokenPersonalizationWithOrder>>(HttpMethod.Put, "tokens/order", orderedXbots, cancellationToken);

    public Task CheckNoOpenTripsForXbotAsync(Guid xbot) => CheckNoOpenTripsForXbotAsync(xbot, CancellationToken.None);

    /// <summary>
    /// A GET whose answer body is ignored, so the outcome of the check reaches the caller only as
    /// the task completing or faulting.
    /// </summary>
    public Task CheckNoOpenTripsForXbotAsync(Guid xbot, CancellationToken cancellationToken) =>
        SendAsync<object>(HttpMethod.Get, $"tokens/{xbot}/open-trips-check", null, cancellationToken);

    public Task WithdrawBalanceAsync(Guid xbot, WithdrawBalanceRequest request) => WithdrawBalanceAsync(xbot, request, CancellationToken.None);

    /// <summary>
    /// POSTs the request as the body to the xbot's withdraw-balance route and reads no result.
    /// </summary>
    public Task WithdrawBalanceAsync(Guid xbot, WithdrawBalanceRequest request, CancellationToken cancellationToken) =>
        SendAsync<object>(HttpMethod.Post, $"tokens/{xbot}/withdraw-balance", request, cancellationToken);
}

public class TransactionsClient : ObbeZoApiAuthenticatedClientBase, ITransactionsClient
{
    public TransactionsClient(ObbeZoApiConfiguration configuration, HttpClient httpClient) : base(configuration) => HttpClient = httpClient;

    public Task<Uri> StartSettleDebtTransactionAsync(Guid xbot, Transaction transaction) =>
        StartSettleDebtTransactionAsync(xbot, transaction, CancellationToken.None);

    /// <summary>
    /// The settle-debt, recharge-balance, buy-ov-pas and iban-validation starts each POST the
    /// transaction object and read back a Uri. The first two are scoped to an xbot in the path; the
    /// last two are not.
    /// </summary>
    public Task<Uri> StartSettleDebtTransactionAsync(Guid xbot, Transaction transaction, CancellationToken cancellationToken) =>
        SendAsync<Uri>(HttpMethod.Post, $"tokens/{xbot}/transactions/settle-debt", transaction, cancellationToken);

    public Task<Uri> StartRechargeBalanceTransactionAsync(Guid xbot, RechargeBalanceTransaction transaction) =>
        StartRechargeBalanceTransactionAsync(xbot, transaction, CancellationToken.None);

    public Task<Uri> StartRechargeBalanceTransactionAsync(Guid xbot, RechargeBalanceTransaction transaction, CancellationToken cancellationToken) =>
        SendAsync<Uri>(HttpMethod.Post, $"tokens/{xbot}/transactions/recharge-balance", transaction, cancellationToken);

    public Task<Uri> StartBuyOvPasTransactionAsync(BuyOvPasTransaction transaction) => StartBuyOvPasTransactionAsync(transaction, CancellationToken.None);

    public Task<Uri> StartBuyOvPasTransactionAsync(BuyOvPasTransaction transaction, CancellationToken cancellationToken) =>
        SendAsync<Uri>(HttpMethod.Post, "transactions/buy-ov-pas", transaction, cancellationToken);

    /// <summary>
    /// [Obsolete] makes the compiler warn at each call site, and the route is still sent as shown.
    /// </summary>
    [Obsolete]
    public Task<ICollection<IdealIssuer>> GetIDealIssuersAsync() => GetIDealIssuersAsync(CancellationToken.None);

    [Obsolete]
    public Task<ICollection<IdealIssuer>> GetIDealIssuersAsync(CancellationToken cancellationToken) =>
        SendAsync<ICollection<IdealIssuer>>(HttpMethod.Get, "transactions/ideal-issuers", null, cancellationToken);

    public Task<Uri> StartIbanValidationTransactionAsync(ValidateIbanTransaction transaction) =>
        StartIbanValidationTransactionAsync(transaction, CancellationToken.None);

    public Task<Uri> StartIbanValidationTransactionAsync(ValidateIbanTransaction transaction, CancellationToken cancellationToken) =>
        SendAsync<Uri>(HttpMethod.Post, "transactions/iban-validation", transaction, cancellationToken);

    public Task<TransactionDetails> GetTransactionAsync(Guid orderId, TransactionReason? transactionReason) =>
        GetTransactionAsync(orderId, transactionReason, CancellationToken.None);

    /// <summary>
    /// transactionReason goes through Query even when null, and orderId is a Guid in the path.
    /// </summary>
    public Task<TransactionDetails> GetTransactionAsync(Guid orderId, TransactionReason? transactionReason, CancellationToken cancellationToken) =>
        SendAsync<TransactionDetails>(HttpMethod.Get, $"transactions/{orderId}?transactionReason={Query(transactionReason)}", null, cancellationToken);

    public Task<bool> GetIsAbleToStartDebtTransactionOnTokenAsync(Guid xbot) => GetIsAbleToStartDebtTransactionOnTokenAsync(xbot, CancellationToken.None);

    /// <summary>
    /// The answer body is read as a bool, unlike CheckNoOpenTripsForXbotAsync, which returns only
    /// completion.
    /// </summary>
    public Task<bool> GetIsAbleToStartDebtTransactionOnTokenAsync(Guid xbot, CancellationToken cancellationToken) =>
        SendAsync<bool>(HttpMethod.Get, $"tokens/{xbot}/transactions/settle-debt/allowed", null, cancellationToken);
}

public class TransitAccountsClient : ObbeZoApiAuthenticatedClientBase, ITransitAccountsClient
{
    public TransitAccountsClient(ObbeZoApiConfiguration configuration, HttpClient httpClient) : base(configuration) => HttpClient = httpClient;

    public Task<ICollection<TokenSummaryWithXtat>> RetrieveTransitAccountsAsync() => RetrieveTransitAccountsAsync(CancellationToken.None);

    public Task<ICollection<TokenSummaryWithXtat>> RetrieveTransitAccountsAsync(CancellationToken cancellationToken) =>
        SendAsync<ICollection<TokenSummaryWithXtat>>(HttpMethod.Get, "transit-accounts", null, cancellationToken);

    public Task<AppleOvPasResponse> RequestAppleOVPasAsync(AppleOvPasRequest requestData) => RequestAppleOVPasAsync(requestData, CancellationToken.None);

    /// <summary>
    /// The Apple and Google requests use separate routes and response types, and each POSTs its
    /// request object as the body.
    /// </summary>
    public Task<AppleOvPasResponse> RequestAppleOVPasAsync(AppleOvPasRequest requestData, CancellationToken cancellationToken) =>
        SendAsync<AppleOvPasResponse>(HttpMethod.Post, "transit-accounts/apple-ov-pas", requestData, cancellationToken);

    public Task<GoogleOvPasResponse> RequestGoogleOVPasAsync(GoogleOvPasRequest requestData) => RequestGoogleOVPasAsync(requestData, CancellationToken.None);

    public Task<GoogleOvPasResponse> RequestGoogleOVPasAsync(GoogleOvPasRequest requestData, CancellationToken cancellationToken) =>
        SendAsync<GoogleOvPasResponse>(HttpMethod.Post, "transit-accounts/google-ov-pas", requestData, cancellationToken);

    public Task<PhysicalOvPasResponse> RequestPhysicalOvPasAsync(PhysicalOvPasRequest physicalOvPasRequest) =>
        RequestPhysicalOvPasAsync(physicalOvPasRequest, CancellationToken.None);

    /// <summary>
    /// Same pattern, with the physical-pass request as the POST body.
    /// </summary>
    public Task<PhysicalOvPasResponse> RequestPhysicalOvPasAsync(PhysicalOvPasRequest physicalOvPasRequest, CancellationToken cancellationToken) =>
        SendAsync<PhysicalOvPasResponse>(HttpMethod.Post, "transit-accounts/physical-ov-pas", physicalOvPasRequest, cancellationToken);
}

public class TripExportClient : ObbeZoApiAuthenticatedClientBase, ITripExportClient
{
    public TripExportClient(ObbeZoApiConfiguration configuration, HttpClient httpClient) : base(configuration) => HttpClient = httpClient;

    /// <summary>
    /// The obsolete calls put xtat in the path and, for the trip list, the dates and the flag in
    /// the query. Their 2-variants below carry everything in a POST body, to routes without xtat.
    /// </summary>
    [Obsolete]
    public Task<ICollection<CroTrip>> RetrieveTripsForExportAsync(Guid xtat, DateTimeOffset? from, DateTimeOffset? to, bool? hasZeroAmountTripsExcluded) =>
        RetrieveTripsForExportAsync(xtat, from, to, hasZeroAmountTripsExcluded, CancellationToken.None);

    /// <summary>
    /// from, to and hasZeroAmountTripsExcluded each go through Query, so how a null shows up in the
    /// route is decided by Query.
    /// </summary>
    [Obsolete]
    public Task<ICollection<CroTrip>> RetrieveTripsForExportAsync(Guid xtat, DateTimeOffset? from, DateTimeOffset? to, bool? hasZeroAmountTripsExcluded, CancellationToken cancellationToken) =>
        SendAsync<ICollection<CroTrip>>(HttpMethod.Get,
            $"tokens/{xtat}/trip-export?from={Query(from)}&to={Query(to)}&hasZeroAmountTripsExcluded={Query(hasZeroAmountTripsExcluded)}", null, cancellationToken);

    [Obsolete]
    public Task GenerateTripExportPdfForTokenAsync(Guid xtat, TripExportPdfRequest data) => GenerateTripExportPdfForTokenAsync(xtat, data, CancellationToken.None);

    [Obsolete]
    public Task GenerateTripExportPdfForTokenAsync(Guid xtat, TripExportPdfRequest data, CancellationToken cancellationToken) =>
        SendAsync<object>(HttpMethod.Post, $"tokens/{xtat}/trip-export/pdf", data, cancellationToken);

    [Obsolete]
    public Task<FileResponse> GenerateAndDownloadTripExportPdfForTokenAsync(Guid xtat, TripExportPdfRequest data) =>
        GenerateAndDownloadTripExportPdfForTokenAsync(xtat, data, CancellationToken.None);

    /// <summary>
    /// Reads the answer as a FileResponse, whereas GenerateTripExportPdfForTokenAsync above posts
    /// to the same route without /download and returns no result.
    /// </summary>
    [Obsolete]
    public Task<FileResponse> GenerateAndDownloadTripExportPdfForTokenAsync(Guid xtat, TripExportPdfRequest data, CancellationToken cancellationToken) =>
        SendAsync<FileResponse>(HttpMethod.Post, $"tokens/{xtat}/trip-export/pdf/download", data, cancellationToken);

    public Task<ICollection<CroTrip>> RetrieveTripsForExport2Async(TripExportRequest2 request) => RetrieveTripsForExport2Async(request, CancellationToken.None);

    /// <summary>
    /// A POST rather than a GET, with the filter in the TripExportRequest2 body instead of the
    /// query.
    /// </summary>
    public Task<ICollection<CroTrip>> RetrieveTripsForExport2Async(TripExportRequest2 request, CancellationToken cancellationToken) =>
        SendAsync<ICollection<CroTrip>>(HttpMethod.Post, "trip-export", request, cancellationToken);

    public Task GenerateTripExportPdfAsync(TripExportPdfRequest2 data) => GenerateTripExportPdfAsync(data, CancellationToken.None);

    public Task GenerateTripExportPdfAsync(TripExportPdfRequest2 data, CancellationToken cancellationToken) =>
        SendAsync<object>(HttpMethod.Post, "trip-export/pdf", data, cancellationToken);

    public Task<FileResponse> GenerateAndDownloadTripExportPdfAsync(TripExportPdfRequest2 data) => GenerateAndDownloadTripExportPdfAsync(data, CancellationToken.None);

    /// <summary>
    /// Reads the answer as a FileResponse from the download route, while GenerateTripExportPdfAsync
    /// above reads nothing.
    /// </summary>
    public Task<FileResponse> GenerateAndDownloadTripExportPdfAsync(TripExportPdfRequest2 data, CancellationToken cancellationToken) =>
        SendAsync<FileResponse>(HttpMethod.Post, "trip-export/pdf/download", data, cancellationToken);
}

public class TripsClient : ObbeZoApiAuthenticatedClientBase, ITripsClient
{
    public TripsClient(ObbeZoApiConfiguration configuration, HttpClient httpClient) : base(configuration) => HttpClient = httpClient;

    public Task<GenericPaginatedListOfCroTrip> GetTripHistoryForTokenAsync(Guid xtat, int? offset) => GetTripHistoryForTokenAsync(xtat, offset, CancellationToken.None);

    /// <summary>
    /// For example, offset 20 gives "tokens/{xtat}/trips?offset=20". A null offset leaves "offset="
    /// empty, because interpolating a null int? yields an empty string.
    /// </summary>
    public Task<GenericPaginatedListOfCroTrip> GetTripHistoryForTokenAsync(Guid xtat, int? offset, CancellationToken cancellationToken) =>
        SendAsync<GenericPaginatedListOfCroTrip>(HttpMethod.Get, $"tokens/{xtat}/trips?offset={offset}", null, cancellationToken);

    public Task<CroTripDetailsPersonalized> GetTripDetailsAsync(Guid xbot, string tripId) => GetTripDetailsAsync(xbot, tripId, CancellationToken.None);

    /// <summary>
    /// tripId is a string here and goes through Query inside a path segment, while
    /// TripCorrectionClient takes a long trip id.
    /// </summary>
    public Task<CroTripDetailsPersonalized> GetTripDetailsAsync(Guid xbot, string tripId, CancellationToken cancellationToken) =>
        SendAsync<CroTripDetailsPersonalized>(HttpMethod.Get, $"tokens/{xbot}/trips/{Query(tripId)}", null, cancellationToken);
}

public class PaymentsClient : ObbeZoApiAuthenticatedClientBase, IPaymentsClient
{
    public PaymentsClient(ObbeZoApiConfiguration configuration, HttpClient httpClient) : base(configuration) => HttpClient = httpClient;

    public Task<GenericPaginatedListOfPaymentSummary> GetPaymentsAsync(Guid xtat, int? offset) => GetPaymentsAsync(xtat, offset, CancellationToken.None);

    /// <summary>
    /// Paged like GetTripHistoryForTokenAsync, and a null offset likewise yields an empty
    /// "offset=".
    /// </summary>
    public Task<GenericPaginatedListOfPaymentSummary> GetPaymentsAsync(Guid xtat, int? offset, CancellationToken cancellationToken) =>
        SendAsync<GenericPaginatedListOfPaymentSummary>(HttpMethod.Get, $"tokens/{xtat}/payments?offset={offset}", null, cancellationToken);

    public Task<ReceiptPersonalized> GetPaymentReceiptAsync(Guid xbot, string paymentId) => GetPaymentReceiptAsync(xbot, paymentId, CancellationToken.None);

    /// <summary>
    /// paymentId goes through Query as a path segment between the payments and receipt parts.
    /// </summary>
    public Task<ReceiptPersonalized> GetPaymentReceiptAsync(Guid xbot, string paymentId, CancellationToken cancellationToken) =>
        SendAsync<ReceiptPersonalized>(HttpMethod.Get, $"tokens/{xbot}/payments/{Query(paymentId)}/receipt", null, cancellationToken);
}

public class NotificationsClient : ObbeZoApiAuthenticatedClientBase, INotificationsClient
{
    public NotificationsClient(ObbeZoApiConfiguration configuration, HttpClient httpClient) : base(configuration) => HttpClient = httpClient;

    public Task RegisterDeviceAsync(DeviceInstallation deviceInstallation) => RegisterDeviceAsync(deviceInstallation, CancellationToken.None);

    /// <summary>
    /// A PUT of the installation to a fixed route. DeleteInstallationAsync below names one
    /// installation in the path, through Query.
    /// </summary>
    public Task RegisterDeviceAsync(DeviceInstallation deviceInstallation, CancellationToken cancellationToken) =>
        SendAsync<object>(HttpMethod.Put, "notifications/installations", deviceInstallation, cancellationToken);

    public Task DeleteInstallationAsync(string installationId) => DeleteInstallationAsync(installationId, CancellationToken.None);

    public Task DeleteInstallationAsync(string installationId, CancellationToken cancellationToken) =>
        SendAsync<object>(HttpMethod.Delete, $"notifications/installations/{Query(installationId)}", null, cancellationToken);

    public Task SendTestCheckInNotificationAsync(TestCheckInNotificationRequest request) => SendTestCheckInNotificationAsync(request, CancellationToken.None);

    /// <summary>
    /// The three test calls POST a request object to notifications/test/check-in, check-out and
    /// bad-debt, and read no result.
    /// </summary>
    public Task SendTestCheckInNotificationAsync(TestCheckInNotificationRequest request, CancellationToken cancellationToken) =>
        SendAsync<object>(HttpMethod.Post, "notifications/test/check-in", request, cancellationToken);

    public Task SendTestCheckOutNotificationAsync(TestCheckOutNotificationRequest request) => SendTestCheckOutNotificationAsync(request, CancellationToken.None);

    public Task SendTestCheckOutNotificationAsync(TestCheckOutNotificationRequest request, CancellationToken cancellationToken) =>
        SendAsync<object>(HttpMethod.Post, "notifications/test/check-out", request, cancellationToken);

    public Task SendTestBadDebtNotificationAsync(TestBadDebtNotificationRequest request) => SendTestBadDebtNotificationAsync(request, CancellationToken.None);

    public Task SendTestBadDebtNotificationAsync(TestBadDebtNotificationRequest request, CancellationToken cancellationToken) =>
        SendAsync<object>(HttpMethod.Post, "notifications/test/bad-debt", request, cancellationToken);

    public Task<NotificationPreferencesWithTokenDetails> RetrievePreferencesAsync() => RetrievePreferencesAsync(CancellationToken.None);

    /// <summary>
    /// Reading and updating the preferences share one route with GET and PUT, and both return the
    /// preferences with their token details.
    /// </summary>
    public Task<NotificationPreferencesWithTokenDetails> RetrievePreferencesAsync(CancellationToken cancellationToken) =>
        SendAsync<NotificationPreferencesWithTokenDetails>(HttpMethod.Get, "notifications/preferences", null, cancellationToken);

    public Task<NotificationPreferencesWithTokenDetails> UpdatePreferencesAsync(NotificationPreferences notificationPreferences) =>
        UpdatePreferencesAsync(notificationPreferences, CancellationToken.None);

    public Task<NotificationPreferencesWithTokenDetails> UpdatePreferencesAsync(NotificationPreferences notificationPreferences, CancellationToken cancellationToken) =>
        SendAsync<NotificationPreferencesWithTokenDetails>(HttpMethod.Put, "notifications/preferences", notificationPreferences, cancellationToken);

    public Task<NotificationPreferencesWithTokenDetails> UpdateNotificationPreferencesForTokenAsync(Guid xbot, TokenNotificationPreferences notificationPreferences) =>
        UpdateNotificationPreferencesForTokenAsync(xbot, notificationPreferences, CancellationToken.None);

    /// <summary>
    /// The per-token variant appends the xbot Guid to the preferences route and reads the same
    /// answer type as the global update.
    /// </summary>
    public Task<NotificationPreferencesWithTokenDetails> UpdateNotificationPreferencesForTokenAsync(Guid xbot, TokenNotificationPreferences notificationPreferences, CancellationToken cancellationToken) =>
        SendAsync<NotificationPreferencesWithTokenDetails>(HttpMethod.Put, $"notifications/preferences/{xbot}", notificationPreferences, cancellationToken);
}
