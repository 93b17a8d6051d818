/*
 * Page model for the card-already-added step; its TryAgainCommand is a plain auto-property, so it
 * must be assigned before the view binds to it.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows.Input;
using Galrivan.ObbeZo.App.Implementation.Services;

namespace Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.BindToken;

[ExcludeFromCodeCoverage]
public class CardAlreadyAddedPageViewModel : BasePageViewModel
{
    public ICommand TryAgainCommand { get; set; }
    
    public CardAlreadyAddedPageViewModel(IAnalyticsService analyticsService)
        : base(analyticsService)
    {
    }
}
