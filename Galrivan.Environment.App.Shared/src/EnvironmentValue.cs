/*
 * Lists the three environments, with fixed integer values 0 to 2.
 */
namespace Galrivan.Environment.App.Shared;

public enum EnvironmentValue
{
    Test = 0,
    Acceptance = 1,
    Production = 2
}
