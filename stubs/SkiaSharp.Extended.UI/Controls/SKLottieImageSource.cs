// Stand-in for SkiaSharp.Extended.UI's SKLottieImageSource (not served here): where an SKLottieView's animation
// comes from. XAML gives a file name, which becomes a file source.
using System.ComponentModel;
using System.Globalization;

namespace SkiaSharp.Extended.UI.Controls;

[TypeConverter(typeof(SKLottieImageSourceConverter))]
public abstract class SKLottieImageSource
{
}

public class SKLottieImageSourceConverter : TypeConverter
{
    public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType) =>
        sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);

    public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value) =>
        value is string file ? new SKFileLottieImageSource { File = file } : base.ConvertFrom(context, culture, value);
}
