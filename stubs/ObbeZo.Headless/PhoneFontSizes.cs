// Stand-in for MAUI's Android FontNamedSizeService: the sizes (in sp) that XAML's named font sizes ("Medium", …) take on the phone.
using Microsoft.Maui.Controls.Internals;

namespace ObbeZo.Headless;

#pragma warning disable CS0612, CS0618 // named sizes are obsolete in MAUI and still read by its XAML converter
public sealed class PhoneFontSizes : IFontNamedSizeService
{
    public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) => size switch
    {
        NamedSize.Micro => useOldSizes ? 9 : 10,
        NamedSize.Small => useOldSizes ? 11 : 14,
        NamedSize.Medium => useOldSizes ? 14 : 17,
        NamedSize.Large => useOldSizes ? 18 : 22,
        NamedSize.Body or NamedSize.Subtitle => 16,
        NamedSize.Caption => 12,
        NamedSize.Header => 96,
        NamedSize.Title => 24,
        _ => 14,
    };
}
