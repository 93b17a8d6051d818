/*
 * Holds one notice for display: its title, the read-link text and URL, a formatted last-modified
 * line, and highlight view models built from the notice. All of these values are computed once in
 * the constructor. The class raises no property-change events. BrowseCommand runs BrowseAsync,
 * which logs the link text and opens the URL in the browser service when a URL is set.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Maui.Controls;
using Galrivan.ObbeZo.App.Content;
using Galrivan.ObbeZo.App.Implementation.Model;
using Galrivan.ObbeZo.App.Implementation.Services;

namespace Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.Notices
{
    public class NoticeWithHighlightsViewModel
    {
        private readonly IAnalyticsService _analyticsService;
        private readonly IBrowserService _browserService;

        public string PageTitle { get; set; }
        public Uri? Url { get; set; }
        public string ReadText { get; set; }
        public ObservableCollection<HighlightViewModel> Highlights { get; private set; } = new();

        public string LastModified { get; set; }

        /// <summary>
        /// Computed on each read from the current contents of the Highlights collection.
        /// </summary>
        public bool HighlightsPresent => Highlights.Any();

        public Model.UserAppConfig.NoticeWithHighlights Notice { get; }

        public Command BrowseCommand { get; }

        public NoticeWithHighlightsViewModel(
            IAnalyticsService analyticsService,
            IBrowserService browserService,
            ITimeService timeService,
            string title,
            string readText,
            Uri url,
            Model.UserAppConfig.NoticeWithHighlights notice)
        {
            _analyticsService = analyticsService;
            _browserService = browserService;

            PageTitle = title;
            Url = url;
            ReadText = readText;
            Notice = notice;
            // The date is converted to local time and formatted with the resource pattern in the
            // current UI culture. If ToLocalTime returns null, the null-conditional call yields
            // null, and string.Format puts an empty string in the placeholder.
            LastModified = string.Format(
                System.Globalization.CultureInfo.InvariantCulture,
                AppResources.NoticesPage_LastModified,
                timeService.ToLocalTime(notice.LastModified)?.ToString(
                    AppResources.NoticesPage_LastModified_DateFormat,
                    System.Globalization.CultureInfo.CurrentUICulture));

            // When the notice has no highlights, the collection stays empty and HighlightsPresent
            // is false.
            if(notice.Highlights != null)
            {
                foreach (var highlight in notice.Highlights)
                {
                    Highlights.Add(new HighlightViewModel(highlight));
                }
            }

            BrowseCommand = new Command(async () => await BrowseAsync().ConfigureAwait(false));
        }

        public async Task BrowseAsync()
        {
            // With no URL, nothing is logged and no browser is opened.
            if (Url != null)
            {
                _analyticsService.LogLinkOpened(ReadText);
                await _browserService.OpenInPreferredBrowserAsync(Url).ConfigureAwait(false);
            }
        }
    }
}
