/*
 * Checks two OV-pas flows with hand-written fakes. In the first, the cancel page ends a token only
 * after confirmation and maps the back office's refusals to messages. In the second, the Google
 * wallet request fetches a blank Opc again and hands a found one to the shared wallet button. The
 * Accounts fake is a field, and xUnit makes a new class instance per test, so each test scripts
 * its own RequestGoogleOvPas delegate.
 */
using CommunityToolkit.Mvvm.Input;
using Galrivan.ObbeZo.App.Content;
using Galrivan.ObbeZo.App.Implementation.Api;
using Galrivan.ObbeZo.App.Implementation.Business;
using Galrivan.ObbeZo.App.Implementation.Model;
using Galrivan.ObbeZo.App.Implementation.Model.Options;
using Galrivan.ObbeZo.App.Implementation.Services;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Controls;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.BindToken;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.CancelOvPas;
using Microsoft.Extensions.Options;
using Microsoft.Maui.Controls;
using Xunit;

namespace Galrivan.ObbeZo.App.Tests.Implementation;

/// <summary>Ending an OV-pas after the confirmation, and the wallet's Opc fetched until the back office has it.</summary>
public class OvPasRulesTests
{
    private readonly Accounts _accounts = new();

    [Fact]
    public async Task EndingATokenIsAskedFirstAndTheBackOfficesRefusalsAreToldApart()
    {
        var ended = new List<EndTokenRequest>();
        Exception refusal = null;
        var answer = false;
        // The OvPas fake records each request while refusal is null and throws it once set. The
        // dialog reads answer at call time, so changing the local changes later answers.
        var cancel = new CancelOvPasPageViewModel(new AnalyticsService(), new OvPas(r => ended.Add(refusal == null ? r : throw refusal)), _accounts, new Dialog(() => answer));

        // Declined: the call returns false and no end request is sent.
        Assert.False(await cancel.EndTokenOrderAsync());
        Assert.Empty(ended);

        answer = true;
        Assert.True(await cancel.EndTokenOrderAsync());
        Assert.Equal((_accounts.SelectedPaymentCard.Xtat, EndTokenReason.REQUESTED_BY_CARDHOLDER), (ended.Single().Xtat, ended.Single().EndTokenReason));
        Assert.Null(cancel.ErrorMessage);

        foreach (var (title, message, back) in new[]
        {
            ("Trips with expected check-in", AppResources.Wizard_CancelOvPas_CancelOvPasPage_ExpectedCheckInErrorMessage, true),
            ("Trips with expected check-out", AppResources.Wizard_CancelOvPas_CancelOvPasPage_ExpectedCheckOutErrorMessage, true),
            ("Token already ended", AppResources.TechnicalError, false),
        })
        {
            // refusal stays set and answer stays true through the loop, so each call passes the
            // dialog and fails with a 400 whose problem title picks the message. The two
            // expected-trip refusals offer the back button, while the already-ended title falls
            // back to the technical error without it.
            refusal = new ApiException<ValidationProblemDetails>("refused", 400, null, new ValidationProblemDetails { Title = title });
            await cancel.EndTokenOrderAsync();
            Assert.Equal((message, back), (cancel.ErrorMessage, cancel.ShowBackButton));
        }
    }

    [Fact]
    public async Task TheOpcIsFetchedAgainUntilItIsThereAndThenGoesToTheWalletButton()
    {
        // Dequeue throws on an empty queue, so a third fetch would fail the test; the blank Opc
        // must cause exactly one refetch.
        var answers = new Queue<string>([" ", "OPC1234567890ABC"]);
        _accounts.RequestGoogleOvPas = _ => Task.FromResult(new GoogleOvPasResponse { Opc = answers.Dequeue() });
        var wallet = new Wallet();
        // The same button instance goes to the wallet view model and to the request page, so the
        // Opc the page fetches is what the button later adds to the wallet.
        var button = new GoogleWalletButtonViewModel(null, wallet);
        var request = new GoogleOvPasRequestPageViewModel(new AnalyticsService(), _accounts, null, Options.Create(new BindTokenOptions()),
            new OvPasWalletViewModel(button, new DeviceInfo()), button);
        var next = 0;
        // Counts navigations instead of moving to a page.
        request.NavigateToNextPageCommand = new Command(() => next++);

        await request.RequestOvCardAsync();
        await ((IAsyncRelayCommand)button.Command).ExecuteAsync(null);

        Assert.Equal((0, 1, "OPC1234567890ABC"), (answers.Count, next, wallet.Added));
        Assert.False(request.ShowTechnicalError);
    }

