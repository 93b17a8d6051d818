// Stand-in for CommunityToolkit.Maui's EventToCommandBehavior (not served here): runs Command each time the
// attached element raises the event named by EventName.
using System.Reflection;
using System.Windows.Input;
using Microsoft.Maui.Controls;

namespace CommunityToolkit.Maui.Behaviors;

public class EventToCommandBehavior : BaseBehavior<VisualElement>
{
    public static readonly BindableProperty EventNameProperty =
        BindableProperty.Create(nameof(EventName), typeof(string), typeof(EventToCommandBehavior));

    public static readonly BindableProperty CommandProperty =
        BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(EventToCommandBehavior));

    private EventInfo _eventInfo;
    private Delegate _handler;

    public string EventName
    {
        get => (string)GetValue(EventNameProperty);
        set => SetValue(EventNameProperty, value);
    }

    public ICommand Command
    {
        get => (ICommand)GetValue(CommandProperty);
        set => SetValue(CommandProperty, value);
    }

    protected override void OnAttachedTo(VisualElement bindable)
    {
        base.OnAttachedTo(bindable);
        _eventInfo = bindable.GetType().GetRuntimeEvent(EventName);
        _handler = Delegate.CreateDelegate(_eventInfo.EventHandlerType, this,
            typeof(EventToCommandBehavior).GetMethod(nameof(OnEventRaised), BindingFlags.NonPublic | BindingFlags.Instance));
        _eventInfo.AddEventHandler(bindable, _handler);
    }

    protected override void OnDetachingFrom(VisualElement bindable)
    {
        _eventInfo?.RemoveEventHandler(bindable, _handler);
        base.OnDetachingFrom(bindable);
    }

    private void OnEventRaised(object sender, object eventArgs)
    {
        // This stub always uses a null parameter. CommunityToolkit's behavior also has
        // CommandParameter and EventArgsConverter and passes their value to CanExecute and
        // Execute; this stub lacks both properties.
        if (Command?.CanExecute(null) == true)
        {
            Command.Execute(null);
        }
    }
}
