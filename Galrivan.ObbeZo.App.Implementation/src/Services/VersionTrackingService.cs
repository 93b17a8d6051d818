/*
 * Exposes the installed app version as reported by MAUI version tracking, with and without any
 * suffix after a dash.
 */
using System.Diagnostics.CodeAnalysis;
using Microsoft.Maui.ApplicationModel;
using Galrivan.ObbeZo.App.Client.Services;

namespace Galrivan.ObbeZo.App.Implementation.Services;

[ExcludeFromCodeCoverage]
public class VersionTrackingService : IVersionTrackingService
{
    public string CurrentVersion => VersionTracking.CurrentVersion;
    /// <summary>
    /// "2.3.1-beta" becomes "2.3.1"; a version without a dash is returned whole.
    /// </summary>
    public string CurrentVersionWithoutAppendix => CurrentVersion.Split('-')[0];
}
