// Stand-in for Maui.Skeleton's DefaultAnimationExtension (not served here): {sk:DefaultAnimation Source=Fade}
// gives the animation of that kind; it needs no service provider.
using Maui.Skeleton.Animations;
using Microsoft.Maui.Controls.Xaml;

namespace Maui.Skeleton;

[AcceptEmptyServiceProvider]
public class DefaultAnimationExtension : IMarkupExtension<BaseAnimation>
{
    public AnimationTypes Source { get; set; }

    public BaseAnimation ProvideValue(IServiceProvider serviceProvider) => new(Source);

    object IMarkupExtension.ProvideValue(IServiceProvider serviceProvider) => ProvideValue(serviceProvider);
}
