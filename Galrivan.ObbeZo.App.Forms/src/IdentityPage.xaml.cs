/*
 * Lets the user start account creation or sign in, resolving its view models and services from the
 * static service provider when constructed and binding to the identity view model. Button and
 * Continue handlers are attached in OnAppearing and detached in OnDisappearing, so they respond
 * only while the page is shown. Create account pushes the terms of service page, and sign in is
 * delegated to the view model. When Continue reports a sign-in, the page sets up user config and
 * device notifications, then replaces the navigation stack with the main page; for any other
 * action it removes itself.
 */
using Microsoft.AppCenter.Crashes;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using System;
using System.Diagnostics.CodeAnalysis;
using Galrivan.ObbeZo.App.Content;
using Galrivan.ObbeZo.App.Forms.Pages.BasePages;
using Galrivan.ObbeZo.App.Forms.Services;
using Galrivan.ObbeZo.App.Implementation;
using Galrivan.ObbeZo.App.Implementation.Business;
using Galrivan.ObbeZo.App.Implementation.Exceptions;
using Galrivan.ObbeZo.App.Implementation.Model;
using Galrivan.ObbeZo.App.Implementation.Model.Notices;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages;
using Galrivan.ObbeZo.App.Shared.Extensions;

namespace Galrivan.ObbeZo.App.Forms.Pages;

/// <summary>
/// The <see cref="IdentityPage" /> where the user can create an account or sign in.
/// </summary>
[XamlCompilation(XamlCompilationOptions.Compile), ExcludeFromCodeCoverage]
public partial class IdentityPage : BaseContentPage
{
    #region members

    private readonly NoticesViewModel _noticesViewModel;
    private readonly IdentityPageViewModel _identityPageViewModel;
    private readonly IUserAppConfigRetryService _userAppConfigRetryService;
    private readonly INotifications _notifications;

    /// <summary>
    /// Non-null means a notices refresh is still pending; it starts as DoNothing and is cleared
    /// after the first appearance.
    /// </summary>
    private HandleNewNotices? _handleNewNotices;

    #endregion

    #region constructor

    /// <summary>
    /// The constructor.
    /// </summary>
    public IdentityPage()
    {
        _handleNewNotices = HandleNewNotices.DoNothing;

        _noticesViewModel = Startup.ServiceProvider!.GetService<NoticesViewModel>()!;
        _identityPageViewModel = Startup.ServiceProvider!.GetService<IdentityPageViewModel>()!;
        _userAppConfigRetryService = Startup.ServiceProvider!.GetService<IUserAppConfigRetryService>()!;
        _notifications = Startup.ServiceProvider!.GetService<INotifications>()!;

        InitializeComponent();

        // XAML bindings resolve against the identity view model.
        BindingContext = _identityPageViewModel;
    }

    #endregion

    #region internal methods

    /// <inheritdoc />
    protected override void OnAppearing()
    {
        base.OnAppearing();

        // Only the first OnAppearing of this instance refreshes notices, because the field is
        // nulled right after.
        if (_handleNewNotices != null)
        {
            _noticesViewModel.RefreshNoticesCommand.Execute(_handleNewNotices);
            _handleNewNotices = null;
        }

        // Paired with the removals in OnDisappearing so repeated appearances never stack duplicate
        // handlers.
        _identityPageViewModel.Continue += OnContinue;
        CreateAccountButton.Clicked += OnCreateAccountClicked;
        SignInButton.Clicked += OnSignInClicked;
    }

    /// <inheritdoc />
    protected override void OnDisappearing()
    {
        base.OnDisappearing();

        _identityPageViewModel.Continue -= OnContinue;
        CreateAccountButton.Clicked -= OnCreateAccountClicked;
        SignInButton.Clicked -= OnSignInClicked;
    }

    private async void OnCreateAccountClicked(object? sender, EventArgs e)
    {
        // Detaching blocks repeat taps from pushing several terms pages; OnAppearing attaches the
        // handler again when the page is shown again.
        CreateAccountButton.Clicked -= OnCreateAccountClicked;
        _identityPageViewModel.AnalyticsService.LogButtonPressed(CreateAccountButton.Text);
        await Navigation.PushAsync(new TermsOfServicePage()).ConfigureAwait(false);
    }

    private async void OnSignInClicked(object? sender, EventArgs e)
    {
        // Detached for the length of sign-in; the finally block reattaches it whether sign-in
        // succeeds or throws.
        SignInButton.Clicked -= OnSignInClicked;
        _identityPageViewModel.AnalyticsService.LogButtonPressed(SignInButton.Text);

        try
        {
            await _identityPageViewModel.OnSignInAsync().ConfigureAwait(false);
        }
        catch (NoInternetException)
        {
            // The await above uses ConfigureAwait(false) and may resume off the UI thread, so the
            // alert is marshalled back.
            MainThread.BeginInvokeOnMainThread(
                async () => await DisplayAlert(AppResources.NoInternetTitle, AppResources.NoInternetMessage, AppResources.Ok).ConfigureAwait(false));
        }
        finally
        {
            SignInButton.Clicked += OnSignInClicked;
        }
    }

    private async void OnContinue(object? sender, AuthenticationActionEventArgs e)
    {
        if (e.AuthenticationAction == AuthenticationAction.SignIn)
        {
            try
            {
                await _userAppConfigRetryService.Initialize()
                    .ConfigureAwait(false);

                await _notifications.RegisterDeviceAsync()
                    .ConfigureAwait(false);
            }
            catch (Exception exception)
            {
                // Setup failures are only reported; navigation to the main page still proceeds.
                Crashes.TrackError(exception);
            }

            await MainThread.InvokeOnMainThreadAsync(async () =>
            {
                var mainPage = new MainPage(HandleNewNotices.RefreshAndDisplay);
                await Navigation.PushAndClearNavigationStackAsync(mainPage, true)
                    .ConfigureAwait(false);
            })
            .ConfigureAwait(false);
        }
        else
        {
            MainThread.BeginInvokeOnMainThread(() =>
            {
                // Any action other than SignIn just drops this page from the stack.
                Navigation.RemovePage(this);
            });
        }
    }

    #endregion
}
