/*
 * Previews the captured photo and drives one primary button whose command is derived from three
 * state properties. Depending on state, the button advances the wizard, saves a replacement photo,
 * or closes after an error. Saving sends the photo as Base64 with its hash and the input object's
 * Xtat value, then closes the modal.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;
using Galrivan.ObbeZo.App.Content;
using Galrivan.ObbeZo.App.Implementation.Api;
using Galrivan.ObbeZo.App.Implementation.Business;
using Galrivan.ObbeZo.App.Implementation.Model;
using Galrivan.ObbeZo.App.Implementation.Services;

namespace Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.CardDetails
{
    public class PhotoPreviewPageViewModel : BasePageViewModel
    {
        private readonly PersonalAccountDataUserInput _personalAccountDataUserInput;
        private readonly IPersonalAccountData _personalAccountData;
        private ICommand _nextPageCommand;
        private bool _changingPhotoOnly;
        private bool _showError;
        private string _errorMessage;
        private string _primaryButtonText;

        public ICommand TryAgainCommand { get; set; }

        public ICommand ConfirmCommand { get; set; }

        public ICommand CloseModalCommand { get; set; }

        public ICommand NextPageCommand
        {
            get => _nextPageCommand;
            set
            {
                SetProperty(ref _nextPageCommand, value);
                // PrimaryButtonCommand is computed, so each setter it depends on also raises its
                // change notification; without that, a bound button would keep the old command.
                OnPropertyChanged(nameof(PrimaryButtonCommand));
            }
        }

        public byte[] Photo { get; set; }

        public bool ChangingPhotoOnly
        {
            get => _changingPhotoOnly;
            set
            {
                SetProperty(ref _changingPhotoOnly, value);
                OnPropertyChanged(nameof(PrimaryButtonCommand));
            }
        }

        public bool ShowError
        {
            get => _showError;
            set
            {
                SetProperty(ref _showError, value);
                OnPropertyChanged(nameof(PrimaryButtonCommand));
            }
        }

        // Error message
        public string ErrorMessage
        {
            get => _errorMessage;
            set => SetProperty(ref _errorMessage, value);
        }

        // Primary button
        public string PrimaryButtonText
        {
            get => _primaryButtonText;
            set => SetProperty(ref _primaryButtonText, value);
        }

        /// <summary>
        /// ShowError wins, then ChangingPhotoOnly: e.g. ShowError false with ChangingPhotoOnly true
        /// gives ConfirmCommand, and both false gives NextPageCommand.
        /// </summary>
        public ICommand PrimaryButtonCommand => ShowError ? CloseModalCommand : ChangingPhotoOnly ? ConfirmCommand : NextPageCommand;

        public PhotoPreviewPageViewModel(PersonalAccountDataUserInput personalAccountDataUserInput, IPersonalAccountData personalAccountData, IAnalyticsService analyticsService)
            : base(analyticsService)
        {
            _personalAccountDataUserInput = personalAccountDataUserInput;
            _personalAccountData = personalAccountData;
            // The photo is read from the input object once, when the view model is built.
            Photo = personalAccountDataUserInput.Photo;
            ConfirmCommand = new AsyncRelayCommand(SavePhotoAsync);
            PrimaryButtonText = AppResources.PhotoPreviewPage_NextButton;
        }

        private async Task SavePhotoAsync()
        {
            // Clearing the error first routes the primary button back to its non-error command
            // while the save runs.
            ShowError = false;
            try
            {
                await _personalAccountData.PutPhotoAsync(_personalAccountDataUserInput.Xtat, Convert.ToBase64String(_personalAccountDataUserInput.Photo), _personalAccountDataUserInput.PhotoHash);
                CloseModalCommand.Execute(null);
            }
            catch (ApiException<ProblemDetails> e) when (e.Result?.Detail == "Change limit reached")
            {
                // Message and text are set before ShowError so its notification finds them ready;
                // ShowError true then routes the primary button to CloseModalCommand.
                ErrorMessage = AppResources.Wizard_CardDetails_PhotoPreviewPage_ChangeLimitReachedError;
                PrimaryButtonText = AppResources.Wizard_CardDetails_PhotoPreviewPage_CloseButton;
                ShowError = true;
            }
            catch (Exception)
            {
                ErrorMessage = AppResources.TechnicalError;
                // Here the text returns to the Next label while ShowError still routes the button
                // to CloseModalCommand.
                PrimaryButtonText = AppResources.PhotoPreviewPage_NextButton;
                ShowError = true;
            }
        }
    }
}
