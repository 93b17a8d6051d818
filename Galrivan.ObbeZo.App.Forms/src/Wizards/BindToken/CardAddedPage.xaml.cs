/*
 * Code-behind for the modal shown after a payment card is added. The constructor resolves the view
 * model from the service provider and attaches two commands. Returning to the app passes the
 * card's Xbot to the transit accounts service for selection, then pops the modal. Adding another
 * card replaces the navigation stack with a new cards overview page. The page then picks a Lottie
 * animation that matches the card's colour and the current theme.
 */
using Microsoft.Extensions.DependencyInjection;
using System.Globalization;
using Galrivan.ObbeZo.App.Forms.Pages.BasePages;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.BindToken;
using Galrivan.ObbeZo.App.Shared.Extensions;
using Microsoft.Maui.Graphics.Platform;
using Microsoft.Maui.Controls.Xaml;
using Galrivan.ObbeZo.App.Implementation.Api;
using Galrivan.ObbeZo.App.Implementation.Business;
using Galrivan.ObbeZo.App.Implementation.Services;
using SkiaSharp.Extended.UI.Controls;
using System.Diagnostics.CodeAnalysis;
using Galrivan.ObbeZo.App.Content;
using Microsoft.Extensions.Configuration;

namespace Galrivan.ObbeZo.App.Forms.Pages.Wizards.BindToken;

[ExcludeFromCodeCoverage]
[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class CardAddedPage : BaseModalPage, IRequirePaymentCardRefresh
{
    private readonly CardAddedPageViewModel _viewModel;

    public CardAddedPage(TokenSummaryWithXtat paymentCard)
    {
        InitializeComponent();
        
        _viewModel = Startup.ServiceProvider.GetService<CardAddedPageViewModel>();
        _viewModel.ActionToTheApp = new Command(async () =>
        {
            // The new card is selected once the cards are loaded again.
            Startup.ServiceProvider.GetService<ITransitAccounts>().SelectPaymentCardByXbot(paymentCard.Xbot);
            await Navigation.PopModalSafeAsync();
        });
        _viewModel.ActionAddAnotherCard = new Command(async () => await  Navigation.PushAndClearNavigationStackAsync(new CardsOverviewPage()));

        BindingContext = _viewModel;

        ApplyAnimation(paymentCard);
    }

    private void ApplyAnimation(TokenSummaryWithXtat paymentCard)
    {
        // With no Personalization, the colour falls back to its type's default value. Lowercasing
        // with the invariant culture keeps the file name the same on every device culture; for
        // example, a colour printing as Blue with theme name dark gives
        // OnBoarding/successfully_personalized_blue_dark.json.
        var color = (paymentCard.Personalization?.Color).GetValueOrDefault().ToString().ToLower(CultureInfo.InvariantCulture);
        var theme = Startup.ServiceProvider.GetService<ITheme>().CurrentThemeResourceFriendlyName();

        AnimationView.Source = new SKFileLottieImageSource { File = $"OnBoarding/successfully_personalized_{color}_{theme}.json" };
    }
}
