/*
 * Money formatting choices numbered from 1, so default(CentFormat), which is 0, matches no named
 * member.
 */
namespace Galrivan.ObbeZo.App.Implementation.Model.Currency;

public enum CentFormat
{
    IncludeCents = 1,
    IncludeCentsOnNonZeroFractional = 2,
    WithAbsolutValue = 3
}
