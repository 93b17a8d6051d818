#pragma warning disable 1591

namespace Galrivan.ObbeZo.App.Forms {
    
    
    /// <summary>
    ///  This appears to have been unintentionally left here by an Android build task. If it has, it will return.
    ///  Find the real one in 'obj/Debug/net8.0-android/Resources/Resource.Designer.cs'.
    /// </summary>
    public partial class Resource {
        
        // aapt resource value: 0x7f080002
        public const int MauiDarkSplashScreenLayered = 2131165186;
        
        // aapt resource value: 0x7f080001
        public const int MauiDarkSplashScreenLogo = 2131165185;
        
        // aapt resource value: 0x7f080000
        public const int MauiDarkSplashScreenMain = 2131165184;
        
        // aapt resource value: 0x7f080007
        public const int MauiSplashScreenLayered = 2131165191;
        
        // aapt resource value: 0x7f080006
        public const int MauiSplashScreenLogo = 2131165190;
        
        // aapt resource value: 0x7f080005
        public const int MauiSplashScreenMain = 2131165189;
    }
}
#pragma warning restore 1591
