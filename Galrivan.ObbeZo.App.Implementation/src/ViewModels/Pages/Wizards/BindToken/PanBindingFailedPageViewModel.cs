/*
 * Holds only a try-again command that is set from outside; the analytics service goes straight to
 * the base class.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows.Input;
using Galrivan.ObbeZo.App.Implementation.Services;

namespace Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.BindToken
{
    [ExcludeFromCodeCoverage]
    public class PanBindingFailedPageViewModel : BasePageViewModel
    {
        public ICommand TryAgainCommand { get; set; }

        public PanBindingFailedPageViewModel(IAnalyticsService analyticsService) : base(analyticsService)
        {
        }

    }
}
