/*
 * Loads active notices on command and joins their text in the UI language into a single disruption
 * message. The message's emptiness controls ShowDisruptionMessage. Failures are tracked and leave
 * the previous message in place.
 */
using Microsoft.AppCenter.Crashes;
using Microsoft.Maui.Controls;
using Galrivan.ObbeZo.App.Implementation.Business;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;

namespace Galrivan.ObbeZo.App.Implementation.ViewModels.Pages;

public class NoticesViewModel : BaseViewModel
{
    private readonly INotices _notices;
    private bool _showDisruptionMessage;
    private string _disruptionMessage;
    public Command RefreshNoticesCommand { get; }

    public bool ShowDisruptionMessage
    {
        get => _showDisruptionMessage;
        private set => SetProperty(ref _showDisruptionMessage, value);
    }

    public string DisruptionMessage
    {
        get => _disruptionMessage;
        private set
        {
            // The visibility flag is set from the incoming value, so it always matches the text
            // being stored.
            ShowDisruptionMessage = !string.IsNullOrEmpty(value);
            SetProperty(ref _disruptionMessage, value);
        }
    }

    public NoticesViewModel(INotices notices)
    {
        _notices = notices ?? throw new ArgumentNullException(nameof(notices));
        // Starts empty, which also sets ShowDisruptionMessage to false.
        DisruptionMessage = string.Empty;

        RefreshNoticesCommand = new Command(async (parameter) => await RefreshNoticesAsync());
    }
    
    private async Task RefreshNoticesAsync()
    {
        try
        {
            var notices = await _notices.RetrieveActiveNoticesAsync().ConfigureAwait(false);

            ProcessDisruptions(notices);
        }
        catch (Exception e)
        {
            // The previous message is kept on failure.
            Crashes.TrackError(e);
        }
    }
    
    private void ProcessDisruptions(IEnumerable<Model.Notices.Notice> notices)
    {
        if(notices is not null && notices.Any())
        {
            // An English UI selects the en-US content. Any other UI language gets nl-NL.
            var language = "nl-NL";

            if (CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "en")
            {
                language = "en-US";
            }
            
            // A notice without content in the chosen language contributes null, which string.Join
            // treats as empty. For example, notices [Dutch-only, "B"] on an English UI give " B".
            DisruptionMessage =
                string.Join(" ", notices.Select(n => n.Contents.FirstOrDefault(c => c.LanguageCode == language)?.Content));
        }
        else
        {
            // A null or empty notice list clears the message and hides the banner.
            DisruptionMessage = string.Empty;
        }
    }
}
