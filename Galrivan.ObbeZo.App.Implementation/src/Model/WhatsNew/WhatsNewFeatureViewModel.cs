/*
 * Holds the pages of one what's-new feature in order and validates every page when it is built. It
 * answers page-position questions for navigation, and it carries an optional completion callback
 * and a close flag.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;

using Galrivan.ObbeZo.App.Implementation.Extensions;

namespace Galrivan.ObbeZo.App.Implementation.Model.WhatsNew;

public class WhatsNewFeatureViewModel : ObservableCollection<WhatsNewFeatureDetails>
{
    public WhatsNewFeatureKey FeatureKey { get; }

    public Func<Task>? OnCompleteAction { get; }

    public bool CloseOnComplete { get; }

    public WhatsNewFeatureViewModel(WhatsNewFeatureKey featureKey,
        IList<WhatsNewFeatureDetails> pages,
        Func<Task>? onCompleteAction = null,
        bool closeOnComplete = true)
        : base(pages)
    {
        FeatureKey = featureKey;
        OnCompleteAction = onCompleteAction;
        CloseOnComplete = closeOnComplete;
        // Construction fails on the first invalid page, so a feature with a bad page is never
        // created.
        this.ForEach(ValidateContent);
    }

    public bool HasOnCompleteCallBack => OnCompleteAction != null;

    /// <summary>
    /// Compares by reference; on an empty collection this check and IsFirstPageOfFeature both
    /// return false for a non-null page.
    /// </summary>
    public bool IsLastPageOfFeature(WhatsNewFeatureDetails fd)
    {
        return (this.LastOrDefault() == fd);
    }
    public bool IsFirstPageOfFeature(WhatsNewFeatureDetails fd)
    {
        return (this.FirstOrDefault() == fd);
    }

    /// <summary>
    /// True only on the last page, and only when a completion callback exists.
    /// </summary>
    public bool IsNavigationToNextPageAndFeatureDisabled(WhatsNewFeatureDetails fd)
    {
        return IsLastPageOfFeature(fd) && HasOnCompleteCallBack;
    }

    public bool HasMultiplePages => this?.Count > 1;

    /// <summary>
    /// A page must not be null, its Title must not be blank, and either Body is not blank or
    /// ListBody is non-empty. For example, a blank Body with one ListBody item passes.
    /// </summary>
    private void ValidateContent(WhatsNewFeatureDetails? featureDetails)
    {
        var propertyName = nameof(featureDetails);
        if (featureDetails == null)
        {
            throw new ArgumentNullException($"Feature: {FeatureKey} {propertyName} cannot be null");
        }

        propertyName = nameof(featureDetails.Content.Title);
        if (string.IsNullOrWhiteSpace(featureDetails.Content.Title))
        {
            throw new InvalidOperationException($"Feature: {FeatureKey} {propertyName} is required ");
        }

        propertyName = nameof(featureDetails.Content.Body);
        if (string.IsNullOrWhiteSpace(featureDetails.Content.Body)
            && featureDetails.Content.ListBody.Count == 0)
        {
            throw new InvalidOperationException(
                $"Feature: {FeatureKey} {propertyName} or {nameof(featureDetails.Content.ListBody)} is required");
        }
    }
}
