/*
 * Test switches for failing API calls, delaying them by a number of seconds, and enabling test
 * mode.
 */
namespace Galrivan.ObbeZo.App.Implementation.Services;

public interface ITestSettingsService
{
    bool FailApiCalls { get; set; }

    int ApiCallDelayInSeconds { get; set; }

    bool TestModeEnabled { get; set; }
}
