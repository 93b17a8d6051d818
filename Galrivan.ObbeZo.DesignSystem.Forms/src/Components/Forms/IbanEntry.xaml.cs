/*
 * Code-behind for a view whose content is built from its paired XAML at construction.
 */
namespace Galrivan.ObbeZo.DesignSystem.Forms.Components.Forms;

public partial class IbanEntry : ContentView
{
    public IbanEntry()
    {
        InitializeComponent();
    }
}
