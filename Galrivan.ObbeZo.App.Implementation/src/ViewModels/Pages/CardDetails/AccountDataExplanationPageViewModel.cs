using System.Windows.Input;
using Galrivan.ObbeZo.App.Implementation.Services;

namespace Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.CardDetails;

/// <summary>
///     Viewmodel for the explanation page for adding additional account data. (Wizard page 5)
/// </summary>
public class AccountDataExplanationPageViewModel : BasePageViewModel
{
    public AccountDataExplanationPageViewModel(IAnalyticsService analyticsService) : base(analyticsService)
    {
    }


    /// <summary>
    /// Assigned by the wizard that hosts this page.
    /// </summary>
    public ICommand NextPageCommand { get; set; }
}
