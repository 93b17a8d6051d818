/*
 * Hosts the trips list: the constructor resolves TripsPageViewModel from the service provider,
 * wires its navigation commands to modal pages, sets it as the binding context and picks a
 * theme-specific Lottie empty-state animation. OnAppearing subscribes the selection and
 * header-resize handlers and OnDisappearing removes them, so they stay attached only while the
 * page is shown. Selecting a trip pushes its details page. Resizing the failure grid re-measures
 * the list header and scrolls back to the top.
 */
using System.Globalization;
using CommunityToolkit.Mvvm.Input;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Graphics;
using Microsoft.Extensions.DependencyInjection;
using SkiaSharp.Extended.UI.Controls;
using Galrivan.ObbeZo.App.Forms.DataTemplates;
using Galrivan.ObbeZo.App.Forms.Extensions;
using Galrivan.ObbeZo.App.Forms.Pages.Wizards.BindToken;
using Galrivan.ObbeZo.App.Forms.Pages.Wizards.Debt;
using Galrivan.ObbeZo.App.Forms.Pages.Wizards.TripExport;
using Galrivan.ObbeZo.App.Implementation.Extensions;
using Galrivan.ObbeZo.App.Implementation.Services;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Controls;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Patterns;
using Microsoft.Maui.Controls.Internals;

namespace Galrivan.ObbeZo.App.Forms.Pages;

