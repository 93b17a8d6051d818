/*
 * Shows a modal page without a cancel option, with its view model taken from the app's service
 * provider and given a command that closes the modal on the main thread.
 */
using Galrivan.ObbeZo.App.Forms.Pages.BasePages;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.Debt;
using Galrivan.ObbeZo.App.Shared.Extensions;

namespace Galrivan.ObbeZo.App.Forms.Pages.Wizards.Debt;

public partial class NoDebtPage : BaseModalPageNoCancel
{
    #region Declarations

    private readonly NoDebtPageViewModel _viewModel;

    #endregion Declarations

    #region Constructors

    public NoDebtPage()
    {
        _viewModel = Startup.ServiceProvider!.GetService<NoDebtPageViewModel>()!;

        // The command is assigned before BindingContext is set, so bindings find it already in
        // place.
        _viewModel.BackToAppCommand =
            new Command(BackToAppAsync);

        InitializeComponent();

        BindingContext = _viewModel;
    }

    #endregion Constructors

    #region Implementations

    public void BackToAppAsync()
    {
        // Posts the pop to the main thread and returns at once, so the command's caller doesn't
        // wait for the modal to close.
        MainThread
        .BeginInvokeOnMainThread(async () =>
        {
            await Navigation.PopModalSafeAsync();
        });
    }

    #endregion Implementations
}
