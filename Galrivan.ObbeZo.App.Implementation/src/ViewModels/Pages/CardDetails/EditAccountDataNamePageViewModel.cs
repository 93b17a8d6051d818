/*
 * Edits the initials, prefix and last name of an existing account. On confirm it re-validates all
 * three fields, sends them with the input object's Xtat value and closes the modal. On failure it
 * swaps the single button's text and command. The birth date flag is not consulted here.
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
    public class EditAccountDataNamePageViewModel : BaseAccountDataPageViewModel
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

        public EditAccountDataNamePageViewModel(PersonalAccountDataUserInput personalAccountDataUserInput, IPersonalAccountData personalAccountData, IAnalyticsService analyticsService)
            : base(analyticsService)
        {
            _personalAccountDataUserInput = personalAccountDataUserInput;
            _personalAccountData = personalAccountData;
            ConfirmCommand = new AsyncRelayCommand(ValidateDataAndSave);
            ButtonText = AppResources.Wizard_CardDetails_EditAccountDataNamePage_ConfirmButton;
            ButtonCommand = ConfirmCommand;
        }

        private async Task ValidateDataAndSave()
        {
            // Clearing the state first removes an error layout left by an earlier failed attempt.
            CurrentState = LayoutState.None;
            // Every check runs before the combined test so each invalid field is flagged together;
            // a rejected form only shows the field flags and leaves CurrentState at None.
            InvalidInitials = !IsValidInitials();
            InvalidPrefix = !IsValidPrefix();
            InvalidLastName = !IsValidLastName();
            if (InvalidInitials || InvalidPrefix || InvalidLastName)
            {
                return;
            }

            try
            {
                CurrentState = LayoutState.Loading;
                // Prefix may be blank or null here, since IsValidPrefix accepts a blank prefix.
                await _personalAccountData.PutNameAsync(_personalAccountDataUserInput.Xtat, Initials, Prefix, LastName);
                CloseModalCommand.Execute(null);
                CurrentState = LayoutState.None;
            }
            catch (ApiException<ProblemDetails> e) when (e.Result?.Detail == "Change limit reached")
            {
                // A change-limit refusal rewires the button to CloseModalCommand, so pressing it
                // closes instead of retrying.
                ErrorMessage = AppResources.Wizard_CardDetails_EditAccountDataNamePage_ChangeLimitReachedError;
                ButtonText = AppResources.Wizard_CardDetails_EditAccountDataNamePage_CloseButton;
                ButtonCommand = CloseModalCommand;
                CurrentState = LayoutState.Error;
            }
            catch (Exception)
            {
                // Any other failure offers NavigateBackCommand through the same button.
                ErrorMessage = AppResources.TechnicalError;
                ButtonText = AppResources.Wizard_CardDetails_EditAccountDataNamePage_BackButton;
                ButtonCommand = NavigateBackCommand;
                CurrentState = LayoutState.Error;
            }
        }
    }
}
