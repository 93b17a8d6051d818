/*
 * Base for pages that show a disruption banner: it forwards the two banner values from an injected
 * NoticesViewModel. It re-raises that model's change notifications under the same names, so page
 * bindings refresh whenever the notices change.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using Galrivan.ObbeZo.App.Implementation.Services;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages;

namespace Galrivan.ObbeZo.App.Implementation.ViewModels;

[ExcludeFromCodeCoverage]
public abstract class BasePageWithNoticesViewModel : BasePageViewModel
{
    private NoticesViewModel NoticesViewModel { get; set; }

    public bool ShowDisruptionMessage => NoticesViewModel.ShowDisruptionMessage;
    public string DisruptionMessage => NoticesViewModel.DisruptionMessage;

    protected BasePageWithNoticesViewModel(NoticesViewModel noticesViewModel, IAnalyticsService analyticsService) : base(analyticsService)
    {
        NoticesViewModel = noticesViewModel ?? throw new ArgumentNullException(nameof(noticesViewModel));
        NoticesViewModel.PropertyChanged += NoticesViewModel_PropertyChanged;
    }

    private void NoticesViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
        // Only the two forwarded properties are relayed; other changes on the notices model are
        // ignored because this class exposes nothing else from it.
        if (e.PropertyName == nameof(NoticesViewModel.ShowDisruptionMessage) ||
            e.PropertyName == nameof(NoticesViewModel.DisruptionMessage))
        {
            OnPropertyChanged(e.PropertyName);
        }
    }
}
