/*
 * Publishes the chip's laid-out height through a two-way bindable property, so that whatever binds
 * to PaymentCardChipHeight receives the height the layout actually assigned, not a preset value.
 */
using Microsoft.Maui.Controls;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Controls;

namespace Galrivan.ObbeZo.DesignSystem.Forms.Patterns.Tokens;

public partial class PaymentCardChip : ContentView
{
    public static readonly BindableProperty PaymentCardChipHeightProperty =
       BindableProperty.Create(nameof(PaymentCardChipHeight), typeof(double), typeof(PaymentCardChip), defaultBindingMode: BindingMode.TwoWay);

    public double PaymentCardChipHeight
    {
        get => (double)GetValue(PaymentCardChipHeightProperty);
        set => SetValue(PaymentCardChipHeightProperty, value);
    }

    public PaymentCardChip()
    {
        InitializeComponent();
    }

    protected override void OnSizeAllocated(double width, double height)
    {
        base.OnSizeAllocated(width, height);
        
        // Zero or negative heights are ignored, so the property keeps its last positive
        // measurement.
        if (height > 0)
        {
            this.PaymentCardChipHeight = height;
        }
    }
}
