/*
 * Adds an OPC string to Google Wallet and returns a bool result.
 */
namespace Galrivan.ObbeZo.App.Implementation.Services;

public interface IGoogleTapAndPayService
{
    Task<bool> AddOpcToGoogleWalletAsync(string opc);
}
