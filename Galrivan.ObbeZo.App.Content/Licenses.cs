/*
 * Serves the licenses page its texts. Each property is a getter that reads its AppResources entry
 * on every access, so nothing is cached here. A read made after the resources switch culture
 * returns the new language's text. The properties are independent of each other, and no call order
 * is needed.
 */
namespace Galrivan.ObbeZo.App.Content;

/// <summary>
/// The texts of the licenses page, one per library the app uses, in the culture AppResources uses.
/// </summary>
public static class Licenses
{
    /// <summary>
    /// These first two properties are the page title and intro. Every later property returns the
    /// resource of the same name with a Licenses_ prefix, for example Moq reads Licenses_Moq.
    /// </summary>
    public static string PageTitle => AppResources.Licenses_PageTitle;
    public static string IntroText => AppResources.Licenses_IntroText;
    public static string MauiLicense => AppResources.Licenses_MauiLicense;
    public static string QuestPdfLicense => AppResources.Licenses_QuestPdfLicense;
    public static string NCrontabLicense => AppResources.Licenses_NCrontabLicense;
    public static string SkiaSharpLicense => AppResources.Licenses_SkiaSharpLicense;
    public static string PureWeen => AppResources.Licenses_PureWeen;
    public static string Newtonsoft => AppResources.Licenses_Newtonsoft;
    public static string NSwag => AppResources.Licenses_NSwag;
    public static string HorusStudio => AppResources.Licenses_HorusStudio;
    public static string InputKitMAUI => AppResources.Licenses_InputKitMAUI;
    public static string Plugin_CurrentActivity => AppResources.Licenses_Plugin_CurrentActivity;
    public static string Plugin_Fingerprint => AppResources.Licenses_Plugin_Fingerprint;
    public static string IbanNet => AppResources.Licenses_IbanNet;
    public static string MacrossJson => AppResources.Licenses_MacrossJson;
    public static string Moq => AppResources.Licenses_Moq;
    public static string Coverlet => AppResources.Licenses_Coverlet;
    public static string Shoudly => AppResources.Licenses_Shoudly;
    public static string SolidToken_SpecFlow_DependencyInjection => AppResources.Licenses_SolidToken_SpecFlow_DependencyInjection;
    public static string Specflow => AppResources.Licenses_Specflow;
    public static string TimeZoneConverter => AppResources.Licenses_TimeZoneConverter;
    public static string Appium => AppResources.Licenses_Appium;
    public static string BrowserStack => AppResources.Licenses_BrowserStack;
    public static string NUnit => AppResources.Licenses_NUnit;
    public static string NUnit3TestAdapter => AppResources.Licenses_NUnit3TestAdapter;
    public static string Reqnroll => AppResources.Licenses_Reqnroll;
}
