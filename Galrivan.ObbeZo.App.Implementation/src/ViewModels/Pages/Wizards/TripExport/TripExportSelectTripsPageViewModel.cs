/*
 * Presents the trips of a TripSelectionDto as date-labelled groups of selectable rows for export.
 * It keeps the selection count, the select-all checkbox, the continue button and the accessibility
 * labels in step with those rows. Initialize must run first, because it builds Trips, selects
 * every row and creates both commands. Each row gets OnSelectionChange as its callback, which
 * recounts the selection, and the count's setter then refreshes the button and counter labels.
 * Callers read the outcome through GetExcludedTripIds and GetSelectedTotalFare.
 */
using System.Collections.ObjectModel;
using System.Globalization;
using System.Windows.Input;
using Galrivan.ObbeZo.App.Content;
using Galrivan.ObbeZo.App.Implementation.Api;
using Galrivan.ObbeZo.App.Implementation.Extensions;
using Galrivan.ObbeZo.App.Implementation.Model;
using Galrivan.ObbeZo.App.Implementation.Model.Currency;
using Galrivan.ObbeZo.App.Implementation.Services;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Controls;

namespace Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.TripExport;

public class TripExportSelectTripsPageViewModel : TripExportNoTripsPageViewModel
{
    private readonly ITimeService _timeService;

    #region Bindable properties

    private ObservableCollection<TripSummaryViewGroup> _trips;

    public ObservableCollection<TripSummaryViewGroup> Trips
    {
        get => _trips;
        private set => SetProperty(ref _trips, value);
    }

    private int _tripsCount;

    public int TripsCount
    {
        get => _tripsCount;
        set => SetProperty(ref _tripsCount, value);
    }

    private int _selectedTripsCount;

    public int SelectedTripsCount
    {
        get => _selectedTripsCount;
        // SelectedTripsCountChange is handed to SetProperty as the follow-up action, so the button
        // and counter labels are rebuilt from the new count.
        set => SetProperty(ref _selectedTripsCount, value, SelectedTripsCountChange);
    }

    private bool _isAllSelected;

    public bool IsAllSelected
    {
        get => _isAllSelected;
        // Routed through SetIsAllSelected, so assigning the current value does nothing, while a
        // real change selects or clears every row.
        set => SetIsAllSelected(value);
    }

    private bool _isContinueButtonEnabled;

    public bool IsContinueButtonEnabled
    {
        get => _isContinueButtonEnabled;
        set => SetProperty(ref _isContinueButtonEnabled, value);
    }

    public ICommand ContinueButtonCommand { get; set; }

    private string _continueButtonLabel;

    public string ContinueButtonLabel
    {
        get => _continueButtonLabel;
        set => SetProperty(ref _continueButtonLabel, value);
    }

    private bool _isEmpty;

    public bool IsEmpty
    {
        get => _isEmpty;
        set
        {
            SetProperty(ref _isEmpty, value, null);
            // FiltersVisible is derived from IsEmpty, so its change has to be raised here by hand.
            OnPropertyChanged(nameof(FiltersVisible));
        }
    }

    private string _selectAllCheckboxAccessibilityLabel;

    public string SelectAllCheckboxAccessibilityLabel
    {
        get => _selectAllCheckboxAccessibilityLabel;
        set => SetProperty(ref _selectAllCheckboxAccessibilityLabel, value);
    }
    
    private string _selectedTripsCounterAccessibilityLabel;

    public string SelectedTripsCounterAccessibilityLabel
    {
        get => _selectedTripsCounterAccessibilityLabel;
        set => SetProperty(ref _selectedTripsCounterAccessibilityLabel, value);
    }

    public Command OnSelectAllCommand { get; set; }
    
    public Command ToggleExpandFiltersCommand { get; set; }

    private bool _filtersExpanded;

    public bool FiltersExpanded
    {
        get => _filtersExpanded;
        set
        {
            SetProperty(ref _filtersExpanded, value);
            // Each of the four properties below is computed from FiltersExpanded and needs its own
            // notification.
            OnPropertyChanged(nameof(ExpandFilterImageSource));
            OnPropertyChanged(nameof(FiltersVisible));
            OnPropertyChanged(nameof(ExpandFilterAccessibilityLabel));
            OnPropertyChanged(nameof(OnExpandFilterAccessibilityLabel));
        }
    }
    
    public string ExpandFilterImageSource => FiltersExpanded
        ? "chevron_up_outline_bold.png"
        : "chevron_down_outline_bold.png";

    /// <summary>
    /// Filters stay visible while the list is empty even when collapsed: zero trips with
    /// FiltersExpanded false still gives true.
    /// </summary>
    public bool FiltersVisible => FiltersExpanded || IsEmpty;

    public string ExpandFilterAccessibilityLabel => FiltersExpanded
        ? AppResources.TripExportSelectTripsPage_ShowFiltersCollapse_AccessiblityLabel
        : AppResources.TripExportSelectTripsPage_ShowFiltersExpand_AccessiblityLabel;

    public string OnExpandFilterAccessibilityLabel => FiltersExpanded
        ? AppResources.TripExportSelectTripsPage_FiltersExpanded_AccessiblityLabel
        : AppResources.TripExportSelectTripsPage_FiltersCollapsed_AccessiblityLabel;

    #endregion Bindable properties

    #region Non-Bindable properties

    /// <summary>
    /// Set only by Initialize and never used for filtering inside this class.
    /// </summary>
    public DateTime FilterFrom { get; private set; }

    public DateTime FilterTo { get; private set; }

    #endregion Non-Bindable properties

