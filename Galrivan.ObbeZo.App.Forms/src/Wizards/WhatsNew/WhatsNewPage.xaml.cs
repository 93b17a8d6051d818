/*
 * Shows a modal carousel of feature entries and keeps the status bar color matched to the entry on
 * screen, then puts back a theme default when the page goes away. The constructor gets the view
 * model from the service provider. It gives the view model a close command that pops the modal on
 * the main thread, and initializes it before binding. Appearing hooks color updates to page load
 * and carousel position changes; disappearing unhooks them and resets the bar.
 */
using System.Diagnostics.CodeAnalysis;
using CommunityToolkit.Maui.Core;
using CommunityToolkit.Mvvm.Input;
using Microsoft.Extensions.DependencyInjection;
using Galrivan.ObbeZo.App.Forms.Extensions;
using Galrivan.ObbeZo.App.Forms.Pages.BasePages;
using Galrivan.ObbeZo.App.Implementation.Model;
using Galrivan.ObbeZo.App.Implementation.Model.UserAppConfig;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.WhatsNew;
using Galrivan.ObbeZo.App.Shared.Extensions;
using StatusBarBehavior = CommunityToolkit.Maui.Behaviors.StatusBarBehavior;

namespace Galrivan.ObbeZo.App.Forms.Pages.Wizards.WhatsNew;

[ExcludeFromCodeCoverage]
public partial class WhatsNewPage : BaseContentPage
{
    private readonly WhatsNewPageViewModel _whatsNewPageViewModel;
    
    public WhatsNewPage(IReadOnlyCollection<WhatsNewFeatureConfiguration> features)
    {
        _whatsNewPageViewModel =
            Startup.ServiceProvider.GetService<WhatsNewPageViewModel>();
        // The command is set before BindingContext is assigned, so it already exists when bindings
        // first read it.
        _whatsNewPageViewModel.CloseModalPageCommand = new AsyncRelayCommand(async () =>
        {
            await MainThread.InvokeOnMainThreadAsync(async () => await Navigation.PopModalSafeAsync());
        });
        _whatsNewPageViewModel.Initialize(features.ToList());
        InitializeComponent();
        
        BindingContext = _whatsNewPageViewModel;
    }

    protected override void OnAppearing()
    {
        base.OnAppearing();
        This.Loaded += UpdateStatusBarColor;
        WhatsNewCarousel.PositionChanged += UpdateStatusBarColor;
    }
    
    protected override void OnDisappearing()
    {
        // Removing the handlers added in OnAppearing keeps repeated appear and disappear cycles
        // from stacking duplicate subscriptions.
        This.Loaded -= UpdateStatusBarColor;
        WhatsNewCarousel.PositionChanged -= UpdateStatusBarColor;
        ResetStatusBar();
    }

    /// <summary>
    /// Both events share this handler; it ignores sender and args and reads the color from the view
    /// model's current entry.
    /// </summary>
    private void UpdateStatusBarColor(object? sender, EventArgs e) =>
        SetStatusBarStyle(_whatsNewPageViewModel.CurrentWhatsNewPage.Color.DisplayValue);

    private void ResetStatusBar()
    {
        Color colorFocused = ResourceDictionaryHelper.GetResourceValue<Color>(
            new ThemeValue<string>("ObbeZoWhite500", "ObbeZoBlack").DisplayValue);
        SetStatusBarStyle(
            backgroundColor: colorFocused,
            setStyle: true
        );
    }
    
    /// <summary>
    /// Only the color changes unless setStyle is true, which the reset path passes so the theme
    /// also picks dark or light content.
    /// </summary>
    private void SetStatusBarStyle(Color backgroundColor, bool setStyle = false)
    {
        StatusBarBehavior.StatusBarColor = backgroundColor;
        if (setStyle)
        {
            StatusBarBehavior.StatusBarStyle = new ThemeValue<StatusBarStyle>(
                StatusBarStyle.DarkContent,
                StatusBarStyle.LightContent).DisplayValue;
        }
    }
}
