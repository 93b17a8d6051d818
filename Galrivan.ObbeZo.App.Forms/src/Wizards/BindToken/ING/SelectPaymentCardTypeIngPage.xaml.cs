/*
 * Modal wizard page that gets its view model from the application's service provider, gives it two
 * navigation commands and binds it as the page's data context. The physical-card choice opens a
 * page that receives the selected bank; the digital-card choice opens one that does not.
 */
using Microsoft.Extensions.DependencyInjection;
using Galrivan.ObbeZo.App.Forms;
using Galrivan.ObbeZo.App.Forms.Pages.Wizards.BindToken.Common;
using Galrivan.ObbeZo.App.Implementation.Model;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.BindToken.ING;
using Galrivan.ObbeZo.DesignSystem.Forms.Components.Layouts;

namespace Galrivan.ObbeZo.App.Forms.Pages.Wizards.BindToken.ING;

/// <summary>
/// The SelectPaymentCardTypeIngPage.
/// </summary>
public partial class SelectPaymentCardTypeIngPage : ModalPage, IRequirePaymentCardRefresh
{
    private readonly SelectPaymentCardTypeIngPageViewModel _viewModel;

    /// <summary>
    /// Initializes a new instance of the <see cref="SelectPaymentCardTypeIngPage" /> class.
    /// </summary>
    /// <param name="selectedBank">The selected issuing bank.</param>
    public SelectPaymentCardTypeIngPage(Banks selectedBank)
        : base(true)
    {
        // Builds the elements declared in XAML so they exist before the binding context is set.
        InitializeComponent();

        _viewModel = Startup.ServiceProvider.GetService<SelectPaymentCardTypeIngPageViewModel>();

        // The lambda captures selectedBank and passes it to the next wizard page.
        _viewModel.OpenHaveYouTraveledWithPaymentCardPage = new Command(async void () => await Navigation
                                                                                              .PushAsync(new HaveYouTraveledWithPaymentCardPage(selectedBank))
                                                                                              .ConfigureAwait(false));

        _viewModel.OpenHaveYouTraveledWithDigitalPaymentCardPage = new Command(async void () => await Navigation
                                                                                                     .PushAsync(new HaveYouTraveledWithDigitalPaymentCardPage())
                                                                                                     .ConfigureAwait(false));

        // The binding context is set after both commands are assigned, so the bindings see the
        // commands when they first read the view model.
        BindingContext = _viewModel;
    }
}
