/*
 * Lets the user choose between a digital and a physical pass on a modal wizard page, then opens
 * the next page for that choice. The two radio-button handlers set the IsDigitalOvPas and
 * IsPhysicalOvPas bindable flags so that only one is true. The constructor gives the resolved view
 * model a command that reads those flags when invoked. With neither flag set, the command only
 * raises the view model's validation error.
 */
using System.Runtime.CompilerServices;
using Microsoft.Extensions.DependencyInjection;
using Galrivan.ObbeZo.App.Client.Services;
using Galrivan.ObbeZo.App.Forms.Pages.BasePages;
using Galrivan.ObbeZo.App.Implementation.Model.Currency;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.BindToken;
using NavigationPage = Microsoft.Maui.Controls.NavigationPage;
namespace Galrivan.ObbeZo.App.Forms.Pages.Wizards.BindToken
{
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [global::Microsoft.Maui.Controls.Xaml.XamlCompilationAttribute(global::Microsoft.Maui.Controls.Xaml.XamlCompilationOptions.Compile)]
    public partial class OvPasWhatTypePage : BaseModalPage
    {
        public static readonly BindableProperty IsDigitalOvPasProperty = BindableProperty.Create(nameof(IsDigitalOvPas), typeof(bool),
            typeof(OvPasWhatTypePage));

        public static readonly BindableProperty IsPhysicalOvPasProperty = BindableProperty.Create(nameof(IsPhysicalOvPas), typeof(bool),
            typeof(OvPasWhatTypePage));
        
        public static readonly BindableProperty DigitalOvPasPriceInEuroProperty = BindableProperty.Create(
            nameof(DigitalOvPasPriceInEuro), typeof(string), typeof(OvPasWhatTypePage));

        public static readonly BindableProperty PhysicalOvPasPriceInEuroProperty = BindableProperty.Create(
            nameof(PhysicalOvPasPriceInEuro), typeof(string), typeof(OvPasWhatTypePage));
        private readonly OvPasWhatTypePageViewModel _viewModel;

        public OvPasWhatTypePage()
	    {   
	        InitializeComponent();
	        
            // GetService returns null when the view model is not registered, and the next line
            // would then throw a NullReferenceException.
            _viewModel = Startup.ServiceProvider.GetService<OvPasWhatTypePageViewModel>();
            // The command is attached before BindingContext is set, so bindings on the view model
            // find it already in place. Digital is checked first, so it wins if both flags are
            // ever true.
            _viewModel.SelectPhysicalOrDigitalOvpasCommand = new Command(() =>
            {
                if(IsDigitalOvPas)
                {
                    // Navigation is posted to the main thread because Navigation.PushAsync must
                    // run on the UI thread.
                    MainThread.BeginInvokeOnMainThread(async () =>
                    {
						// A view model flag picks the next digital page: the recharge-balance
						// page, or the digital overview page with a zero amount.
						if (_viewModel.IsOrderOVpasWithBalanceEnabled)
						{
							await Navigation.PushAsync(new OvPasRechargeBalancePage(true, null)).ConfigureAwait(false);
						}
						else
						{
							await Navigation.PushAsync(new DigitalOvPasOverviewPage(Money.Zero))
								.ConfigureAwait(false);
						}
					});
                }
                else if (IsPhysicalOvPas)
                {
                    MainThread.BeginInvokeOnMainThread(async () =>
                    {
                        await Navigation.PushAsync(new OvPasDetailsFormPage(false, Money.Zero, null)).ConfigureAwait(false);
                    });   
                }
                else
                {
                    // Neither option is selected yet, so no page is pushed and the view model is
                    // only flagged.
                    _viewModel.IsValidationError = true;
                }
            });
            // The prices are copied once at construction, so later changes on the view model do
            // not reach these properties.
            DigitalOvPasPriceInEuro = _viewModel.DigitalOvPasPriceInEuro;
            PhysicalOvPasPriceInEuro = _viewModel.PhysicalOvPasPriceInEuro;
            
            BindingContext = _viewModel;
        }

        public bool IsDigitalOvPas
        {
            get => (bool)GetValue(IsDigitalOvPasProperty);
            set => SetValue(IsDigitalOvPasProperty, value);
        }

        public bool IsPhysicalOvPas
        {
            get => (bool)GetValue(IsPhysicalOvPasProperty);
            set => SetValue(IsPhysicalOvPasProperty, value);
        }

        public string DigitalOvPasPriceInEuro
        {
            get => (string)GetValue(DigitalOvPasPriceInEuroProperty);
            set => SetValue(DigitalOvPasPriceInEuroProperty, value);
        }

        public string PhysicalOvPasPriceInEuro
        {
            get => (string)GetValue(PhysicalOvPasPriceInEuroProperty);
            set => SetValue(PhysicalOvPasPriceInEuroProperty, value);
        }
        
        public void OnPhysicalOvPasCardTypeRadioButtonCheckedChanged(object sender, CheckedChangedEventArgs e)
        {
            // Only a button becoming checked is handled; its unchecked event is ignored, because
            // the other button's handler resets both flags.
            if (e.Value)
            {
                IsPhysicalOvPas = true;
                IsDigitalOvPas = false;
            }
        }
        
        public void OnDigitalOvPasCardTypeRadioButtonCheckedChanged(object sender, CheckedChangedEventArgs e)
        {
            if (e.Value)
            {
                IsPhysicalOvPas = false;
                IsDigitalOvPas = true;
            }
        }
    }
}
