/*
 * InputKit checkbox whose outline box is drawn with a one-unit stroke.
 */
namespace Galrivan.ObbeZo.DesignSystem.Forms.Components.Forms;

[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
public class CustomCheckBox : InputKit.Shared.Controls.CheckBox
{
    public CustomCheckBox()
    {
        outlineBox.StrokeThickness = 1;
    }
}
