/*
 * Checks the entered name fields and the birth date flag. It then copies the values into the
 * shared input object and invokes the next-page command, all from CreatePhotoCommand.
 */
using System.Windows.Input;
using Microsoft.Maui.Controls;
using Galrivan.ObbeZo.App.Content;
using Galrivan.ObbeZo.App.Implementation.Model;
using Galrivan.ObbeZo.App.Implementation.Services;

namespace Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.CardDetails
{
    public class CreateAccountDataPageViewModel : BaseAccountDataPageViewModel
    {
        private readonly PersonalAccountDataUserInput _personalAccountDataUserInput;

        public ICommand CreatePhotoCommand { get; }

        public ICommand NextPageCommand { get; set; }

        public ICommand WhyCommand { get; set; }

        public CreateAccountDataPageViewModel(PersonalAccountDataUserInput personalAccountDataUserInput, IAnalyticsService analyticsService)
            : base(analyticsService)
        {
            _personalAccountDataUserInput = personalAccountDataUserInput;
            CreatePhotoCommand = new Command(ValidateDataAndGoToNextPage);
        }

        private void ValidateDataAndGoToNextPage()
        {
            // All three checks run before the combined test, so every invalid field is flagged at
            // once; InvalidBirthDate is read as it stands and is not recomputed here.
            InvalidInitials = !IsValidInitials();
            InvalidLastName = !IsValidLastName();
            InvalidPrefix = !IsValidPrefix();
            if (InvalidInitials || InvalidPrefix || InvalidLastName || InvalidBirthDate)
            {
                // The birth date message is set from its flag only when the form is rejected.
                ShowBirthDateValidationMessage = InvalidBirthDate;
                return;
            }

            _personalAccountDataUserInput.Initialize(Initials, Prefix, LastName, BirthDate);
            NextPageCommand?.Execute(null);
        }
    }
}
