namespace Galrivan.ObbeZo.App.Forms.Pages.Wizards;

/// <summary>
/// Marks the trip-correction pages after which the trips are to be loaded again.
/// </summary>
public interface IRequireRefreshAfterTripCorrection
{
}
