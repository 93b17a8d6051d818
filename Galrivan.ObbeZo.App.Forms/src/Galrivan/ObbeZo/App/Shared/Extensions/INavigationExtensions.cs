namespace Galrivan.ObbeZo.App.Shared.Extensions;

public static class INavigationExtensions
{
    /// <summary>
    /// Pushes the page and removes every page beneath it, so back cannot return to them.
    /// </summary>
    public static async Task PushAndClearNavigationStackAsync(this INavigation navigation, Page page, bool animated = false)
    {
        await navigation.PushAsync(page, animated).ConfigureAwait(false);
        await MainThread.InvokeOnMainThreadAsync(() =>
        {
            foreach (var previous in navigation.NavigationStack.TakeWhile(p => p != page).ToList())
            {
                navigation.RemovePage(previous);
            }
        }).ConfigureAwait(false);
    }

    /// <summary>
    /// Pops the top modal page; does nothing when no modal page is shown.
    /// </summary>
    public static async Task PopModalSafeAsync(this INavigation navigation, bool animated = true)
    {
        if (navigation.ModalStack.Count > 0)
        {
            await navigation.PopModalAsync(animated).ConfigureAwait(false);
        }
    }

    /// <summary>
    /// Pushes the page unless a page of its type is already on top (e.g. after a double tap).
    /// </summary>
    public static async Task PushSingleAsync(this INavigation navigation, Page page)
    {
        if (navigation.NavigationStack.LastOrDefault()?.GetType() != page.GetType())
        {
            await navigation.PushAsync(page).ConfigureAwait(false);
        }
    }

    public static async Task PopAllModals(this INavigation navigation)
    {
        while (navigation.ModalStack.Count > 0)
        {
            await navigation.PopModalAsync(false).ConfigureAwait(false);
        }
    }

    /// <summary>
    /// Shows the tab whose navigation page starts at a page of the given type, back at that root page.
    /// </summary>
    public static async Task PushToTab(this TabbedPage tabbedPage, Type pageType)
    {
        var tab = tabbedPage.Children.OfType<NavigationPage>().First(n => n.RootPage.GetType() == pageType);
        tabbedPage.CurrentPage = tab;
        await tab.PopToRootAsync(false).ConfigureAwait(false);
    }
}
