namespace Galrivan.ObbeZo.App.Implementation.Model.Currency;

public class FormattedMoney
{
    /// <summary>
    /// Text shown on screen, such as "+€1,50".
    /// </summary>
    public string FormattedEuro { get; }

    /// <summary>
    /// This accessibility label equals the formatted euro, but then for accessibility purposes.
    /// So, positive and negative signs are not displayed at the end, but at the beginning.
    /// </summary>
    public string AccessibilityLabel { get; }

    public FormattedMoney(string formattedEuro, string accessibilityLabel)
    {
        FormattedEuro = formattedEuro;
        AccessibilityLabel = accessibilityLabel;
    }

    /// <summary>
    /// The operator for automatically converting the <see cref="FormattedMoney"/> to a string.
    /// Only returns the <see cref="FormattedMoney.FormattedEuro"/>, leaves out the <see cref="FormattedMoney.AccessibilityLabel"/>.
    /// </summary>
    public static implicit operator string(FormattedMoney moneyFormatted) => moneyFormatted.FormattedEuro;

    /// <summary>
    /// Returns the <see cref="FormattedMoney.FormattedEuro"/>.
    /// </summary>
    public override string ToString() => FormattedEuro;
}
