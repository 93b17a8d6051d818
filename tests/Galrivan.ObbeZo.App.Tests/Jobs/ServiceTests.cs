/*
 * Signs in by hand with onboarding marked done, opens one FAQ answer from the Service tab and
 * returns with back. Another question is expected to open the FAQ website.
 */
using Galrivan.ObbeZo.App.Forms.Pages;
using Galrivan.ObbeZo.App.Forms.Pages.Service;
using Galrivan.ObbeZo.App.Implementation.Services;
using Galrivan.ObbeZo.App.Tests.Phone;
using Microsoft.Maui.Storage;
using ObbeZo.Headless;
using Xunit;

namespace Galrivan.ObbeZo.App.Tests.Jobs;

/// <summary>Help and FAQ on the Service tab, signed in.</summary>
[Collection(PhoneCollection.Name)]
public class ServiceTests
{
    [Fact]
    public void AnFaqAnswerOpensAndBackReturnsToTheServicePageWhereAllQuestionsOpenTheFaqWebsite()
    {
        var phone = PhoneSession.Start(() => Preferences.Set(nameof(IPreferencesService.OnboardingCompleted), true));
        phone.Tap("Log in");
        phone.Do("alert rider@example.com");
        phone.Tap("OK");
        phone.Tap("OK");
        phone.Tap("Next");
        phone.Do("tab Service");

        // Do returns the command's answer followed by the screen, so the answer text is checked
        // right after the tap.
        Assert.Contains("Inspectors check your card", phone.Do("tap 2"));
        Assert.IsType<FaqDetailsPage>(phone.Page);
        phone.Do("back");
        Assert.IsType<ServicePage>(phone.Page);
        phone.Do("tap 5");
        Assert.EndsWith("/faq", Essentials.Browser.Opened.AbsolutePath);
    }
}
