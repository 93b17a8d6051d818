/*
 * Edits only the birth date of an existing account. On confirm it sends the date with the input
 * object's Xtat value and closes the modal. On failure it swaps the single button's text and
 * command to offer a way out. The close and back commands are assigned from outside.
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
    public class EditAccountDataBirthDatePageViewModel : BaseAccountDataPageViewModel
    {
        private readonly PersonalAccountDataUserInput _personalAccountDataUserInput;
        private readonly IPersonalAccountData _personalAccountData;
        private LayoutState _currentState;

        public ICommand ConfirmCommand { get; set; }

        public ICommand CloseModalCommand { get; set; }

        public ICommand NavigateBackCommand { get; set; }

        public LayoutState CurrentState
        {
            get => _currentState;
            set => SetProperty(ref _currentState, value);
        }

        public EditAccountDataBirthDatePageViewModel(PersonalAccountDataUserInput personalAccountDataUserInput, IPersonalAccountData personalAccountData, IAnalyticsService analyticsService)
            : base(analyticsService)
        {
            _personalAccountDataUserInput = personalAccountDataUserInput;
            _personalAccountData = personalAccountData;
            ConfirmCommand = new AsyncRelayCommand(ValidateDataAndSave);
            ButtonText = AppResources.Wizard_CardDetails_EditAccountDataBirthDatePage_ConfirmButton;
            // ButtonCommand starts as the confirm command; the catch blocks below replace it.
            ButtonCommand = ConfirmCommand;
        }

        private async Task ValidateDataAndSave()
        {
            CurrentState = LayoutState.None;
            // The flag is read as it stands and not recomputed; a valid date goes straight to
            // saving.
            if (InvalidBirthDate)
            {
                ShowBirthDateValidationMessage = InvalidBirthDate;
                return;
            }

            try
            {
                CurrentState = LayoutState.Loading;
                // BirthDate is the picker value held by the base class.
                await _personalAccountData.PutBirthDateAsync(_personalAccountDataUserInput.Xtat, BirthDate);
                CloseModalCommand.Execute(null);
                CurrentState = LayoutState.None;
            }
            catch (ApiException<ProblemDetails> e) when (e.Result?.Detail == "Change limit reached")
            {
                // On a change-limit refusal the button is relabelled and rewired to
                // CloseModalCommand, so pressing it no longer retries the save.
                ErrorMessage = AppResources.Wizard_CardDetails_EditAccountDataBirthDatePage_ChangeLimitReachedError;
                ButtonText = AppResources.Wizard_CardDetails_EditAccountDataBirthDatePage_CloseButton;
                ButtonCommand = CloseModalCommand;
                CurrentState = LayoutState.Error;
            }
            catch (Exception)
            {
                // Any other failure rewires the same button to NavigateBackCommand instead.
                ErrorMessage = AppResources.TechnicalError;
                ButtonText = AppResources.Wizard_CardDetails_EditAccountDataBirthDatePage_BackButton;
                ButtonCommand = NavigateBackCommand;
                CurrentState = LayoutState.Error;
            }
        }
    }
}
