/*
 * Treats an environment name as staging when it matches the Test or Acceptance enum name.
 */
using System.Runtime.CompilerServices;
using Galrivan.Environment.App.Shared;

namespace Galrivan.ObbeZo.App.Implementation.Helpers;

public static class EnvironmentHelper
{
    private static readonly HashSet<string> _stagingEnvironments = new HashSet<string>
    {
        EnvironmentValue.Test.ToString(),
        EnvironmentValue.Acceptance.ToString()
    };

    public static bool IsStagingEnvironment(string environmentName)
    {
        // The set itself compares ordinally, so case is ignored only because of the comparer
        // passed here; for example, "test" matches.
        return _stagingEnvironments.Contains(environmentName, StringComparer.InvariantCultureIgnoreCase);
    }
}
