/*
 * Lets a page replace the back button's default navigation with an assigned action, looking up the
 * page at the top of the navigation stack.
 */
using System;
using System.Linq;
using Galrivan.ObbeZo.App.Forms.Pages.BasePages;

namespace Galrivan.ObbeZo.App.Forms.Pages;

public class CustomBackButtonContentPage : BaseContentPage
{
    public Action CustomBackButtonAction { get; set; }

    protected override bool OnBackButtonPressed()
    {
        // The top page is checked, not this instance; any other page type yields null and falls
        // through to default handling.
        var currentPage = Navigation.NavigationStack.LastOrDefault() as CustomBackButtonContentPage;
        if (currentPage?.CustomBackButtonAction != null)
        {
            currentPage?.CustomBackButtonAction.Invoke();
            // Returning true marks the press as handled, so no default back navigation occurs.
            return true;
        }

        return base.OnBackButtonPressed();
    }
}
