/*
 * View model for one FAQ entry with its question, answer, open state and an optional numbered
 * list. It listens to its own PropertyChanged to send an analytics event each time the entry is
 * opened. Changes to NumberedList refresh NumberedListVisible, and the question's accessibility
 * label switches its template with IsOpen.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Net.Http;
using Galrivan.ObbeZo.App.Content;
using Galrivan.ObbeZo.App.Implementation.Services;

namespace Galrivan.ObbeZo.App.Implementation.ViewModels.Controls;

public class FaqItemViewModel : BaseViewModel
{
    private string _question;
    private string _answer;
    private bool _isOpen;
    private bool _isNotLast = true;
    private readonly IAnalyticsService _analyticsService;

    public string Question
    {
        get => _question;
        set => SetProperty(ref _question, value);
    }

    public string Answer
    {
        get => _answer;
        set => SetProperty(ref _answer, value);
    }

    public bool IsOpen
    {
        get => _isOpen;
        set
        {
            SetProperty(ref _isOpen, value);
            // The label is computed from IsOpen, so its change has to be raised by hand.
            OnPropertyChanged(nameof(QuestionAccessibilityLabel));
        }
    }

    public bool IsNotLast
    {
        get => _isNotLast;
        set => SetProperty(ref _isNotLast, value);
    }

    public ObservableCollection<FaqNumberedListItemViewModel> NumberedList { get; } = new();
    public bool NumberedListVisible => NumberedList.Any();

    public string QuestionAccessibilityLabel => CreateQuestionAccessibilityLabel();

    public FaqItemViewModel(IAnalyticsService analyticsService)
    {
        _analyticsService = analyticsService;
        // Both subscriptions are on objects this instance owns, so they are attached once in the
        // constructor.
        PropertyChanged += FaqItemViewModel_PropertyChanged;
        NumberedList.CollectionChanged += NumberedList_CollectionChanged;
    }

    private void FaqItemViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
        // Only opening is tracked, not closing; other notifications, such as the label refresh,
        // are filtered out by name.
        if (e.PropertyName == nameof(IsOpen) && IsOpen)
        {
            _analyticsService.Track("FaqItemOpened", new Dictionary<string, string> { { "Question", Question } });
        }
    }

    private void NumberedList_CollectionChanged(
        object sender,
        System.Collections.Specialized.NotifyCollectionChangedEventArgs e
    )
    {
        // Any add, remove or reset can change whether the list is empty.
        OnPropertyChanged(nameof(NumberedListVisible));
    }

    private string CreateQuestionAccessibilityLabel()
    {
        var template = IsOpen
            ? AppResources.FaqItem_Question_Expanded_AccessibilityLabel
            : AppResources.FaqItem_Question_Collapsed_AccessibilityLabel;
        // The template's placeholder receives the question text, formatted with the current
        // culture.
        return string.Format(CultureInfo.CurrentCulture, template, Question);
    }
}
