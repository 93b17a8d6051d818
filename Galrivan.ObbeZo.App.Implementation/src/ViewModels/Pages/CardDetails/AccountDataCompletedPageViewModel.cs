/*
 * Supplies the title, body and close-button text for the page shown after account data was
 * created, updated or deleted, all chosen from the single AccountDataAction value. Setting that
 * value also raises change notifications for the three derived strings, so bound views reread
 * them. CloseButtonCommand is not assigned here and is left for the caller to set.
 */
using System.Windows.Input;
using Galrivan.ObbeZo.App.Implementation.Services;
using Galrivan.ObbeZo.App.Content;

namespace Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.CardDetails;

public class AccountDataCompletedPageViewModel : BasePageViewModel
{
    private AccountDataAction _accountDataAction;

    public ICommand CloseButtonCommand { get; set; }

    public AccountDataAction AccountDataAction
    {
        get => _accountDataAction;
        set
        {
            // The three texts below are computed and have no backing fields, so the view only
            // rereads them because of the notifications that follow this call.
            SetProperty(ref _accountDataAction, value);

            OnPropertyChanged(nameof(PageTitle));
            OnPropertyChanged(nameof(Body));
            OnPropertyChanged(nameof(CloseButtonText));
        }
    }

    /// <summary>
    /// Any value other than Create, Update or Delete yields null. Body and CloseButtonText use the
    /// same mapping, so all three texts always agree on the action.
    /// </summary>
    public string PageTitle => AccountDataAction switch
    {
        AccountDataAction.Create => AppResources.Wizard_CardDetails_CreateAccountDataCompletedPage_Title,
        AccountDataAction.Update => AppResources.Wizard_CardDetails_UpdateAccountDataCompletedPage_Title,
        AccountDataAction.Delete => AppResources.Wizard_CardDetails_DeleteAccountDataCompletedPage_Title,
        _                        => null
    };

    public string Body => AccountDataAction switch
    {
        AccountDataAction.Create => AppResources.Wizard_CardDetails_CreateAccountDataCompletedPage_Body,
        AccountDataAction.Update => AppResources.Wizard_CardDetails_UpdateAccountDataCompletedPage_Body,
        AccountDataAction.Delete => AppResources.Wizard_CardDetails_DeleteAccountDataCompletedPage_Body,
        _                        => null
    };

    public string CloseButtonText => AccountDataAction switch
    {
        AccountDataAction.Create => AppResources.Wizard_CardDetails_CreateAccountDataCompletedPage_CloseButton,
        AccountDataAction.Update => AppResources.Wizard_CardDetails_UpdateAccountDataCompletedPage_CloseButton,
        AccountDataAction.Delete => AppResources.Wizard_CardDetails_DeleteAccountDataCompletedPage_CloseButton,
        _                        => null
    };


    public AccountDataCompletedPageViewModel(IAnalyticsService analyticsService) : base(analyticsService)
    {
    }
}
