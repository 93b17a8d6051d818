/*
 * Page view model that wraps an OvPasDetailsFormViewModel. It initializes the form once when
 * constructed and exposes the form's address lookup as a command; NextPageCommand is left for the
 * host to set.
 */
using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;
using Microsoft.Extensions.Options;
using Galrivan.ObbeZo.App.Content;
using Galrivan.ObbeZo.App.Implementation.Services;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Controls;
using Galrivan.ObbeZo.App.Implementation.Model;
using Galrivan.ObbeZo.App.Implementation.Model.Options;

namespace Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.BindToken
{
    public class OvPasDetailsFormPageViewModel : BasePageViewModel
    {
        public ICommand LookUpAddressCommand { get; set; }
        private OvPasDetailsFormViewModel _ovPasDetailsFormViewModel;


        public OvPasDetailsFormViewModel OvPasDetailsFormViewModel
        {
            get { return _ovPasDetailsFormViewModel; }
            set
            {
                SetProperty(ref _ovPasDetailsFormViewModel, value);
                OnPropertyChanged(nameof(OvPasDetailsFormViewModel));
            }
        }

        public ICommand NextPageCommand { get; set; }

        public static string InvalidInput => AppResources.Wizard_BindToken_OvPasDetailsFormPage_InvalidInput;

        public OvPasDetailsFormPageViewModel(IAnalyticsService analyticsService,
            OvPasDetailsFormViewModel ovPasDetailsFormViewModel)
            : base(analyticsService)
        {
            // The backing field is set directly, so no change notification is raised during
            // construction.
            _ovPasDetailsFormViewModel = ovPasDetailsFormViewModel;
            // The command is bound to the instance passed in here; assigning a different form
            // later through the property does not rebind it.
            LookUpAddressCommand = new AsyncRelayCommand(_ovPasDetailsFormViewModel.LookupAddress);

            _ovPasDetailsFormViewModel.Initialize();
        }
    }
}
