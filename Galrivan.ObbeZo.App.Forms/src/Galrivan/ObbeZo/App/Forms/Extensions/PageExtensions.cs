/*
 * Presents a page modally, optionally wrapped in a navigation page whose bar text colour follows
 * the app theme. Both public overloads feed one internal routine. It builds the wrapper, applies a
 * style and the iOS presentation settings, then pushes the result on the source page's modal
 * stack. The private navigation page listens for pops only while it is shown, so on Android a pop
 * can run the custom back action of the page left on top.
 */
using Microsoft.Maui.Controls.PlatformConfiguration;
using Microsoft.Maui.Controls.PlatformConfiguration.iOSSpecific;
using Microsoft.Maui.Devices;
using System;
using System.Linq;
using System.Threading.Tasks;
using Galrivan.ObbeZo.App.Forms.Pages;
using Galrivan.ObbeZo.App.Implementation.Helpers;
using Page = Microsoft.Maui.Controls.Page;
using NavigationPage = Microsoft.Maui.Controls.NavigationPage;

namespace Galrivan.ObbeZo.App.Forms.Extensions;

public static class PageExtensions
{
    /// <summary>
    /// When a call fits both overloads, such as one passing only source and modalRoot, this
    /// higher-priority overload is chosen.
    /// </summary>
    [System.Runtime.CompilerServices.OverloadResolutionPriority(1)]
    public static Task PushModalAsync(this Page source, Page modalRoot, bool addNavigationPage = true, bool backButton = false, UIModalPresentationStyle presentationStyle = UIModalPresentationStyle.FullScreen, Microsoft.Maui.Controls.Style navigationPageStyle = null)
    {
        if (source is null)
        {
            throw new ArgumentNullException(nameof(source));
        }

        if (modalRoot is null)
        {
            throw new ArgumentNullException(nameof(modalRoot));
        }

        return PushModalInternalAsync(source, modalRoot, addNavigationPage, backButton, presentationStyle, navigationPageStyle);
    }

    /// <summary>
    /// The callers' named options: no animation, no navigation bar on the root page, and the navigation page's
    /// style under the names the callers give it.
    /// </summary>
    public static Task PushModalAsync(this Page source, Page modalRoot, bool noAnimation = false, bool hideNavigationBarForRoot = false, Microsoft.Maui.Controls.Style style = null, Microsoft.Maui.Controls.Style navStyle = null, Microsoft.Maui.Controls.Style modalNavigationPageStyle = null, Microsoft.Maui.Controls.Style modalPageStyle = null)
    {
        if (hideNavigationBarForRoot)
        {
            NavigationPage.SetHasNavigationBar(modalRoot, false);
        }

        // This overload always wraps the page in a navigation page, full screen, with no back
        // button. The first non-null of the four styles wins, so style beats navStyle. noAnimation
        // true becomes animated false.
        return PushModalInternalAsync(source, modalRoot, true, false, UIModalPresentationStyle.FullScreen, style ?? navStyle ?? modalNavigationPageStyle ?? modalPageStyle, !noAnimation);
    }

    private static async Task PushModalInternalAsync(Page source, Page modalRoot, bool addNavigationPage, bool backButton, UIModalPresentationStyle presentationStyle, Microsoft.Maui.Controls.Style navigationPageStyle, bool animated = true)
    {
        Page rootPage = modalRoot;

        // With a back button, an empty placeholder page becomes the navigation root and modalRoot
        // is pushed above it further down. modalRoot is then not the root and shows a back arrow
        // with an empty title.
        if (backButton)
        {
            rootPage = new ContentPage();
            NavigationPage.SetHasBackButton(rootPage, true);
            NavigationPage.SetBackButtonTitle(rootPage, string.Empty);
        }

        if (backButton || addNavigationPage)
        {
            rootPage = new ModalNavigationPage(rootPage);
            if (navigationPageStyle != null)
            {
                rootPage.Style = navigationPageStyle;
            }

            if (backButton)
            {
                // This push is not animated and happens before the modal is presented, so
                // modalRoot is already on top when the modal appears.
                await rootPage.Navigation.PushAsync(modalRoot, false).ConfigureAwait(continueOnCapturedContext: true);
            }
        }

        if (DeviceInfo.Platform == DevicePlatform.iOS)
        {
            rootPage.On<iOS>().SetUseSafeArea(true);
            rootPage.On<iOS>().SetModalPresentationStyle(presentationStyle);
        }

        // ConfigureAwait(false) lets code after this await leave the UI context, and nothing
        // follows it here.
        await source.Navigation.PushModalAsync(rootPage, animated).ConfigureAwait(continueOnCapturedContext: false);
    }

    private sealed class ModalNavigationPage : NavigationPage
    {
        public ModalNavigationPage(Page root) : base(root)
        {
            this.SetAppTheme(BarTextColorProperty, ResourceDictionaryHelper.GetResourceValue<Color>("ObbeZoBlue700"), ResourceDictionaryHelper.GetResourceValue<Color>("ObbeZoWhite"));
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // The handler is subscribed on appearing and removed on disappearing. It is attached
            // only while this page is shown, and repeated appearances do not stack duplicate
            // subscriptions.
            this.Popped += ModalNavigationPage_PopRequested;
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            this.Popped -= ModalNavigationPage_PopRequested;
        }

        private void ModalNavigationPage_PopRequested(object sender, NavigationEventArgs e)
        {
            if (DeviceInfo.Platform == DevicePlatform.Android && this.Navigation.NavigationStack.LastOrDefault() is CustomBackButtonContentPage customBackButtonContentPage)
            {
                customBackButtonContentPage?.CustomBackButtonAction?.Invoke();
            }
        }
    }
}
