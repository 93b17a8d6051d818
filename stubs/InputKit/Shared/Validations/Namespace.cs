// Stand-in for InputKit's validations (not served here): the app only names this namespace in a using and uses
// none of its types, so it holds an empty class to exist.
namespace InputKit.Shared.Validations;

internal static class Namespace
{
}
