using Microsoft.Maui.Controls.Xaml;
using Galrivan.ObbeZo.App.Client;
using Galrivan.ObbeZo.App.Client.Helpers;
using Galrivan.ObbeZo.DesignSystem.Forms.Controls;
using Galrivan.ObbeZo.DesignSystem.Forms.Styles.Directory;
using Galrivan.ObbeZo.DesignSystem.Forms.Styles.TextStyles;

namespace Galrivan.ObbeZo.DesignSystem.Forms.Styles;

[XamlFilePath("Styles\\ObbeZoStyles.xaml")]
public partial class ObbeZoStyles : ResourceDictionary
{
    private sealed partial class bg
    {
        /// <summary>
        /// Empty constructor with no state; the nested class exists only as a type, so construction
        /// has no side effects.
        /// </summary>
        public bg()
        {
        }
    }
}
