namespace Galrivan.ObbeZo.App.Forms.Pages
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using Microsoft.Maui.Controls;
    using Microsoft.Maui.Controls.Xaml;
    using Galrivan.ObbeZo.App.Forms.ViewCells;

    [ExcludeFromCodeCoverage]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MyCardsPage : TabContentPage
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MyCardsPage"/> class.
        /// </summary>
        public MyCardsPage()
        {
            this.InitializeComponent();
            // Must follow InitializeComponent, which creates CurrentCardView from the XAML;
            // subscribing earlier would hit a null field.
            this.CurrentCardView.DetailRequested += this.OnCardviewDetailRequested;
        }

        #region Methods

        /// <summary>
        /// Called when cardview detail requested.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">The e <see cref="EventArgs"/>.</param>
        private async void OnCardviewDetailRequested(object sender, EventArgs e)
        {
            // Jumps without animation so the card's top edge meets the top of the visible area as
            // soon as its details open.
            await this.ScrollView.ScrollToAsync(CurrentCardView, ScrollToPosition.Start, false);
        }

        #endregion
    }
}
