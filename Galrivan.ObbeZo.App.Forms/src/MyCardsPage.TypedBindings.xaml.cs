/*
 * Builds compiled typed bindings from the page to properties of MyCardsPageViewModel, so the page
 * can bind to them without string-path reflection. One generic helper packs a property name, a
 * getter and an optional setter into a TypedBinding, and each factory method below uses it for one
 * view model property. The factories for commands and for the layout state pass a setter. Those
 * for flags and text pass none, so their bindings can only read.
 */
using System.Windows.Input;
using Microsoft.Maui.Controls.Internals;
using Galrivan.ObbeZo.App.Implementation.Model;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages;

namespace Galrivan.ObbeZo.App.Forms.Pages;

// --------------------------------------

#region XAML CODE-BEHIND LOGIC

// --------------------------------------

/// <summary>
/// The (partial) XAML code-behind logic
/// </summary>
public partial class MyCardsPage : TabContentPage
{
	/// <summary>
	/// The getter yields the value paired with true for a non-null view model, and the default
	/// tuple (default value, false) when the view model is null, which tells the binding no value
	/// is available. The single handler entry pairs the view model itself with the property name,
	/// so a change notification for that name on the view model refreshes the target.
	/// </summary>
	private static TypedBinding<MyCardsPageViewModel, TProperty> CreateBinding<TProperty>(
		string propertyName,
		Func<MyCardsPageViewModel, TProperty> getter,
		Action<MyCardsPageViewModel, TProperty>? setter = null)
	{
		// Without a setter this stays null; otherwise the setter is wrapped so a write is skipped
		// while the view model is null.
		Action<MyCardsPageViewModel, TProperty>? guardedSetter = setter is null
			? null
			: (viewModel, value) =>
			{
				if (viewModel is not null)
				{
					setter(viewModel, value);
				}
			};

		// The null-forgiving operator only silences the nullable warning; read-only factories
		// still pass null here.
		return new TypedBinding<MyCardsPageViewModel, TProperty>(
			viewModel => viewModel is not null ? (getter(viewModel), true) : default,
			guardedSetter!,
			new[]
			{
				new Tuple<Func<MyCardsPageViewModel, object>, string>(viewModel => viewModel, propertyName)
			});
	}

	/// <summary>
	/// The command properties are settable, so this and the other command factories supply a setter
	/// lambda as well as a getter.
	/// </summary>
	private static TypedBinding<MyCardsPageViewModel, ICommand> CreateOpenNotificationsCommandBinding() =>
		CreateBinding(nameof(MyCardsPageViewModel.OpenNotificationsCommand),
			viewModel => viewModel.OpenNotificationsCommand,
			(viewModel, value) => viewModel.OpenNotificationsCommand = value);

	/// <summary>
	/// Read-only: no setter is passed, so values only flow from the view model to the page.
	/// </summary>
	private static TypedBinding<MyCardsPageViewModel, bool> CreateShowAddCardDetailsButtonBinding() =>
		CreateBinding(nameof(MyCardsPageViewModel.ShowAddCardDetailsButton),
			viewModel => viewModel.ShowAddCardDetailsButton);

	/// <summary>
	/// LayoutState carries a setter, so a target writing back can update the view model's
	/// CurrentState.
	/// </summary>
	private static TypedBinding<MyCardsPageViewModel, LayoutState> CreateCurrentStateBinding() =>
		CreateBinding(nameof(MyCardsPageViewModel.CurrentState),
			viewModel => viewModel.CurrentState,
			(viewModel, value) => viewModel.CurrentState = value);

	private static TypedBinding<MyCardsPageViewModel, bool> CreateIsPersonalAccountDataTaggedBinding() =>
		CreateBinding(nameof(MyCardsPageViewModel.IsPersonalAccountDataTagged),
			viewModel => viewModel.IsPersonalAccountDataTagged);

	private static TypedBinding<MyCardsPageViewModel, ICommand> CreateAddCardDetailsCommandBinding() =>
		CreateBinding(nameof(MyCardsPageViewModel.AddCardDetailsCommand),
			viewModel => viewModel.AddCardDetailsCommand,
			(viewModel, value) => viewModel.AddCardDetailsCommand = value);

	private static TypedBinding<MyCardsPageViewModel, bool> CreateShowRetrieveCardDetailsButtonBinding() =>
		CreateBinding(nameof(MyCardsPageViewModel.ShowRetrieveCardDetailsButton),
			viewModel => viewModel.ShowRetrieveCardDetailsButton);

	private static TypedBinding<MyCardsPageViewModel, string> CreateRetrieveCardDetailsAccessibilityLabelBinding() =>
		CreateBinding(nameof(MyCardsPageViewModel.RetrieveCardDetailsAccessibilityLabel),
			viewModel => viewModel.RetrieveCardDetailsAccessibilityLabel);

	private static TypedBinding<MyCardsPageViewModel, ICommand> CreateRetrieveCardDetailsCommandBinding() =>
		CreateBinding(nameof(MyCardsPageViewModel.RetrieveCardDetailsCommand),
			viewModel => viewModel.RetrieveCardDetailsCommand,
			(viewModel, value) => viewModel.RetrieveCardDetailsCommand = value);

	private static TypedBinding<MyCardsPageViewModel, string> CreateMoreOptionsLabelTextBinding() =>
		CreateBinding(nameof(MyCardsPageViewModel.MoreOptionsLabelText),
			viewModel => viewModel.MoreOptionsLabelText);

	private static TypedBinding<MyCardsPageViewModel, bool> CreateShowDeletePersonalAccountDataInMoreOptionsBinding() =>
		CreateBinding(nameof(MyCardsPageViewModel.ShowDeletePersonalAccountDataInMoreOptions),
			viewModel => viewModel.ShowDeletePersonalAccountDataInMoreOptions);

	private static TypedBinding<MyCardsPageViewModel, ICommand> CreateDeleteAccountDataCommandBinding() =>
		CreateBinding(nameof(MyCardsPageViewModel.DeleteAccountDataCommand),
			viewModel => viewModel.DeleteAccountDataCommand,
			(viewModel, value) => viewModel.DeleteAccountDataCommand = value);

	private static TypedBinding<MyCardsPageViewModel, bool> CreateShowPaymentsInMoreOptionsBinding() =>
		CreateBinding(nameof(MyCardsPageViewModel.ShowPaymentsInMoreOptions),
			viewModel => viewModel.ShowPaymentsInMoreOptions);

	private static TypedBinding<MyCardsPageViewModel, ICommand> CreateShowPaymentsCommandBinding() =>
		CreateBinding(nameof(MyCardsPageViewModel.ShowPaymentsCommand),
			viewModel => viewModel.ShowPaymentsCommand,
			(viewModel, value) => viewModel.ShowPaymentsCommand = value);
}

#endregion