    public TripExportSelectTripsPageViewModel(ITimeService timeService, IAnalyticsService analyticsService)
        : base(analyticsService, timeService)
    {
        _timeService = timeService;
    }

    public void Initialize(DateTime filterFrom, DateTime filterTo, TripSelectionDto tripSelection)
    {
        base.Initialize(filterFrom, filterTo, tripSelection);
        FilterFrom = filterFrom;
        FilterTo = filterTo;

        // Groups trips by the label from GetTripGroupLabel and wraps each one through Map. Trips
        // must exist before ExecuteSelectAll, which iterates it.
        Trips = new ObservableCollection<TripSummaryViewGroup>(
            tripSelection.Trips
                .ToNamedGroupList(GetTripGroupLabel, Map)
                .Select(TripSummaryViewGroup.Convert)
                .ToList()
        );

        // Counts individual trips, not groups, and OnSelectionChange compares against this total.
        TripsCount = tripSelection.Trips.Count;
        IsEmpty = TripsCount == 0;

        // The page starts with every trip selected and the select-all box checked.
        ExecuteSelectAll(true);

        OnSelectAllCommand = new Command(() => IsAllSelected = !IsAllSelected);
        ToggleExpandFiltersCommand = new Command(() => FiltersExpanded = !FiltersExpanded);
    }

    private string GetTripGroupLabel(CroTrip trip)
    {
        // The cast requires each trip's Trip to be an AnonymousTrip, or it throws
        // InvalidCastException. A null or empty check-in label falls back to the check-out
        // timestamp.
        var tripGroupLabel = _timeService.GetDateTimeLabel(((AnonymousTrip)trip.Trip).CheckInTimestamp, AppResources.DateFormat);
        if (string.IsNullOrEmpty(tripGroupLabel))
            tripGroupLabel = _timeService.GetDateTimeLabel(((AnonymousTrip)trip.Trip).CheckOutTimestamp, AppResources.DateFormat);
        return tripGroupLabel;
    }

    private TripSummaryViewModel Map(CroTrip trip)
    {
        // Passes OnSelectionChange into every row so that selection edits feed back into the
        // counters.
        return new TripSummaryViewModel(_timeService).InitializeForOverview(trip, false, OnSelectionChange);
    }

    private void SelectedTripsCountChange()
    {
        SelectedTripsCounterAccessibilityLabel = string.Format(CultureInfo.CurrentUICulture, AppResources.TripExportSelectTripsPage_SelectedTripsCounterAccessibilityLabel, SelectedTripsCount, TripsCount);
        // For example, a count of 0 disables the button with the disabled label, 1 uses the
        // singular format, and 3 fills the plural format with 3.
        if (SelectedTripsCount == 0)
        {
            IsContinueButtonEnabled = false;
            ContinueButtonLabel = AppResources.TripExportSelectTripsPage_ContinueButtonLabel_Disabled;
        }
        else
        {
            IsContinueButtonEnabled = true;
            ContinueButtonLabel = SelectedTripsCount == 1
                ? string.Format(CultureInfo.CurrentUICulture, AppResources.TripExportSelectTripsPage_ContinueButtonLabelSingular, SelectedTripsCount)
                : string.Format(CultureInfo.CurrentUICulture, AppResources.TripExportSelectTripsPage_ContinueButtonLabel, SelectedTripsCount);
        }
    }


    public void SetIsAllSelected(bool value)
    {
        if (IsAllSelected != value)
        {
            ExecuteSelectAll(value);
        }
    }

    public void ExecuteSelectAll(bool value)
    {
        // Writes the backing field under IsAllSelected's name rather than through the setter,
        // which would call SetIsAllSelected and come back here.
        SetProperty(ref _isAllSelected, value, null, nameof(IsAllSelected));
        SelectAllCheckboxAccessibilityLabel = value ? AppResources.TripExportSelectTripsPage_SelectAllCheckboxChecked_AccessibilityLabel : AppResources.TripExportSelectTripsPage_SelectAllCheckboxUnchecked_AccessibilityLabel;
        // Throws if Trips is still null, so this needs Initialize to have run.
        foreach (var group in Trips)
        {
            foreach (var trip in group)
            {
                trip.IsSelected = value;
            }
        }
    }

    public void OnSelectionChange()
    {
        // Counts selected rows across all groups. With 2 of 3 selected the count is 2 and
        // select-all unchecks, while 3 of 3 checks it without touching the rows.
        SelectedTripsCount = Trips.Sum(summary => summary.Count(trip => trip.IsSelected));
        SetProperty(ref _isAllSelected, SelectedTripsCount == TripsCount, null, nameof(IsAllSelected));
        SelectAllCheckboxAccessibilityLabel = _isAllSelected ? AppResources.TripExportSelectTripsPage_SelectAllCheckboxChecked_AccessibilityLabel : AppResources.TripExportSelectTripsPage_SelectAllCheckboxUnchecked_AccessibilityLabel;
    }

    public IList<long> GetExcludedTripIds()
    {
        var allTrips = Trips.SelectMany(group => group);
        var selectedTrips = allTrips.Where(trip => trip.IsSelected).ToList();
        // Returns the ids of unselected rows: for ids 1, 2 and 3 with only 2 selected, it yields 1
        // and 3. Except also drops duplicate rows from the result.
        return allTrips.Except(selectedTrips).Select(trip => trip.Id).ToList();
    }

    public decimal GetSelectedTotalFare()
    {
        // Adds up Fare over the selected rows only, giving 0 when none are selected.
        return Trips.SelectMany(group => group).Where(trip => trip.IsSelected).Sum(t => t.Fare);
    }
}
