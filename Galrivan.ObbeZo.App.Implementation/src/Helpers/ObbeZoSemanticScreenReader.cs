/*
 * Announces text to the screen reader after a 100 ms delay.
 */
using System.Diagnostics.CodeAnalysis;
using Microsoft.Maui.Accessibility;

namespace Galrivan.ObbeZo.App.Implementation.Helpers;

[ExcludeFromCodeCoverage]
public static class ObbeZoSemanticScreenReader
{
    private const int ScreenReaderDelay = 100;

    public static void AnnounceWithDelay(string text)
    {
        // The task is not awaited, so the caller returns immediately and the announcement happens
        // later.
        Task.Delay(ScreenReaderDelay).ContinueWith(_ => SemanticScreenReader.Announce(text));
    }
}
