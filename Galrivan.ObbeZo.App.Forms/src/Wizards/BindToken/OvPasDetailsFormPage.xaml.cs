/*
 * First wizard step for a physical card's details. Because this is an IRequirePaymentCardRefresh
 * page, closing a modal that holds it makes the app reload the payment cards.
 */
using Microsoft.Extensions.DependencyInjection;
using Galrivan.ObbeZo.App.Forms.Pages.BasePages;
using Galrivan.ObbeZo.App.Implementation.Model;
using Galrivan.ObbeZo.App.Implementation.Model.Currency;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.BindToken;

namespace Galrivan.ObbeZo.App.Forms.Pages.Wizards.BindToken;

public partial class OvPasDetailsFormPage : BaseModalPage, IRequirePaymentCardRefresh
{
    public OvPasDetailsFormPage(bool isEditing, Money balanceRechargeAmount, OvPasDetails? ovPasDetails)
    {
        InitializeComponent();
        var viewModel = Startup.ServiceProvider.GetService<OvPasDetailsFormPageViewModel>();
        viewModel.OvPasDetailsFormViewModel.Initialize(ovPasDetails);
        viewModel.NextPageCommand = new Command(async () =>
        {
            // The error label doubles as the validity flag: it shows while the form is invalid,
            // and the step continues only while the label is hidden.
            InvalidInputLabel.IsVisible = !viewModel.OvPasDetailsFormViewModel.IsValid;
            if (!InvalidInputLabel.IsVisible)
            {
                // Editing goes back to the overview with the recharge amount, while adding
                // continues to naming the card.
                await Navigation.PushAsync(isEditing
                    ? new OvPasOverviewPage(viewModel.OvPasDetailsFormViewModel.OvPasDetails, balanceRechargeAmount)
                    : new AddPhysicalOvPasCardNamePage(viewModel.OvPasDetailsFormViewModel.OvPasDetails, false));
            }
        });
        BindingContext = viewModel;
    }
}
