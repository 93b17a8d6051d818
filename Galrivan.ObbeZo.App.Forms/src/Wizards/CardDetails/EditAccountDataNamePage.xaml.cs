/*
 * Edits the account name in a modal whose closing reloads the payment cards, through
 * IRequirePaymentCardRefresh.
 */
using Microsoft.Extensions.DependencyInjection;
using Galrivan.ObbeZo.App.Forms.Pages.BasePages;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.CardDetails;
using Galrivan.ObbeZo.App.Shared.Extensions;

namespace Galrivan.ObbeZo.App.Forms.Pages.Wizards.CardDetails;

public partial class EditAccountDataNamePage : BaseModalPage, IRequirePaymentCardRefresh
{
    public EditAccountDataNamePage()
    {
        InitializeComponent();
        var viewModel = Startup.ServiceProvider.GetService<EditAccountDataNamePageViewModel>();
        viewModel.CloseModalCommand = new Command(async () => await Navigation.PopModalSafeAsync());
        // Back also closes the whole modal, and does nothing when no modal is shown.
        viewModel.NavigateBackCommand = viewModel.CloseModalCommand;
        BindingContext = viewModel;
    }
}
