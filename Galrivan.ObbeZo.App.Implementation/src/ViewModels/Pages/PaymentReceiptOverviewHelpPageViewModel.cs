/*
 * Serves the texts for the payment receipt help page. Each static property reads a localized
 * string from AppResources each time it is read. ActionFinish is the only instance member, and the
 * constructor leaves it unset, so whatever assigns it decides what the finish option does.
 */
using System.Windows.Input;
using Galrivan.ObbeZo.App.Content;

namespace Galrivan.ObbeZo.App.Implementation.ViewModels.Pages;
using Galrivan.ObbeZo.App.Implementation.Services;

public class PaymentReceiptOverviewHelpPageViewModel : BasePageViewModel
{
    public static string Introduction
    {
        get => AppResources.PaymentReceiptOverviewHelpPage_Introduction;
    }
    
    public static string PlusSignExplanationTitle
    {
        get => AppResources.PaymentReceiptOverviewHelpPage_PlusSignExplanation_Title;
    }
    public static string PlusSignExplanationBulletOne
    {
        get => AppResources.PaymentReceiptOverviewHelpPage_PlusSignExplanation_BulletOne;
    }
    public static string PlusSignExplanationBulletTwo
    {
        get => AppResources.PaymentReceiptOverviewHelpPage_PlusSignExplanation_BulletTwo;
    }
	
    public static string MinusSignExplanationTitle
    {
        get => AppResources.PaymentReceiptOverviewHelpPage_MinusSignExplanation_Title;
    }
	
    public static string MinusSignExplanationBulletOne
    {
        get => AppResources.PaymentReceiptOverviewHelpPage_MinusSignExplanation_BulletOne;
    }
	public static string Finish
    {
        get => AppResources.PaymentReceiptOverviewHelpPage_OptionFinish;
    }
    /// <summary>
    /// Stays null until it is assigned, because nothing in this class sets it.
    /// </summary>
    public ICommand ActionFinish { get; set; }
    
    public PaymentReceiptOverviewHelpPageViewModel(IAnalyticsService analyticsService) : base(analyticsService)
    {
    }
}
