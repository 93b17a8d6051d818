/*
 * Shows one of two fixed children depending on CurrentState. Update toggles a busy indicator for
 * Loading and a failed-and-try-again panel for Error, and any other state hides both. The panel's
 * view model is pushed into it as its BindingContext whenever FailedAndTryAgainViewModel changes,
 * and a tap anywhere on the footer runs RetrieveNextBatchCommand.
 */
using System.Windows.Input;
using Galrivan.ObbeZo.App.Implementation.Model;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Patterns;

namespace Galrivan.ObbeZo.DesignSystem.Forms.Patterns.Footers;

/// <summary>
/// Footer of a list that loads in batches: a busy indicator while the next batch loads, the
/// failed-and-try-again panel when it failed; tapping it asks for the next batch.
/// </summary>
public class CollectionViewFooter : ContentView
{
    /// <summary>
    /// Setting the panel's BindingContext directly makes the panel bind to this view model rather
    /// than to the footer's inherited context.
    /// </summary>
    public static readonly BindableProperty FailedAndTryAgainViewModelProperty = BindableProperty.Create(nameof(FailedAndTryAgainViewModel), typeof(FailedAndTryAgainViewModel), typeof(CollectionViewFooter), propertyChanged: (b, _, n) => ((CollectionViewFooter)b)._failedAndTryAgain.BindingContext = n);
    /// <summary>
    /// The default None matches both children starting hidden; Update runs only when the value
    /// changes, so the constructor does not need to call it.
    /// </summary>
    public static readonly BindableProperty CurrentStateProperty = BindableProperty.Create(nameof(CurrentState), typeof(LayoutState), typeof(CollectionViewFooter), LayoutState.None, propertyChanged: (b, _, _) => ((CollectionViewFooter)b).Update());
    public static readonly BindableProperty CurrentCustomStateProperty = BindableProperty.Create(nameof(CurrentCustomState), typeof(string), typeof(CollectionViewFooter));
    public static readonly BindableProperty RetrieveNextBatchCommandProperty = BindableProperty.Create(nameof(RetrieveNextBatchCommand), typeof(ICommand), typeof(CollectionViewFooter));
    /// <summary>
    /// The label becomes the busy indicator's semantic description, so screen readers describe the
    /// indicator with it.
    /// </summary>
    public static readonly BindableProperty AccessibilityLabelRetrievingMoreDataProperty = BindableProperty.Create(nameof(AccessibilityLabelRetrievingMoreData), typeof(string), typeof(CollectionViewFooter), propertyChanged: (b, _, n) => SemanticProperties.SetDescription(((CollectionViewFooter)b)._busyIndicator, (string)n));

    private readonly ActivityIndicator _busyIndicator = new() { IsVisible = false, Margin = new Thickness(0, 16) };
    private readonly FailedAndTryAgain.FailedAndTryAgain _failedAndTryAgain = new() { IsVisible = false, Margin = new Thickness(20, 8) };

    public CollectionViewFooter()
    {
        Content = new VerticalStackLayout { Children = { _busyIndicator, _failedAndTryAgain } };
        var tap = new TapGestureRecognizer();
        // The command comes from the footer's own property, not from its binding context, so the
        // page must bind RetrieveNextBatchCommand on the footer.
        tap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding(nameof(RetrieveNextBatchCommand), source: this));
        GestureRecognizers.Add(tap);
    }

    public FailedAndTryAgainViewModel FailedAndTryAgainViewModel
    {
        get => (FailedAndTryAgainViewModel)GetValue(FailedAndTryAgainViewModelProperty);
        set => SetValue(FailedAndTryAgainViewModelProperty, value);
    }

    public LayoutState CurrentState
    {
        get => (LayoutState)GetValue(CurrentStateProperty);
        set => SetValue(CurrentStateProperty, value);
    }

    /// <summary>
    /// The custom state's key when CurrentState is Custom (e.g. "NoMoreDataAvailable": nothing to show).
    /// </summary>
    public string CurrentCustomState
    {
        get => (string)GetValue(CurrentCustomStateProperty);
        set => SetValue(CurrentCustomStateProperty, value);
    }

    public ICommand RetrieveNextBatchCommand
    {
        get => (ICommand)GetValue(RetrieveNextBatchCommandProperty);
        set => SetValue(RetrieveNextBatchCommandProperty, value);
    }

    public string AccessibilityLabelRetrievingMoreData
    {
        get => (string)GetValue(AccessibilityLabelRetrievingMoreDataProperty);
        set => SetValue(AccessibilityLabelRetrievingMoreDataProperty, value);
    }

    private void Update()
    {
        // IsRunning follows IsVisible, so the spinner runs only while it is shown. For example,
        // Loading shows and runs the indicator and hides the panel, Error shows only the panel,
        // and None or Custom hide both.
        _busyIndicator.IsVisible = _busyIndicator.IsRunning = CurrentState == LayoutState.Loading;
        _failedAndTryAgain.IsVisible = CurrentState == LayoutState.Error;
    }
}
