// Stand-in for CommunityToolkit.Maui (not served here): namespaces the app only names in usings. The app uses
// none of their types, so each holds an empty class to exist.
namespace CommunityToolkit.Maui
{
    internal static class Namespace
    {
    }
}

namespace CommunityToolkit.Maui.Views
{
    internal static class Namespace
    {
    }
}

namespace CommunityToolkit.Maui.Extensions
{
    internal static class Namespace
    {
    }
}

namespace CommunityToolkit.Maui.Core.Views
{
    internal static class Namespace
    {
    }
}
