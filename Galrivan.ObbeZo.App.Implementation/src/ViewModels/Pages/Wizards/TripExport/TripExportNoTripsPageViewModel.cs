/*
 * Builds the text for the trip export page shown when the chosen filters match no trips,
 * describing the period, cards and transport types that were filtered on. Initialize reads the
 * caller's TripSelectionDto once and fills the bindable properties, and SetProperty raises a
 * change notification for each label so the bound page updates. The two commands are public
 * settable properties that are not assigned in this class.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using Galrivan.ObbeZo.App.Implementation.Model;
using Galrivan.ObbeZo.App.Implementation.Services;
using Galrivan.ObbeZo.App.Content;
using Galrivan.ObbeZo.App.Implementation.Api;
using Galrivan.ObbeZo.App.Implementation.Extensions;
using ObservableObject = CommunityToolkit.Mvvm.ComponentModel.ObservableObject;

namespace Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.TripExport;

public class TripExportNoTripsPageViewModel : BasePageViewModel
{
    private readonly ITimeService _timeService;

    public Command CancelButtonCommand { get; set; }

    public Command EditFiltersCommand { get; set; }

    private string _periodFilterLabel;

    public string PeriodFilterLabel
    {
        get => _periodFilterLabel;
        set => SetProperty(ref _periodFilterLabel, value);
    }

    private string _periodFilterAccessibilityLabel;

    public string PeriodFilterAccessibilityLabel
    {
        get => _periodFilterAccessibilityLabel;
        set => SetProperty(ref _periodFilterAccessibilityLabel, value);
    }

    private string _cardFilterAccessibilityLabel;

    public string CardFilterAccessibilityLabel
    {
        get => _cardFilterAccessibilityLabel;
        set => SetProperty(ref _cardFilterAccessibilityLabel, value);
    }

    private bool _allCardsSelected;

    public bool AllCardsSelected
    {
        get => _allCardsSelected;
        set => SetProperty(ref _allCardsSelected, value);
    }

    private IEnumerable<TripExportSelectTokenViewModel> _paymentCards;

    public IEnumerable<TripExportSelectTokenViewModel> SelectedPaymentCards
    {
        get => _paymentCards;
        set => SetProperty(ref _paymentCards, value);
    }

    private bool _allTransportOptionsSelected;

    public bool AllTransportOptionsSelected
    {
        get => _allTransportOptionsSelected;
        set => SetProperty(ref _allTransportOptionsSelected, value);
    }

    private string _selectedTransportOptions;

    public string SelectedTransportOptions
    {
        get => _selectedTransportOptions;
        set => SetProperty(ref _selectedTransportOptions, value);
    }

    public TripExportNoTripsPageViewModel(IAnalyticsService analyticsService, ITimeService timeService)
        : base(analyticsService)
    {
        _timeService = timeService;
    }

    public void Initialize(DateTime filterFrom, DateTime filterTo, TripSelectionDto tripSelection)
    {
        // All returns true on an empty token list, so having no tokens counts as all cards
        // selected.
        AllCardsSelected = tripSelection.Tokens.All(t => t.IsSelected);
        // Where is deferred, so this property holds a query over the tokens and each enumeration
        // reflects their IsSelected values at that moment, not at Initialize.
        SelectedPaymentCards = tripSelection.Tokens.Where(t => t.IsSelected);

        AllTransportOptionsSelected = tripSelection.TransportOptions.All(t => t.IsSelected);
        // The transport text is only built when at least one option is unticked; otherwise
        // SelectedTransportOptions keeps its earlier value.
        if (!AllTransportOptionsSelected)
        {
            var selectedTransportOptions = tripSelection.TransportOptions.Where(t => t.IsSelected).ToList();
            // One name is used as is; more names are joined by commas with the localized And word
            // before the last, e.g. selected Bus, Metro and Tram give "Bus, Metro", then the And
            // resource, then "Tram".
            SelectedTransportOptions = selectedTransportOptions.Count <= 1
                ? selectedTransportOptions.First().Name
                : $"{string.Join(", ", selectedTransportOptions.Take(selectedTransportOptions.Count - 1).Select(t => t.Name))} {AppResources.And} {selectedTransportOptions.Last().Name}";
            // Case is normalized over the whole joined string, so only its very first letter stays
            // upper case, including across the later names.
            SelectedTransportOptions = FirstCharToUpper(SelectedTransportOptions);
        }

        SetDateFilterLabels(filterFrom, filterTo);
        SetCardFilterLabel(tripSelection.Tokens);
    }

    /// <summary>
    /// Upper-cases the first character and lower-cases the rest, both with invariant rules; "tRAM
    /// AND BUS" becomes "Tram and bus".
    /// </summary>
    private static string FirstCharToUpper(string input) =>
        string.Concat(input[0].ToString(System.Globalization.CultureInfo.InvariantCulture).ToUpperInvariant(), input.ToLowerInvariant().AsSpan(1));

    /// <summary>
    /// When every token is selected a single all-cards label is used; otherwise the selected
    /// tokens' AccessibilityLabelNoSelect texts are listed in token order and placed into the card
    /// filter template.
    /// </summary>
    private void SetCardFilterLabel(IList<TripExportSelectTokenViewModel> tripSelectionTokens)
    {
        if (tripSelectionTokens.All(t => t.IsSelected))
        {
            CardFilterAccessibilityLabel = AppResources.TripExportSelectTripsPage_CardFilterAllCards_AccessibilityLabel;
            return;
        }

        var sb = new System.Text.StringBuilder();
        foreach (var token in tripSelectionTokens)
        {
            if (token.IsSelected)
            {
                sb.Append($"{token.AccessibilityLabelNoSelect}, ");
            }
        }

        // Drops the ", " left after the last appended token, e.g. "Card A, Card B, " becomes "Card
        // A, Card B".
        sb.Remove(sb.Length - 2, 2);

        CardFilterAccessibilityLabel =
            string.Format(System.Globalization.CultureInfo.CurrentUICulture, AppResources.TripExportSelectTripsPage_CardFilter_AccessibilityLabel, sb);
    }

    private void SetDateFilterLabels(DateTime filterFrom, DateTime filterTo)
    {
        string labelFrom;
        string labelTo;

        // The start label shrinks as more of the period is shared: different years give both full
        // short dates, the same year with different months gives the start in the same-year
        // format, and the same month gives only the start's day number, e.g. 3 to 17 March yields
        // "3" and the full short date of 17 March.
        if (filterFrom.Year != filterTo.Year)
        {
            labelFrom = _timeService.GetDateTimeLabel(filterFrom, AppResources.DateFormatShort);
            labelTo = _timeService.GetDateTimeLabel(filterTo, AppResources.DateFormatShort);
        }
        else if (filterFrom.Month != filterTo.Month)
        {
            labelFrom = _timeService.GetDateTimeLabel(filterFrom, AppResources.DateFormatShortSameYear);
            labelTo = _timeService.GetDateTimeLabel(filterTo, AppResources.DateFormatShort);
        }
        else
        {
            labelFrom = filterFrom.Day.ToString(System.Globalization.CultureInfo.CurrentUICulture);
            labelTo = _timeService.GetDateTimeLabel(filterTo, AppResources.DateFormatShort);
        }

        // The visible label and the accessibility label are formatted from the same two parts.
        PeriodFilterLabel = string.Format(System.Globalization.CultureInfo.CurrentUICulture, AppResources.TripExportSelectTripsPage_DateFilterLabel, labelFrom, labelTo);
        PeriodFilterAccessibilityLabel = string.Format(System.Globalization.CultureInfo.CurrentUICulture, AppResources.TripExportSelectTripsPage_DateFilter_AccessibilityLabel, labelFrom, labelTo);
    }
}
