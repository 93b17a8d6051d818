/*
 * Drives the period step of a trip export wizard. The user picks one of three mutually exclusive
 * period modes: a month, a seven-day week, or an exact from/to range. Each mode writes
 * SelectedFromDate and SelectedToDate. The user also sets filters for payment cards, transport
 * types and zero-amount trips. Initialize must run before the page is used, because it resets the
 * dates, builds the card and transport lists and creates most commands. LoadTripsForExportAsync
 * clamps the period to the retention window, sends the unselected cards and transport types to the
 * trip export service, then runs one of two navigation commands, which are not assigned in this
 * class, depending on whether any trips came back.
 */
using System.Globalization;
using System.Windows.Input;
using Microsoft.Maui.Devices;
using Galrivan.ObbeZo.App.Content;
using Galrivan.ObbeZo.App.Implementation.Api;
using Galrivan.ObbeZo.App.Implementation.Business;
using Galrivan.ObbeZo.App.Implementation.Helpers;
using Galrivan.ObbeZo.App.Implementation.Services;
using Galrivan.ObbeZo.App.Implementation.Extensions;

namespace Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.TripExport;

public class TripExportSelectPeriodPageViewModel : BasePageViewModel
{
    /// <summary>
    /// Added to the week's start to make a seven-day inclusive range; a start on day 3 of a month
    /// ends on day 9.
    /// </summary>
    private const int DaysToEndOfWeek = 6;

    private readonly ITimeService _timeService;
    private readonly Business.ITripExport _tripExport;
    private readonly Business.ITransitAccounts _transitAccounts;
    /// <summary>
    /// Longest exact range, counted inclusively: OnDateChange adds MaxPeriodDays - 1, so a from
    /// date on day 1 of a month allows a to date up to day 31.
    /// </summary>
    private const int MaxPeriodDays = 31;
    /// <summary>
    /// How far back from today the pickers reach and how far EnsureDatesAreInTheCorrectTimeFrame
    /// lets the from date go.
    /// </summary>
    private const int MaxRetentionPeriodMonths = 18;

    /// <summary>
    /// The period actually sent for export; each period mode overwrites these two dates.
    /// </summary>
    private DateTime _selectedFromDate;
    private DateTime _selectedToDate;
    private bool _isExactPeriodSelected;
    private bool _isMonthYearPeriodSelected;
    private bool _isWeekPeriodSelected;
    private DateTime _monthYearDate;
    private DateTime _weekDate;
    private DateTime _exactFromDate;
    private DateTime _exactToDate;
    private DateTime _exactMinimumDateFrom;
    private DateTime _exactMaximumDateFrom;
    private DateTime _exactMinimumDateTo;
    private DateTime _exactMaximumDateTo;
    private bool _showError;
    private bool _isLoading;
    private bool _hasZeroAmountTripsExcluded;
    private string _includeZeroAmountTripsCheckboxAccessibilityLabel;
    private IList<TripExportSelectTokenViewModel> _paymentCards;
    private IList<TripExportSelectModalityViewModel> _transportOptions;
    private bool _travelPeriodsExpanded;

    /// <summary>
    /// Result of the last load: null after Initialize or after a failed load, possibly empty after
    /// a successful one.
    /// </summary>
    public ICollection<CroTrip> TripsForExport { get; private set; }

    public ICommand ContinueButtonCommand { get; set; }

    /// <summary>
    /// Not assigned here; LoadTripsForExportAsync calls Execute on these directly once trips are
    /// retrieved.
    /// </summary>
    public Command NavigateToSelectTripsPageCommand { get; set; }
    public Command NavigateToNoTripsPageCommand { get; set; }
    public Command ToggleHasZeroAmountTripsExcludedCommand { get; set; }
    public Command<TokenSummaryWithXtat> TokenCheckAreaTappedCommand { get; set; }
    public Command TokenCheckTappedCommand { get; set; }

    public Command<List<TransportType>> TransportCheckAreaTappedCommand { get; set; }
    public Command TransportCheckTappedCommand { get; set; }

