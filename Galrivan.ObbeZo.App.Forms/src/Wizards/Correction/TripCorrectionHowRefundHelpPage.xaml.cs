/*
 * Shows a modal trip-correction refund help page, taking its view model from the app's service
 * provider and making its finish command close the page.
 */
using System;
using System.Threading.Tasks;
using CommunityToolkit.Maui.Extensions;
using CommunityToolkit.Mvvm.Input;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Galrivan.ObbeZo.App.Content;
using Galrivan.ObbeZo.App.Forms.Pages.BasePages;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.Correction;

namespace Galrivan.ObbeZo.App.Forms.Pages.Wizards.Correction;

public partial class TripCorrectionHowRefundHelpPage : BaseModalPageNoCancel, IRequireRefreshAfterTripCorrection
{
    private readonly TripCorrectionHowRefundHelpPageViewModel _viewModel;
    
    public TripCorrectionHowRefundHelpPage()
    {
        InitializeComponent();
        // The view model must be registered, because the command assignment below uses it without
        // a null check.
        _viewModel = Startup.ServiceProvider.GetService<TripCorrectionHowRefundHelpPageViewModel>();

        _viewModel.FinishButtonCommand = new AsyncRelayCommand(async () =>
        {
            await Navigation.PopAsync().ConfigureAwait(false);
        });

        // The command is assigned before the page is bound, so the first binding pass already sees
        // it.
        BindingContext = _viewModel;
    }
}
