/*
 * Ways to bind a token: EMV with or without CLT, IBAN or PAN; IBindTokenContextService holds the
 * current one.
 */
namespace Galrivan.ObbeZo.App.Implementation.Services;

public enum BindTokenFlow
{
    RequestEmvClt,
    ConnectEmvClt,
    ConnectEmv,
    ConnectIban,
    ConnectPan,
}
