/*
 * Resolves the view model from the app's service provider, gives its three navigation commands
 * handlers that each build a new page and hand it to Navigation.PushSingleAsync, then binds the
 * page to that view model.
 */
using CommunityToolkit.Maui;
using Microsoft.Extensions.DependencyInjection;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;
using Galrivan.ObbeZo.App.Content;
using Galrivan.ObbeZo.App.Forms.Pages.Service;
using Galrivan.ObbeZo.App.Implementation.Model.Service;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages;
using Galrivan.ObbeZo.App.Shared.Extensions;

namespace Galrivan.ObbeZo.App.Forms.Pages;
[ExcludeFromCodeCoverage]
public partial class ServicePage : TabContentPage
{
    private readonly ServicePageViewModel _servicePageViewModel;

    [ExcludeFromCodeCoverage]
    public ServicePage()
    {
        _servicePageViewModel = Startup.ServiceProvider.GetService<ServicePageViewModel>();
        
        // The generic command receives the FaqItem passed as the command parameter and opens a
        // details page for that item.
        _servicePageViewModel.FrequentlyAskedQuestionCommand = new Command<FaqItem>(async (faqItem) =>
        {
            await NavigateToFaqDetailsAsync(faqItem);
        });
        
        _servicePageViewModel.ShowAdditionalSupportOptionsCommand = new Command(async () =>
        {
            await NavigateToAdditionalSupportOptionsAsync();
        });
        
        _servicePageViewModel.NavigateToHowToPreventFaultyBankCardTravelPageCommand = new Command(async () =>
        {
            await NavigateToHowToPreventFaultyBankCardTravelPageAsync();
        });

        // The commands are set before the markup loads and before BindingContext is assigned, so
        // the bindings already find them when the context is applied.
        InitializeComponent();

        BindingContext = _servicePageViewModel;
    }

    private async Task NavigateToFaqDetailsAsync(FaqItem faqItem)
    {
        // Nothing runs after the push, so resuming off the UI thread through ConfigureAwait(false)
        // changes nothing here.
        await Navigation.PushSingleAsync(new FaqDetailsPage(faqItem))
            .ConfigureAwait(false);
    }
    
    private async Task NavigateToAdditionalSupportOptionsAsync()
    {
        await Navigation.PushSingleAsync(new AdditionalSupportOptionsPage())
            .ConfigureAwait(false);
    }
    
    private async Task NavigateToHowToPreventFaultyBankCardTravelPageAsync()
    {
        await Navigation.PushSingleAsync(new HowToPreventFaultyBankCardTravelFaqDetailsPage())
            .ConfigureAwait(false);
    }
}
