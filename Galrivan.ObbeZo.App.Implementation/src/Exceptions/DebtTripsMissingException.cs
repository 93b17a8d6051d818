/*
 * An exception type with no members of its own, so it carries only the default Exception message.
 */
namespace Galrivan.ObbeZo.App.Implementation.Exceptions;

public class DebtTripsMissingException : Exception
{
}
