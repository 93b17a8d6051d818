namespace Galrivan.ObbeZo.DesignSystem.Forms.Controls;

/// <summary>
/// The collection view of the endlessly loading lists (payments); it loads its next batch through
/// RemainingItemsThresholdReachedCommand.
/// </summary>
public class FixedInfiniteCollectionView : CollectionView
{
}
