using System.Diagnostics.CodeAnalysis;
using Galrivan.ObbeZo.App.Implementation.Model.Service;
using Galrivan.ObbeZo.App.Implementation.Services;

namespace Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Service;

/// <summary>
///     Viewmodel for the details page for faq's.
/// </summary>
[ExcludeFromCodeCoverage]
public class FaqDetailsPageViewModel(IAnalyticsService analyticsService) : BasePageViewModel(analyticsService)
{
    // The faq shown on this page
    public FaqItem FaqItem { get; private set; }

    /// <summary>
    ///     Initializes the page using the given id and calls OnPropertyChanged for all
    ///     bindable properties on this page, as needed
    /// </summary>
    /// <param name="faq">The faq which should be set in this viewmodel</param>
    public void Initialize(FaqItem faq)
    {
        FaqItem = faq;
        OnPropertyChanged(nameof(FaqItem));
    }
}
