using System.Windows.Input;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Galrivan.ObbeZo.App.Content;
using Galrivan.ObbeZo.App.Implementation.Model.Currency;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Controls;

namespace Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.WithdrawBalance;

/// <summary>
/// Asks for the account holder's name and the IBAN the balance is paid out to; the page moves on
/// through NextPageCommand once both are valid.
/// </summary>
public partial class WithdrawBalanceEnterDetailsPageViewModel : ObservableObject
{
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(Title))]
    private Money _amount;

    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(NameAccessibilityLabel))]
    private string _name;

    [ObservableProperty]
    private string _nameValidationMessage;

    [ObservableProperty]
    private string _errorMessage;

    public WithdrawBalanceEnterDetailsPageViewModel()
    {
        TryWithdrawBalanceCommand = new AsyncRelayCommand(TryWithdrawBalanceAsync);
    }

    public string Title => $"{AppResources.WithdrawBalancePage_Amount} {(string)Amount.Format(CentFormat.IncludeCentsOnNonZeroFractional)}";

    public string NameAccessibilityLabel => $"{AppResources.WithdrawBalancePage_Details_Name} {Name}";

    public IbanEntryViewModel IbanEntryViewModel { get; } = new();

    public IAsyncRelayCommand NextPageCommand { get; set; }

    public ICommand TryWithdrawBalanceCommand { get; }

    private async Task TryWithdrawBalanceAsync()
    {
        NameValidationMessage = string.IsNullOrWhiteSpace(Name) ? AppResources.WithdrawBalancePage_Details_NameExplainer : null;
        var ibanValid = IbanEntryViewModel.Validate();
        if (NameValidationMessage is null && ibanValid && NextPageCommand is not null)
        {
            await NextPageCommand.ExecuteAsync(null).ConfigureAwait(false);
        }
    }
}
