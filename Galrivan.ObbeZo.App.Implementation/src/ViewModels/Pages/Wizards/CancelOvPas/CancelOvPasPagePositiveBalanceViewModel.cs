/*
 * Page view model that adds only a NextPageCommand to the base page; the command is set from
 * outside, so the hosting wizard decides what the next step does.
 */
using System.Windows.Input;
using Microsoft.Maui.Controls;
using Galrivan.ObbeZo.App.Implementation.Services;

namespace Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.CancelOvPas
{
    public class CancelOvPasPagePositiveBalanceViewModel : BasePageViewModel
    {
        public CancelOvPasPagePositiveBalanceViewModel(IAnalyticsService analyticsService) : base(analyticsService)
        {
        }

        public ICommand NextPageCommand { get; set; }
    }
}
