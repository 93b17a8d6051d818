/*
 * Reports each page appearance to the analytics service under the page's runtime class name. The
 * base classes for content, modal, modal-without-cancel and tabbed pages each call the shared
 * helper after the base OnAppearing.
 */
using Galrivan.ObbeZo.App.Implementation.Services;
using Microsoft.Extensions.DependencyInjection;
using Galrivan.ObbeZo.DesignSystem.Forms.Components.Layouts;

namespace Galrivan.ObbeZo.App.Forms.Pages.BasePages;

public static class AnalyticsHelper
{
    /// <summary>
    /// Resolved once, when the helper type is first used. GetService returns null when no service
    /// is registered, and the call below then logs nothing.
    /// </summary>
    private static readonly IAnalyticsService AnalyticsService = Startup.ServiceProvider.GetService<IAnalyticsService>();

    public static void LogNavigatedToPage(string pageName)
    {
        AnalyticsService?.LogNavigatedToPage(pageName);
    }
}

public class BaseContentPage : ContentPage
{
    protected override void OnAppearing()
    {
        base.OnAppearing();
        AnalyticsHelper.LogNavigatedToPage(GetType().Name);
    }
}

public class BaseModalPage : ModalPage
{
    public BaseModalPage() : base(true)
    {
    }

    protected override void OnAppearing()
    {
        base.OnAppearing();
        AnalyticsHelper.LogNavigatedToPage(GetType().Name);
    }
}

public class BaseModalPageNoCancel : ModalPageNoCancel
{
    protected override void OnAppearing()
    {
        base.OnAppearing();
        AnalyticsHelper.LogNavigatedToPage(GetType().Name);
    }
}

public class BaseTabbedPage : TabbedPage
{
    protected override void OnAppearing()
    {
        base.OnAppearing();
        AnalyticsHelper.LogNavigatedToPage(GetType().Name);
    }
} 
