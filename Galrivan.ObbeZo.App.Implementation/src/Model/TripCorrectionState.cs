/*
 * Outcomes of a trip correction; Successful comes first, so it is also the default value.
 */
namespace Galrivan.ObbeZo.App.Implementation.Model;

public enum TripCorrectionState
{
    Successful,
    CorrectionLimitReached,
    AlreadyCorrected
}
