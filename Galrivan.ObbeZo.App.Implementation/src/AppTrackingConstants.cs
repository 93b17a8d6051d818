using System.Diagnostics.CodeAnalysis;

// ReSharper disable once CheckNamespace

namespace Galrivan.ObbeZo.App.Implementation;

/// <summary>
/// Constants wich should tracked as events on App Center
/// </summary>
[ExcludeFromCodeCoverage]
public static class AppTrackingConstants
{
	/// <summary>
	/// These strings are event names sent to tracking; renaming one splits its history.
	/// </summary>
	public static readonly string NavigatedToTab = "NavigatedToTab";
	public static readonly string NavigatedToPage = "NavigatedToPage";
	public static readonly string ButtonPressed = "ButtonPressed";
	public static readonly string LinkOpened = "LinkOpened";
}
