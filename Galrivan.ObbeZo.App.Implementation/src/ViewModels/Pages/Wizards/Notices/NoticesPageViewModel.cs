/*
 * Shows a notice that the privacy policy or the terms have changed and, once the user moves on,
 * removes that pending update from the user's app config. Initialize takes a notice and an update
 * type and builds the notice view model from the matching resource texts and a document link made
 * from the configured web base URL. Next removes the update by its key and then runs CloseCommand,
 * which is assigned from outside.
 */
using System.Windows.Input;

using Galrivan.ObbeZo.App.Content;
using Galrivan.ObbeZo.App.Implementation.Api;
using Galrivan.ObbeZo.App.Implementation.Api.Anonymous;
using Galrivan.ObbeZo.App.Implementation.Model.UserAppConfig;
using Galrivan.ObbeZo.App.Implementation.Services;

namespace Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.Notices;

/// <summary>
/// Wraps one highlight string so it can be bound as an item in a list.
/// </summary>
public class HighlightViewModel
{
    public string Highlight { get; set; }

    public HighlightViewModel(string highlight)
    {
        Highlight = highlight;
    }
}

public class NoticesPageViewModel : BasePageViewModel
{
    private readonly ITimeService _timeService;
    private readonly IBrowserService _browserService;
    private readonly IUserAppConfigService _userAppConfigService;
    private NoticeWithHighlightsViewModel _noticeToShow;
    private readonly ObbeZoApiConfiguration _configuration;

    public NoticeWithHighlightsViewModel NoticeToShow
    {
        get => _noticeToShow;
        private set => SetProperty(ref _noticeToShow, value);
    }

    public Command NextCommand { get; }

    /// <summary>
    /// Assigned from outside; Next runs it with this view model as the parameter and skips it when
    /// it is null.
    /// </summary>
    public System.Windows.Input.ICommand CloseCommand { get; set; }

    public NoticesPageViewModel(
        ITimeService timeService,
        IBrowserService browserService,
        IAnalyticsService analyticsService,
        IUserAppConfigService userAppConfigService,
        ObbeZoApiConfiguration configuration)
        : base(analyticsService)
    {
        _timeService = timeService;
        _browserService = browserService;
        _userAppConfigService = userAppConfigService;
        _configuration = configuration;

        NextCommand = new Command(Next);
    }

    public void Initialize(NoticeWithHighlights notice, DocumentUpdateType type)
    {
        // Each link is plain string concatenation of the base URL and a resource path, and the Uri
        // constructor throws if the result is not a valid absolute URI.
        var baseUrl = _configuration.ApiOptions.WebBaseUrl;
        var pdfTermsOfService = new Uri(baseUrl + AppResources.TermsAndConditionsUrl);
        var pdfPrivacyPolicy = new Uri(baseUrl + AppResources.PrivacyPolicyUrl);

        // A null notice leaves NoticeToShow unchanged.
        if (notice is null)
        {
            return;
        }

        // Any other update type keeps the current NoticeToShow, which stays null if no notice was
        // shown before.
        NoticeToShow = type switch
        {
            DocumentUpdateType.PrivacyPolicy => new NoticeWithHighlightsViewModel(
                AnalyticsService,
                _browserService,
                _timeService,
                AppResources.NoticesPage_NewPrivacyPolicy,
                AppResources.NoticesPage_ReadNewPrivacyPolicy,
                pdfPrivacyPolicy,
                notice
            ),

            DocumentUpdateType.TermsAndConditions => new NoticeWithHighlightsViewModel(
                AnalyticsService,
                _browserService,
                _timeService,
                AppResources.NoticesPage_NewTermsOfService,
                AppResources.NoticesPage_ReadNewTermsAndConditions,
                pdfTermsOfService,
                notice
            ),
            _ => NoticeToShow
        };
    }

    private void Next()
    {
        // Only a notice that is a DocumentUpdate has a key to remove; any other notice just
        // closes.
        if (NoticeToShow.Notice is DocumentUpdate update)
        {
            _userAppConfigService.RemoveDocumentUpdatesItem(update.Key);
        }
        CloseCommand?.Execute(this);
    }
}
