using Galrivan.ObbeZo.App.Implementation.Api;

namespace Galrivan.ObbeZo.App.Implementation.ViewModels.Controls;

/// <summary>
/// One card in the reorder list; the first card has no divider above it.
/// </summary>
public class TokenReorderViewModel : TokenViewModelBase
{
    private bool _isFirst;

    public TokenReorderViewModel(TokenSummaryWithXtat token, bool isFirst) : base(token)
    {
        _isFirst = isFirst;
    }

    public bool IsFirst
    {
        get => _isFirst;
        set => SetProperty(ref _isFirst, value);
    }
}
