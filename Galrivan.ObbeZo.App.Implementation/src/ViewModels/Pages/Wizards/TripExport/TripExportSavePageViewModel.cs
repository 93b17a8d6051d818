/*
 * Drives the last trip export wizard step: it shows the trip count, total price and chosen payment
 * card, takes an optional note and a card-details choice, and then either calls the token export
 * endpoint or downloads the PDF into the cache directory and opens the share sheet. Initialize
 * must run first, because both export paths read FilterFrom, FilterTo and TripSelection, which
 * only it sets; it also starts the account e-mail lookup without waiting for it. The _isDownloaded
 * flag lets repeated shares reuse the cached PDF until the note or the card-details choice
 * changes.
 */
using Microsoft.AppCenter.Crashes;
using System.Windows.Input;
using Galrivan.ObbeZo.App.Implementation.Api;
using Galrivan.ObbeZo.App.Implementation.Business;
using Galrivan.ObbeZo.App.Implementation.Helpers;
using Galrivan.ObbeZo.App.Implementation.Model;
using Galrivan.ObbeZo.App.Implementation.Services;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Controls;
using Galrivan.ObbeZo.App.Content;

namespace Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.TripExport;

public class TripExportSavePageViewModel : BasePageViewModel
{
    private readonly PaymentCardWithMessageViewModel _paymentCardWithMessageViewModel;
    private readonly ITripExport _tripExport;
    private readonly IPassengerAccounts _passengerAccounts;
    private readonly IPreferencesService _preferencesService;
    private readonly IFileShareService _fileShareService;
    /// <summary>
    /// Set after the PDF has been written to the cache; the Notes and card-details setters clear it
    /// so that the next share fetches a fresh file.
    /// </summary>
    private bool _isDownloaded;

    public ICommand SaveToEmailCommand { get; set; }

    public ICommand DownloadAndShareCommand { get; set; }

    public ICommand NavigateToNextPageCommand { get; set; }

    public ICommand CancelButtonCommand { get; set; }

    public ICommand ShowCardDetailsInTripExportCommand { get; set; }

    public int TotalTrips { get; set; }

    public decimal TotalPrice { get; set; }

    public string PersonalizationName { get; set; }

    public string MediumTypeText { get; set; }

    /// <summary>
    /// Caps both the note length sent to the API through UserNotes and the number shown in the
    /// editor's accessibility label.
    /// </summary>
    public static readonly int MaxNoteLength = 200;

    public static string EditorAccessibilityLabel =>
        string.Format(System.Globalization.CultureInfo.InvariantCulture, AppResources.TripExportSavePage_CharacterCounterAccessibilityLabel, MaxNoteLength);

    private TripSelectionDto TripSelection { get; set; }

    private DateTime FilterFrom { get; set; }

    private DateTime FilterTo { get; set; }

    private string _notes;

    public string Notes
    {
        get => _notes;
        set
        {
            SetProperty(ref _notes, value);
            // Cleared on every set, even when SetProperty finds the value unchanged, so a cached
            // PDF is not reused once the note has been touched.
            _isDownloaded = false;
        }
    }

    private string _email;

    public string Email
    {
        get => _email;
        set => SetProperty(ref _email, value);
    }

    private bool _isEmailFetching;

    public bool IsEmailFetching
    {
        get => _isEmailFetching;
        set => SetProperty(ref _isEmailFetching, value);
    }

    private bool _saveExportError;

    public bool SaveExportError
    {
        get => _saveExportError;
        set => SetProperty(ref _saveExportError, value);
    }

    private bool _isSavingToEmail;

    public bool IsSavingToEmail
    {
        get => _isSavingToEmail;
        set => SetProperty(ref _isSavingToEmail, value);
    }

    private bool _isSavingToDisk;

    public bool IsSavingToDisk
    {
        get => _isSavingToDisk;
        set => SetProperty(ref _isSavingToDisk, value);
    }

    private string _showCardDetailsInTripExportCheckboxAccessibilityLabel;

    public string ShowCardDetailsInTripExportCheckboxAccessibilityLabel
    {
        get => _showCardDetailsInTripExportCheckboxAccessibilityLabel;
        set => SetProperty(ref _showCardDetailsInTripExportCheckboxAccessibilityLabel, value);
    }

    private bool _showDetailsInTripExportSelected;

    public bool ShowDetailsInTripExportSelected
    {
        get => _showDetailsInTripExportSelected;
        set => SetShowDetailsInTripExportSelected(value);
    }

