/*
 * Message views stay empty until they are placed: on each parent change the base class walks up to
 * the nearest StickyButtonsFooter and asks it for the view, and subclasses only pick which footer
 * builder to call.
 */
namespace Galrivan.ObbeZo.DesignSystem.Forms.Patterns.Footers.ButtonsFooter;

/// <summary>
/// Message area whose view is built by the enclosing StickyButtonsFooter once the message is
/// placed inside it.
/// </summary>
public abstract class FooterMessageView : ContentView
{
    protected override void OnParentSet()
    {
        base.OnParentSet();
        Element parent = Parent;
        while (parent is not null and not StickyButtonsFooter)
        {
            parent = parent.Parent;
        }

        // Checking Content keeps the first built view on later re-parenting; with no footer above,
        // the view stays empty.
        if (parent is StickyButtonsFooter footer && Content is null)
        {
            Content = Build(footer);
        }
    }

    protected abstract View Build(StickyButtonsFooter footer);
}

public class WaitMessage : FooterMessageView
{
    protected override View Build(StickyButtonsFooter footer) => footer.BuildWaitMessage();
}

public class LoginMessage : FooterMessageView
{
    protected override View Build(StickyButtonsFooter footer) => footer.BuildLoginMessage();
}

public class PageIndicator : FooterMessageView
{
    protected override View Build(StickyButtonsFooter footer) => footer.BuildPageIndicator();
}
