/*
 * View model for the page shown when no debt is found; it holds only a settable command for
 * returning to the app.
 */
using Galrivan.ObbeZo.App.Implementation.Services;

namespace Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.Debt
{
    using System.Windows.Input;

    public class NoDebtPageViewModel : BasePageViewModel
    {
        public ICommand BackToAppCommand { get; set; }

        public NoDebtPageViewModel(IAnalyticsService analyticsService)
            : base(analyticsService)
        {
        }
    }
}
