/*
 * Lays out a numbered help step in code: the number in a narrow column, with title, description
 * and hint stacked beside it. The labels bind to the step's own properties, so values set in XAML
 * or by code show without further wiring. The hint label and the example view share one stack
 * whose visibility follows ShowHint, and a tap anywhere on the step runs Command.
 */
using System.Windows.Input;

namespace Galrivan.ObbeZo.DesignSystem.Forms.Components.Miscellaneous;

/// <summary>
/// Numbered step of an explanation: number, title, description, and an optional hint with an
/// example view below it.
/// </summary>
public class HelpStep : ContentView
{
    public static readonly BindableProperty NumberProperty = BindableProperty.Create(nameof(Number), typeof(int), typeof(HelpStep));
    public static readonly BindableProperty TitleProperty = BindableProperty.Create(nameof(Title), typeof(string), typeof(HelpStep));
    public static readonly BindableProperty DescriptionProperty = BindableProperty.Create(nameof(Description), typeof(string), typeof(HelpStep));
    public static readonly BindableProperty HintProperty = BindableProperty.Create(nameof(Hint), typeof(string), typeof(HelpStep));
    public static readonly BindableProperty ShowHintProperty = BindableProperty.Create(nameof(ShowHint), typeof(bool), typeof(HelpStep));
    /// <summary>
    /// Pushes the new view straight into _hintExample, which lives inside the hint stack; setting
    /// null empties it.
    /// </summary>
    public static readonly BindableProperty HintExampleContentProperty = BindableProperty.Create(nameof(HintExampleContent), typeof(View), typeof(HelpStep), propertyChanged: (b, _, n) => ((HelpStep)b)._hintExample.Content = (View)n);
    public static readonly BindableProperty CommandProperty = BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(HelpStep));

    /// <summary>
    /// Created with the instance, before the constructor body runs, so it already exists when the
    /// hint stack is built and whenever HintExampleContent changes.
    /// </summary>
    private readonly ContentView _hintExample = new();

    public HelpStep()
    {
        var number = new Label { StyleClass = new List<string> { "LabelMediumFontSize", "LabelBoldMulish" } };
        // The int goes through the binding's conversion to string, so 3 shows as "3"; an unset
        // Number shows "0".
        number.SetBinding(Label.TextProperty, new Binding(nameof(Number), source: this));
        var title = new Label { StyleClass = new List<string> { "LabelMediumFontSize", "LabelBoldMulish" } };
        title.SetBinding(Label.TextProperty, new Binding(nameof(Title), source: this));
        var description = new Label { StyleClass = new List<string> { "LabelMediumFontSize" } };
        description.SetBinding(Label.TextProperty, new Binding(nameof(Description), source: this));
        var hint = new Label { StyleClass = new List<string> { "LabelSmallFontSize" } };
        hint.SetBinding(Label.TextProperty, new Binding(nameof(Hint), source: this));
        var hintLayout = new VerticalStackLayout { Children = { hint, _hintExample } };
        // ShowHint defaults to false, so the hint and its example stay hidden until it is set.
        hintLayout.SetBinding(IsVisibleProperty, new Binding(nameof(ShowHint), source: this));

        var tap = new TapGestureRecognizer();
        // The recognizer sits on the whole step, and no parameter is bound, so Command receives
        // null on a tap.
        tap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding(nameof(Command), source: this));
        GestureRecognizers.Add(tap);

        var text = new VerticalStackLayout { Spacing = 4, Children = { title, description, hintLayout } };
        Grid.SetColumn(text, 1);
        // Number in an Auto column, text in a Star column, 12 apart.
        Content = new Grid
        {
            ColumnSpacing = 12,
            ColumnDefinitions = new ColumnDefinitionCollection(new ColumnDefinition(GridLength.Auto), new ColumnDefinition(GridLength.Star)),
            Children = { number, text }
        };
    }

    public int Number { get => (int)GetValue(NumberProperty); set => SetValue(NumberProperty, value); }
    public string Title { get => (string)GetValue(TitleProperty); set => SetValue(TitleProperty, value); }
    public string Description { get => (string)GetValue(DescriptionProperty); set => SetValue(DescriptionProperty, value); }
    public string Hint { get => (string)GetValue(HintProperty); set => SetValue(HintProperty, value); }
    public bool ShowHint { get => (bool)GetValue(ShowHintProperty); set => SetValue(ShowHintProperty, value); }
    public View HintExampleContent { get => (View)GetValue(HintExampleContentProperty); set => SetValue(HintExampleContentProperty, value); }
    public ICommand Command { get => (ICommand)GetValue(CommandProperty); set => SetValue(CommandProperty, value); }
}
