/*
 * Modal page shown when a card has already been added, backed by a view model taken from the app's
 * service provider. Its try-again command pushes a cards overview page on the UI thread, and its
 * Lottie animation is switched on shortly after construction.
 */
using System.Diagnostics.CodeAnalysis;
using Microsoft.Extensions.DependencyInjection;
using SkiaSharp.Extended.UI.Controls;
using Galrivan.ObbeZo.App.Content;
using Galrivan.ObbeZo.App.Forms.Pages.BasePages;
using Galrivan.ObbeZo.App.Implementation;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.BindToken;

namespace Galrivan.ObbeZo.App.Forms.Pages.Wizards.BindToken
{
    [ExcludeFromCodeCoverage]
    public partial class CardAlreadyAddedPage : BaseModalPage
    {
        /// <summary>
        /// Keeps the task for the delayed animation start; nothing in this class awaits it.
        /// </summary>
        private Task InitializeLottie { get; set; }

        private readonly CardAlreadyAddedPageViewModel _cardAlreadyAddedPageViewModel;


        public CardAlreadyAddedPage()
        {
            InitializeComponent();
            InitializeLottie = InitializeLottieAsync();

            _cardAlreadyAddedPageViewModel = Startup.ServiceProvider.GetService<CardAlreadyAddedPageViewModel>();

            // The page supplies the command after resolving the view model, so the navigation
            // logic lives here, not in the view model.
            _cardAlreadyAddedPageViewModel.TryAgainCommand = new Command(() =>
            {
                // Posts the push to the UI thread, since navigation changes UI state.
                MainThread.BeginInvokeOnMainThread(async () =>
                {
                    await Navigation.PushAsync(new CardsOverviewPage(), true).ConfigureAwait(false);
                });

            });

            BindingContext = _cardAlreadyAddedPageViewModel
            ;
        }

        private async Task InitializeLottieAsync()
        {
            // Führe die Animation mit einem Mindestabstand aus
            await Task.Delay(50);
            // Runs 50 ms after the constructor starts this method.
            LottieAnimation.IsAnimationEnabled = true;
        }
    }
}
