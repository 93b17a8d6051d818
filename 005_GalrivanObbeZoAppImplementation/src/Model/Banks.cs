namespace Galrivan.ObbeZo.App.Implementation.Model;

/// <summary>
/// OTHER covers any bank not listed.
/// </summary>
public enum Banks
{
    ABN_AMRO,
    ASN_BANK,
    BUNQ,
    ING,
    MILARIA,
    RABOBANK,
    REGIOBANK,
    SNS,
    JALREVIK,
    OTHER,
}
