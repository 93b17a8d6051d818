namespace Galrivan.ObbeZo.App.Implementation.Model;

/// <summary>
/// Other covers any bank not listed.
/// </summary>
public enum Banks
{
    AbnAmro,
    Asn,
    Bunq,
    Ing,
    Milaria,
    Rabobank,
    RegioBank,
    Sns,
    Jalrevik,
    Other,
    ApplePay,
}
