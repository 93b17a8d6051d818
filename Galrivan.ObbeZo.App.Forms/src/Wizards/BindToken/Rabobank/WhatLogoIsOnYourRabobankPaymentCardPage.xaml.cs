/*
 * Shows a modal wizard step that asks which card logo the user sees and sends them to the matching
 * next step. The constructor resolves the view model from the service provider, attaches one
 * navigation command per logo choice and then binds the view model to the page.
 */
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.Controls;
using Galrivan.ObbeZo.App.Content;
using Galrivan.ObbeZo.App.Forms.Pages.Wizards.BindToken.Common;
using Galrivan.ObbeZo.App.Implementation.Model;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.BindToken.Rabobank;
using Galrivan.ObbeZo.DesignSystem.Forms.Components.Layouts;

namespace Galrivan.ObbeZo.App.Forms.Pages.Wizards.BindToken.Rabobank;

public partial class WhatLogoIsOnYourRabobankPaymentCardPage : ModalPage, IRequirePaymentCardRefresh
{
    private readonly WhatLogoIsOnYourRabobankPaymentCardPageViewModel _viewModel;

    
    public WhatLogoIsOnYourRabobankPaymentCardPage(Banks selectedBank) : base(true)
    {
        InitializeComponent();

        // The view model must be registered with the service provider, because the command
        // assignments below dereference it.
        _viewModel = Startup.ServiceProvider.GetService<WhatLogoIsOnYourRabobankPaymentCardPageViewModel>();
        
        _viewModel.ActionSelectVisa = new Command( async () =>
        {
            await Navigation.PushAsync(new FindRabobankPanCardYouWantToLinkPage()).ConfigureAwait(false);    
        });
        
        // Mastercard opens the same card-lookup page as Visa.
        _viewModel.ActionSelectMastercard = new Command( async () =>
        {
            await Navigation.PushAsync(new FindRabobankPanCardYouWantToLinkPage()).ConfigureAwait(false);    
        });
        
        _viewModel.ActionSelectMaestro = new Command( async () =>
        {
            // Only the Maestro path passes the selected bank to the next page.
            await Navigation.PushAsync(new HaveYouTraveledWithPaymentCardPage(selectedBank)).ConfigureAwait(false);    
        });
        
        // The commands are assigned before the binding context is set, so the bindings read them
        // when they are first evaluated.
        BindingContext = _viewModel;

    }
}
