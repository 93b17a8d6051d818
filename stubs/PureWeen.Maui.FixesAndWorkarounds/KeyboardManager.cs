// Stand-in for the package's KeyboardManager (namespace Maui.FixesAndWorkarounds): with no soft keyboard here,
// hiding it means the field leaves focus.
namespace Maui.FixesAndWorkarounds;

public static class KeyboardManager
{
    public static void HideKeyboard(Microsoft.Maui.Controls.VisualElement element) => element.Unfocus();
}
