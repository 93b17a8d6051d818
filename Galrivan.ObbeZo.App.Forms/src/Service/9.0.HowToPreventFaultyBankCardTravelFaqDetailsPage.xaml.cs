/*
 * Modal page that, each time it appears, moves accessibility focus to its Header after that header
 * has loaded.
 */
using System.Diagnostics.CodeAnalysis;
using Galrivan.ObbeZo.App.Forms.Pages.BasePages;

namespace Galrivan.ObbeZo.App.Forms.Pages.Service;

[ExcludeFromCodeCoverage]
public partial class HowToPreventFaultyBankCardTravelFaqDetailsPage : BaseModalPageNoCancel
{
    public HowToPreventFaultyBankCardTravelFaqDetailsPage()
    {
        InitializeComponent();
    }

    protected override void OnAppearing()
    {
        base.OnAppearing();
        // Paired with the removal in OnDisappearing, so the handler is attached only while the
        // page is showing.
        Header.Loaded += this.OnHeaderLoaded;
    }

    protected override void OnDisappearing()
    {
        base.OnDisappearing();
        Header.Loaded -= this.OnHeaderLoaded;
    }

    private void OnHeaderLoaded(object? sender, EventArgs e)
    {
        Header.SetSemanticFocus();
    }
}
