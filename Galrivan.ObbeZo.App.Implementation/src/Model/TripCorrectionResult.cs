namespace Galrivan.ObbeZo.App.Implementation.Model;

/// <summary>
/// Model representing the result of a trip correction operation.
/// </summary>
public class TripCorrectionResult
{
    /// <summary>
    /// The result of the trip correction from the backend API.
    /// </summary>
    public Api.CorrectionResult? CorrectionResult { get; set; }
    
    /// <summary>
    /// The current state of the trip correction process.
    /// </summary>
    public TripCorrectionState TripCorrectionState { get; set; }
}
