/*
 * Shows the personal account data for a card. InitializeAsync first puts placeholder text in a
 * Loading state, then requests the record for the stored Xtat while sending a freshly made public
 * key. It decrypts name, birth date and photo and fills the bound properties; any exception
 * switches to the Error layout, whose retry button reruns InitializeAsync. DeleteCommand asks for
 * confirmation, deletes the record, then runs CompleteDeleteCommand, which the page's owner
 * assigns. Setters that feed derived properties also announce those derived names so the view
 * recomputes them.
 */
using System.Globalization;
using System.Windows.Input;
using Microsoft.AppCenter.Crashes;
using Microsoft.Maui.Controls;
using Galrivan.ObbeZo.App.Implementation.Api;
using Galrivan.ObbeZo.App.Implementation.Business;
using Galrivan.ObbeZo.App.Implementation.Helpers;
using Galrivan.ObbeZo.App.Implementation.Model;
using Galrivan.ObbeZo.App.Implementation.Services;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Patterns;
using Galrivan.ObbeZo.App.Content;

namespace Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.CardDetails;

public class ViewAccountDataPageViewModel : BasePageViewModel
{
    /// <summary>
    /// Both the load and the delete request read Xtat from this shared object, so SetXtat has to be
    /// called before either runs.
    /// </summary>
    private readonly PersonalAccountDataUserInput _personalAccountDataUserInput;
    private readonly IPersonalAccountData _personalAccountData;
    private readonly IDialog _dialogs;

    private TariffProfileInstance _ageDiscountProfile;
    private bool _deleteOnlyMode;
    private string _fullName;
    private string _birthDate;
    private byte[] _photo;
    private bool _isTagged;
    private bool _isNameChangeLimitReached;
    private bool _isBirthDateChangeLimitReached;
    private bool _isPhotoChangeLimitReached;
    private LayoutState _currentState;

    public ICommand EditNameCommand { get; set; }
    public ICommand EditBirthDateCommand { get; set; }
    public ICommand EditPhotoCommand { get; set; }
    public ICommand DeleteCommand { get; set; }
    public ICommand EditAllDataCommand { get; set; }
    public ICommand OnPhotoEditSuccessCommand { get; set; }
    public ICommand CompleteDeleteCommand { get; set; }

    public TariffProfileInstance AgeDiscountProfile
    {
        get => _ageDiscountProfile;
        set => SetProperty(ref _ageDiscountProfile, value);
    }

    /// <summary>
    /// ShouldShowChangeButton depends on this value, so its change is announced too; IsTagged and
    /// CurrentState follow the same pattern.
    /// </summary>
    public bool DeleteOnlyMode
    {
        get => _deleteOnlyMode;
        set
        {
            SetProperty(ref _deleteOnlyMode, value);
            OnPropertyChanged(nameof(ShouldShowChangeButton));
        }
    }

    public string FullName
    {
        get => _fullName;
        set
        {
            SetProperty(ref _fullName, value);
            OnPropertyChanged(nameof(FullNameAccessibilityLabel));
        }
    }

    public string BirthDate
    {
        get => _birthDate;
        set
        {
            SetProperty(ref _birthDate, value);
            OnPropertyChanged(nameof(BirthDateAccessibilityLabel));
            OnPropertyChanged(nameof(FormattedBirthDate));
        }
    }

    /// <summary>
    /// Parses on every read. For example, "1990-05-17" parses and comes back in the
    /// DateFormatBirthDate pattern, while placeholder text that does not parse is shown unchanged.
    /// </summary>
    public string FormattedBirthDate => FormatDate(_birthDate);

    public byte[] Photo
    {
        get => _photo;
        set => SetProperty(ref _photo, value);
    }

    public bool IsTagged
    {
        get => _isTagged;
        set
        {
            SetProperty(ref _isTagged, value);
            OnPropertyChanged(nameof(ShouldShowChangeButton));
        }
    }

    public bool IsNameChangeLimitReached
    {
        get => _isNameChangeLimitReached;
        set => SetProperty(ref _isNameChangeLimitReached, value);
    }

