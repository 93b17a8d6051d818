using System.Windows.Input;
using Galrivan.ObbeZo.App.Implementation.Services;

namespace Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.TripExport;

/// <summary>
/// Confirms that the trip overview was sent, naming the e-mail address it went to.
/// </summary>
public class TripExportCompletePageViewModel : BasePageViewModel
{
    private string _emailText;

    public TripExportCompletePageViewModel(IAnalyticsService analyticsService) : base(analyticsService)
    {
    }

    public ICommand ContinueButtonCommand { get; set; }

    public string EmailText
    {
        get => _emailText;
        set => SetProperty(ref _emailText, value);
    }

    public void Initialize(string email)
    {
        EmailText = email;
    }
}
