/*
 * Builds a resource dictionary whose entries come from the paired XAML markup, loaded when the
 * constructor runs.
 */
using Microsoft.Maui.Controls.Xaml;
using Galrivan.ObbeZo.DesignSystem.Forms.Controls;

namespace Galrivan.ObbeZo.DesignSystem.Forms.Styles;

public partial class ObbeZoStyles : ResourceDictionary
{
    public ObbeZoStyles()
    {
        InitializeComponent();
    }

    private sealed partial class bg
    {
        public bg()
        {
        }
    }
}
