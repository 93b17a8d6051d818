/*
 * Backs a searchable list of stops for the correction wizard and passes the chosen one to the
 * shared TripCorrectionCorrectPageViewModel. Initialize wraps each Stop in a LocalizedStop and
 * sorts by name; FilterStopsCommand then narrows that list as the user types, and SelectStop
 * writes the choice into the correct page's SelectedStop. The correct page must be initialized
 * first, since the placeholder comes from its SearchStop.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using Microsoft.Maui.Controls;
using Galrivan.ObbeZo.App.Content;
using Galrivan.ObbeZo.App.Implementation.Api;
using Galrivan.ObbeZo.App.Implementation.Extensions;
using Galrivan.ObbeZo.App.Implementation.Model;
using Galrivan.ObbeZo.App.Implementation.Services;

namespace Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.Correction
{
    public class TripCorrectionSelectStopPageViewModel : TripCorrectionBasePageViewModel
    {
        private const int MinimumQueryLength = 2;
        private readonly TripCorrectionCorrectPageViewModel _tripCorrectionCorrectPageViewModel;
        private List<LocalizedStop> _stopOptions;

        public override string PageTitle => AppResources.Wizard_Correction_TripCorrectionSelectStopPage_PageTitle;

        public string SearchPlaceholder { get; set; }

        public IList<LocalizedStop> FilteredStops { get; private set; }

        public ICommand FilterStopsCommand { get; set; }

        public TripCorrectionSelectStopPageViewModel(IAnalyticsService analyticsService, TripCorrectionCorrectPageViewModel tripCorrectionCorrectPageViewModel) : base(analyticsService)
        {
            _tripCorrectionCorrectPageViewModel = tripCorrectionCorrectPageViewModel;

            this.FilterStopsCommand = new Command<string>(FilterStops);
        }

        public void Initialize(IEnumerable<Stop> stops)
        {
            _stopOptions = stops.Select(stop => new LocalizedStop(stop)).OrderBy(s => s.Name).ToList();
            FilteredStops = _stopOptions;
            SearchPlaceholder = _tripCorrectionCorrectPageViewModel.SearchStop;
        }

        private void FilterStops(string query)
        {
            // Blank queries and ones under two characters show the full list; for example "a"
            // lists every stop, while "Ma" keeps only names containing "ma" after both sides are
            // lowercased with the current culture.
            if (string.IsNullOrWhiteSpace(query) || query.Length < MinimumQueryLength)
            {
                FilteredStops = _stopOptions;
            }
            else
            {
                FilteredStops = _stopOptions.Where(s => s.Name.ToLower(CultureInfo.CurrentCulture).Contains(query.ToLower(CultureInfo.CurrentCulture))).OrderBy(s => s.Name).ToList();
            }

            // FilteredStops has a plain setter, so the change is announced here.
            OnPropertyChanged(nameof(FilteredStops));
        }

        public void SelectStop(LocalizedStop stop)
        {
            _tripCorrectionCorrectPageViewModel.SelectedStop = stop;
        }
    }
}
