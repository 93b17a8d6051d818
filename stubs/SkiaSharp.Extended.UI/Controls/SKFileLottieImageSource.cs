// Stand-in for SkiaSharp.Extended.UI's SKFileLottieImageSource (not served here): an animation read from a file
// of the app package.
namespace SkiaSharp.Extended.UI.Controls;

public class SKFileLottieImageSource : SKLottieImageSource
{
    public string File { get; set; }
}
