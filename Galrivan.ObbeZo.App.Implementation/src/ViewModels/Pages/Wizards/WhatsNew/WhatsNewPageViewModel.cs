/*
 * Shows the unseen features one after another, each as a sequence of pages. Initialize matches
 * each configured feature to an injected provider by FeatureKey and queues the configuration key
 * together with the provider's feature. The primary button moves through that feature's pages. On
 * the last page it removes the key through the user app config service, runs any completion
 * action, and then shows the next queued feature or closes. The close button removes the current
 * key and closes. Closing goes through CloseModalPageCommand, which the owner must set; while it
 * is null, closing does nothing.
 */
using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;
using Galrivan.ObbeZo.App.Implementation.Business;
using Galrivan.ObbeZo.App.Implementation.Model.UserAppConfig;
using Galrivan.ObbeZo.App.Implementation.Model.WhatsNew;
using Galrivan.ObbeZo.App.Implementation.Services;

namespace Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.WhatsNew;

/// <summary>
/// Walks through the unseen features one page at a time. A feature counts as seen once the user
/// finishes or closes it; after the last feature the modal closes.
/// </summary>
public class WhatsNewPageViewModel : BasePageViewModel
{
    private readonly IEnumerable<IWhatsNewFeatureProvider> _providers;
    private readonly IUserAppConfigService _userAppConfigService;
    /// <summary>
    /// Features are queued in the order of the configuration list passed to Initialize.
    /// </summary>
    private readonly Queue<(string Key, WhatsNewFeatureViewModel Feature)> _features = new();
    /// <summary>
    /// This is the configuration Key, not the provider FeatureKey. It is the item removed when the
    /// feature is finished or closed.
    /// </summary>
    private string _currentKey;
    private WhatsNewFeatureViewModel _currentWhatsNewFeature;
    private WhatsNewFeatureDetails _currentWhatsNewPage;

    public WhatsNewPageViewModel(IAnalyticsService analyticsService, IEnumerable<IWhatsNewFeatureProvider> providers,
        IUserAppConfigService userAppConfigService) : base(analyticsService)
    {
        _providers = providers;
        _userAppConfigService = userAppConfigService;
        OnPrimaryButtonClickedCommand = new AsyncRelayCommand(NextAsync);
        OnBackButtonClickedCommand = new RelayCommand(() =>
            CurrentWhatsNewPage = CurrentWhatsNewFeature[CurrentWhatsNewFeature.IndexOf(CurrentWhatsNewPage) - 1]);
        OnCloseButtonClickedCommand = new RelayCommand(() =>
        {
            _userAppConfigService.RemoveWhatIsNewItem(_currentKey);
            CloseModalPageCommand?.Execute(null);
        });
    }

    public ICommand CloseModalPageCommand { get; set; }

    public ICommand OnPrimaryButtonClickedCommand { get; }

    public ICommand OnBackButtonClickedCommand { get; }

    public ICommand OnCloseButtonClickedCommand { get; }

    public WhatsNewFeatureViewModel CurrentWhatsNewFeature
    {
        get => _currentWhatsNewFeature;
        private set => SetProperty(ref _currentWhatsNewFeature, value);
    }

    public WhatsNewFeatureDetails CurrentWhatsNewPage
    {
        get => _currentWhatsNewPage;
        private set
        {
            // HasBackButton and HasActionButton are computed from the page, so both are raised
            // again on every page change.
            SetProperty(ref _currentWhatsNewPage, value);
            OnPropertyChanged(nameof(HasBackButton));
            OnPropertyChanged(nameof(HasActionButton));
        }
    }

    /// <summary>
    /// The back button shows on every page but the first of a feature. A null page means no feature
    /// has been loaded yet.
    /// </summary>
    public bool HasBackButton => CurrentWhatsNewPage != null && !CurrentWhatsNewFeature.IsFirstPageOfFeature(CurrentWhatsNewPage);

    public bool HasActionButton => !HasBackButton;

    public int PrimaryButtonColumn => 1;

    public int PrimaryButtonColumnSpan => 1;

    /// <summary>
    /// Features without a provider are skipped.
    /// </summary>
    public void Initialize(List<WhatsNewFeatureConfiguration> features)
    {
        // Clearing first keeps features from an earlier Initialize call out of the queue.
        _features.Clear();
        foreach (var feature in features)
        {
            // If several providers share a FeatureKey, the first one wins.
            var provider = _providers.FirstOrDefault(p => p.FeatureKey == feature.FeatureKey);
            if (provider != null)
            {
                _features.Enqueue((feature.Key, provider.WhatsNewFeature()));
            }
        }

        ShowNextFeature();
    }

    private async Task NextAsync()
    {
        if (!CurrentWhatsNewFeature.IsLastPageOfFeature(CurrentWhatsNewPage))
        {
            CurrentWhatsNewPage = CurrentWhatsNewFeature[CurrentWhatsNewFeature.IndexOf(CurrentWhatsNewPage) + 1];
            return;
        }

        // The key is removed before the completion action runs, so the feature counts as seen even
        // if that action throws.
        _userAppConfigService.RemoveWhatIsNewItem(_currentKey);
        if (CurrentWhatsNewFeature.HasOnCompleteCallBack)
        {
            await CurrentWhatsNewFeature.OnCompleteAction!();
            // With CloseOnComplete the modal closes at once. Features still in the queue are not
            // shown, and their keys are not removed.
            if (CurrentWhatsNewFeature.CloseOnComplete)
            {
                CloseModalPageCommand?.Execute(null);
                return;
            }
        }

        // ShowNextFeature returns false once the queue is empty, which ends the walk.
        if (!ShowNextFeature())
        {
            CloseModalPageCommand?.Execute(null);
        }
    }

    private bool ShowNextFeature()
    {
        if (!_features.TryDequeue(out var next))
        {
            return false;
        }

        _currentKey = next.Key;
        CurrentWhatsNewFeature = next.Feature;
        // Each feature starts at its first page.
        CurrentWhatsNewPage = next.Feature.First();
        return true;
    }
}
