/*
 * Backs the add-to-wallet page for an OvPas order. It picks the Apple or Google title and text by
 * platform and forwards the Google wallet button's error and close-button state. It also holds the
 * order id and test mode from Initialize, which resets the local close-button flag.
 */
using Galrivan.ObbeZo.App.Content;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Controls;
using System;
using System.Windows.Input;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Controls;
using Galrivan.ObbeZo.App.Implementation.Services;

namespace Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.BindToken
{
    public class OvPasWalletViewModel : BaseViewModel
    {
        private readonly IDeviceInfoService _deviceInfo;
        private bool _showCloseButton;

        public GoogleWalletButtonViewModel GoogleWalletButtonViewModel { get; }

        public bool TechnicalError => GoogleWalletButtonViewModel.TechnicalError;

        public bool IsAndroid => _deviceInfo.Platform == DevicePlatform.Android.ToString();

        public bool IsApple => _deviceInfo.Platform == DevicePlatform.iOS.ToString();

        public bool IsTestMode { get; private set; }

        public Guid OrderId { get; private set; }

        public ICommand ClosePage { get; set; }

        public bool ShowCloseButton
        {
            // True if either this page or the button asked for it; setting false clears only the
            // local flag, so the button can still keep the close button visible.
            get => _showCloseButton || GoogleWalletButtonViewModel.ShowCloseButton;
            set => SetProperty(ref _showCloseButton, value);
        }

        /// <summary>
        /// Any platform other than iOS gets the Google texts.
        /// </summary>
        public string Title => IsApple ? AppResources.Wizard_BindToken_OvPasAddToWallet_Apple_Title : AppResources.Wizard_BindToken_OvPasAddToWallet_Google_Title;
        public string Subtitle => IsApple ? AppResources.Wizard_BindToken_OvPasAddToWallet_Apple_Text : AppResources.Wizard_BindToken_OvPasAddToWallet_Google_Text;

        public OvPasWalletViewModel(GoogleWalletButtonViewModel googleWalletButtonViewModel, IDeviceInfoService deviceInfo)
        {
            GoogleWalletButtonViewModel = googleWalletButtonViewModel;
            // TechnicalError and ShowCloseButton read the button's state, so each update from it
            // re-raises both.
            GoogleWalletButtonViewModel.UpdateReceived = new Command(() =>
            {
                OnPropertyChanged(nameof(TechnicalError));
                OnPropertyChanged(nameof(ShowCloseButton));
            });

            _deviceInfo = deviceInfo;
        }

        public void Initialize(Guid orderId, bool isTestMode = false)
        {
            OrderId = orderId;
            IsTestMode = isTestMode;
            ShowCloseButton = false;
        }
    }
}