    public Command ToggleExpandTravelPeriodCommand { get; set; }

    public DateTime SelectedFromDate
    {
        get => _selectedFromDate;
        private set => SetProperty(ref _selectedFromDate, value);
    }

    public DateTime SelectedToDate
    {
        get => _selectedToDate;
        private set => SetProperty(ref _selectedToDate, value);
    }

    /// <summary>
    /// Setting true clears the other two modes through their own setters. Setting false leaves them
    /// alone, so all three can be false, as after Initialize. IsPeriodSelected is computed, so its
    /// change is raised on every set.
    /// </summary>
    public bool IsExactPeriodSelected
    {
        get => _isExactPeriodSelected;
        set
        {
            SetProperty(ref _isExactPeriodSelected, value);

            if (value)
            {
                IsMonthYearPeriodSelected = false;
                IsWeekPeriodSelected = false;
            }

            OnPropertyChanged("IsPeriodSelected");
        }
    }

    public bool IsMonthYearPeriodSelected
    {
        get => _isMonthYearPeriodSelected;
        set
        {
            SetProperty(ref _isMonthYearPeriodSelected, value);

            if (value)
            {
                IsWeekPeriodSelected = false;
                IsExactPeriodSelected = false;
            }

            OnPropertyChanged("IsPeriodSelected");
        }
    }

    public bool IsWeekPeriodSelected
    {
        get => _isWeekPeriodSelected;
        set
        {
            SetProperty(ref _isWeekPeriodSelected, value);

            if (value)
            {
                IsExactPeriodSelected = false;
                IsMonthYearPeriodSelected = false;
            }

            OnPropertyChanged("IsPeriodSelected");
        }
    }

    /// <summary>
    /// The from date is the value as given. The to date is the last day of that month at midnight;
    /// for February of a leap year DaysInMonth returns 29.
    /// </summary>
    public DateTime MonthYearDate
    {
        get => _monthYearDate;
        set
        {
            SelectedFromDate = value;
            int daysInMonth = DateTime.DaysInMonth(value.Year, value.Month);
            SelectedToDate = new DateTime(new DateOnly(value.Year,value.Month, daysInMonth), TimeOnly.MinValue);
            SetProperty(ref _monthYearDate, value);
        }
    }

    /// <summary>
    /// The to date keeps the time of day of the value, unlike the month mode, which builds it at
    /// midnight.
    /// </summary>
    public DateTime WeekDate
    {
        get => _weekDate;
        set
        {
            SelectedFromDate = value;
            SelectedToDate = value.AddDays(DaysToEndOfWeek);
            SetProperty(ref _weekDate, value);
        }
    }

    /// <summary>
    /// OnDateChange is passed as the callback, so setting either exact date re-derives the to-date
    /// bounds and copies both exact dates into the selected period.
    /// </summary>
    public DateTime ExactFromDate
    {
        get => _exactFromDate;
        set => SetProperty(ref _exactFromDate, value, OnDateChange);
    }

    /// <summary>
    /// Computed from ExactFromDate, so it only refreshes in the view when UpdateAccessibilityLabels
    /// raises its change.
    /// </summary>
    public string ExactFromDateAccessibilityLabel
    {
        get
        {
            return string.Format(CultureInfo.CurrentUICulture, AppResources.TripExportSelectPeriodPage_FromDate_AccessibilityLabel,
                _timeService.GetDateTimeLabel(ExactFromDate, AppResources.MonthDateFormat, false));
        }
    }

    public DateTime ExactToDate
    {
        get => _exactToDate;
        set => SetProperty(ref _exactToDate, value, OnDateChange);
    }

    public string ExactToDateAccessibilityLabel
    {
        get
        {
            return string.Format(CultureInfo.CurrentUICulture, AppResources.TripExportSelectPeriodPage_ToDate_AccessibilityLabel,
                _timeService.GetDateTimeLabel(ExactToDate, AppResources.MonthDateFormat, false));
        }
    }

