/*
 * Holds only the three commands its page binds to, each assigned from outside, with no logic
 * beyond the base class; it is excluded from code coverage measurement.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows.Input;
using Galrivan.ObbeZo.App.Implementation.Services;

namespace Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.CardDetails;

[ExcludeFromCodeCoverage]
public class YouHaveToGivePermissionPageViewModel : BasePageViewModel
{
    public ICommand ClosePageCommand { get; set; }
    public ICommand NavigateToSettingsCommand { get; set; }
    public ICommand NavigateToDalvanorCommand { get; set; }

    public YouHaveToGivePermissionPageViewModel(IAnalyticsService analyticsService)
        : base(analyticsService)
    {
    }
}
