namespace Galrivan.ObbeZo.App.Implementation.Exceptions;

/// <summary>
/// Thrown when a call kept giving a non-final answer until the retries ran out.
/// </summary>
public class RetryException(string message) : Exception(message)
{
}
