/*
 * Shows trips in a date range so the user can choose which ones to export, then moves on to the
 * export save page. The constructor resolves the view model from the service provider, initializes
 * it with the filter dates and the shared selection, wires its commands to navigation, and only
 * then sets the binding context. Continuing writes the excluded trip IDs into the shared selection
 * object before pushing the save page.
 */
using System.Diagnostics.CodeAnalysis;
using CommunityToolkit.Mvvm.Input;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.Layouts;
using Galrivan.ObbeZo.App.Forms.Pages.BasePages;
using Galrivan.ObbeZo.App.Implementation.Helpers;
using Galrivan.ObbeZo.App.Implementation.Model;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.TripExport;
using Galrivan.ObbeZo.App.Shared.Extensions;
using Galrivan.ObbeZo.DesignSystem.Forms.Components.Layouts;

namespace Galrivan.ObbeZo.App.Forms.Pages.Wizards.TripExport;

[ExcludeFromCodeCoverage]
public partial class TripExportSelectTripsPage : BaseContentPage
{
    /// <summary>
    /// Same selection instance the save page receives, so the excluded IDs written here reach that
    /// page.
    /// </summary>
    private readonly TripSelectionDto _tripSelection;

    public static readonly BindableProperty ViewModelProperty = BindableProperty.Create(
        nameof(ViewModel),
        typeof(TripExportSelectTripsPageViewModel),
        typeof(TripExportSelectTripsPage),
        default(TripExportSelectTripsPageViewModel));

    public TripExportSelectTripsPageViewModel ViewModel
    {
        get => (TripExportSelectTripsPageViewModel)GetValue(ViewModelProperty);
        set => SetValue(ViewModelProperty, value);
    }

    public TripExportSelectTripsPage(DateTime filterFrom, DateTime filterTo, TripSelectionDto tripSelection)
    {
        InitializeComponent();
        _tripSelection = tripSelection;
        // The view model must be registered with the service provider, because Initialize is
        // called on the result at once.
        ViewModel = Startup.ServiceProvider.GetService<TripExportSelectTripsPageViewModel>();
        ViewModel.Initialize(filterFrom, filterTo, tripSelection);
        
        // Cancel pops the modal stack and closes the wizard, while edit filters pops only this
        // page.
        ViewModel.CancelButtonCommand = new Command(async void () => await Navigation.PopModalSafeAsync().ConfigureAwait(false));
        ViewModel.EditFiltersCommand = new Command(async void () => await Navigation.PopAsync().ConfigureAwait(false));
        ViewModel.ContinueButtonCommand = new AsyncRelayCommand(async () => await NavigateToTripExportSavePage());

        // Assigned after the commands so bindings see them already set.
        BindingContext = ViewModel;
    }

    private async Task NavigateToTripExportSavePage()
    {
        // Update excluded trip IDs before navigating
        _tripSelection.ExcludedTripIds = ViewModel.GetExcludedTripIds();
        // Count and fare are read at tap time, so they reflect the selection when the user
        // continues.
        await Navigation.PushAsync(
            new TripExportSavePage(
                ViewModel.FilterFrom,
                ViewModel.FilterTo,
                ViewModel.SelectedTripsCount,
                ViewModel.GetSelectedTotalFare(),
                _tripSelection)).ConfigureAwait(false);
    }

    private void TapGestureRecognizer_OnTapped(object sender, TappedEventArgs e)
    {
        // Forces the scroll view to re-measure so its layout picks up any size change from the
        // tap.
        TripsScrollView.InvalidateMeasure();
        ObbeZoSemanticScreenReader.AnnounceWithDelay(ViewModel.OnExpandFilterAccessibilityLabel);
    }
}