    private void SetShowDetailsInTripExportSelected(bool value)
    {
        // Only a real change writes the field, updates the checkbox label and invalidates the
        // cached PDF; setting the current value does nothing, so the label keeps its previous
        // value.
        if (ShowDetailsInTripExportSelected != value)
        {
            SetProperty(ref _showDetailsInTripExportSelected, value);

            ShowCardDetailsInTripExportCheckboxAccessibilityLabel = value
                ? AppResources.TripExportSavePage_ShowCardDetailsInTripExportChecked_AccessibilityLabel
                : AppResources.TripExportSavePage_ShowCardDetailsInTripExportUnchecked_AccessibilityLabel;

            _isDownloaded = false;
        }
    }

    public string TotalTripsAccessibilityLabel { get; set; }

    public string TotalPriceAccessibilityLabel { get; set; }

    public string NameAccessibilityLabel { get; set; }

    public string KindOfCardAccessibilityLabel { get; set; }

    public TripExportSavePageViewModel(PaymentCardWithMessageViewModel paymentCardWithMessageViewModel, ITripExport tripExport, 
        IAnalyticsService analyticsService, IPassengerAccounts passengerAccounts, IPreferencesService preferencesService, 
        IFileShareService fileShareService) : base(analyticsService)
    {
        _paymentCardWithMessageViewModel = paymentCardWithMessageViewModel;
        _tripExport = tripExport;
        _passengerAccounts = passengerAccounts;
        _preferencesService = preferencesService;
        _fileShareService = fileShareService;

        // The CanExecute delegates read the busy flags, and each method also checks its flag on
        // entry, so a second invocation while one is running returns at once.
        SaveToEmailCommand = new Command(async () => await SaveToEmail(), () => !IsSavingToEmail);
        DownloadAndShareCommand = new Command(async () => await DownloadAndShare(), () => !IsSavingToDisk);
        // Goes through the property setter, so toggling also refreshes the checkbox label and
        // clears the download cache.
        ShowCardDetailsInTripExportCommand = new Command(() => ShowDetailsInTripExportSelected = !ShowDetailsInTripExportSelected);
    }

    public void Initialize(DateTime filterFrom, DateTime filterTo, int totalTrips, decimal totalPrice, TripSelectionDto tripSelection)
    {
        FilterFrom = filterFrom;
        FilterTo = filterTo;
        TotalTrips = totalTrips;
        TotalTripsAccessibilityLabel = string.Format(System.Globalization.CultureInfo.CurrentUICulture, AppResources.TripExportSavePage_TotalTrips_AccessibilityLabel, TotalTrips);
        TotalPrice = totalPrice;
        TotalPriceAccessibilityLabel = string.Format(System.Globalization.CultureInfo.CurrentUICulture, AppResources.TripExportSavePage_TotalPrice_AccessibilityLabel, TotalPrice);

        // Falls back to the generic payment card text when the card has no personalization or its
        // name is null or empty.
        PersonalizationName = !string.IsNullOrEmpty(_paymentCardWithMessageViewModel.SelectedPaymentCard.Personalization?.Name)
            ? _paymentCardWithMessageViewModel.SelectedPaymentCard.Personalization.Name
            : AppResources.PaymentCard;
        NameAccessibilityLabel =
            string.Format(System.Globalization.CultureInfo.CurrentUICulture, AppResources.TripExportSavePage_PersonalizationName_AccessibilityLabel, PersonalizationName);

        MediumTypeText = TokenHelper.DetermineMediumTypeText(
            _paymentCardWithMessageViewModel.SelectedPaymentCard.MediumType,
            _paymentCardWithMessageViewModel.SelectedPaymentCard.Personalization?.Medium
        );
        KindOfCardAccessibilityLabel = 
            string.Format(System.Globalization.CultureInfo.CurrentUICulture, AppResources.TripExportSavePage_CardKind_AccessibilityLabel, MediumTypeText);

        TripSelection = tripSelection;
        // Restores the stored choice; SaveToEmail writes the current choice back before exporting.
        ShowDetailsInTripExportSelected = _preferencesService.ShowDetailsInTripExportSelected;

        // Executing the command starts the e-mail lookup and returns without awaiting it, so
        // Initialize finishes while Email still shows the placeholder.
        var retrievePassengerAccountCommand = new Command(async () => await RetrievePassengerAccount());
        retrievePassengerAccountCommand.Execute(null);
    }

