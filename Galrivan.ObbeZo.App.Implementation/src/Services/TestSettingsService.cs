/*
 * Switches for test runs, persisted in Preferences: forcing API calls to fail, adding a delay in
 * seconds, and whether test mode is on.
 */
using System.Diagnostics.CodeAnalysis;
using Microsoft.Maui.Storage;

namespace Galrivan.ObbeZo.App.Implementation.Services
{
    [ExcludeFromCodeCoverage]
    public class TestSettingsService : ITestSettingsService
    {
        public bool FailApiCalls
        {
            get => Preferences.Get(nameof(FailApiCalls), false);
            set => Preferences.Set(nameof(FailApiCalls), value);
        }

        public int ApiCallDelayInSeconds
        {
            get => Preferences.Get(nameof(ApiCallDelayInSeconds), 0);
            set => Preferences.Set(nameof(ApiCallDelayInSeconds), value);
        }

        public bool TestModeEnabled
        {
            // Unlike the other two switches, test mode counts as enabled until it is explicitly
            // set to false.
            get => Preferences.Get(nameof(TestModeEnabled), true);
            set => Preferences.Set(nameof(TestModeEnabled), value);
        }
    }
}
