/*
 * Builds fixed option lists for radio-button groups: one for the kind of device a card is
 * personalized onto, and one for the reason a token is ended. Each option pairs an enum member
 * name as its value with a localized label and an accessibility label from TokenHelper. Device
 * options also carry an image file. Each getter read builds a new list of new view models.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Galrivan.ObbeZo.App.Content;
using Galrivan.ObbeZo.App.Implementation.Api;
using Galrivan.ObbeZo.App.Implementation.ViewModels.Controls;

namespace Galrivan.ObbeZo.App.Implementation.Helpers
{
    [ExcludeFromCodeCoverage]
    public static class RadioButtonStaticDataHelper
    {
        /// <summary>
        /// Three options in a fixed order: plastic card, phone, watch. Because each read creates
        /// new view models, selection state set on one returned list does not appear in the next
        /// read.
        /// </summary>
        public static ICollection<RadioButtonViewModel> MediumTypes
        {
            get
            {
                return new List<RadioButtonViewModel>
                {
                    new RadioButtonViewModel
                    {
                        // Value holds the enum member name, such as "PlasticCard", so mapping a
                        // selection back to PersonalizedType means parsing this string. Renaming
                        // an enum member changes the value that is stored.
                        Value = PersonalizedType.PlasticCard.ToString(),
                        LabelText = AppResources.CardPersonalization_PhysicalCard,
                        LabelAccessibilityText = TokenHelper.DeterminePersonalizedMediumTypeText(PersonalizedType.PlasticCard, true),
                        ImageSource = "bankcard_outline_regular.png"
                    },
                    new RadioButtonViewModel
                    {
                        Value = PersonalizedType.Phone.ToString(),
                        LabelText = AppResources.CardPersonalization_Smartphone,
                        LabelAccessibilityText = TokenHelper.DeterminePersonalizedMediumTypeText(PersonalizedType.Phone, true),
                        ImageSource = "phone_outline_regular.png"
                    },
                    new RadioButtonViewModel
                    {
                        Value = PersonalizedType.Watch.ToString(),
                        LabelText = AppResources.CardPersonalization_Smartwatch,
                        LabelAccessibilityText = TokenHelper.DeterminePersonalizedMediumTypeText(PersonalizedType.Watch, true),
                        ImageSource = "watch_outline_regular.png"
                    },
                };
            }
        }

        /// <summary>
        /// Holds only one option, Damaged, so the group offers a single reason. Unlike the device
        /// options, it sets no ImageSource.
        /// </summary>
        public static ICollection<RadioButtonViewModel> EndCardReasons
        {
            get
            {
                return new List<RadioButtonViewModel>
                {
                    new RadioButtonViewModel
                    {
                        Value = EndTokenReason.Damaged.ToString(),
                        LabelText = AppResources.EndTokenReason_Damaged,
                        LabelAccessibilityText = TokenHelper.DetermineEndTokenServiceOrderReasonText(EndTokenReason.Damaged, true),
                    }
                };
            }
        }
    }
}
