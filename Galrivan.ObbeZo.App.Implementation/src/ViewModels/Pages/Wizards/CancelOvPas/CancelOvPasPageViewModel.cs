/*
 * Asks the user to confirm ending the token of the currently selected payment card, sends the end
 * request and turns the outcome into an error message the page binds to. EndTokenOrderAsync awaits
 * the confirmation dialog first, then builds the request from the card's Xtat with the
 * cardholder-requested reason. ErrorMessage drives ShowErrorMessage and ShowBackButton, so each
 * assignment raises change events for all three. SetDefaultValues clears the message before the
 * page is shown again.
 */
using System;
using System.Windows.Input;
using System.Threading.Tasks;
using Galrivan.ObbeZo.App.Content;
using Galrivan.ObbeZo.App.Implementation.Services;
using Galrivan.ObbeZo.App.Implementation.Business;
using Microsoft.Maui.Controls;
using Galrivan.ObbeZo.App.Implementation.Api;

namespace Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.CancelOvPas
{
    public class CancelOvPasPageViewModel : BasePageViewModel
    {
        private readonly IOvPas _ovPas;
		private readonly ITransitAccounts _transitAccounts;
		private readonly IDialog _dialogs;
		private string _errorMessage;

		public CancelOvPasPageViewModel(IAnalyticsService analyticsService,
                                        IOvPas ovPas,
            ITransitAccounts transitAccounts,
                                        IDialog dialogs) : base(analyticsService)
        {
            _ovPas = ovPas;
            _transitAccounts = transitAccounts;
			_dialogs = dialogs ?? throw new ArgumentNullException(nameof(dialogs));
		}

		public ICommand NextPageCommand { get; set; }

		/// <summary>
		/// The back button shows only for a specific error: a null or empty message, or the generic
		/// TechnicalError text, hides it.
		/// </summary>
		public bool ShowBackButton
		{
			get => !string.IsNullOrEmpty(ErrorMessage) && ErrorMessage != AppResources.TechnicalError;
		}

		public bool ShowErrorMessage => !string.IsNullOrEmpty(ErrorMessage);
		
		public string ErrorMessage
		{
			get => _errorMessage;
			set
			{
				SetProperty(ref _errorMessage, value);
				OnPropertyChanged(nameof(ErrorMessage));
				OnPropertyChanged(nameof(ShowErrorMessage));
				OnPropertyChanged(nameof(ShowBackButton));
			}
		}

		public void SetDefaultValues()
		{
			ErrorMessage = null;
		}

		/// <summary>
		/// Returns whether the user confirmed, not whether the request succeeded; callers check
		/// ErrorMessage for that. Declining skips the request and leaves ErrorMessage as it was.
		/// </summary>
		public async Task<bool> EndTokenOrderAsync()
		{
			var dialogAnswer = await AskForConfirmationOnEndingATokenAsync();

			if (dialogAnswer)
			{
				var request = new EndTokenRequest
				{
					Xtat = _transitAccounts.SelectedPaymentCard.Xtat,

					EndTokenReason = EndTokenReason.REQUESTED_BY_CARDHOLDER
				};

				try
				{
					await _ovPas.EndTokenOrderAsync(request);

					ErrorMessage = null;
				}
				catch (ApiException<ValidationProblemDetails> ex) when (ex.StatusCode == 400)
				{
					// A 400 with a known problem title maps to the check-in or check-out message;
					// any other title falls back to the technical error, which also hides the back
					// button.
					if (ex.Result.Title == "Trips with expected check-in")
					{
						ErrorMessage = AppResources.Wizard_CancelOvPas_CancelOvPasPage_ExpectedCheckInErrorMessage;
					}
					else if (ex.Result.Title == "Trips with expected check-out")
					{
						ErrorMessage = AppResources.Wizard_CancelOvPas_CancelOvPasPage_ExpectedCheckOutErrorMessage;
					}
					else
					{
						ErrorMessage = AppResources.TechnicalError;
					}
				}
				catch
				{
					// Any other failure, including validation problems with a status other than
					// 400, ends in the generic technical error.
					ErrorMessage = AppResources.TechnicalError;
				}
			}

			return dialogAnswer;
		}

		private async Task<bool> AskForConfirmationOnEndingATokenAsync()
        {
            return await _dialogs.ShowDialogAsync(AppResources.CancelOvPasPage_EndTokenConfirmationDialogTitle,
                                                  AppResources.CancelOvPasPage_EndTokenConfirmationDialogMessage,
                                                  AppResources.CancelOvPasPage_EndTokenConfirmationDialogOkText,
                                                  AppResources.CancelOvPasPage_EndTokenConfirmationDialogCancelText);
		}		
    }
}