[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
public partial class TripsPage : TabContentPage
{
    private readonly TripsPageViewModel _tripsPageViewModel;
    /// <summary>
    /// Divisor for AnimationMargin: one 5.5th of the screen height becomes a negative bottom
    /// margin.
    /// </summary>
    private const double MarginDivider = 5.5;

    /// <summary>
    /// Pixel height over density gives device-independent units. For example, 2400 px at density 3
    /// is 800 units, divided by 5.5 is about 145.45, so the bottom margin is about -145.45.
    /// </summary>
    public Thickness AnimationMargin =>
        new Thickness(0,
            0,
            0,
            DeviceDisplay.MainDisplayInfo.Height / DeviceDisplay.MainDisplayInfo.Density / MarginDivider * -1);

    public TripsPageViewModel TripsPageViewModel => _tripsPageViewModel;

    public TripsPage()
    {
        // Must run first, because CollectionViewComponent and BackgroundAnimation only exist after
        // the XAML is loaded.
        InitializeComponent();
        CollectionViewComponent.ItemTemplate = new TripItemDataTemplateSelector { TripItemTemplate = CreateTripSummaryItemTemplate(), TripSupplementItemTemplate = new DataTemplate(LoadTripSupplementTemplate) };

        _tripsPageViewModel = Startup.ServiceProvider
            .GetService<TripsPageViewModel>();

        // Starts loading payment cards as soon as the page is built, before it first appears.
        _tripsPageViewModel.RefreshPaymentCardsCommand.Execute(null);

        _tripsPageViewModel.AddCardCommand = new Command(async () => { await OpenAddCardPageAsync().ConfigureAwait(false); });

        _tripsPageViewModel.TripExportCommand = new AsyncRelayCommand(async () =>
        {
            // Pushes the export modal on the main thread, whatever thread the relay command runs
            // on.
            await MainThread.InvokeOnMainThreadAsync(async () => { await OpenDeclarationModalAsync(); });
        });

        _tripsPageViewModel.PaymentCardWithMessageViewModel.PaymentCardViewModel.AddClickedCommand =
            new Command(() => { BindPaymentCardTapped(null, EventArgs.Empty); });

        _tripsPageViewModel.PaymentCardWithMessageViewModel.PaymentCardMessageViewModel.BlockedInfoCommand =
            new Command(async () =>
            {
                await PushPageModalAsync(new BlockedPaymentCardDebtCausePage()).ConfigureAwait(false);
            });

        _tripsPageViewModel.PaymentCardWithMessageViewModel.PaymentCardMessageViewModel.BlockedActionCommand =
            new Command(async () =>
            {
                await PushPageModalAsync(new BlockedPaymentActionPage()).ConfigureAwait(false);
            });

        _tripsPageViewModel.PaymentCardWithMessageViewModel.PaymentCardMessageViewModel.BalanceToLowCommand =
            new Command(async () =>
        {
            await PushPageModalAsync(new ChangeBalancePage(ChangeBalanceMode.Recharge)).ConfigureAwait(false);
        });

        // Set after all commands are assigned, so bindings read the wired commands.
        BindingContext = _tripsPageViewModel;

        string theme = Startup.ServiceProvider.GetService<ITheme>().CurrentThemeResourceFriendlyName();

        // The friendly theme name is part of the file name, so each theme needs its own
        // travels_empty_state json asset.
        BackgroundAnimation.Source = new SKFileLottieImageSource
        {
            File = $"travels_empty_state_{theme}.json"
        };
    }

    protected override void OnAppearing()
    {
        base.OnAppearing();
        // Makes bindings to the page's TripsPageViewModel property re-read it each time the page
        // shows.
        OnPropertyChanged(nameof(TripsPageViewModel));

        // Subscribed here and removed in OnDisappearing, so each appearance adds the handler once.
        CollectionViewComponent.SelectionChanged += OpenTripDetails;
        FailedAndTryAgainGrid.SizeChanged += ResizeCollectionViewHeader;

        _tripsPageViewModel.ProcessCorrectedTrips();

        ResetScrollPosition();
    }

    protected override void OnDisappearing()
    {
        base.OnDisappearing();
        CollectionViewComponent.SelectionChanged -= OpenTripDetails;
        FailedAndTryAgainGrid.SizeChanged -= ResizeCollectionViewHeader;
    }

    /// <summary>
    /// async void because it is an event handler, so exceptions from the push are not returned to a
    /// caller.
    /// </summary>
    private async void OpenTripDetails(object sender, SelectionChangedEventArgs e)
    {
        if (!_tripsPageViewModel.CanNavigateToDetails)
        {
            return;
        }

        // Clearing the selection lets the same trip be tapped again. It also raises
        // SelectionChanged once more, with an empty selection, so FirstOrDefault gives null and
        // nothing is pushed.
        CollectionViewComponent.SelectedItem = null;

        if (e.CurrentSelection.FirstOrDefault() is TripSummaryViewModel tripSummaryViewModel &&
            tripSummaryViewModel.CanNavigateToDetails)
        {
            // Unsubscribes before the push so further selection changes cannot open a second
            // details page. OnAppearing subscribes again on return.
            CollectionViewComponent.SelectionChanged -= OpenTripDetails;

            await Navigation.PushAsync(
                    new TripDetailsPage(tripSummaryViewModel.Xbot, tripSummaryViewModel.Id.ToString(CultureInfo.CurrentCulture)))
                .ConfigureAwait(false);
        }
    }

    private async void BindPaymentCardTapped(object sender, EventArgs e)
    {
        await OpenAddCardPageAsync().ConfigureAwait(false);
    }

    private async Task OpenAddCardPageAsync()
    {
        await this.PushModalAsync(new CardsOverviewPage(), noAnimation: true).ConfigureAwait(false);
    }

    private async Task PushPageModalAsync(Page page)
    {
        // Modal pages pushed here get the ModalNavigationPage style from the resource dictionary.
        Style modalStyle = ResourceDictionaryHelper.GetResourceValue<Style>("ModalNavigationPage");

        await this.PushModalAsync(page, noAnimation: true, style: modalStyle).ConfigureAwait(false);
    }

    private async Task OpenDeclarationModalAsync()
    {
        Style modalStyle = ResourceDictionaryHelper.GetResourceValue<Style>("ModalNavigationPage");

        await this.PushModalAsync(new TripExportSelectPeriodPage(), noAnimation: true, style: modalStyle).ConfigureAwait(false);
    }

    private void ResetScrollPosition()
    {
        try
        {
            // Scrolls to item 0 with group index -1, aligned to the start, without animation.
            CollectionViewComponent.ScrollTo(0, -1, ScrollToPosition.Start, false);
        }
        catch (Exception)
        {
            // swallow exceptions, este método é invocado nos eventos OnAppearing e ResizeCollectionViewHeader
            // algumas vezes a collectionView não está pronta para ser alterada
        }
    }

    private void ResizeCollectionViewHeader(object sender, EventArgs e)
    {
        // Only a header that is a VisualElement can be re-measured. Other header types are left
        // alone.
        if (CollectionViewComponent.Header is VisualElement headerView)
        {
            // Forces the header to be measured again after the failure grid changes size, then
            // returns the list to the top.
            headerView.InvalidateMeasureNonVirtual(InvalidationTrigger.Undefined);

            ResetScrollPosition();
        }
    }
}
