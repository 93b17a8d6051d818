/*
 * Asks whether the traveller has already travelled with a payment card, and sends them to the next
 * wizard page. The constructor resolves the view model from the app's service provider and sets
 * its yes and no commands as closures over the selected bank and this page's Navigation stack. It
 * then binds the view model to the page. Yes always pushes the payment lookup page. No picks a
 * card-finding page for the bank, a digital-card travel page for ApplePay, or a tap instruction
 * page for another bank.
 */
using CommunityToolkit.Mvvm.Input;
using Microsoft.Extensions.DependencyInjection;
using Galrivan.ObbeZo.App.Content;
using Galrivan.ObbeZo.App.Forms.Pages.Wizards.BindToken.AbnAmro;
using Galrivan.ObbeZo.App.Forms.Pages.Wizards.BindToken.Asn;
using Galrivan.ObbeZo.App.Forms.Pages.Wizards.BindToken.ING;
using Galrivan.ObbeZo.App.Forms.Pages.Wizards.BindToken.Milaria;
using Galrivan.ObbeZo.App.Forms.Pages.Wizards.BindToken.Rabobank;
using Galrivan.ObbeZo.App.Forms.Pages.Wizards.BindToken.RegioBank;
using Galrivan.ObbeZo.App.Forms.Pages.Wizards.BindToken.Sns;
using Galrivan.ObbeZo.App.Implementation.Model;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.BindToken.Common;
using Galrivan.ObbeZo.DesignSystem.Forms.Components.Layouts;

namespace Galrivan.ObbeZo.App.Forms.Pages.Wizards.BindToken.Common;

//-----------------------------------------------------------------------------------------------------
//-----------------------------------------------------------------------------------------------------

public partial class HaveYouTraveledWithPaymentCardPage :
    ModalPage,
    IRequirePaymentCardRefresh
{
    //-----------------------------------------------------------------------------------------------------

    public HaveYouTraveledWithPaymentCardPage(
        Banks selectedBank) : base(true)
    {
        InitializeComponent();
        // GetService returns null when the view model is not registered; the null-forgiving
        // operator only silences the warning, so a missing registration fails with a
        // NullReferenceException on the next line.
        var viewModel = Startup.ServiceProvider.GetService<HaveYouTraveledWithPaymentCardPageViewModel>()!;
        // Both commands are set before BindingContext is assigned, so the bindings find them when
        // they first read the view model.
        viewModel.YesButtonClickCommand = new AsyncRelayCommand(async () =>
        {
            // ConfigureAwait(false) lets the continuation run off the UI thread; nothing follows
            // the push, so no code depends on that context.
            await Navigation.PushAsync(new PaymentCardLookupPaymentPage()).ConfigureAwait(false);
        });
        viewModel.NoButtonClickCommand = new AsyncRelayCommand(async () =>
        {
            // selectedBank is captured from the constructor argument and checked on each No press,
            // not once when the page is built.
            switch (selectedBank)
            {
                case Banks.AbnAmro:
                    await Navigation.PushAsync(new Pages.Wizards.BindToken.AbnAmro.FindCardYouWantToLinkPage()).ConfigureAwait(false);
                    break;
                case Banks.Milaria:
                    await Navigation.PushAsync(new Pages.Wizards.BindToken.Milaria.FindCardYouWantToLinkPage()).ConfigureAwait(false);
                    break;
                case Banks.Rabobank:
                    await Navigation.PushAsync(new Pages.Wizards.BindToken.Rabobank.FindRabobankIbanCardYouWantToLinkPage()).ConfigureAwait(false);
                    break;
                case Banks.Ing:
                    await Navigation.PushAsync(new FindCardYouWantToAddPageIng()).ConfigureAwait(false);
                    break;
                case Banks.Sns:
                    await Navigation.PushAsync(new FindSnsIbanCardYouWantToLinkPage()).ConfigureAwait(false);
                    break;
                case Banks.Asn:
                    await Navigation.PushAsync(new FindAsnIbanCardYouWantToLinkPage()).ConfigureAwait(false);
                    break;
                case Banks.RegioBank:
                    await Navigation.PushAsync(new FindRegioBankIbanCardYouWantToLinkPage()).ConfigureAwait(false);
                    break;
                case Banks.ApplePay:
                    await Navigation.PushAsync(new TravelWithDigitalPaymentCardFirstPage()).ConfigureAwait(false);
                    break;
                // A physical card of another bank without digits to link: travel with it first,
                // as for a debit card that has not travelled.
                case Banks.Other:
                    await Navigation.PushAsync(new PaymentCardInstructionTapPage(CardType.Debit)).ConfigureAwait(false);
                    break;
                default:
                    // A Banks value with no case here throws only when No is pressed, never while
                    // the page is constructed.
                    throw new ArgumentOutOfRangeException(nameof(selectedBank), selectedBank, null);
            }
        });
        // The binding is set last, once both commands are in place.
        BindingContext = viewModel;
    }
    //-----------------------------------------------------------------------------------------------------

    //-----------------------------------------------------------------------------------------------------
}
