// Stand-in for Maui.Skeleton's AnimationTypes (not served here): the kinds of placeholder animation.
namespace Maui.Skeleton.Animations;

public enum AnimationTypes
{
    Fade,
}
