// Stand-in for XamlAnimation (not served here): the app only names its namespace in a using and uses none of its
// types, so it holds an empty class to exist.
namespace XamlAnimation;

internal static class Namespace
{
}
