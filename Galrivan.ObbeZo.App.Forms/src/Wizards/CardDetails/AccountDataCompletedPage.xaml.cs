/*
 * Shows the last page of the card-details account-data wizard for whichever action the caller
 * passes in. ConfirmAccountDataPage, for example, creates it with AccountDataAction.Create. The
 * constructor takes its view model from the application service provider and stores the action on
 * it. It then wires the close button to PopModalSafeAsync and binds the page to that view model.
 */
using System.Diagnostics.CodeAnalysis;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.Controls.Xaml;
using Galrivan.ObbeZo.App.Forms.Pages.BasePages;
using Galrivan.ObbeZo.App.Implementation;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.CardDetails;
using Galrivan.ObbeZo.App.Shared.Extensions;
using AccountDataAction = Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.CardDetails.AccountDataAction;
using Command = Microsoft.Maui.Controls.Command;

namespace Galrivan.ObbeZo.App.Forms.Pages.Wizards.CardDetails;

[ExcludeFromCodeCoverage]
[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class AccountDataCompletedPage : BaseModalPageNoCancel, IRequirePaymentCardRefresh
{
    private readonly AccountDataCompletedPageViewModel _accountDataCompletedPageViewModel;

    public AccountDataCompletedPage(AccountDataAction accountDataAction)
    {
        InitializeComponent();
        _accountDataCompletedPageViewModel = Startup.ServiceProvider.GetService<AccountDataCompletedPageViewModel>();
        _accountDataCompletedPageViewModel.AccountDataAction = accountDataAction;
        // The command is set before BindingContext so that the first binding pass already reads
        // it. Because the handler is async void, the caller cannot await the pop or catch its
        // failure.
        _accountDataCompletedPageViewModel.CloseButtonCommand = new Command(async void () =>
        {
            await Navigation.PopModalSafeAsync();
        });
        BindingContext = _accountDataCompletedPageViewModel;
    }
}
