/*
 * Page model for the card-added step, exposing two caller-assigned commands; being plain
 * auto-properties, they raise no notifications and must be set before binding.
 */
using System.Windows.Input;
using Galrivan.ObbeZo.App.Implementation.Services;

namespace Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.BindToken;

public class CardAddedPageViewModel : BasePageViewModel
{
    public CardAddedPageViewModel(IAnalyticsService analyticsService)
        : base(analyticsService)
    {
    }

    public ICommand ActionToTheApp { get; set; }
    public ICommand ActionAddAnotherCard { get; set; }
}
