using System.Diagnostics.CodeAnalysis;
using System.Windows.Input;
using Galrivan.ObbeZo.App.Implementation.Services;

namespace Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.Payment;

/// <summary>
/// Result page for a failed account link; TryAgainCommand is expected to be supplied from outside.
/// </summary>
[ExcludeFromCodeCoverage] // We do not unit-test the view-model because it has no functionality.
public class IbanBindingFailedPageViewModel : BasePageViewModel
{
    public ICommand TryAgainCommand { get; set; }

    public IbanBindingFailedPageViewModel(IAnalyticsService analyticsService)
        : base(analyticsService)
    {
    }
}