    [Fact]
    public async Task AFailedOpcRequestStopsAtOnceWithTheTechnicalError()
    {
        var calls = 0;
        // Throws on the first call; the call count then shows that the request is not retried.
        _accounts.RequestGoogleOvPas = _ =>
        {
            calls++;
            throw new HttpRequestException("offline");
        };
        var button = new GoogleWalletButtonViewModel(null, new Wallet());
        var request = new GoogleOvPasRequestPageViewModel(new AnalyticsService(), _accounts, null, Options.Create(new BindTokenOptions()),
            new OvPasWalletViewModel(button, new DeviceInfo()), button);
        // Navigating without an Opc fails the test at once.
        request.NavigateToNextPageCommand = new Command(() => Assert.Fail("went on without an Opc"));

        await request.RequestOvCardAsync();

        // After the failure the page shows the technical error and is no longer loading.
        Assert.Equal((1, AppResources.TechnicalError, false), (calls, request.ErrorMessage, request.IsLoading));
    }

    private sealed class OvPas(Action<EndTokenRequest> end) : IOvPas
    {
        public Task EndTokenOrderAsync(EndTokenRequest endTokenRequest)
        {
            end(endTokenRequest);
            return Task.CompletedTask;
        }
    }

    private sealed class Dialog(Func<bool> answer) : IDialog
    {
        public Task ShowConfirmDialogAsync(string title, string message, string okText) => throw new NotSupportedException();
        public Task<bool> ShowDialogAsync(string title, string message, string okText, string cancelText) => Task.FromResult(answer());
    }

    private sealed class Wallet : IGoogleTapAndPayService
    {
        public string Added { get; private set; }

        public Task<bool> AddOpcToGoogleWalletAsync(string opc)
        {
            Added = opc;
            return Task.FromResult(true);
        }
    }

    private sealed class DeviceInfo : IDeviceInfoService
    {
        public string Platform { get; set; } = "Android";
        public Language AppLanguage { get; set; }
    }

    private sealed class Accounts : ITransitAccounts
    {
        /// <summary>
        /// Each test scripts the Google pass request through this delegate, and
        /// RequestGoogleOvPasAsync forwards to it.
        /// </summary>
        public Func<GoogleOvPasRequest, Task<GoogleOvPasResponse>> RequestGoogleOvPas { get; set; }
        /// <summary>
        /// These event accessors do nothing, so the view models can subscribe and unsubscribe with
        /// no effect.
        /// </summary>
        public event EventHandler RetrievingPaymentCards { add { } remove { } }
        public event EventHandler RetrievingPaymentCardsFailed { add { } remove { } }
        public event EventHandler SelectedPaymentCardChanged { add { } remove { } }
        public event EventHandler RetrievedPaymentCards { add { } remove { } }
        /// <summary>
        /// A single fixed card with a fresh Xtat; the end-token test expects this Xtat in the
        /// request it records.
        /// </summary>
        public TokenSummaryWithXtat SelectedPaymentCard { get; } = new() { Xtat = Guid.NewGuid() };
        public List<TokenSummaryWithXtat> PaymentCards => [SelectedPaymentCard];
        public Task<TokenSummaryWithXtat> RetrievePaymentCardsAsync() => throw new NotSupportedException();
        public Task<TokenSummaryWithXtat> RetrievePaymentCardWithoutEventsAsync() => throw new NotSupportedException();
        public void SelectPaymentCard(TokenSummaryWithXtat paymentCard) => throw new NotSupportedException();
        public void SelectPaymentCardByXbot(Guid xbot) => throw new NotSupportedException();
        public Task<GoogleOvPasResponse> RequestGoogleOvPasAsync(GoogleOvPasRequest request) => RequestGoogleOvPas(request);
        public Task<AppleOvPasResponse> RequestAppleOvPasAsync(AppleOvPasRequest request) => throw new NotSupportedException();
    }
}
