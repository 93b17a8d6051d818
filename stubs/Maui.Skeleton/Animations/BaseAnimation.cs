// Stand-in for Maui.Skeleton's BaseAnimation (not served here): the animation a placeholder plays while busy.
// Playing it is the renderer's part; no renderer draws here, so it only says which animation was asked for.
namespace Maui.Skeleton.Animations;

public class BaseAnimation
{
    public BaseAnimation(AnimationTypes type)
    {
        Type = type;
    }

    public AnimationTypes Type { get; }
}
