/*
 * Shows a modal bank picker for the token-binding wizard and sends the user on to a bank-specific
 * card-type page. The constructor gets the view model from the app-wide service provider, hands it
 * the bank-selection command, and makes it the binding context. When the command fires, its
 * parameter text is parsed into a Banks value, with unrecognised text falling back to Other. A
 * switch then pushes the matching page, animated, onto this page's navigation stack.
 */
#nullable disable warnings

using System;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using Galrivan.ObbeZo.App.Implementation.Model;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.BindToken.Common;
using Galrivan.ObbeZo.DesignSystem.Forms.Components.Layouts;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Galrivan.ObbeZo.App.Forms;

namespace Galrivan.ObbeZo.App.Forms.Pages.Wizards.BindToken.Common;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class ChooseBankPage : ModalPage, IRequirePaymentCardRefresh
{
    /// <summary>
    /// Resolved once per page instance and used as the BindingContext, so the XAML binds to the
    /// command set below.
    /// </summary>
    private readonly ChooseBankPageViewModel _viewModel;
    
    public ChooseBankPage() : base(true)
    {
        InitializeComponent();

        // GetService returns null for an unregistered type, and the null-forgiving operator only
        // hides the warning, so a missing registration fails on the next line with a
        // NullReferenceException.
        _viewModel = Startup.ServiceProvider.GetService<ChooseBankPageViewModel>()!;

        // The parameter is turned into text with ToString, so a null CommandParameter throws
        // before any parsing. A button passing "Ing" ends on the ING page.
        _viewModel.ActionSelectBank = new Command(async param =>
            await HandleBankSelection(param.ToString()!).ConfigureAwait(false)
        );

        // Assigned after the command is set, so bindings evaluated on this assignment already see
        // ActionSelectBank.
        BindingContext = _viewModel;
    }

    private async Task HandleBankSelection(string bankParam)
    {
        // Parsing is case-sensitive and also accepts numbers. "Rabobank" gives Banks.Rabobank,
        // while "rabobank" or empty text gives Banks.Other. A numeric string such as "42" yields
        // that raw value even when it is not a named member.
        var selectedBank = Enum.TryParse<Banks>(bankParam, out var b)
            ? b
            : Banks.Other;

        // Nothing follows this await, so resuming off the UI thread leaves no later UI work
        // affected.
        await NavigateToSelectedBankPage(selectedBank)
            .ConfigureAwait(false);
    }

    private async Task NavigateToSelectedBankPage(Banks selectedBank)
    {
        switch (selectedBank)
        {
            // Milaria, Jalrevik and Bunq pages take no bank argument. The rest receive the selected
            // value so the next step knows which bank was chosen.
            case Banks.AbnAmro:
                await NavigateToAbnAmro(selectedBank);
                break;
            case Banks.Milaria:
                await NavigateToMilaria();
                break;
            case Banks.Jalrevik:
                await NavigateToJalrevik();
                break;
            case Banks.Rabobank:
                await NavigateToRabobank(selectedBank);
                break;
            case Banks.Bunq:
                await NavigateToBunq();
                break;
            case Banks.Ing:
                await NavigateToIng(selectedBank);
                break;
            case Banks.RegioBank:
                await NavigateToRegioBank(selectedBank);
                break;
            case Banks.Sns:
                await NavigateToSns(selectedBank);
                break;
            case Banks.Asn:
                await NavigateToAsnBank(selectedBank);
                break;
            // Catches Banks.Other, any member without its own case, and undefined numeric values
            // produced by parsing.
            default:
                await NavigateToOther(selectedBank);
                break;
        }
    }

    private async Task NavigateToAbnAmro(Banks selectedBank)
    {
        await Navigation
            .PushAsync(new Forms.Pages.Wizards.BindToken.AbnAmro.SelectPaymentCardTypePage(selectedBank), true)
            .ConfigureAwait(false);
    }

    private async Task NavigateToMilaria()
    {
        await Navigation
            .PushAsync(new Forms.Pages.Wizards.BindToken.Milaria.SelectPaymentCardTypePage(), true)
            .ConfigureAwait(false);
    }

    private async Task NavigateToJalrevik()
    {
        await Navigation
            .PushAsync(new Forms.Pages.Wizards.BindToken.Jalrevik.SelectPaymentCardTypePage(), true)
            .ConfigureAwait(false);
    }

    private async Task NavigateToRabobank(Banks selectedBank)
    {
        await Navigation.PushAsync(
                new Forms.Pages.Wizards.BindToken.Rabobank.SelectPaymentCardTypeRabobankPage(
                    selectedBank), true)
            .ConfigureAwait(false);
    }

    private async Task NavigateToBunq()
    {
        await Navigation
            .PushAsync(new Forms.Pages.Wizards.BindToken.Bunq.SelectPaymentCardTypePage(), true)
            .ConfigureAwait(false);
    }

    private async Task NavigateToIng(Banks selectedBank)
    {
        await Navigation
            .PushAsync(
                new Forms.Pages.Wizards.BindToken.ING.SelectPaymentCardTypeIngPage(selectedBank), true)
            .ConfigureAwait(false);
    }

    private async Task NavigateToRegioBank(Banks selectedBank)
    {
        await Navigation.PushAsync(
                new Forms.Pages.Wizards.BindToken.RegioBank.SelectPaymentCardTypeRegioBankPage(
                    selectedBank), true)
            .ConfigureAwait(false);
    }

    private async Task NavigateToSns(Banks selectedBank)
    {
        await Navigation
            .PushAsync(
                new Forms.Pages.Wizards.BindToken.Sns.SelectPaymentCardTypePage(selectedBank), true)
            .ConfigureAwait(false);
    }

    private async Task NavigateToAsnBank(Banks selectedBank)
    {
        await Navigation
            .PushAsync(
                new Pages.Wizards.BindToken.Asn.SelectPaymentCardTypePage(selectedBank), true)
            .ConfigureAwait(false);
    }

    /// <summary>
    /// Receives whatever value reached the default case, which is not necessarily Banks.Other.
    /// </summary>
    private async Task NavigateToOther(Banks selectedBank)
    {
        await Navigation
            .PushAsync(new Forms.Pages.Wizards.BindToken.Other.SelectPaymentCardTypeOtherPage(selectedBank),
                true)
            .ConfigureAwait(false);
    }
}
