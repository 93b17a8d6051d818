using System.Windows.Input;
using System.Text.RegularExpressions;
using Galrivan.ObbeZo.App.Content;
using Galrivan.ObbeZo.App.Implementation.Services;

namespace Galrivan.ObbeZo.App.Implementation.ViewModels.Pages;

public partial class AddNameOptionPhysicalOvpasViewModel : BasePageViewModel
{
    private const int MaxLineLength = 22;

    /// <summary>
    /// These messages are resolved once when the view model is built, so a later UI culture change
    /// does not update them.
    /// </summary>
    private readonly string _maxLineLengthExceeded = string.Format(
           Thread.CurrentThread.CurrentUICulture,
           AppResources.AddPhysicalOvpasCardNamePage_MaximumCharactersLengthExceeded);

    private readonly string _invalidLineField = string.Format(
            Thread.CurrentThread.CurrentUICulture,
            AppResources.AddPhysicalOvpasCardNamePage_InvalidLine);

    private readonly string _emptyLineField = string.Format(
           Thread.CurrentThread.CurrentUICulture,
           AppResources.AddPhysicalOvpasCardNamePage_EmptyLine);

    private string _invalidLine1ValueErrorText;
    private string _line1Value;
    private bool _invalidLine1Value;
    private string _invalidLine2ValueErrorText;
    private string _line2Value;
    private bool _invalidLine2Value;
    private bool _showPreview = true;
    private readonly IFeatureFlagService _featureFlagService;

    public bool IsOrderOVpasWithBalanceEnabled => _featureFlagService.IsEnabled(FeatureFlags.OrderOVpasWithBalanceEnabled);

    public AddNameOptionPhysicalOvpasViewModel(IAnalyticsService analyticsService, IFeatureFlagService featureFlagService) : base(analyticsService)
    {
        _featureFlagService = featureFlagService;
    }

    public override Task InitializeAsync(CancellationToken token)
    {
        ShowPreview = false;
        return base.InitializeAsync(token);
    }

    public ICommand NoThanksCommand { get; set; }

    public ICommand NextPageCommand { get; set; }

    public ICommand ActionShowPreviewCommand { get; set; }

    public string Line1Value
    {
        get => _line1Value;
        set
        {
            // Validation and the preview toggle run only when the text actually changes.
            if (_line1Value != value)
            {
                SetProperty(ref _line1Value, value);
                IsLine1Valid();
                // Null gives a lifted comparison that is false, so both null and "" hide the
                // preview.
                ShowPreview = value?.Length > 0;
            }
        }
    }

    public bool ShowPreview
    {
        get => _showPreview;
        set => SetProperty(ref _showPreview, value);
    }

    public bool InvalidLine1Value
    {
        get => _invalidLine1Value;
        set => SetProperty(ref _invalidLine1Value, value);
    }

    public string InvalidLine1ValueErrorText
    {
        get => _invalidLine1ValueErrorText;
        set => SetProperty(ref _invalidLine1ValueErrorText, value);
    }

    public string Line2Value
    {
        get => _line2Value;
        set
        {
            SetProperty(ref _line2Value, value);
            OnPropertyChanged(nameof(Line2Value));
            IsLine2Valid();
        }
    }

    public bool InvalidLine2Value
    {
        get => _invalidLine2Value;
        set => SetProperty(ref _invalidLine2Value, value);
    }

    public string InvalidLine2ValueErrorText
    {
        get => _invalidLine2ValueErrorText;
        set => SetProperty(ref _invalidLine2ValueErrorText, value);
    }

    /// <summary>
    /// Exposes the constant so the view can bind its character counter to the same limit the
    /// validators use.
    /// </summary>
    public int CharacterCounterMaxLineLength => MaxLineLength;

    /// <summary>
    /// The pattern allows only the listed letter ranges plus space, period, comma and hyphen.
    /// Because of the star, an empty string matches too.
    /// </summary>
    [GeneratedRegex("^[A-Za-zÀ-ÖØ-öø-įĴ-őŔ-žǍ-ǰǴ-ǵǸ-țȞ-ȟȤ-ȳɃɆ-ɏḀ-ẞƀ-ƓƗ-ƚƝ-ơƤ-ƥƫ-ưƲ-ƶẠ-ỿ .,-]*$")]
    private static partial Regex LineRegex();

    /// <summary>
    /// Checks run in order and stop at the first failure. For example, a 30-character entry
    /// containing a digit reports the invalid-character message, not the length one.
    /// </summary>
    public void IsLine1Valid()
    {
        if (string.IsNullOrEmpty(Line1Value))
        {
            InvalidLine1Value = true;
            InvalidLine1ValueErrorText = _emptyLineField;
            return;
        }

        if (!LineRegex().IsMatch(Line1Value))
        {
            InvalidLine1Value = true;
            InvalidLine1ValueErrorText = _invalidLineField;
            return;
        }

        // With a limit of 22, a 22-character line passes and a 23-character line fails.
        if (Line1Value?.Length > MaxLineLength)
        {
            InvalidLine1Value = true;
            InvalidLine1ValueErrorText = _maxLineLengthExceeded;
            return;
        }

        InvalidLine1Value = false;
        InvalidLine1ValueErrorText = string.Empty;
    }

    private void IsLine2Valid()
    {
        // An empty or null second line is valid and skips straight to clearing the error.
        if (!string.IsNullOrEmpty(Line2Value))
        {
            if (!LineRegex().IsMatch(Line2Value))
            {
                InvalidLine2Value = true;
                InvalidLine2ValueErrorText = _invalidLineField;
                return;
            }

            if (Line2Value?.Length > MaxLineLength)
            {
                InvalidLine2Value = true;
                InvalidLine2ValueErrorText = _maxLineLengthExceeded;
                return;
            }
        }

        InvalidLine2Value = false;
        InvalidLine2ValueErrorText = string.Empty;
    }
}
