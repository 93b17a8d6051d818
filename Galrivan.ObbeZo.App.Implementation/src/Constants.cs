/*
 * Converts the main display's pixel size to device-independent units by dividing by density, then
 * scales the image heights from that width.
 */
using System.Diagnostics.CodeAnalysis;

namespace Galrivan.ObbeZo.App.Implementation;

/// <summary>
/// Constants of the app
/// </summary>
[ExcludeFromCodeCoverage]
public static class Constants
{
	private const int MarginDivider = 4;

	public static Thickness AnimationMargin
	{
		get
		{
			// Recomputed on every read. For example, a height of 2400 px at density 3 gives 800 /
			// 4 = 200, so the top margin becomes -200.
			var imageTopMargin = DeviceDisplay.MainDisplayInfo.Height / DeviceDisplay.MainDisplayInfo.Density / MarginDivider;

			return new Thickness(0, imageTopMargin * -1, 0, 0);
		}
	}

	/// <summary>
	/// Unlike AnimationMargin, this is evaluated once, when the class initializes.
	/// </summary>
	public static readonly double ScreenWidth = DeviceDisplay.MainDisplayInfo.Width / DeviceDisplay.MainDisplayInfo.Density;

	public static readonly double OnboardingImageHeight = ScreenWidth * 1.9;
	public static readonly double IdentityImageHeight = ScreenWidth * 1.7;
	public static readonly double TripCorrectionCompletedImageHeight = ScreenWidth * 0.6;

	public static class ExceptionAdditionalProperties
	{
		public static readonly string ReasonIsMediumTypeIsNotEmv = "ReasonIsMediumTypeIsNotEmv";
		public static readonly string BindPaymentCardBySrfidTerm = "BindPaymentCardBySrfidTerm";
	}
}