    public bool IsBirthDateChangeLimitReached
    {
        get => _isBirthDateChangeLimitReached;
        set => SetProperty(ref _isBirthDateChangeLimitReached, value);
    }

    public bool IsPhotoChangeLimitReached
    {
        get => _isPhotoChangeLimitReached;
        set => SetProperty(ref _isPhotoChangeLimitReached, value);
    }

    public LayoutState CurrentState
    {
        get => _currentState;
        set
        {
            SetProperty(ref _currentState, value);
            OnPropertyChanged(nameof(ShouldShowChangeButton));
        }
    }

    public FailedAndTryAgainViewModel FailedAndTryAgainViewModel { get; }

    /// <summary>
    /// Change buttons show only for an untagged record, outside Loading, and not in delete-only
    /// mode; the Error state alone does not hide them.
    /// </summary>
    public bool ShouldShowChangeButton => (!IsTagged) && (CurrentState != LayoutState.Loading) && (!DeleteOnlyMode);

    /// <summary>
    /// Formatted with the invariant culture, unlike the current-culture headers elsewhere, so the
    /// label does not vary with the device locale.
    /// </summary>
    public string FullNameAccessibilityLabel => string.Format(
        CultureInfo.InvariantCulture,
        AppResources.Wizard_CardDetails_AccountData_FullName_AccessibilityText,
        FullName);

    public string BirthDateAccessibilityLabel => string.Format(
        CultureInfo.InvariantCulture,
        AppResources.Wizard_CardDetails_AccountData_BirthDate_AccessibilityText,
        BirthDate);

    public ViewAccountDataPageViewModel(PersonalAccountDataUserInput personalAccountDataUserInput,
        IPersonalAccountData personalAccountData, IDialog dialogs,
        IAnalyticsService analyticsService, FailedAndTryAgainViewModel failedAndTryAgainViewModel)
        : base(analyticsService)
    {
        _personalAccountDataUserInput = personalAccountDataUserInput;
        _personalAccountData = personalAccountData;
        _dialogs = dialogs;
        FailedAndTryAgainViewModel = failedAndTryAgainViewModel;

        OnPhotoEditSuccessCommand = new Command(async void () => { await OnPhotoEditSuccessAsync(); });
        DeleteCommand = new Command(async void () => { await DeleteAccountDataAsync(); });

        FailedAndTryAgainViewModel.Title =
            AppResources.Wizard_CardDetails_ViewAccountDataPage_ErrorTitle;
        FailedAndTryAgainViewModel.TitleVisible = true;
        // Retry reruns the whole load with no cancellation, which shows the placeholder skeleton
        // again before the request.
        FailedAndTryAgainViewModel.Command = new Command(async void () =>
        {
            await InitializeAsync(CancellationToken.None);
        });
    }

