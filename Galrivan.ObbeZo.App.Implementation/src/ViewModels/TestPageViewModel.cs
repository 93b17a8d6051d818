/*
 * Exposes the test settings for a debug page. Values are copied from ITestSettingsService once at
 * construction. Each setter raises change notification and writes the new value straight back to
 * the service, so API failure simulation, call delay and test mode take effect as soon as they are
 * toggled.
 */
using System.Diagnostics.CodeAnalysis;
using Galrivan.ObbeZo.App.Implementation.Services;

namespace Galrivan.ObbeZo.App.Implementation.ViewModels;

[ExcludeFromCodeCoverage]
public class TestPageViewModel : BaseViewModel
{
    private readonly ITestSettingsService _testSettingsService;
    private bool _apiFailure;
    private int _apiCallDelayInSeconds;
    private bool _testModeEnabled;

    public TestPageViewModel(ITestSettingsService testSettingsService)
    {
        _testSettingsService = testSettingsService;
        // Backing fields are filled directly, so construction raises no change notifications and
        // writes nothing back to the service.
        _apiFailure = _testSettingsService.FailApiCalls;
        _apiCallDelayInSeconds = _testSettingsService.ApiCallDelayInSeconds;
        _testModeEnabled = _testSettingsService.TestModeEnabled;
    }

    public bool ApiFailure
    {
        get => _apiFailure;
        set
        {
            SetProperty(ref _apiFailure, value);
            _testSettingsService.FailApiCalls = value;
        }
    }

    public int ApiCallDelayInSeconds
    {
        get => _apiCallDelayInSeconds;
        set
        {
            SetProperty(ref _apiCallDelayInSeconds, value);
            _testSettingsService.ApiCallDelayInSeconds = value;
        }
    }

    public bool TestModeEnabled
    {
        get => _testModeEnabled;
        set
        {
            SetProperty(ref _testModeEnabled, value);
            _testSettingsService.TestModeEnabled = value;
        }
    }
}