    public DateTime ExactMinimumDateFrom
    {
        get => _exactMinimumDateFrom;
        set => SetProperty(ref _exactMinimumDateFrom, value);
    }

    public DateTime ExactMaximumDateFrom
    {
        get => _exactMaximumDateFrom;
        set => SetProperty(ref _exactMaximumDateFrom, value);
    }

    public DateTime ExactMinimumDateTo
    {
        get => _exactMinimumDateTo;
        set => SetProperty(ref _exactMinimumDateTo, value);
    }

    public DateTime ExactMaximumDateTo
    {
        get => _exactMaximumDateTo;
        set => SetProperty(ref _exactMaximumDateTo, value);
    }

    public bool ShowError
    {
        get => _showError;
        set => SetProperty(ref _showError, value);
    }

    public bool IsLoading
    {
        get => _isLoading;
        set => SetProperty(ref _isLoading, value);
    }

    public bool IsPeriodSelected
    {
        get => IsExactPeriodSelected || IsWeekPeriodSelected || IsMonthYearPeriodSelected;
    }

    /// <summary>
    /// The label is built before the value is stored. True picks the "unchecked" include-checkbox
    /// label, so the spoken checkbox state is the inverse of this flag. The info text is then
    /// appended after a space.
    /// </summary>
    public bool HasZeroAmountTripsExcluded
    {
        get => _hasZeroAmountTripsExcluded;
        set
        {
            var label = value
                ? AppResources.TripExportSelectPeriodPage_IncludeZeroAmountTripsCheckboxUnchecked_AccessibilityLabel
                : AppResources.TripExportSelectPeriodPage_IncludeZeroAmountTripsCheckboxChecked_AccessibilityLabel;

            IncludeZeroAmountTripsCheckboxAccessibilityLabel =
                label + " " + AppResources.TripExportSelectPeriodPage_HasZeroAmountTripsExcludedInfo;

            SetProperty(ref _hasZeroAmountTripsExcluded, value);
        }
    }

    public string IncludeZeroAmountTripsCheckboxAccessibilityLabel
    {
        get => _includeZeroAmountTripsCheckboxAccessibilityLabel;
        set => SetProperty(ref _includeZeroAmountTripsCheckboxAccessibilityLabel, value);
    }

    public IList<TripExportSelectTokenViewModel> PaymentCards
    {
        get => _paymentCards;
        private set => SetProperty(ref _paymentCards, value);
    }

    /// <summary>
    /// Counted over the whole list on each read; the token and transport handlers use it to keep at
    /// least one item selected.
    /// </summary>
    public bool OnlyOnePaymentCardSelected
    {
        get => PaymentCards.Count(p => p.IsSelected) == 1;
    }

    public bool OnlyOneTransportOptionSelected
    {
        get => TransportOptions.Count(t => t.IsSelected) == 1;
    }

    public IList<TripExportSelectModalityViewModel> TransportOptions
    {
        get => _transportOptions;
        private set => SetProperty(ref _transportOptions, value);
    }

    public bool TravelPeriodsExpanded
    {
        // On Android this always reads true whatever the field holds, so the toggle command only
        // changes the stored field there.
        get => DeviceInfo.Current.Platform == DevicePlatform.Android || _travelPeriodsExpanded;
        set => SetProperty(ref _travelPeriodsExpanded, value);
    }

    /// <summary>
    /// Window of the last 18 months up to today's date. The same bounds clamp the selected period
    /// before loading.
    /// </summary>
    public DateTime MinimumMonthOrYearPickerDate => _timeService.Now.Date.AddMonths(-MaxRetentionPeriodMonths);
    public DateTime MaximumMonthOrYearPickerDate => _timeService.Now.Date;

    public TripExportSelectPeriodPageViewModel(ITimeService timeService, Business.ITripExport tripExport,
        IAnalyticsService analyticsService, Business.ITransitAccounts transitAccounts)
        : base(analyticsService)
    {
        _timeService = timeService;
        _tripExport = tripExport;
        _transitAccounts = transitAccounts;
    }

