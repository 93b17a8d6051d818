/*
 * Builds a paged What's New view model through a fluent chain whose interface return types set the
 * order: ForFeature, then an on-complete choice, then setters that edit the current page in place.
 * AddNextPage moves that page into the list and starts a fresh default. Build adds the last page
 * and passes the key, pages and completion settings to the view model.
 */
using Galrivan.ObbeZo.App.Content;
using Galrivan.ObbeZo.App.Implementation;
using Galrivan.ObbeZo.App.Implementation.Model;
using Galrivan.ObbeZo.App.Implementation.Model.WhatsNew;

namespace Galrivan.ObbeZo.App.Forms.Pages.WhatsNew;

/// <summary>
/// Builder for a What's New modal
/// </summary>
public class WhatsNewFeatureBuilder : IWhatsNewFeatureAction, IWhatsNewFeaturePagableContent, IWhatsNewFeatureContent
{
	private readonly WhatsNewFeatureKey _featureKey;
	private Func<Task> _onCompleteAction;
	private bool _closeOnComplete;

	private WhatsNewFeatureDetails _current;
	private readonly IList<WhatsNewFeatureDetails> _pages = new List<WhatsNewFeatureDetails>();

	private WhatsNewFeatureBuilder(WhatsNewFeatureKey key)
	{
		_featureKey = key;
		_current = CreateDefaultFeature();
	}

	public static IWhatsNewFeatureAction ForFeature(WhatsNewFeatureKey key)
	{
		return new WhatsNewFeatureBuilder(key);
	}

	public IWhatsNewFeatureContent WithOnCompleteAction(Func<Task> action, bool closeOnComplete = true)
	{
		// Throws once a non-null action is stored, so a later call cannot replace it.
		if (_onCompleteAction != null)
		{
			throw new InvalidOperationException("WithOnCompleteAction can only be added once per feature");
		}

		_onCompleteAction = action;
		_closeOnComplete = closeOnComplete;
		return this;
	}

	public IWhatsNewFeatureContent WithoutOnCompleteAction()
	{
		return this;
	}

	public IWhatsNewFeaturePagableContent WithThemeValue(Action<WhatsNewFeatureDetails> setProperty)
	{
		setProperty.Invoke(_current);
		return this;
	}

	public IWhatsNewFeaturePagableContent WithContent(Action<WhatsNewFeatureContent> setProperty)
	{
		setProperty.Invoke(_current.Content);
		return this;
	}

	public IWhatsNewFeatureContent AddNextPage()
	{
		_pages.Add(_current);
		_current = CreateDefaultFeature();
		return this;
	}

	public WhatsNewFeatureViewModel Build()
	{
		// Adds the page still being edited, so a chain that never calls AddNextPage still yields
		// one page.
		AddNextPage();
		return new WhatsNewFeatureViewModel(_featureKey, _pages, _onCompleteAction, _closeOnComplete);
	}

	/// <summary>
	/// Each page starts with the default button and chat bubble texts and the check-in animation
	/// until the setters change them.
	/// </summary>
	private static WhatsNewFeatureDetails CreateDefaultFeature()
	{
		var checkInNotificationAnimationSource = WhatsNewThemeValues.CheckInNotificationAnimationSource;

		return new WhatsNewFeatureDetails(
			new WhatsNewFeatureContent(
				AppResources.WhatsNewPage_DefaultActionButtonText,
				AppResources.WhatsNewPage_DefaultChatBubbleText,
				AppResources.WhatsNewPage_DefaultNextButtonText),
			checkInNotificationAnimationSource);
	}
}
