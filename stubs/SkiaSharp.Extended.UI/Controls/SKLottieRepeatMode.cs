// Stand-in for SkiaSharp.Extended.UI's SKLottieRepeatMode (not served here): how a repeated animation restarts.
namespace SkiaSharp.Extended.UI.Controls;

public enum SKLottieRepeatMode
{
    Restart,
    Reverse,
}
