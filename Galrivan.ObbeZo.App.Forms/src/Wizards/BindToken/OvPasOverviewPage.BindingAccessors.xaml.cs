/*
 * Exposes the overview page's view-model properties through static accessor groups: a getter that
 * returns the value with a flag, an optional setter, and a method that returns the object whose
 * changes should be watched. Every getter yields (value, true) when the view model is present and
 * (default, false) when it is null, so a caller can tell a missing source from a real default
 * value. Every setter writes only into a non-null view model and otherwise does nothing. The
 * shapes match the getter, setter and handler delegates that MAUI typed bindings accept, and
 * because every member is static, no page instance state is involved.
 */
using System.Resources;

using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Galrivan.ObbeZo.App.Content;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Pages.Wizards.BindToken;
using Galrivan.ObbeZo.App.Forms.Pages.BasePages;
using Galrivan.ObbeZo.App.Implementation.Model;
using Galrivan.ObbeZo.App.Implementation.Model.Currency;
using System.Diagnostics.CodeAnalysis;
using SkiaSharp.Extended.UI.Controls;
using InputKit.Shared.Controls;
using System.Windows.Input;
using Microsoft.Maui.Controls.Shapes;

namespace Galrivan.ObbeZo.App.Forms.Pages.Wizards.BindToken
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OvPasOverviewPage
        : BaseModalPage
    {
        /// <summary>
        /// Reads FullName: for a view model whose FullName is "A B" it returns ("A B", true), and
        /// for a null view model it returns (null, false).
        /// </summary>
        private static (string FullNameValue, bool) GetFullName(OvPasOverviewPageViewModel? p)
        {
            // The view model is read once into a local, and both the null test and the property
            // read use that local.
            OvPasOverviewPageViewModel? pCopy = p;
            return pCopy is not null ? (pCopy.FullName, true) : (default, default);
        }

        /// <summary>
        /// Returns the view model itself as the object to watch for FullName changes; a null view
        /// model comes back as null, even though the return type is non-nullable object.
        /// </summary>
        private static object GetFullNameBindingSource(OvPasOverviewPageViewModel? p)
        {
            return p;
        }

        /// <summary>
        /// Follows the same null contract as the full-name getter: Address is paired with true only
        /// when the view model exists.
        /// </summary>
        private static (string AddressValue, bool) GetAddress(OvPasOverviewPageViewModel? p)
        {
            OvPasOverviewPageViewModel? pCopy = p;
            return pCopy is not null ? (pCopy.Address, true) : (default, default);
        }

        private static object GetAddressBindingSource(OvPasOverviewPageViewModel? p)
        {
            return p;
        }

        /// <summary>
        /// Exposes the command for editing personal information; a null view model gives (null,
        /// false), so there is no command to invoke.
        /// </summary>
        private static (ICommand ActionEditPersonalInformationValue, bool) GetEditPersonalInformationAction(OvPasOverviewPageViewModel? p)
        {
            OvPasOverviewPageViewModel? pCopy = p;
            return pCopy is not null ? (pCopy.ActionEditPersonalInformation, true) : (default, default);
        }

        /// <summary>
        /// Assigns a new command to the view model; when the view model is null the value is
        /// dropped with no error, so the caller cannot detect that nothing was written.
        /// </summary>
        private static void SetEditPersonalInformationAction(OvPasOverviewPageViewModel? p, ICommand value)
        {
            OvPasOverviewPageViewModel? pCopy = p;
            if (pCopy is not null)
            {
                pCopy.ActionEditPersonalInformation = value;
            }
        }

        /// <summary>
        /// Like every other BindingSource method here, hands back the view model unchanged.
        /// </summary>
        private static object GetEditPersonalInformationActionBindingSource(OvPasOverviewPageViewModel? p)
        {
            return p;
        }

        /// <summary>
        /// Header text for the name section; it is read-only here because this class has no
        /// matching setter.
        /// </summary>
        private static (string NameHeaderTextValue, bool) GetNameHeaderText(OvPasOverviewPageViewModel? p)
        {
            OvPasOverviewPageViewModel? pCopy = p;
            return pCopy is not null ? (pCopy.NameHeaderText, true) : (default, default);
        }

        private static object GetNameHeaderTextBindingSource(OvPasOverviewPageViewModel? p)
        {
            return p;
        }

        /// <summary>
        /// Returns whether the first address line has a value; a null view model gives (false,
        /// false), where only the second flag shows that no source was present.
        /// </summary>
        private static (bool HasValue, bool) GetLine1HasValue(OvPasOverviewPageViewModel? p)
        {
            OvPasOverviewPageViewModel? pCopy = p;
            return pCopy is not null ? (pCopy.Line1HasValue, true) : (default, default);
        }

        private static object GetLine1HasValueBindingSource(OvPasOverviewPageViewModel? p)
        {
            return p;
        }

        /// <summary>
        /// First address line text, paired with true only for a non-null view model.
        /// </summary>
        private static (string Line1Value, bool) GetLine1(OvPasOverviewPageViewModel? p)
        {
            OvPasOverviewPageViewModel? pCopy = p;
            return pCopy is not null ? (pCopy.Line1, true) : (default, default);
        }

        private static object GetLine1BindingSource(OvPasOverviewPageViewModel? p)
        {
            return p;
        }

        /// <summary>
        /// The second line follows the same pattern: (false, false) on null, so the first element
        /// alone cannot tell "no second line" from "no view model".
        /// </summary>
        private static (bool Line2HasValue, bool) GetLine2HasValue(OvPasOverviewPageViewModel? p)
        {
            OvPasOverviewPageViewModel? pCopy = p;
            return pCopy is not null ? (pCopy.Line2HasValue, true) : (default, default);
        }

        private static object GetLine2HasValueBindingSource(OvPasOverviewPageViewModel? p)
        {
            return p;
        }

        private static (string Line2Value, bool) GetLine2(OvPasOverviewPageViewModel? p)
        {
            OvPasOverviewPageViewModel? pCopy = p;
            return pCopy is not null ? (pCopy.Line2, true) : (default, default);
        }

        private static object GetLine2BindingSource(OvPasOverviewPageViewModel? p)
        {
            return p;
        }

        /// <summary>
        /// Command for editing the name; ActionEditName is read here and can be written through
        /// SetEditNameAction below.
        /// </summary>
        private static (ICommand ActionValue, bool) GetEditNameAction(OvPasOverviewPageViewModel? p)
        {
            OvPasOverviewPageViewModel? pCopy = p;
            return pCopy is not null ? (pCopy.ActionEditName, true) : (default, default);
        }

        /// <summary>
        /// Writes ActionEditName on a present view model and ignores a null one without error.
        /// </summary>
        private static void SetEditNameAction(OvPasOverviewPageViewModel? p, ICommand value)
        {
            OvPasOverviewPageViewModel? pCopy = p;
            if (pCopy is not null)
            {
                pCopy.ActionEditName = value;
            }
        }

        private static object GetEditNameActionBindingSource(OvPasOverviewPageViewModel? p)
        {
            return p;
        }

        /// <summary>
        /// Returns the icon source string for the add/edit control; a null view model yields (null,
        /// false).
        /// </summary>
        private static (string AddEditTextIconSource, bool) GetAddEditTextIconSource(OvPasOverviewPageViewModel? p)
        {
            OvPasOverviewPageViewModel? pCopy = p;
            return pCopy is not null ? (pCopy.AddEditTextIconSource, true) : (default, default);
        }

        private static object GetAddEditTextIconSourceBindingSource(OvPasOverviewPageViewModel? p)
        {
            return p;
        }

        private static (string AddEditIconTextValue, bool) GetAddEditIconText(OvPasOverviewPageViewModel? p)
        {
            OvPasOverviewPageViewModel? pCopy = p;
            return pCopy is not null ? (pCopy.AddEditIconText, true) : (default, default);
        }

        private static object GetAddEditIconTextBindingSource(OvPasOverviewPageViewModel? p)
        {
            return p;
        }

        /// <summary>
        /// Accessibility label for the same icon text, read-only, with the usual (default, false)
        /// on null.
        /// </summary>
        private static (string AddEditIconTextAccessibilityLabelValue, bool) GetAddEditIconTextAccessibilityLabel(OvPasOverviewPageViewModel? p)
        {
            OvPasOverviewPageViewModel? pCopy = p;
            return pCopy is not null ? (pCopy.AddEditIconTextAccessibilityLabel, true) : (default, default);
        }

        private static object GetAddEditIconTextAccessibilityLabelBindingSource(OvPasOverviewPageViewModel? p)
        {
            return p;
        }

        /// <summary>
        /// Reads ActionEditRechargeBalance, the same property that
        /// GetBalanceEditRechargeBalanceAction reads further down, so both return the same command
        /// for the same view model.
        /// </summary>
        private static (ICommand ActionValue, bool) GetEditRechargeBalanceAction(OvPasOverviewPageViewModel? p)
        {
            OvPasOverviewPageViewModel? pCopy = p;
            return pCopy is not null ? (pCopy.ActionEditRechargeBalance, true) : (default, default);
        }

        /// <summary>
        /// Writes ActionEditRechargeBalance; SetBalanceEditRechargeBalanceAction assigns the very
        /// same property, so whichever setter runs last decides the stored command.
        /// </summary>
        private static void SetEditRechargeBalanceAction(OvPasOverviewPageViewModel? p, ICommand value)
        {
            OvPasOverviewPageViewModel? pCopy = p;
            if (pCopy is not null)
            {
                pCopy.ActionEditRechargeBalance = value;
            }
        }

        private static object GetEditRechargeBalanceActionBindingSource(OvPasOverviewPageViewModel? p)
        {
            return p;
        }

        /// <summary>
        /// Price text for the pass; unlike most text here it also has a setter, so it can be
        /// written back into the view model.
        /// </summary>
        private static (string OvPasPriceTextValue, bool) GetOvPasPriceText(OvPasOverviewPageViewModel? p)
        {
            OvPasOverviewPageViewModel? pCopy = p;
            return pCopy is not null ? (pCopy.OvPasPriceText, true) : (default, default);
        }

        /// <summary>
        /// Stores the given price text on a non-null view model; nothing happens for null.
        /// </summary>
        private static void SetOvPasPriceText(OvPasOverviewPageViewModel? p, string value)
        {
            OvPasOverviewPageViewModel? pCopy = p;
            if (pCopy is not null)
            {
                pCopy.OvPasPriceText = value;
            }
        }

        private static object GetOvPasPriceTextBindingSource(OvPasOverviewPageViewModel? p)
        {
            return p;
        }

        /// <summary>
        /// Enabled state for ordering with balance; a null view model gives (false, false).
        /// </summary>
        private static (bool IsOrderOVpasWithBalanceEnabled, bool) GetIsOrderOVpasWithBalanceEnabled(OvPasOverviewPageViewModel? p)
        {
            OvPasOverviewPageViewModel? pCopy = p;
            return pCopy is not null ? (pCopy.IsOrderOVpasWithBalanceEnabled, true) : (default, default);
        }

        private static object GetIsOrderOVpasWithBalanceEnabledBindingSource(OvPasOverviewPageViewModel? p)
        {
            return p;
        }

        /// <summary>
        /// A second read of ActionEditRechargeBalance under a Balance-prefixed name; pointing it at
        /// another property would make it differ from GetEditRechargeBalanceAction.
        /// </summary>
        private static (ICommand ActionValue, bool) GetBalanceEditRechargeBalanceAction(OvPasOverviewPageViewModel? p)
        {
            OvPasOverviewPageViewModel? pCopy = p;
            return pCopy is not null ? (pCopy.ActionEditRechargeBalance, true) : (default, default);
        }

        /// <summary>
        /// Assigns ActionEditRechargeBalance exactly as SetEditRechargeBalanceAction does.
        /// </summary>
        private static void SetBalanceEditRechargeBalanceAction(OvPasOverviewPageViewModel? p, ICommand value)
        {
            OvPasOverviewPageViewModel? pCopy = p;
            if (pCopy is not null)
            {
                pCopy.ActionEditRechargeBalance = value;
            }
        }

        private static object GetBalanceEditRechargeBalanceActionBindingSource(OvPasOverviewPageViewModel? p)
        {
            return p;
        }

        /// <summary>
        /// Reads IsOrderOVpasWithBalanceEnabled, the same property as
        /// GetIsOrderOVpasWithBalanceEnabled, so for the same view model both report the same
        /// value.
        /// </summary>
        private static (bool IsOrderOVpasWithBalanceEnabled, bool) GetBalanceIsOrderOVpasWithBalanceEnabled(OvPasOverviewPageViewModel? p)
        {
            OvPasOverviewPageViewModel? pCopy = p;
            return pCopy is not null ? (pCopy.IsOrderOVpasWithBalanceEnabled, true) : (default, default);
        }

        private static object GetBalanceIsOrderOVpasWithBalanceEnabledBindingSource(OvPasOverviewPageViewModel? p)
        {
            return p;
        }

        /// <summary>
        /// Returns the recharge amount as a Money value; on a null view model the first element is
        /// default(Money) and the flag is false.
        /// </summary>
        private static (Money BalanceRechargeAmountValue, bool) GetBalanceRechargeAmount(OvPasOverviewPageViewModel? p)
        {
            OvPasOverviewPageViewModel? pCopy = p;
            return pCopy is not null ? (pCopy.BalanceRechargeAmount, true) : (default, default);
        }

        /// <summary>
        /// Writes the recharge amount back; it is the only Money-typed setter in this class, since
        /// TotalAmount has none here.
        /// </summary>
        private static void SetBalanceRechargeAmount(OvPasOverviewPageViewModel? p, Money value)
        {
            OvPasOverviewPageViewModel? pCopy = p;
            if (pCopy is not null)
            {
                pCopy.BalanceRechargeAmount = value;
            }
        }

        private static object GetBalanceRechargeAmountBindingSource(OvPasOverviewPageViewModel? p)
        {
            return p;
        }

        /// <summary>
        /// Nothing in this class links TotalAmount to BalanceRechargeAmount, so any update after
        /// SetBalanceRechargeAmount has to come from the view model itself.
        /// </summary>
        private static (Money TotalAmountValue, bool) GetTotalAmount(OvPasOverviewPageViewModel? p)
        {
            OvPasOverviewPageViewModel? pCopy = p;
            return pCopy is not null ? (pCopy.TotalAmount, true) : (default, default);
        }

        private static object GetTotalAmountBindingSource(OvPasOverviewPageViewModel? p)
        {
            return p;
        }

        /// <summary>
        /// Label for the pay button, read-only, and (null, false) when the view model is missing.
        /// </summary>
        private static (string PayButtonTextValue, bool) GetPayButtonText(OvPasOverviewPageViewModel? p)
        {
            OvPasOverviewPageViewModel? pCopy = p;
            return pCopy is not null ? (pCopy.PayButtonText, true) : (default, default);
        }

        private static object GetPayButtonTextBindingSource(OvPasOverviewPageViewModel? p)
        {
            return p;
        }

        /// <summary>
        /// Command that runs the payment; a null view model makes the getter return (null, false).
        /// </summary>
        private static (ICommand ActionValue, bool) GetOvPasPayAction(OvPasOverviewPageViewModel? p)
        {
            OvPasOverviewPageViewModel? pCopy = p;
            return pCopy is not null ? (pCopy.ActionOvPasPay, true) : (default, default);
        }

        /// <summary>
        /// Replaces ActionOvPasPay on a present view model; a null view model leaves everything
        /// unchanged.
        /// </summary>
        private static void SetOvPasPayAction(OvPasOverviewPageViewModel? p, ICommand value)
        {
            OvPasOverviewPageViewModel? pCopy = p;
            if (pCopy is not null)
            {
                pCopy.ActionOvPasPay = value;
            }
        }

        private static object GetOvPasPayActionBindingSource(OvPasOverviewPageViewModel? p)
        {
            return p;
        }

        /// <summary>
        /// Unlike the other commands, this one is typed as BrowserCommand rather than ICommand, and
        /// this class has no setter for it.
        /// </summary>
        private static (BrowserCommand TermsOfUseCommandValue, bool) GetTermsOfUseCommand(OvPasOverviewPageViewModel? p)
        {
            OvPasOverviewPageViewModel? pCopy = p;
            return pCopy is not null ? (pCopy.TermsOfUseCommand, true) : (default, default);
        }

        /// <summary>
        /// Like the other source methods, returns the view model as object with no wrapping.
        /// </summary>
        private static object GetTermsOfUseCommandBindingSource(OvPasOverviewPageViewModel? p)
        {
            return p;
        }
    }
}
