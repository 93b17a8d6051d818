/*
 * Shows the details held in the shared input object for confirmation and sends them to the
 * personal account data service. On success it moves to the next page; on failure it shows an
 * error state. The name and date shown are rebuilt from the input object on every read.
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
    public class ConfirmAccountDataPageViewModel : BasePageViewModel
    {
        private readonly ITimeService _timeService;
        private readonly PersonalAccountDataUserInput _personalAccountDataUserInput;
        private readonly IPersonalAccountData _personalAccountData;
        private LayoutState _currentState;

        private string _errorMessage;

        public AsyncRelayCommand ConfirmCommand { get; set; }

        public ICommand NextPageCommand { get; set; }

        /// <summary>
        /// Skips the prefix when it is blank so no double space appears, e.g. "J.", "van", "Dijk"
        /// gives "J. van Dijk" and a blank prefix gives "J. Dijk".
        /// </summary>
        public string FullName =>
            !string.IsNullOrWhiteSpace(_personalAccountDataUserInput.Prefix)
            ? $"{_personalAccountDataUserInput.Initials} {_personalAccountDataUserInput.Prefix} {_personalAccountDataUserInput.LastName}"
            : _personalAccountDataUserInput.Initials + " " + _personalAccountDataUserInput.LastName;

        public string BirthDate => _timeService.GetDateTimeLabel(_personalAccountDataUserInput.BirthDate, AppResources.DateFormatBirthDate, false);

        public byte[] Photo => _personalAccountDataUserInput.Photo;

        public LayoutState CurrentState
        {
            get => _currentState;
            set => SetProperty(ref _currentState, value);
        }

        public string ErrorMessage
        {
            get => _errorMessage;
            set => SetProperty(ref _errorMessage, value);
        }

        public ConfirmAccountDataPageViewModel(PersonalAccountDataUserInput personalAccountDataUserInput, IPersonalAccountData personalAccountData, IAnalyticsService analyticsService, ITimeService timeService)
            : base(analyticsService)
        {
            _personalAccountDataUserInput = personalAccountDataUserInput;
            _personalAccountData = personalAccountData;
            _timeService = timeService;
            ConfirmCommand = new AsyncRelayCommand(SendDataAndGoToNextPage);
        }

        private async Task SendDataAndGoToNextPage()
        {
            // Resetting to None first clears an error state left by an earlier attempt before
            // loading begins.
            CurrentState = LayoutState.None;
            try
            {
                CurrentState = LayoutState.Loading;
                await _personalAccountData.AddPersonalAccountDataAsync(_personalAccountDataUserInput);
                // NextPageCommand may be unset, in which case the call is skipped but the state
                // still returns to None.
                NextPageCommand?.Execute(null);
                CurrentState = LayoutState.None;
            }
            catch (ApiException<ProblemDetails> e) when (e.Result?.Detail == "Change limit reached")
            {
                ErrorMessage = AppResources.Wizard_CardDetails_ConfirmAccountDataPage_ChangeLimitReachedError;
                CurrentState = LayoutState.Error;
            }
            catch (Exception)
            {
                ErrorMessage = AppResources.TechnicalError;
                CurrentState = LayoutState.Error;
            }
        }
    }
}
