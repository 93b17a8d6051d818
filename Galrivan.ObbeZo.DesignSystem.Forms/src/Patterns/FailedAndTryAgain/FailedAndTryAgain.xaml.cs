/*
 * Compiled XAML view that asks a FailedAndTryAgainViewModel binding context to refresh its error
 * message whenever the context changes.
 */
using Microsoft.Maui.Controls.Xaml;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Patterns;

namespace Galrivan.ObbeZo.DesignSystem.Forms.Patterns.FailedAndTryAgain;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class FailedAndTryAgain
{
    public FailedAndTryAgain()
    {
        InitializeComponent();
    }

    protected override void OnBindingContextChanged()
    {
        base.OnBindingContextChanged();

        // A null context, or a context of any other type, is skipped without refreshing.
        if (BindingContext is FailedAndTryAgainViewModel vm)
        {
            vm.UpdateErrorMessage();
        }
    }
}
