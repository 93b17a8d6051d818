/*
 * Drives a button that adds the pass identified by opc to Google Wallet through
 * IGoogleTapAndPayService. Initialize must supply opc before Command does anything. AddToWallet
 * calls the service, sets TechnicalError from its result or from an exception, and signals
 * UpdateReceived when done. Separately, a background timer shows the close button after the delay
 * and signals UpdateReceived again, whether or not the call has finished.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;
using Microsoft.AppCenter.Crashes;
using Galrivan.ObbeZo.App.Content;
using Galrivan.ObbeZo.App.Implementation.Services;

namespace Galrivan.ObbeZo.App.Implementation.ViewModels.Controls;

public class GoogleWalletButtonViewModel : BaseViewModel
{
    private const int ShowCancelButtonDelay = 5; // seconds
    private bool _technicalError;
    private string _opc;
    private readonly ILanguageInfo _languageInfo;
    private readonly IGoogleTapAndPayService _tapAndPayService;
    private bool _showCloseButton;

    public ICommand UpdateReceived { get; set; }

    public bool TechnicalError
    {
        get => _technicalError;
        set => SetProperty(ref _technicalError, value);
    }

    public bool ShowCloseButton
    {
        get => _showCloseButton;
        set => SetProperty(ref _showCloseButton, value);
    }

    public IRelayCommand Command { get; set; }

    /// <summary>
    /// Static and declared with new, so it hides any inherited AccessibilityLabel and always
    /// returns the resource text.
    /// </summary>
    public static new string AccessibilityLabel => AppResources.GoogleWalletButton_AccessibilityLabel;

    /// <summary>
    /// "nl" selects the Dutch image, and every other language gets the English one.
    /// </summary>
    public string IconSource => _languageInfo.CurrentLanguage().TwoLetterIsoLanguage == "nl"
        ? "wallet_button_nl.png"
        : "wallet_button_en.png";

    public GoogleWalletButtonViewModel(ILanguageInfo languageInfo, IGoogleTapAndPayService tapAndPayService = null)
    {
        _languageInfo = languageInfo;
        _tapAndPayService = tapAndPayService;
        Command = new AsyncRelayCommand(AddToWallet);
    }

    public void Initialize(string opc)
    {
        _opc = opc;
        // Hides the close button again for each new pass.
        ShowCloseButton = false;
    }

    private async Task AddToWallet()
    {
        if (_opc == null)
        {
            return;
        }

        // Not awaited, so the delay runs alongside the service call and still fires after the call
        // has returned.
        _ = Task.Run(async () =>
        {
            await Task.Delay(TimeSpan.FromSeconds(ShowCancelButtonDelay));
            ShowCloseButton = true;
            UpdateReceived?.Execute(null);
        });


        // Cleared before each attempt so an earlier failure does not stay visible during a retry.
        TechnicalError = false;
        try
        {
            var success = await _tapAndPayService.AddOpcToGoogleWalletAsync(_opc);
            TechnicalError = !success;
        }
        catch (Exception e)
        {
            // An exception is reported to App Center and then treated the same as an unsuccessful
            // result.
            Crashes.TrackError(e);
            TechnicalError = true;
        }
        finally
        {
            // Runs after success, a false result or an exception, so listeners always get a final
            // update.
            UpdateReceived?.Execute(null);
        }
    }
}
