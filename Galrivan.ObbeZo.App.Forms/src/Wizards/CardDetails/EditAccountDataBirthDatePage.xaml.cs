/*
 * Edits the birth date in its own modal; closing pops the modal, which, as an
 * IRequirePaymentCardRefresh page, makes the app reload the payment cards.
 */
using Microsoft.Extensions.DependencyInjection;
using Galrivan.ObbeZo.App.Forms.Pages.BasePages;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.CardDetails;
using Galrivan.ObbeZo.App.Shared.Extensions;

namespace Galrivan.ObbeZo.App.Forms.Pages.Wizards.CardDetails;

public partial class EditAccountDataBirthDatePage : BaseModalPage, IRequirePaymentCardRefresh
{
    private readonly EditAccountDataBirthDatePageViewModel _viewModel;

    public EditAccountDataBirthDatePage()
    {
        InitializeComponent();
        _viewModel = Startup.ServiceProvider.GetService<EditAccountDataBirthDatePageViewModel>();
        _viewModel.CloseModalCommand = new Command(async () => await Navigation.PopModalSafeAsync());
        // Back and close share one command, so back leaves the whole modal rather than a single
        // step.
        _viewModel.NavigateBackCommand = _viewModel.CloseModalCommand;
        // Stays invalid until the picker reports a date; a date equal to MaximumDate also stays
        // invalid.
        _viewModel.InvalidBirthDate = true;
        BindingContext = _viewModel;
    }

    /// <summary>A birth date counts once it is picked, and only before today (the picker's untouched date).</summary>
    private void OnBirthDateSelected(object sender, DateChangedEventArgs e)
    {
        _viewModel.DatePickerTouched = true;
        _viewModel.InvalidBirthDate = !(e.NewDate < _viewModel.MaximumDate);
    }
}
