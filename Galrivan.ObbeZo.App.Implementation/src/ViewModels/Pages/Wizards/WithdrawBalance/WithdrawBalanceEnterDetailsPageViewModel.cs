/*
 * Collects the payout details for a balance withdrawal. The CommunityToolkit generator turns the
 * [ObservableProperty] fields into properties: setting Amount also raises Title, and setting Name
 * also raises NameAccessibilityLabel. TryWithdrawBalanceCommand validates the name and the IBAN.
 * It then calls the tokens API with the selected payment card's Xbot, the amount in cents, the
 * prefixed IBAN and the trimmed name. On success it runs NextPageCommand; on failure it sets
 * ErrorMessage. The wizard must assign NextPageCommand, or the command stops after validation
 * without calling the API.
 */
using System.Windows.Input;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Microsoft.AppCenter.Crashes;
using Galrivan.ObbeZo.App.Content;
using Galrivan.ObbeZo.App.Implementation.Api;
using Galrivan.ObbeZo.App.Implementation.Business;
using Galrivan.ObbeZo.App.Implementation.Model.Currency;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Controls;

namespace Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.WithdrawBalance;

/// <summary>
/// Asks for the account holder's name and the IBAN the balance is paid out to; the page moves on
/// through NextPageCommand once both are valid and the back office has accepted the withdrawal.
/// </summary>
public partial class WithdrawBalanceEnterDetailsPageViewModel : ObservableObject
{
    private readonly ITokens _tokens;
    private readonly ITransitAccounts _transitAccounts;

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

    public WithdrawBalanceEnterDetailsPageViewModel(ITokens tokens, ITransitAccounts transitAccounts)
    {
        _tokens = tokens;
        _transitAccounts = transitAccounts;
        TryWithdrawBalanceCommand = new AsyncRelayCommand(TryWithdrawBalanceAsync);
    }

    public string Title => $"{AppResources.WithdrawBalancePage_Amount} {(string)Amount.Format(CentFormat.IncludeCentsOnNonZeroFractional)}";

    public string NameAccessibilityLabel => $"{AppResources.WithdrawBalancePage_Details_Name} {Name}";

    public IbanEntryViewModel IbanEntryViewModel { get; } = new() { CustomInvalidIbanText = AppResources.WithdrawBalancePage_Errors_InvalidIban };

    public IAsyncRelayCommand NextPageCommand { get; set; }

    public ICommand TryWithdrawBalanceCommand { get; }

    private async Task TryWithdrawBalanceAsync()
    {
        // A name of only spaces counts as missing. A null message means the name is valid.
        NameValidationMessage = string.IsNullOrWhiteSpace(Name) ? AppResources.WithdrawBalancePage_Details_NameExplainer : null;
        // The IBAN is validated whatever the name result, before the early return.
        var ibanValid = IbanEntryViewModel.Validate();
        if (NameValidationMessage is not null || !ibanValid || NextPageCommand is null)
        {
            return;
        }

        // Clears the message from an earlier attempt before the new call.
        ErrorMessage = null;
        try
        {
            // Name is known to be non-blank here, so Trim cannot run on null.
            await _tokens.WithdrawBalanceAsync(_transitAccounts.SelectedPaymentCard.Xbot, (int)Amount.AmountInCents, IbanEntryViewModel.IbanWithPrefix, Name.Trim());
        }
        catch (ApiException<ValidationProblemDetails> ex) when (ex.StatusCode == 400)
        {
            // An open trip and a balance below the amount have their own texts; any other refusal is technical.
            ErrorMessage = ex.Result.Title is "Trips with expected check-in" or "Trips with expected check-out" ? AppResources.WithdrawBalancePage_Errors_CkiCkoExpected
                : ex.Result.Detail == "InsufficientBalance" ? AppResources.WithdrawBalancePage_Errors_MaxValue
                : AppResources.TechnicalError;
            return;
        }
        catch (Exception ex)
        {
            // Unexpected failures show the generic text and are reported to App Center Crashes.
            ErrorMessage = AppResources.TechnicalError;
            Crashes.TrackError(ex);
            return;
        }

        // Nothing follows the await, so continuing off the UI thread affects no state here.
        await NextPageCommand.ExecuteAsync(null).ConfigureAwait(false);
    }
}
