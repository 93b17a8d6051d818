/*
 * Navigation page that adds two bindable values for its bar buttons, a colour and a font family;
 * this class only stores them, and both constructors pass straight through to NavigationPage.
 */
namespace Galrivan.ObbeZo.DesignSystem.Forms.Controls;

public class ObbeZoNavigationPage : NavigationPage
{
    public static readonly BindableProperty BarButtonColorProperty = BindableProperty.Create(nameof(BarButtonColor), typeof(Color), typeof(ObbeZoNavigationPage));
    public static readonly BindableProperty BarButtonFontFamilyProperty = BindableProperty.Create(nameof(BarButtonFontFamily), typeof(string), typeof(ObbeZoNavigationPage));

    public ObbeZoNavigationPage()
    {
    }

    /// <summary>
    /// root becomes the first page on the stack, as with NavigationPage.
    /// </summary>
    public ObbeZoNavigationPage(Page root) : base(root)
    {
    }

    public Color BarButtonColor
    {
        get => (Color)GetValue(BarButtonColorProperty);
        set => SetValue(BarButtonColorProperty, value);
    }

    public string BarButtonFontFamily
    {
        get => (string)GetValue(BarButtonFontFamilyProperty);
        set => SetValue(BarButtonFontFamilyProperty, value);
    }
}
