/*
 * Holds the message for a failed view with a retry action. It shows the no-internet message when
 * ShowNoInternetError is on and the connectivity service reports no internet access. The text set
 * through ErrorMessage is kept apart from the text it returns, and UpdateErrorMessage decides
 * which one is shown. Losing network access and running the wrapped retry command both re-evaluate
 * the message.
 */
using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;
using Microsoft.Maui.Networking;
using Galrivan.ObbeZo.App.Content;
using Galrivan.ObbeZo.App.Implementation.Services;

namespace Galrivan.ObbeZo.App.Implementation.ViewModels.Patterns;

public class FailedAndTryAgainViewModel : BaseViewModel
{
    private readonly IConnectivityService _connectivityService;
    private bool _titleVisible;
    private string _title;
    private ICommand _command;
    private ICommand _userCommand;
    private object _commandParameter;
    private bool _hasWhiteBackground;
    /// <summary>
    /// This defaults to true. Changing it does not call UpdateErrorMessage, so the new setting
    /// applies at the next update.
    /// </summary>
    private bool _showNoInternetError = true;
    private string _actualErrorMessage = AppResources.TechnicalError;
    private string _displayErrorMessage = AppResources.TechnicalError;
    private string _noInternetErrorMessage = AppResources.Miscellaneous_NoNetworkConnection;

    public FailedAndTryAgainViewModel(IConnectivityService connectivityService)
    {
        _connectivityService = connectivityService;

        // This assignment replaces any command the service held before. Only a loss of access
        // refreshes the message, so regained access shows up at the next retry or setter call.
        _connectivityService.NetworkAccessChanged = new RelayCommand<NetworkAccess>(networkAccess =>
        {
            if (networkAccess is not (NetworkAccess.Internet or NetworkAccess.ConstrainedInternet))
            {
                UpdateErrorMessage();
            }
        });
    }

    public bool ShowNoInternetError
    {
        get => _showNoInternetError;
        set
        {
            SetProperty(ref _showNoInternetError, value);
        }
    }

    public bool TitleVisible
    {
        get => _titleVisible;
        set => SetProperty(ref _titleVisible, value);
    }

    public string Title
    {
        get => _title;
        set => SetProperty(ref _title, value);
    }

    /// <summary>
    /// The setter stores the message text, but the getter returns the displayed text. Reading the
    /// property right after setting it can therefore give the no-internet message.
    /// </summary>
    public string ErrorMessage
    {
        get => _displayErrorMessage;
        set
        {
            SetProperty(ref _actualErrorMessage, value);
            UpdateErrorMessage();
        }
    }

    public string NoInternetErrorMessage
    {
        get => _noInternetErrorMessage;
        set
        {
            SetProperty(ref _noInternetErrorMessage, value);
            UpdateErrorMessage();
        }
    }

    public ICommand Command
    {
        get => _command;
        set
        {
            // The caller's command is kept, and the property instead exposes a wrapper that
            // refreshes the message first.
            _userCommand = value;
            // Hack to set back the noInternetErrorMessage when the command is executed
            _command = new RelayCommand(() =>
            {
                UpdateErrorMessage();
                // The user command gets whatever CommandParameter holds at the moment of
                // execution, not when Command was assigned.
                _userCommand?.Execute(CommandParameter);
            });
            OnPropertyChanged(nameof(Command));
        }
    }

    public object CommandParameter
    {
        get => _commandParameter;
        set => SetProperty(ref _commandParameter, value);
    }

    public bool HasWhiteBackground
    {
        get => _hasWhiteBackground;
        set => SetProperty(ref _hasWhiteBackground, value);
    }

    public void UpdateErrorMessage()
    {
        if (ShowNoInternetError && !_connectivityService.HasInternetAccess)
        {
            _displayErrorMessage = NoInternetErrorMessage;
        }
        else
        {
            _displayErrorMessage = _actualErrorMessage;
        }
        // Change is raised every time, even when the chosen text is the same as before.
        OnPropertyChanged(nameof(ErrorMessage));
    }
}
