using System.Web;
using Microsoft.Extensions.DependencyInjection;
using Galrivan.ObbeZo.App.Forms.Pages;
using Galrivan.ObbeZo.App.Forms.Pages.Wizards;
using Galrivan.ObbeZo.App.Forms.Pages.Wizards.BindToken;
using Galrivan.ObbeZo.App.Forms.Pages.Wizards;
using Galrivan.ObbeZo.App.Forms.Pages.Wizards.Payment;
using Galrivan.ObbeZo.App.Implementation.Business;
using Galrivan.ObbeZo.App.Implementation.Model;
using Galrivan.ObbeZo.App.Implementation.Services;
using Galrivan.ObbeZo.App.Shared.Extensions;

namespace Galrivan.ObbeZo.App.Forms;

public partial class App : Application
{
    public static App CurrentObbeZoApp { get; private set; }

    /// <summary>
    /// The platform's window or activity that the interactive sign-in opens over.
    /// </summary>
    public static object ParentWindow { get; set; }

    public event EventHandler Resumed;

    public App()
    {
        InitializeComponent();
        CurrentObbeZoApp = this;
        Startup.ServiceProvider.GetRequiredService<IPaymentRedirectService>().Redirect += OnRedirect;
        Startup.ServiceProvider.GetRequiredService<ISecurityGatewayRedirectService>().Redirect += OnRedirect;
        // A closed modal that held a page marked IRequirePaymentCardRefresh has the cards loaded again.
        ModalPopped += (_, e) =>
        {
            var pages = e.Modal is NavigationPage navigationPage ? navigationPage.Navigation.NavigationStack : [e.Modal];
            if (pages.Any(page => page is IRequirePaymentCardRefresh))
            {
                _ = Startup.ServiceProvider.GetRequiredService<ITransitAccounts>().RetrievePaymentCardsAsync();
            }
        };
        ModalPopped += OnModalPopped;
    }

    protected override Window CreateWindow(IActivationState activationState)
    {
        Startup.ServiceProvider.GetRequiredService<ITheme>().InitializeTheme();
        Startup.ServiceProvider.GetRequiredService<ILanguageInfo>().InitializeLocalization();
        return new Window(new NavigationPage(new SplashScreen()));
    }

    /// <summary>
    /// When a trip-correction wizard closes, the trip details or payment receipt it was opened from load again (and report the corrected trip).
    /// </summary>
    private void OnModalPopped(object sender, ModalPoppedEventArgs e)
    {
        Page page = Windows[0].Page;
        while (page is IPageContainer<Page> container)
        {
            page = container.CurrentPage;
        }

        if ((e.Modal as NavigationPage)?.CurrentPage is IRequireRefreshAfterTripCorrection)
        {
            (page as TripDetailsPage)?.RefreshDetails();
            (page as PaymentReceiptPage)?.RefreshReceipt();
        }
    }

    /// <summary>
    /// Starts again from the splash screen in the stored language, so every page is created anew with its texts;
    /// a new scope gives the new pages new view models and services (e.g. links built in the new language).
    /// </summary>
    public void StartOrRestartApp()
    {
        Startup.ServiceProvider.GetRequiredService<ILanguageInfo>().InitializeLocalization();
        Startup.ServiceProvider = Startup.ServiceProvider.CreateScope().ServiceProvider;
        Windows[0].Page = new NavigationPage(new SplashScreen());
    }

    protected override void OnResume()
    {
        base.OnResume();
        Resumed?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>
    /// The browser returns here from the payment provider (payment?orderId=…&amp;reason=…) and from the
    /// security gateway (securitygateway?eToken=… or ?error=…).
    /// </summary>
    protected override async void OnAppLinkRequestReceived(Uri uri)
    {
        base.OnAppLinkRequestReceived(uri);
        var query = HttpUtility.ParseQueryString(uri.Query);
        if (uri.Host == "payment")
        {
            await Startup.ServiceProvider.GetRequiredService<IPaymentRedirectService>()
                .HandlePaymentByIdAsync(Guid.Parse(query["orderId"]), query["reason"]).ConfigureAwait(false);
        }
        else if (uri.Host == "securitygateway")
        {
            await Startup.ServiceProvider.GetRequiredService<ISecurityGatewayRedirectService>()
                .HandlePanBindingAsync(query["eToken"], query["error"]).ConfigureAwait(false);
        }
    }

    /// <summary>
    /// Shows the page a link back leads to, on top of the wizard that opened the browser.
    /// </summary>
    private void OnRedirect(object sender, RedirectEventArgs e)
    {
        MainThread.BeginInvokeOnMainThread(async () =>
        {
            Page page = e.Page switch
            {
                RedirectPage.PaymentCompleted => new PaymentCompletedPage(e.Transaction),
                RedirectPage.PaymentNotSuccessful => new PaymentNotSuccessfulPage(e.Transaction),
                RedirectPage.PaymentNotYetCompleted => new PaymentNotYetCompletedPage(e.TransactionId, e.TransactionReason),
                RedirectPage.PaymentRetrieveFailed => new PaymentRetrieveFailed(e.TransactionId, e.TransactionReason),
                RedirectPage.IbanBindingCompleted => new IbanBindingCompletedPage(e.Transaction),
                RedirectPage.IbanBindingFailed => new IbanBindingFailedPage(),
                RedirectPage.PanBindingCompleted => new PanBindingCompletedPage(e.PassengerAccount),
                RedirectPage.PanBindingFailed => new PanBindingFailedPage(),
                RedirectPage.PanBindingFailedTryAnotherMethod => new PanBindingFailedTryAnotherMethodPage(),
                _ => new CardAlreadyAddedPage()
            };
            var navigation = Windows[0].Page.Navigation;
            await (navigation.ModalStack.LastOrDefault()?.Navigation ?? navigation).PushAsync(page);
        });
    }
}
