/*
 * Page model for the page shown when the IBAN/CSN is already known; ActionClose is caller-assigned
 * and raises no notification.
 */
using System.Windows.Input;
using Galrivan.ObbeZo.App.Implementation.Services;

namespace Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.BindToken;

public class IbanCsnAlreadyKnownPageViewModel : BasePageViewModel
{
    public ICommand ActionClose { get; set; }
    
    public IbanCsnAlreadyKnownPageViewModel(IAnalyticsService analyticsService) : base(analyticsService)
    {
    }
}
