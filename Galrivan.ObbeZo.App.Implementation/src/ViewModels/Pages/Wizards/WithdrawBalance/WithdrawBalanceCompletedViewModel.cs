/*
 * Builds the localized completion message for a balance withdrawal from a stored amount, and
 * exposes a close command the owner assigns.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Galrivan.ObbeZo.App.Implementation.Model.Currency;

using System.Globalization;
using Content = Galrivan.ObbeZo.App.Content;

namespace Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.WithdrawBalance;

public partial class WithdrawBalanceCompletedViewModel : ObservableObject
{
    /// <summary>
    /// Changing Amount also raises a change notice for Message, so bound text refreshes.
    /// </summary>
    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(Message))]
    private Money? _amount;

    public IRelayCommand? CloseCommand { get; set; }

    /// <summary>
    /// Amount must be set before Message is read, since .Value on an empty nullable throws.
    /// </summary>
    public string? Message => string.Format(CultureInfo.CurrentCulture, Content.AppResources.Wizard_WithdrawBalance_Completed_Content, Amount!
        .Value.Format(CentFormat.IncludeCentsOnNonZeroFractional));
}
