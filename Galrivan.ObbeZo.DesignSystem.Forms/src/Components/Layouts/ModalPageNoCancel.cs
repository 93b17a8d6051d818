using System;
using System.Threading.Tasks;
using Microsoft.Maui;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;

namespace Galrivan.ObbeZo.DesignSystem.Forms.Components.Layouts;

public class ModalPageNoCancel : ModalPage
{
    protected ModalPageNoCancel()
        : base(false) { }

    public override async void OnPageTitleLoaded(object sender, EventArgs e)
    {
        if (sender is not VisualElement visualElement)
        {
            return;
        }

        // The polling and the focus call both run on the main thread, since they touch a visual
        // element.
        await MainThread.InvokeOnMainThreadAsync(
            async () =>
            {
                // Polls every 50 ms while the element has no positive height yet, at most 20
                // times (about one second); focus is set either way once the loop ends.
                for (var currentDelay = 0; visualElement.Height <= 0 && currentDelay < 1000; currentDelay += 50)
                {
                    await Task.Delay(50);
                }

                visualElement.SetSemanticFocus();
            }
        );
    }
}
