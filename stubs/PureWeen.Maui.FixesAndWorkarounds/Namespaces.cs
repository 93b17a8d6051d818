// Stand-in for PureWeen.Maui.FixesAndWorkarounds (not served here): the app only names its namespaces in usings
// and uses none of their types, so each holds an empty class to exist.
namespace PureWeen.Maui.Controls
{
    internal static class Namespace
    {
    }
}

namespace PureWeen.Maui.FixesAndWorkarounds
{
    internal static class Namespace
    {
    }
}
