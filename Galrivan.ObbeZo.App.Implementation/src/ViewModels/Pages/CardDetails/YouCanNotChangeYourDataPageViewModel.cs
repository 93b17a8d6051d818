/*
 * Page telling the user that an attribute can no longer be changed. Header and Body insert
 * AttributeName into localized templates using the current culture; BackCommand is assigned from
 * outside.
 */
using System.Globalization;
using System.Windows.Input;
using Galrivan.ObbeZo.App.Implementation.Services;
using Galrivan.ObbeZo.App.Content;

namespace Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.CardDetails;

public class YouCanNotChangeYourDataPageViewModel : BasePageViewModel
{
    public ICommand BackCommand { get; set; }

    private string _attributeName;

    /// <summary>
    /// Header and Body are recomputed on every read, so announcing both here is what refreshes them
    /// in the view.
    /// </summary>
    public string AttributeName
    {
        get => _attributeName;
        set
        {
            SetProperty(ref _attributeName, value);
            OnPropertyChanged(nameof(Header));
            OnPropertyChanged(nameof(Body));
        }
    }

    public string Header => string.Format(
        CultureInfo.CurrentCulture,
        AppResources.Wizard_CardDetails_YouCanNotChangeYourDataPage_Header,
        AttributeName);

    public string Body => string.Format(
        CultureInfo.CurrentCulture,
        AppResources.Wizard_CardDetails_YouCanNotChangeYourDataPage_Body,
        AttributeName);

    public YouCanNotChangeYourDataPageViewModel(IAnalyticsService analyticsService)
        : base(analyticsService)
    {
    }
}
