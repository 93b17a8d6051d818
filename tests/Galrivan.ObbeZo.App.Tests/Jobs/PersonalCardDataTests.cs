using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using CommunityToolkit.Mvvm.Input;
using Galrivan.ObbeZo.App.Content;
using Galrivan.ObbeZo.App.Forms.Pages.Wizards.CardDetails;
using Galrivan.ObbeZo.App.Implementation.Api;
using Galrivan.ObbeZo.App.Implementation.Business;
using Galrivan.ObbeZo.App.Implementation.Helpers;
using Galrivan.ObbeZo.App.Implementation.Model;
using Galrivan.ObbeZo.App.Implementation.Model.Options;
using Galrivan.ObbeZo.App.Implementation.Services;
using Galrivan.ObbeZo.App.Implementation.Services.DalvaNor;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.CardDetails;
using Galrivan.ObbeZo.App.Tests.Phone;
using Microsoft.Maui.Controls;
using Microsoft.Extensions.Options;
using Microsoft.Maui.Storage;
using ObbeZo.Api.StandIn;
using ObbeZo.Headless;
using Xunit;

namespace Galrivan.ObbeZo.App.Tests.Jobs;

/// <summary>Personal card data on the seed OV-pas (name, birth date, photo): view, change, delete and add.</summary>
[Collection(PhoneCollection.Name)]
public class PersonalCardDataTests
{
    [Fact]
    public void ViewingShowsTheDecryptedNameBirthDateAndPhoto()
    {
        var phone = OnTheOvPas();
        var screen = phone.Tap("View personal details");

        Assert.Contains("J. de Vries", screen);
        Assert.Contains("12-04-1958", screen);
        // A non-null photo means the page shows exactly one image with a stream source, and that
        // its bytes could be read.
        Assert.NotNull(Photo(phone));
    }

    [Fact]
    public void ChangingTheNameIsSavedAndARefusedCameraLeadsToThePermissionPage()
    {
        var phone = OnTheOvPas();
        phone.Tap("View personal details");
        phone.Tap("Change name");
        phone.Do("type 2 A.");
        phone.Do("type 4 Bakker");
        // Saving returns to the details, which already show the new name.
        Assert.Contains("A. Bakker", phone.Tap("Save"));

        phone.Tap("Change photo");
        // Refusing the camera permission alert leads to the permission page instead of the camera.
        phone.Do("alert Don't allow");
        Assert.IsType<YouHaveToGivePermissionPage>(phone.Page);
    }

    [Fact]
    public void DeletingLeavesNoneAndAddingStoresTheNewDetailsWithTheCapturedPhoto()
    {
        var phone = OnTheOvPas();
        phone.Tap("View personal details");
        phone.Tap("Delete");
        // Confirming the alert deletes the details; the page that follows reports it.
        phone.Do("alert Delete");
        Assert.Contains("Details deleted", phone.Screen);
        Assert.Contains("Add personal details", phone.Tap("Close"));

        phone.Tap("Add personal details");
        phone.Tap("More information");
        Assert.EndsWith("/help/personal-card-details", Essentials.Browser.Opened.AbsolutePath);
        phone.Tap("Next");
        // A lowercase initial is typed on purpose: the details later read back with it in capitals
        // and a dot added.
        phone.Do("type 3 k");
        phone.Do("type 5 Jansen");
        // The picked date is written year first; the page shows it day first, as 17-05-1990.
        phone.Do("pick 6 1990-05-17");
        phone.Tap("Next");
        // Allowing the camera, then reporting a successful capture, leads to the photo preview.
        phone.Do("alert Allow");
        phone.Do("alert Success");
        phone.Tap("Use this photo");
        Assert.Contains("Details added", phone.Tap("Save"));
        phone.Tap("Close");
        var screen = phone.Tap("View personal details");

        Assert.Contains("K. Jansen", screen);
        Assert.Contains("17-05-1990", screen);
        // The stored photo starts with "BM", the signature of a bitmap file, so the captured image
        // itself was saved.
        Assert.Equal("BM", Encoding.ASCII.GetString(Photo(phone)!, 0, 2));
    }

    [Fact]
    public void AFailedPhotoCaptureShowsTheFailedPageWhoseTryAgainCapturesAgain()
    {
        var phone = OnTheOvPas();
        phone.Tap("View personal details");
        phone.Tap("Change photo");
        phone.Do("alert Allow");
        // A failed capture leads to the failed-photo page rather than the preview.
        phone.Do("alert Failure");
        Assert.IsType<PhotoFailedPage>(phone.Page);

        phone.Tap("Try again");
        phone.Do("alert Success");
        Assert.IsType<PhotoPreviewPage>(phone.Page);
    }

