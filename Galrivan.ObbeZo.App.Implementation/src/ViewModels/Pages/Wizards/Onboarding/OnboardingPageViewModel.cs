/*
 * Walks the user through a fixed list of onboarding screens, welcome first and notifications
 * second. CurrentPosition accepts a new value only while SwitchingPosition is true and clears the
 * flag after one change, so Previous and NextAsync set the flag right before they move. NextAsync
 * first lets the current screen do its own work. On the last screen it marks onboarding as
 * completed in preferences and raises OnboardingFinished instead of moving on.
 */
using System.Collections.ObjectModel;

using CommunityToolkit.Mvvm.Input;

using Galrivan.ObbeZo.App.Implementation.Services;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Onboarding;

namespace Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.Onboarding;

public class OnboardingPageViewModel : BasePageViewModel
{
    private readonly IPreferencesService _preferencesService;
    private int _currentPosition;

    public event EventHandler OnboardingFinished;

    /// <summary>
    /// Public, so other code can also unlock exactly one later write to CurrentPosition.
    /// </summary>
    public bool SwitchingPosition { get; set; }

    public Command PreviousCommand { get; }
    public AsyncRelayCommand NextCommand { get; }

    public BaseOnboardingViewModel CurrentViewModel => Views[CurrentPosition];

    public int CurrentPosition
    {
        get => _currentPosition;
        set
        {
            // Writes made while the flag is off are ignored and raise no notifications.
            if (!SwitchingPosition) return;

            SetProperty(ref _currentPosition, value);
            OnPropertyChanged(nameof(CurrentViewModel));
            OnPropertyChanged("ShowPreviousButton");
            OnPropertyChanged("ShowNextButton");
            SwitchingPosition = false;
        }
    }

    /// <summary>
    /// With the two views added in the constructor, this is true at index 1.
    /// </summary>
    public bool LastPositionReached => CurrentPosition == Views.Count - 1;

    public IList<BaseOnboardingViewModel> Views { get; } = new ObservableCollection<BaseOnboardingViewModel>();

    public OnboardingPageViewModel(
        IPreferencesService preferencesService,
        WelcomeViewModel welcomeViewModel,
        NotificationsViewModel notificationsViewModel,
        IAnalyticsService analyticsService
    ) : base(analyticsService)
    {
        _preferencesService = preferencesService ?? throw new ArgumentNullException(nameof(preferencesService));
        if (welcomeViewModel == null) throw new ArgumentNullException(nameof(welcomeViewModel));
        if (notificationsViewModel == null) throw new ArgumentNullException(nameof(notificationsViewModel));

        PreviousCommand = new Command(Previous);
        NextCommand = new AsyncRelayCommand(NextAsync);

        Views.Add(welcomeViewModel);
        Views.Add(notificationsViewModel);
    }

    private void Previous()
    {
        if (CurrentPosition > 0)
        {
            SwitchingPosition = true;
            CurrentPosition--;
        }
    }

    private async Task NextAsync()
    {
        // The flag is set before the await. On the last screen no position change follows, so the
        // flag stays set until the next write to CurrentPosition.
        SwitchingPosition = true;
        await CurrentViewModel.HandleOnNextAsync();

        if (LastPositionReached)
        {
            _preferencesService.OnboardingCompleted = true;
            OnboardingFinished?.Invoke(this, EventArgs.Empty);
            return;
        }

        CurrentPosition++;
    }
}
