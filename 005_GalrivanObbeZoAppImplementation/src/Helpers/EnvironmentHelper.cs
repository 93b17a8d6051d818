using System.Runtime.CompilerServices;
using Environment = Galrivan.Environment.App.Shared.EnvironmentValue;

namespace Galrivan.ObbeZo.App.Implementation.Helpers;

public static class EnvironmentHelper
{
    private static readonly HashSet<string> _stagingEnvironments = new HashSet<string>
    {
        Environment.Tst.ToString(),
        Environment.Staging.ToString()
    };

    public static bool IsStagingEnvironment(string environmentName)
    {
        // Comparison ignores case, so "staging" and "STAGING" both match.
        return _stagingEnvironments.Contains(environmentName, StringComparer.InvariantCultureIgnoreCase);
    }
}
