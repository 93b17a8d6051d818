/*
 * Base for page view models: it derives card heights from the main display width in
 * device-independent units. It also wires an appearing command that runs the overridable
 * InitializeAsync through CancellableCommand and reports any failure to Crashes instead of letting
 * it escape.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.ComponentModel;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using Microsoft.Maui.Devices;
using Galrivan.ObbeZo.App.Implementation.Services;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Controls;

namespace Galrivan.ObbeZo.App.Implementation.ViewModels;

[ExcludeFromCodeCoverage]
public abstract class BasePageViewModel : BaseViewModel
{
    private const double PortraitCardRatio = 1.6;
    private const double LandscapeCardRatio = 0.62;
    private const int DefaultScreenMargin = 20;
    private const int TimesTwo = 2;

    /// <summary>
    /// Pixel width divided by density gives device-independent units. For example, 1080 pixels at
    /// density 3 gives 360, and removing the 20-unit margin on both sides leaves 320, so a portrait
    /// card is 512 high and a landscape card is 198.4 high.
    /// </summary>
    public double ScreenWidth => DeviceDisplay.MainDisplayInfo.Width / DeviceDisplay.MainDisplayInfo.Density;
    public double ScreenWidthExcludingMargins => ScreenWidth - DefaultScreenMargin * TimesTwo;
    public double PortraitCardHeight => ScreenWidthExcludingMargins * PortraitCardRatio;
    public double LandscapeCardHeight => ScreenWidthExcludingMargins * LandscapeCardRatio;

    public IAnalyticsService AnalyticsService { get; }

    protected BasePageViewModel(IAnalyticsService analyticsService)
    {
        AnalyticsService = analyticsService ?? throw new ArgumentNullException(nameof(analyticsService));

        OnAppearingCommandAsync = new CancellableCommand(
            async _ => { await TriggerInitializeAsync(); });
    }

    public CancellableCommand OnAppearingCommandAsync { get; }

    private async Task TriggerInitializeAsync()
    {
        await OnAppearingCommandAsync.RunOnBackGroundThread(InitializeAsync,
            ex => Crashes.TrackError(ex));
    }

    public virtual Task InitializeAsync(CancellationToken token)
    {
        return Task.FromResult(true);
    }
}
