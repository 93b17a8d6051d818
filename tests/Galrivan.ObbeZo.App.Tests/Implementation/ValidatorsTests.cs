/*
 * Unit checks on the app's custom validators. The birth validator's message must come from the app
 * resources. The phone validator must judge the whole text, not a run of digits inside it. Both
 * tag validators must reject commas and extra leading characters.
 */
using Galrivan.ObbeZo.App.Content;
using Galrivan.ObbeZo.App.Implementation.Validators;
using Xunit;

namespace Galrivan.ObbeZo.App.Tests.Implementation;

public class ValidatorsTests
{
    [Fact]
    public void TheBirthValidatorTellsOfTheBirthDate()
    {
        Assert.Equal(AppResources.Wizard_CardDetails_AccountData_InvalidBirthDate, ObbeZoCustomValidators.CreateBirthValidator().MessageFormat);
    }

    [Theory]
    [InlineData("06-12345678", true)]
    [InlineData("020-123-4567", true)]
    [InlineData("+31 612345678", true)]
    [InlineData("abc123456def", false)]
    public void APhoneNumberIsCheckedAsAWhole(string text, bool valid)
    {
        // The last row holds a run of digits but starts and ends with letters, so it must fail as
        // a whole.
        Assert.Equal(valid, ObbeZoCustomValidators.CreatePhoneValidator().IsValid(text));
    }

    /// <summary>
    /// Each row feeds both tag validators. Because the pair is compared at once, a row passes only
    /// when both results match the expected value.
    /// </summary>
    [Theory]
    [InlineData("ACDEFGH", "K7M3", true)]
    [InlineData("ACD,FGH", "K7,3", false)]
    [InlineData("XXACDEFGH", "XXK7M3", false)]
    public void ATagHoldsOnlyItsOwnCharacters(string minimalTag, string cardTag, bool valid)
    {
        Assert.Equal((valid, valid), (ObbeZoCustomValidators.CreateMinimalTagFormatValidator().IsValid(minimalTag), ObbeZoCustomValidators.CreateCardTagFormatValidator().IsValid(cardTag)));
    }
}
