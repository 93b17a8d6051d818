/*
 * Starts PAN binding and takes a callback that sets an error message.
 */
namespace Galrivan.ObbeZo.App.Implementation.Services;

public interface IPanBindingService
{
    Task StartPanBindingAsync(Action setErrorMessage);
}
