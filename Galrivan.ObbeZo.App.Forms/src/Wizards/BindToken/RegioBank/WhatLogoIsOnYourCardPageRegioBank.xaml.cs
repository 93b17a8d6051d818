/*
 * Builds the wizard step that asks which logo is on the user's card and sends them to the next
 * page. The constructor resolves its view model from the app's service provider and gives it four
 * commands. Visa and Mastercard open the same find-card page. V Pay and Maestro open a page asking
 * whether the card has travelled, which is passed the bank chosen earlier. The view model is bound
 * only after the commands are set.
 */
using System;
using System.Threading.Tasks;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.Controls;
using Galrivan.ObbeZo.App.Content;
using Galrivan.ObbeZo.App.Forms.Pages.Wizards.BindToken.Common;
using Galrivan.ObbeZo.App.Implementation.Model;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.BindToken.RegioBank;

namespace Galrivan.ObbeZo.App.Forms.Pages.Wizards.BindToken.RegioBank;

/// <summary>The what logo is on your card page</summary>
public partial class WhatLogoIsOnYourCardPageRegioBank : IRequirePaymentCardRefresh
{
    /// <summary>The view model</summary>
    private readonly WhatLogoIsOnYourCardPageRegioBankViewModel _viewModel;

    /// <summary>Initializes a new instance of the <see cref="WhatLogoIsOnYourCardPageRegioBank" /> class</summary>
    /// <param name="selectedBank">The selected bank</param>
    public WhatLogoIsOnYourCardPageRegioBank(Banks selectedBank)
        : base(true)
    {
        this.InitializeComponent();

        // GetService returns null when the type is not registered, and the next line would then
        // throw.
        this._viewModel = Startup.ServiceProvider.GetService<WhatLogoIsOnYourCardPageRegioBankViewModel>();

        // Visa and Mastercard push the same page, which takes no bank, with animation on.
        this._viewModel.ActionSelectVisa = new Command(async () =>
                                             await this.Navigation.PushAsync(new FindRegioBankPanCardYouWantToLinkPage(), true)
                                                       .ConfigureAwait(false));

        this._viewModel.ActionSelectMastercard = new Command(async () =>
                                                   await this.Navigation.PushAsync(new FindRegioBankPanCardYouWantToLinkPage(), true)
                                                             .ConfigureAwait(false));

        // V Pay and Maestro carry the captured selectedBank forward.
        this._viewModel.ActionSelectVpay = new Command(async () =>
                                             await this.Navigation.PushAsync(new HaveYouTraveledWithPaymentCardPage(selectedBank))
                                                       .ConfigureAwait(false));

        this._viewModel.ActionSelectMaestro = new Command(async () =>
                                                await this.Navigation.PushAsync(new HaveYouTraveledWithPaymentCardPage(selectedBank))
                                                          .ConfigureAwait(false));

        // Set after all four commands are assigned, so the bound view finds them in place.
        this.BindingContext = this._viewModel;
    }
}
