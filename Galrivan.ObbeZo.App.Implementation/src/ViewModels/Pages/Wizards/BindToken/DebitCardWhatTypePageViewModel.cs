/*
 * Page model for choosing between a digital and a physical debit card; both commands are
 * caller-assigned and raise no change notifications.
 */
using System.Windows.Input;
using Galrivan.ObbeZo.App.Implementation.Services;

namespace Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.BindToken;

public class DebitCardWhatTypePageViewModel : BasePageViewModel
{
    public DebitCardWhatTypePageViewModel(IAnalyticsService analyticsService)
        : base(analyticsService)
    {
    }

    public ICommand ActionDigitalDebitCard { get; set; }
    public ICommand ActionDebitCard { get; set; }
}
