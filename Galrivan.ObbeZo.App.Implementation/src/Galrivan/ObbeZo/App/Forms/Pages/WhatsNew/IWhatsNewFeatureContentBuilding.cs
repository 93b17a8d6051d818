/*
 * Fluent builder contracts for a what's-new feature screen. Building starts by choosing an
 * on-complete action, which closes the screen by default. Each theme or content step returns a
 * type that can add a further page. Build ends the chain with a WhatsNewFeatureViewModel.
 */
using System;
using System.Threading.Tasks;
using Galrivan.ObbeZo.App.Content;
using Galrivan.ObbeZo.App.Implementation.Model.WhatsNew;

namespace Galrivan.ObbeZo.App.Forms.Pages.WhatsNew
{
    public interface IWhatsNewFeatureAction
    {
        IWhatsNewFeatureContent WithOnCompleteAction(Func<Task> action, bool closeOnComplete = true);
        IWhatsNewFeatureContent WithoutOnCompleteAction();
    }

    public interface IWhatsNewFeatureContent
    {
        IWhatsNewFeaturePagableContent WithThemeValue(Action<WhatsNewFeatureDetails> setProperty);
        IWhatsNewFeaturePagableContent WithContent(Action<WhatsNewFeatureContent> setProperty);
        WhatsNewFeatureViewModel Build();
    }

    public interface IWhatsNewFeaturePagableContent : IWhatsNewFeatureContent
    {
        IWhatsNewFeatureContent AddNextPage();
    }
}
