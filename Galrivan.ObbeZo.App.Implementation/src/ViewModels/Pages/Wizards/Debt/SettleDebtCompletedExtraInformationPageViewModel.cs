/*
 * Page view model that supplies a fixed animation height of 250 through a static property,
 * alongside the shared page behaviour.
 */
using Galrivan.ObbeZo.App.Implementation.Services;

namespace Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.Debt
{
    public class SettleDebtCompletedExtraInformationPageViewModel : BasePageViewModel
    {
        private const double _animationHeight = 250;

        public SettleDebtCompletedExtraInformationPageViewModel(IAnalyticsService analyticsService)
            : base(analyticsService)
        {
        }

        public static double AnimationHeight => _animationHeight;
    }
}