    public override async Task InitializeAsync(CancellationToken token)
    {
        try
        {
            InitializeLoadingSkeleton();

            // A new 2048-bit key pair is made on every load. Only the PEM from the false call is
            // sent; the PEM from the true call stays local and is used to unwrap the returned key.
            var rsa = System.Security.Cryptography.RSA.Create(2048); 
            var publicKeyPem = PadpEncryptionHelper.GeneratePem(rsa, false); 
            var privateKey = PadpEncryptionHelper.GeneratePem(rsa, true);

            var result = await _personalAccountData.GetAsync(_personalAccountDataUserInput.Xtat, publicKeyPem);

            // ObbeZo App muss den mitgelieferten symmetrischen Schluessel mit Hilfe des eigenen privaten Schluessels entschluesseln.
            var ephemeralKey = PadpEncryptionHelper.DecryptEphemeralKey(privateKey, result.EncryptedEphemeralKey);
            // ObbeZo App entschluesselt jedes Attribut einzeln mit Hilfe des im vorhergehenden Schritt gewonnenen symmetrischen Schluessels
            var fullNameBytes = await PadpEncryptionHelper.DecryptAttribute(ephemeralKey, result.Name);
            var birthDateBytes = await PadpEncryptionHelper.DecryptAttribute(ephemeralKey, result.Birthdate);
            var photoBytes = await PadpEncryptionHelper.DecryptAttribute(ephemeralKey, result.PhotoData);

            // Name and birth date are decoded as UTF-8 text; the photo stays as raw bytes for the
            // view to render.
            FullName = System.Text.Encoding.UTF8.GetString(fullNameBytes);
            BirthDate = System.Text.Encoding.UTF8.GetString(birthDateBytes);
            Photo = photoBytes;
            IsTagged = result.IsTagged;
            AgeDiscountProfile = result.AgeDiscountProfile;
            // The profile may be absent; only when present is its ValidUntil cleared before the
            // view sees it.
            if (AgeDiscountProfile != null)
            {
                AgeDiscountProfile.ValidUntil = null; // No valid until for ObbeZo anymore
            }
            IsNameChangeLimitReached = result.IsNameChangeLimitReached;
            IsBirthDateChangeLimitReached = result.IsBirthDateChangeLimitReached;
            IsPhotoChangeLimitReached = result.IsPhotoChangeLimitReached;
            // Setting None last leaves Loading only after every field is filled, so change buttons
            // can appear only at this point.
            CurrentState = LayoutState.None;
        }
        catch (Exception e)
        {
            // Reached by a failure in the request or in any decryption step; fields keep the
            // skeleton values while the error layout with its retry button is shown.
            CurrentState = LayoutState.Error;
            Crashes.TrackError(e);
        }
    }

    /// <summary>
    /// Shared by load and delete. IsTagged is reset to false here, but the Loading state still
    /// keeps change buttons hidden.
    /// </summary>
    private void InitializeLoadingSkeleton()
    {
        FullName = AppResources.Wizard_CardDetails_AccountData_FullName;
        BirthDate = AppResources.Wizard_CardDetails_AccountData_BirthDate_Placeholder;
        Photo = null;
        IsTagged = false;
        CurrentState = LayoutState.Loading;
    }

    public void SetXtat(Guid xtat)
    {
        _personalAccountDataUserInput.Xtat = xtat;
    }

    private static Task OnPhotoEditSuccessAsync()
    {
        return Task.CompletedTask;
    }

    private async Task DeleteAccountDataAsync()
    {
        // Nothing happens unless the user confirms the dialog; cancelling leaves the displayed
        // data and state as they were.
        if (!await _dialogs.ShowDialogAsync(
                AppResources.Wizard_CardDetails_ViewAccountDataPage_DeleteDialogTitle,
                AppResources.Wizard_CardDetails_ViewAccountDataPage_DeleteDialogMessage,
                AppResources.Wizard_CardDetails_ViewAccountDataPage_DeleteDialogOkText,
                AppResources.Wizard_CardDetails_ViewAccountDataPage_DeleteDialogCancelText))
        {
            return;
        }

        CurrentState = LayoutState.None;
        try
        {
            // The skeleton replaces the shown data and sets Loading while the delete request runs,
            // overriding the None set just above.
            InitializeLoadingSkeleton();
            await _personalAccountData.DeleteAsync(_personalAccountDataUserInput.Xtat);
            // The class never assigns this command itself; it runs only after DeleteAsync returns
            // without an exception.
            CompleteDeleteCommand.Execute(null);
            // After a successful delete the placeholders remain and the layout leaves Loading.
            CurrentState = LayoutState.None;
        }
        catch (Exception)
        {
            // A failed delete keeps the placeholders and shows the error layout, whose retry
            // reruns the load rather than the delete.
            CurrentState = LayoutState.Error;
        }
    }

    private static string FormatDate(string padpDate)
    {
        // An unparseable value, such as placeholder text, is returned as it is rather than
        // throwing.
        if (!DateOnly.TryParse(padpDate, CultureInfo.InvariantCulture, out var date))
        {
            return padpDate;
        }

        return date.ToString(AppResources.DateFormatBirthDate, CultureInfo.InvariantCulture);
    }
}