    /// <summary>
    /// The exact dates are written to their backing fields, so OnDateChange and change
    /// notifications do not fire before the picker bounds below are set.
    /// </summary>
    public void Initialize()
    {
        _exactFromDate = _timeService.Now.Date;
        _exactToDate = _timeService.Now.Date;
        ExactMaximumDateFrom = _timeService.Now.Date;
        ExactMaximumDateTo = _timeService.Now.Date;
        ExactMinimumDateFrom = _timeService.Now.Date.AddMonths(-MaxRetentionPeriodMonths);
        ExactMinimumDateTo = _timeService.Now.Date;
        ShowError = false;
        IsLoading = false;
        IsWeekPeriodSelected = false;
        IsExactPeriodSelected = false;
        IsMonthYearPeriodSelected = false;
        TripsForExport = null;
        // Goes through the setter so the checkbox accessibility label is built as well.
        HasZeroAmountTripsExcluded = true;
        // Each wrapped card starts selected, because the token view model's constructor sets
        // IsSelected.
        PaymentCards = _transitAccounts.PaymentCards.Select(t => new TripExportSelectTokenViewModel(t)).ToList();
        TransportOptions = InitializeTransportOptions();
        TokenCheckAreaTappedCommand = new Command<TokenSummaryWithXtat>(TokenCheckAreaTapped);
        TokenCheckTappedCommand = new Command(UpdateOnlyOnePaymentCardSelected);
        TransportCheckAreaTappedCommand = new Command<List<TransportType>>(TransportCheckAreaTapped);
        TransportCheckTappedCommand = new Command(UpdateOnlyOneTransportOptionSelected);
        ToggleExpandTravelPeriodCommand = new Command(() => TravelPeriodsExpanded = !TravelPeriodsExpanded);
        ToggleHasZeroAmountTripsExcludedCommand = new Command(() => HasZeroAmountTripsExcluded = !HasZeroAmountTripsExcluded);
        // These run after the lists exist, so the labels and each item's DeselectDisabled match
        // the initial all-selected state.
        UpdateAccessibilityLabels();
        UpdateOnlyOnePaymentCardSelected();
        UpdateOnlyOneTransportOptionSelected();
    }

    /// <summary>
    /// Both train types form one option. TransportCheckAreaTapped finds options with SequenceEqual,
    /// so a tapped list must hold the same types in the same order.
    /// </summary>
    private static List<TripExportSelectModalityViewModel> InitializeTransportOptions()
    {
        return
        [
            new ([TransportType.Metro]),
            new ([TransportType.Train, TransportType.TrainFaresZoneCoupled]),
            new ([TransportType.Tram]),
            new ([TransportType.Bus]),
            new ([TransportType.Ferry]),
        ];
    }

    /// <summary>
    /// The to-date maximum is the from date plus 30 days, capped at today. A from date 20 days ago
    /// gives today; one 60 days ago gives the from date plus 30. When the new from date is above
    /// the current maximum, the maximum is raised first; otherwise the minimum is set first. Either
    /// way the minimum is never set above the maximum the picker already holds. ExactToDate itself
    /// is not moved into the new range here.
    /// </summary>
    private void OnDateChange()
    {
        var fromDate = ExactFromDate;
        var toDate = ExactFromDate.AddDays(MaxPeriodDays - 1) > _timeService.Now.Date
            ? _timeService.Now.Date
            : ExactFromDate.AddDays(MaxPeriodDays - 1);

        if (fromDate > ExactMaximumDateTo)
        {
            ExactMaximumDateTo = toDate;
            ExactMinimumDateTo = fromDate;
        }
        else
        {
            ExactMinimumDateTo = fromDate;
            ExactMaximumDateTo = toDate;
        }

        SelectedFromDate = ExactFromDate;
        SelectedToDate = ExactToDate;
        UpdateAccessibilityLabels();
    }

