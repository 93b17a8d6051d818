/*
 * Builds the modal overview page in code, with personal details, name and payment sections,
 * tappable edit actions bound to view-model commands, and a sticky pay footer with a
 * privacy-statement link. Colors follow the light or dark theme and are looked up on the page
 * first, then on the application.
 */
using System.Collections.Generic;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Galrivan.ObbeZo.App.Content;
using Galrivan.ObbeZo.App.Forms.Pages.BasePages;
using Galrivan.ObbeZo.App.Implementation.Model.DesignSystem;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.BindToken;
using Galrivan.ObbeZo.DesignSystem.Forms.Controls;
using Galrivan.ObbeZo.DesignSystem.Forms.Patterns.Footers;
using Galrivan.ObbeZo.DesignSystem.Forms.Patterns.Footers.ButtonsFooter;

namespace Galrivan.ObbeZo.App.Forms.Pages.Wizards.BindToken;

public partial class OvPasOverviewPage : BaseModalPage
{
	private void InitializeComponent()
	{
		// Personal information
		var fullNameLabel = new Label
		{
			StyleClass = new List<string> { "LabelMediumFontSize" }
		};
		fullNameLabel.SetBinding(Label.TextProperty, nameof(OvPasOverviewPageViewModel.FullName));

		var addressLabel = new Label
		{
			StyleClass = new List<string> { "LabelMediumFontSize" }
		};
		addressLabel.SetBinding(Label.TextProperty, nameof(OvPasOverviewPageViewModel.Address));

		var personalInformationStack = new VerticalStackLayout
		{
			Spacing = 16d,
			Children =
			{
				new Label
				{
					StyleClass = new List<string>
					{
						"LabelTitleFontSize",
						"LabelBoldEuclidCircularB"
					},
					Text = AppResources.Wizard_BindToken_OvPasOverviewPage_Title
				},
				new StackLayout
				{
					Children =
					{
						new Label
						{
							StyleClass = new List<string>
							{
								"LabelMediumFontSize",
								"LabelBoldMulish"
							},
							Text = AppResources.Wizard_BindToken_OvPasOverviewPage_Name
						},
						fullNameLabel
					}
				},
				new StackLayout
				{
					Children =
					{
						new Label
						{
							StyleClass = new List<string>
							{
								"LabelMediumFontSize",
								"LabelBoldMulish"
							},
							Text = AppResources.Wizard_BindToken_OvPasOverviewPage_Address
						},
						addressLabel
					}
				}
			}
		};

		// Adjust personal information action
		var editPersonalInformationImage = new ObbeZoImage
		{
			WidthRequest = 28d,
			HeightRequest = 28d,
			VerticalOptions = LayoutOptions.Center,
			Margin = new Thickness(0d, 0d, 4d, 0d)
		};
		editPersonalInformationImage.SetValue(Image.SourceProperty, ImageSource.FromFile("pencil_outline_regular.png"));
		SetThemeResource(editPersonalInformationImage, ObbeZoImage.ColorProperty, "ObbeZoBlue500", "ObbeZoBlue400");

		var editPersonalInformationLabel = new Label
		{
			VerticalOptions = LayoutOptions.Center,
			StyleClass = new List<string>
			{
				"LabelMediumFontSize",
				"LabelBoldMulish"
			},
			Text = AppResources.Wizard_BindToken_OvPasOverviewPage_AdjustDetails
		};
		SemanticProperties.SetDescription(editPersonalInformationLabel, AppResources.Wizard_BindToken_OvPasOverviewPage_AdjustDetailsButton_AccessibilityLabel);
		SetThemeResource(editPersonalInformationLabel, Label.TextColorProperty, "ObbeZoBlue500", "ObbeZoBlue400");

		var editPersonalInformationTap = new TapGestureRecognizer();
		editPersonalInformationTap.SetBinding(TapGestureRecognizer.CommandProperty, nameof(OvPasOverviewPageViewModel.ActionEditPersonalInformation));

		var editPersonalInformationAction = new HorizontalStackLayout
		{
			Children =
			{
				editPersonalInformationImage,
				editPersonalInformationLabel
			}
		};
		editPersonalInformationAction.GestureRecognizers.Add(editPersonalInformationTap);

		var personalInformationDivider = new BoxView();
		SetThemeResource(personalInformationDivider, BoxView.ColorProperty, "ObbeZoGreyBlue100", "ObbeZoGrey700");
		personalInformationDivider.HeightRequest = 1d;

		// Name on card
		var nameHeaderLabel = new Label
		{
			StyleClass = new List<string>
			{
				"LabelMediumFontSize",
				"LabelBoldMulish"
			}
		};
		nameHeaderLabel.SetBinding(Label.TextProperty, nameof(OvPasOverviewPageViewModel.NameHeaderText));

		var line1Label = new Label();
		line1Label.SetBinding(VisualElement.IsVisibleProperty, nameof(OvPasOverviewPageViewModel.Line1HasValue));
		line1Label.StyleClass = new List<string> { "LabelMediumFontSize" };
		line1Label.SetBinding(Label.TextProperty, nameof(OvPasOverviewPageViewModel.Line1));

		var line2Label = new Label();
		line2Label.SetBinding(VisualElement.IsVisibleProperty, nameof(OvPasOverviewPageViewModel.Line2HasValue));
		line2Label.StyleClass = new List<string> { "LabelMediumFontSize" };
		line2Label.SetBinding(Label.TextProperty, nameof(OvPasOverviewPageViewModel.Line2));

		var nameStack = new VerticalStackLayout
		{
			Children =
			{
				nameHeaderLabel,
				line1Label,
				line2Label
			}
		};

		// Add or edit name action
		var editNameTap = new TapGestureRecognizer();
		editNameTap.SetBinding(TapGestureRecognizer.CommandProperty, nameof(OvPasOverviewPageViewModel.ActionEditName));

		var editNameImage = new ObbeZoImage
		{
			WidthRequest = 28d,
			HeightRequest = 28d,
			VerticalOptions = LayoutOptions.Center,
			Margin = new Thickness(0d, 0d, 4d, 0d)
		};
		editNameImage.SetBinding(Image.SourceProperty, nameof(OvPasOverviewPageViewModel.AddEditTextIconSource));
		SetThemeResource(editNameImage, ObbeZoImage.ColorProperty, "ObbeZoBlue500", "ObbeZoBlue400");

		var editNameLabel = new Label
		{
			VerticalOptions = LayoutOptions.Center,
			StyleClass = new List<string>
			{
				"LabelMediumFontSize",
				"LabelBoldMulish"
			}
		};
		editNameLabel.SetBinding(Label.TextProperty, nameof(OvPasOverviewPageViewModel.AddEditIconText));
		editNameLabel.SetBinding(SemanticProperties.DescriptionProperty, nameof(OvPasOverviewPageViewModel.AddEditIconTextAccessibilityLabel));
		SetThemeResource(editNameLabel, Label.TextColorProperty, "ObbeZoBlue500", "ObbeZoBlue400");

		var editNameAction = new HorizontalStackLayout
		{
			Children =
			{
				editNameImage,
				editNameLabel
			}
		};
		editNameAction.GestureRecognizers.Add(editNameTap);

		var nameDivider = new BoxView();
		SetThemeResource(nameDivider, BoxView.ColorProperty, "ObbeZoGreyBlue100", "ObbeZoGrey700");
		nameDivider.HeightRequest = 1d;

		// Payment overview
		var paymentGrid = new Grid
		{
			RowDefinitions = new RowDefinitionCollection
			{
				new RowDefinition(GridLength.Auto),
				new RowDefinition(GridLength.Auto),
				new RowDefinition(GridLength.Auto)
			},
			ColumnDefinitions = new ColumnDefinitionCollection
			{
				new ColumnDefinition(GridLength.Auto),
				new ColumnDefinition(GridLength.Star)
			},
			RowSpacing = 24d
		};

		var paymentGridTap = new TapGestureRecognizer();
		paymentGridTap.SetBinding(TapGestureRecognizer.CommandProperty, nameof(OvPasOverviewPageViewModel.ActionEditRechargeBalance));
		paymentGrid.GestureRecognizers.Add(paymentGridTap);

		paymentGrid.Add(new Label
		{
			StyleClass = new List<string>
			{
				"LabelMediumFontSize",
				"LabelBoldMulish"
			},
			Text = AppResources.Wizard_BindToken_OvPasOverviewPage_OvPas
		}, 0, 0);

		var ovPasPriceLabel = new Label
		{
			HorizontalOptions = LayoutOptions.End,
			StyleClass = new List<string> { "LabelMediumFontSize" }
		};
		ovPasPriceLabel.SetBinding(Label.TextProperty, nameof(OvPasOverviewPageViewModel.OvPasPriceText));
		paymentGrid.Add(ovPasPriceLabel, 1, 0);

		// Balance with adjust action
		var balanceStack = new VerticalStackLayout
		{
			Spacing = 8d
		};
		balanceStack.SetBinding(VisualElement.IsVisibleProperty, nameof(OvPasOverviewPageViewModel.IsOrderOVpasWithBalanceEnabled));
		balanceStack.Children.Add(new Label
		{
			StyleClass = new List<string>
			{
				"LabelMediumFontSize",
				"LabelBoldMulish"
			},
			Text = AppResources.Wizard_BindToken_OvPasOverviewPage_Balance
		});

		var adjustBalanceTap = new TapGestureRecognizer();
		adjustBalanceTap.SetBinding(TapGestureRecognizer.CommandProperty, nameof(OvPasOverviewPageViewModel.ActionEditRechargeBalance));

		var adjustBalanceImage = new ObbeZoImage
		{
			WidthRequest = 28d,
			HeightRequest = 28d,
			VerticalOptions = LayoutOptions.Center,
			Margin = new Thickness(0d, 0d, 4d, 0d)
		};
		adjustBalanceImage.SetValue(Image.SourceProperty, ImageSource.FromFile("level_controls_outline_regular.png"));
		SetThemeResource(adjustBalanceImage, ObbeZoImage.ColorProperty, "ObbeZoBlue500", "ObbeZoBlue400");

		var adjustBalanceLabel = new Label
		{
			VerticalOptions = LayoutOptions.Center,
			StyleClass = new List<string>
			{
				"LabelMediumFontSize",
				"LabelBoldMulish"
			},
			Text = AppResources.Wizard_BindToken_OvPasOverviewPage_AdjustBalance
		};
		SemanticProperties.SetDescription(adjustBalanceLabel, AppResources.Wizard_BindToken_OvPasOverviewPage_AdjustBalanceButton_AccessibilityLabel);
		SetThemeResource(adjustBalanceLabel, Label.TextColorProperty, "ObbeZoBlue500", "ObbeZoBlue400");

		var adjustBalanceAction = new HorizontalStackLayout
		{
			Children =
			{
				adjustBalanceImage,
				adjustBalanceLabel
			}
		};
		adjustBalanceAction.GestureRecognizers.Add(adjustBalanceTap);
		balanceStack.Children.Add(adjustBalanceAction);
		paymentGrid.Add(balanceStack, 0, 1);

		var balanceAmountLabel = new Label();
		balanceAmountLabel.SetBinding(VisualElement.IsVisibleProperty, nameof(OvPasOverviewPageViewModel.IsOrderOVpasWithBalanceEnabled));
		balanceAmountLabel.HorizontalOptions = LayoutOptions.End;
		balanceAmountLabel.StyleClass = new List<string> { "LabelMediumFontSize" };
		balanceAmountLabel.SetBinding(Label.TextProperty, new Binding(
			nameof(OvPasOverviewPageViewModel.BalanceRechargeAmount),
			converter: (IValueConverter)FindStaticResource("MoneyFormatConverter")));
		paymentGrid.Add(balanceAmountLabel, 1, 1);

		paymentGrid.Add(new Label
		{
			StyleClass = new List<string>
			{
				"LabelMediumFontSize",
				"LabelBoldMulish"
			},
			Text = AppResources.Wizard_BindToken_OvPasOverviewPage_Total
		}, 0, 2);

		var totalAmountLabel = new Label
		{
			HorizontalOptions = LayoutOptions.End,
			StyleClass = new List<string>
			{
				"LabelLargeFontSize",
				"LabelBoldMulish"
			}
		};
		totalAmountLabel.SetBinding(Label.TextProperty, new Binding(
			nameof(OvPasOverviewPageViewModel.TotalAmount),
			converter: (IValueConverter)FindStaticResource("MoneyFormatConverter")));
		paymentGrid.Add(totalAmountLabel, 1, 2);

		var paymentStack = new VerticalStackLayout
		{
			VerticalOptions = LayoutOptions.End,
			Spacing = 24d,
			Children =
			{
				new Label
				{
					StyleClass = new List<string>
					{
						"LabelLargeFontSize",
						"LabelBoldMulish"
					},
					Text = AppResources.Wizard_BindToken_OvPasOverviewPage_PaymentOverview
				},
				paymentGrid
			}
		};

		var mainStack = new VerticalStackLayout
		{
			Spacing = 24d,
			Children =
			{
				personalInformationStack,
				editPersonalInformationAction,
				personalInformationDivider,
				nameStack,
				editNameAction,
				nameDivider,
				paymentStack
			}
		};
		MainContent.Add(mainStack);

		// Footer
		var footer = new StickyButtonsFooter();
		footer.SetValue(StickyButtonsFooter.ButtonLayoutProperty, FooterButtonLayout.PrimaryButtonOnly);
		footer.SetBinding(StickyButtonsFooter.PrimaryButtonTextProperty, nameof(OvPasOverviewPageViewModel.PayButtonText));
		footer.SetBinding(StickyButtonsFooter.PrimaryButtonCommandProperty, nameof(OvPasOverviewPageViewModel.ActionOvPasPay));
		footer.SetValue(StickyButtonsFooter.MessageTypeProperty, FooterMessage.Custom);

		var privacyStatementText = new FormattedString();
		privacyStatementText.Spans.Add(new Span { Text = AppResources.Wizard_BindToken_OvPasOverviewPage_PrivacyStatementLabel });
		privacyStatementText.Spans.Add(new Span { Text = " " });
		privacyStatementText.Spans.Add(new Span
		{
			Text = AppResources.Wizard_BindToken_OvPasOverviewPage_PrivacyStatementLinkText,
			Style = (Style)FindStaticResource("LinkLabelStyleDarkWhite")
		});

		var privacyStatementLabel = new Label
		{
			HorizontalTextAlignment = TextAlignment.Center,
			HorizontalOptions = LayoutOptions.Center,
			Margin = new Thickness(0d),
			FormattedText = privacyStatementText
		};
		var privacyStatementTap = new TapGestureRecognizer();
		privacyStatementTap.SetBinding(TapGestureRecognizer.CommandProperty, nameof(OvPasOverviewPageViewModel.TermsOfUseCommand));
		privacyStatementLabel.GestureRecognizers.Add(privacyStatementTap);

		var customMessageContent = new VerticalStackLayout
		{
			Children =
			{
				privacyStatementLabel
			}
		};
		footer.SetValue(StickyButtonsFooter.CustomMessageContentProperty, customMessageContent);

		FooterContent.Add(footer);
	}

	private void SetThemeResource(BindableObject target, BindableProperty property, string lightKey, string darkKey)
	{
		target.SetAppTheme<object>(property, FindStaticResource(lightKey), FindStaticResource(darkKey));
	}

	private object FindStaticResource(string key)
	{
		if (Resources.TryGetValue(key, out var value))
		{
			return value;
		}

		// The page's own dictionary wins; application resources are searched only on a miss.
		if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out value))
		{
			return value;
		}

		// A missing key yields null, which the casts in InitializeComponent pass through
		// unchanged.
		return null;
	}
}