    [Fact]
    public async Task ACaptureThatFailsAtLaunchStartsAgainWhenThePageInitializesAgain()
    {
        // Counts how often the view model calls its failed-page command instead of navigating.
        var failures = 0;
        var capture = new ProcessingPhotoPageViewModel(new AnalyticsService(),
            new DalvaNorService(new FailingData(new HttpRequestException()), null!, null!, Options.Create(new DalvaNorOptions())), new PersonalAccountDataUserInput())
        {
            ShowFailedPageCommand = new Command(() => failures++)
        };

        // Initializing twice must give two failures: a capture that failed at launch must not
        // block the next one.
        await capture.InitializeAsync(CancellationToken.None);
        await capture.InitializeAsync(CancellationToken.None);

        Assert.Equal(2, failures);
    }

    [Fact]
    public void OfflineTheDetailsPageShowsItsErrorAndTryAgainLoadsThemOnceOnline()
    {
        var phone = OnTheOvPas();
        // While offline, loading the details fails, so the page shows its error title and none of
        // the edit buttons.
        phone.Do("offline");
        var screen = phone.Tap("View personal details");
        Assert.Contains(AppResources.Wizard_CardDetails_ViewAccountDataPage_ErrorTitle, screen);
        Assert.DoesNotContain("Change name", screen);

        phone.Do("online");
        // Once online again, Try again loads the details into the same page.
        Assert.Contains("J. de Vries", phone.Tap("Try again"));
    }

    [Fact]
    public async Task WhatTheBackOfficeEncryptsForTheAppsPublicKeyOnlyItsPrivateKeyDecrypts()
    {
        var office = new BackOffice();
        // The first seed token that has personal data.
        var token = office.Seed.Accounts.SelectMany(a => a.Tokens).First(t => t.PersonalData != null);
        using var rsa = RSA.Create(2048);
        // The answer goes through JSON and back, as it would over the wire, before it is
        // decrypted.
        var answer = JsonSerializer.Deserialize<EncryptedPersonalAccountDataDto>(
            JsonSerializer.Serialize(office.EncryptPersonalData(token, PadpEncryptionHelper.GeneratePem(rsa))))!;

        // The ephemeral key is decrypted with the private half of the key pair whose public half
        // was sent.
        var key = PadpEncryptionHelper.DecryptEphemeralKey(PadpEncryptionHelper.GeneratePem(rsa, true), answer.EncryptedEphemeralKey);

        Assert.Equal(token.PersonalData.Name, Encoding.UTF8.GetString(await PadpEncryptionHelper.DecryptAttribute(key, answer.Name)));
        Assert.Equal(token.PersonalData.Birthdate, Encoding.UTF8.GetString(await PadpEncryptionHelper.DecryptAttribute(key, answer.Birthdate)));
        // The photo is compared as bytes, since the seed stores it as base64.
        Assert.Equal(Convert.FromBase64String(token.PersonalData.Photo), await PadpEncryptionHelper.DecryptAttribute(key, answer.PhotoData));
        // The private key of a fresh pair must not open the ephemeral key. ThrowsAny also accepts
        // subclasses of CryptographicException.
        Assert.ThrowsAny<CryptographicException>(() =>
            PadpEncryptionHelper.DecryptEphemeralKey(PadpEncryptionHelper.GeneratePem(RSA.Create(2048), true), answer.EncryptedEphemeralKey));
    }

    [Fact]
    public async Task AReachedChangeLimitClosesWhileAnyOtherFailureGoesBack()
    {
        // Two distinct commands, so each assert can tell which one a page chose by comparing these
        // very objects.
        var closed = new Command(() => { });
        var back = new Command(() => { });
        EditAccountDataNamePageViewModel Edit(Exception failure) => new(new PersonalAccountDataUserInput(), new FailingData(failure), new AnalyticsService())
        {
            Initials = "A.", LastName = "Bakker", CloseModalCommand = closed, NavigateBackCommand = back
        };

        // A 409 answer whose detail says the change limit was reached.
        var limited = Edit(new ApiException<ProblemDetails>("", 409, "", new ProblemDetails { Detail = "Change limit reached" }));
        await ((IAsyncRelayCommand)limited.ConfirmCommand).ExecuteAsync(null);
        // A 500 answer stands for any other failure.
        var broken = Edit(new ApiException("", 500, ""));
        await ((IAsyncRelayCommand)broken.ConfirmCommand).ExecuteAsync(null);
        var captured = new PersonalAccountDataUserInput();
        // A photo is put into the input first, so confirming reaches the upload, which fails.
        captured.SetPhoto([1, 2, 3], "hash");
        var photo = new PhotoPreviewPageViewModel(captured, new FailingData(
            new ApiException<ProblemDetails>("", 409, "", new ProblemDetails { Detail = "Change limit reached" })), new AnalyticsService())
        {
            ChangingPhotoOnly = true, CloseModalCommand = closed
        };
        await ((IAsyncRelayCommand)photo.ConfirmCommand).ExecuteAsync(null);

        // Message and command are compared as one pair, so a page that shows the right text on the
        // wrong button fails.
        Assert.Equal((AppResources.Wizard_CardDetails_EditAccountDataNamePage_ChangeLimitReachedError, closed), (limited.ErrorMessage, limited.ButtonCommand));
        Assert.Equal((AppResources.TechnicalError, back), (broken.ErrorMessage, broken.ButtonCommand));
        Assert.Equal((AppResources.Wizard_CardDetails_PhotoPreviewPage_ChangeLimitReachedError, closed), (photo.ErrorMessage, photo.PrimaryButtonCommand));
    }

