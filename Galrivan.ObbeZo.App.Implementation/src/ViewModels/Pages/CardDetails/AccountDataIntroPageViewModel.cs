using System.Diagnostics.CodeAnalysis;
using System.Windows.Input;
using Galrivan.ObbeZo.App.Content;
using Galrivan.ObbeZo.App.Implementation.Api;
using Galrivan.ObbeZo.App.Implementation.Model;
using Galrivan.ObbeZo.App.Implementation.Services;

namespace Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.CardDetails;

/// <summary>
///     Viewmodel for the intro page for adding additional account data. (Wizard page 3)
/// </summary>
public class AccountDataIntroPageViewModel : BasePageViewModel
{
    private readonly PersonalAccountDataUserInput _personalAccountDataUserInput;

    private readonly IBrowserActionService _browserActionService;

    public static Uri ReadMoreUrl { get; private set; }

    public ICommand NextPageCommand { get; set; }

    public ICommand ReadMoreCommand { get; set; }


    public AccountDataIntroPageViewModel(PersonalAccountDataUserInput personalAccountDataUserInput,
        IBrowserActionService browserActionService,
        IAnalyticsService analyticsService,
        ObbeZoApiConfiguration configuration) : base(analyticsService)
    {
        // it's OK to concatinate a string here as if there would e any missing detaisl the app won't even run.
        AccountDataIntroPageViewModel.ReadMoreUrl =
            new Uri(configuration.ApiOptions.WebBaseUrl + AppResources.Wizard_CardDetails_AccountDataIntroPage_ReadMoreUrl);

        _personalAccountDataUserInput = personalAccountDataUserInput;
        _browserActionService = browserActionService;
    }

    /// <summary>
    ///     Initializes the page by clearing user inputs.
    /// </summary>
    public void Initialize(Guid xtat)
    {
        _personalAccountDataUserInput.Xtat = xtat;

        ReadMoreCommand = new Command(async () =>
            {
                await _browserActionService.StartActionInBrowser(ReadMoreUrl);
            }
        );
    }
}