    private void UpdateAccessibilityLabels()
    {
        OnPropertyChanged("ExactFromDateAccessibilityLabel");
        OnPropertyChanged("ExactToDateAccessibilityLabel");
    }

    /// <summary>
    /// The tap is ignored when the token is not in the list, or when it would deselect the only
    /// selected card. This keeps at least one card selected.
    /// </summary>
    private void TokenCheckAreaTapped(TokenSummaryWithXtat token)
    {
        var paymentCard = PaymentCards.FirstOrDefault(p => p.Token == token);
        if (paymentCard == null || (OnlyOnePaymentCardSelected && paymentCard.IsSelected))
            return;
        
        paymentCard.IsSelected = !paymentCard.IsSelected;
        UpdateOnlyOnePaymentCardSelected();
    }

    /// <summary>
    /// Options are matched by list contents rather than reference. As with cards, the last selected
    /// option cannot be deselected.
    /// </summary>
    private void TransportCheckAreaTapped(List<TransportType> transport)
    {
        var transportOption = TransportOptions.FirstOrDefault(t => t.TransportTypes.SequenceEqual(transport));
        if (transportOption == null || (OnlyOneTransportOptionSelected && transportOption.IsSelected))
            return;
        
        transportOption.IsSelected = !transportOption.IsSelected;
        UpdateOnlyOneTransportOptionSelected();
    }

    /// <summary>
    /// Every card gets the same flag; the card combines it with its own IsSelected, so only the
    /// single remaining selected card shows as disabled.
    /// </summary>
    private void UpdateOnlyOnePaymentCardSelected()
    {
        OnPropertyChanged("OnlyOnePaymentCardSelected");
        PaymentCards.ForEach(pc => pc.DeselectDisabled = OnlyOnePaymentCardSelected);
    }

    private void UpdateOnlyOneTransportOptionSelected()
    {
        OnPropertyChanged("OnlyOneTransportOptionSelected");
        TransportOptions.ForEach(to => to.DeselectDisabled = OnlyOneTransportOptionSelected);
    }

    /// <summary>
    /// IsLoading guards against a second run while one is in flight. The period is clamped before
    /// the request is built.
    /// </summary>
    public async Task LoadTripsForExportAsync()
    {
        if (IsLoading)
            return;

        EnsureDatesAreInTheCorrectTimeFrame();

        try
        {
            IsLoading = true;
            ShowError = false;

            // The lists sent are the deselected items: the Xtat of each unselected card, and the
            // unselected transport types.
            var paymentCards = PaymentCards.Where(p => !p.IsSelected).Select(p => p.Token.Xtat).ToList();
            var transportTypes = TripExportSelectModalityViewModel.Unselected(TransportOptions);

            // ConfigureAwait(false) lets the rest of the method, including the navigation commands
            // and resetting IsLoading, continue off the captured context.
            var trips = await _tripExport.RetrieveTripsForExportV2Async(SelectedFromDate, SelectedToDate, HasZeroAmountTripsExcluded,
                paymentCards, transportTypes).ConfigureAwait(false);

            TripsForExport = trips;

            // An empty result goes to the no-trips page; the early return still runs the finally
            // block.
            if (TripsForExport.Count == 0)
            {
                NavigateToNoTripsPageCommand.Execute(null);
                return;
            }

            NavigateToSelectTripsPageCommand.Execute(null);
        }
        catch (Exception)
        {
            ShowError = true;
            TripsForExport = null;
        }
        finally
        {
            IsLoading = false;
        }
    }

    /// <summary>
    /// Raises the from date to the retention minimum and lowers the to date to today. A week
    /// starting three days ago would end three days ahead and is cut back to today. The two dates
    /// are not checked against each other.
    /// </summary>
    private void EnsureDatesAreInTheCorrectTimeFrame()
    {
        if (SelectedFromDate < MinimumMonthOrYearPickerDate) SelectedFromDate = MinimumMonthOrYearPickerDate;
        if (SelectedToDate > MaximumMonthOrYearPickerDate) SelectedToDate = MaximumMonthOrYearPickerDate;
    }
}