    [Theory]
    [InlineData("Ж", null, "Jansen", true, false)]
    [InlineData("J.", "v4n", "Jansen", true, false)]
    [InlineData("J.", null, "Jan5en", true, false)]
    [InlineData("J.", null, " ", true, false)]
    [InlineData("J.", null, "Jansen", false, false)]
    [InlineData("Ü.", "van der", "Jansen", true, true)]
    public void TheFormGoesOnOnlyWithInitialsWithDotsNamesWithoutDigitsAndAPickedBirthDate(
        string initials, string prefix, string lastName, bool birthDatePicked, bool goesOn)
    {
        var input = new PersonalAccountDataUserInput();
        var wentOn = false;
        var form = new CreateAccountDataPageViewModel(input, new AnalyticsService())
        {
            NextPageCommand = new Command(() => wentOn = true), InvalidBirthDate = !birthDatePicked, BirthDate = new DateTime(1990, 5, 17)
        };
        form.Initials = initials;
        form.Prefix = prefix;
        form.LastName = lastName;

        // Running the photo command is what validates the form and, if it passes, goes on.
        form.CreatePhotoCommand.Execute(null);

        Assert.Equal(goesOn, wentOn);
        // The last name reaches the shared input only when the form goes on.
        Assert.Equal(goesOn ? "Jansen" : null, input.LastName);
        // The birth-date message shows exactly when no date was picked, whatever the other fields
        // hold.
        Assert.Equal(!birthDatePicked, form.ShowBirthDateValidationMessage);
    }

    private static PhoneSession OnTheOvPas()
    {
        var phone = PhoneSession.Start(() =>
        {
            Preferences.Set(nameof(IPreferencesService.OnboardingCompleted), true);
            // The account is stored in the "signin" preferences, so the session starts already
            // signed in.
            Preferences.Set("Account", "rider@example.com", "signin");
        });
        // The changed terms and what's new come first: each is closed by its last button.
        for (var i = 0; i < 5 && phone.Window.Navigation.ModalStack.Count > 0; i++)
        {
            // Taps the last button by counting the lines that start with "[". For example, three
            // button lines give "tap 3". The loop stops after five rounds, so a modal that never
            // closes can't hang the test.
            phone.Do($"tap {phone.Screen.Split('\n').Count(line => line.StartsWith('['))}");
        }

        phone.Do("tab My cards");
        phone.Tap("Mijn OV-pas");
        return phone;
    }

    /// <summary>
    /// Finds the page's single image with a stream source and returns its bytes, or null if there
    /// is none. SingleOrDefault throws if more than one such image exists.
    /// </summary>
    private static byte[]? Photo(PhoneSession phone) =>
        phone.Page.GetVisualTreeDescendants().OfType<Image>().Select(image => image.Source).OfType<StreamImageSource>().SingleOrDefault() is { } source
            ? ReadAll(source.Stream(CancellationToken.None).Result)
            : null;

    private static byte[] ReadAll(Stream stream)
    {
        using var bytes = new MemoryStream();
        stream.CopyTo(bytes);
        return bytes.ToArray();
    }

    /// <summary>
    /// Each member throws from the method itself rather than returning a faulted task, so a caller
    /// gets the exception at the moment of the call.
    /// </summary>
    private sealed class FailingData(Exception failure) : IPersonalAccountData
    {
        public Task<EncryptedPersonalAccountDataDto> GetAsync(Guid xtat, string pemRsaPublicKey) => throw failure;
        public Task<string> GetTokenAsync(Guid userId) => throw failure;
        public Task<GetPhotoResponse> GetPhotoAsync(string token, Guid userId) => throw failure;
        public Task AddPersonalAccountDataAsync(PersonalAccountDataUserInput personalAccountDataUserInput) => throw failure;
        public Task PutNameAsync(Guid xtat, string initials, string prefix, string lastName) => throw failure;
        public Task PutBirthDateAsync(Guid xtat, DateTime birthdate) => throw failure;
        public Task PutPhotoAsync(Guid xtat, string photoAsBase64, string photoHash) => throw failure;
        public Task DeleteAsync(Guid xtat) => throw failure;
    }
}
