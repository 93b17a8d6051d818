/*
 * Whether account data is being created, updated or deleted.
 */
namespace Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.CardDetails;
public enum AccountDataAction
{
    Create,
    Update,
    Delete
}
