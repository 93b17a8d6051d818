/*
 * Kinds of card: debit, credit, digital debit or OV-chipkaart.
 */
namespace Galrivan.ObbeZo.App.Implementation.Model;

public enum CardType
{
    Debit,
    Credit,
    DigitalDebit,
    OvChipKaart,
}