    public string UserNotes
    {
        get
        {
            // Trims, cuts to MaxNoteLength characters and turns a blank result into null; e.g. a
            // 250-character note keeps its first 200 characters, and a note of only spaces gives
            // null.
            string notesWithMaxAllowedLength = Notes?.Trim();
            if (notesWithMaxAllowedLength?.Length > MaxNoteLength)
            {
                notesWithMaxAllowedLength = notesWithMaxAllowedLength.Substring(0, MaxNoteLength);
            }

            return !string.IsNullOrWhiteSpace(notesWithMaxAllowedLength)
                ? notesWithMaxAllowedLength
                : null;
        }
    }

    /// <summary>
    /// Shows the placeholder and the busy flag during the lookup; any exception leaves Email empty,
    /// and the finally block always ends the busy state. Because of ConfigureAwait(false), the
    /// assignments after the await may run off the UI thread.
    /// </summary>
    private async Task RetrievePassengerAccount()
    {
        Email = AppResources.EmailPlaceholder;
        IsEmailFetching = true;

        try
        {
            var passengerAccount = await _passengerAccounts.GetPassengerAccountAsync().ConfigureAwait(false);
            Email = passengerAccount.Email;
        }
        catch
        {
            Email = string.Empty;
        }
        finally
        {
            IsEmailFetching = false;
        }
    }

    private async Task DownloadAndShare()
    {
        if (IsSavingToDisk)
        {
            return;
        }

        try
        {
            IsSavingToDisk = true;

            var fileName = AppResources.TripExportSavePage_PdfFileName;
            // The file name is a fixed resource, so every download targets the same cache path.
            var file = System.IO.Path.Combine(_fileShareService.CacheDirectory, fileName);

            // A new PDF is requested only when nothing has been downloaded since the last note or
            // card-details change, or when the cached file is gone; otherwise the existing file is
            // shared again.
            if (!_isDownloaded || !File.Exists(file))
            {
                // The API receives the excluded cards and transport types, not the selected ones,
                // as the Xtat values of the unselected tokens and the unticked types.
                var response = await _tripExport.GenerateAndDownloadTripExportPdfV2Async(
                    FilterFrom,
                    FilterTo,
                    TripSelection.HasZeroAmountTripsExcluded,
                    TripSelection
                        .Tokens
                        .Where(t => !t.IsSelected)
                        .Select(t => t.Token.Xtat)
                        .ToList(),
                    TripExportSelectModalityViewModel.Unselected(TripSelection.TransportOptions),
                    TripSelection.ExcludedTripIds,
                    UserNotes
                );
                // The flag is set only after the file is written, so a failed request or write
                // leaves it false and the next attempt downloads again.
                await _fileShareService.CreateFileFromStreamAsync(response.Stream, file);
                _isDownloaded = true;
            }

            // Share file
            await _fileShareService.ShareFileAsync(AppResources.TripExportSavePage_DownloadAndShare, file);
        }
        catch (Exception ex)
        {
            // Any failure in the request, the file write or the share is reported to crash
            // tracking and raises SaveExportError; finally resets the busy flag either way.
            Crashes.TrackError(ex);
            SaveExportError = true;
        }
        finally
        {
            IsSavingToDisk = false;
        }
    }

    private async Task SaveToEmail()
    {
        if (IsSavingToEmail)
        {
            return;
        }

        try
        {
            IsSavingToEmail = true;
            // The checkbox value is saved as the preference before the export call, so it is kept
            // even if the call fails.
            _preferencesService.ShowDetailsInTripExportSelected = ShowDetailsInTripExportSelected;

            // Uses the same excluded-token and excluded-transport lists as the download path, so
            // both exports cover the same trips.
            await _tripExport.GenerateTripExportPdfForTokenV2Async(
                FilterFrom,
                FilterTo,
                TripSelection.HasZeroAmountTripsExcluded,
                TripSelection
                    .Tokens
                    .Where(t => !t.IsSelected)
                    .Select(t => t.Token.Xtat)
                    .ToList(),
                TripExportSelectModalityViewModel.Unselected(TripSelection.TransportOptions),
                TripSelection.ExcludedTripIds,
                UserNotes
            );

            // The wizard moves on only when the export call completed without throwing.
            NavigateToNextPageCommand.Execute(null);
        }
        catch (Exception ex)
        {
            Crashes.TrackError(ex);
            SaveExportError = true;
        }
        finally
        {
            IsSavingToEmail = false;
        }
    }
}
