namespace Galrivan.ObbeZo.App.Forms.Pages.Wizards;

/// <summary>
/// Marks the wizard pages after which the payment cards are to be loaded again.
/// </summary>
public interface IRequirePaymentCardRefresh
{
}
