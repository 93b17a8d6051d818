/*
 * Shows a dialog with one button, or a dialog with two buttons that returns a bool for the user's
 * choice.
 */
namespace Galrivan.ObbeZo.App.Implementation.Services;

public interface IDialog
{
    Task ShowConfirmDialogAsync(string title, string message, string okText);
    Task<bool> ShowDialogAsync(string title, string message, string okText, string cancelText);
}
