/*
 * Checks that the IBAN entry view model accepts an entry only when its length, form and check
 * digits hold, and that it sets an error message exactly when it rejects one.
 */
using Galrivan.ObbeZo.App.Implementation.ViewModels.Controls;
using Xunit;

namespace Galrivan.ObbeZo.App.Tests.Implementation;

public class IbanEntryTests
{
    /// <summary>
    /// Spaces and lower case are accepted; changed check digits, one missing digit, or a letter in
    /// the digit part each make the entry fail.
    /// </summary>
    [Theory]
    [InlineData("91 abna 0417 1643 00", true)]
    [InlineData("92ABNA0417164300", false)]
    [InlineData("91ABNA041716430", false)]
    [InlineData("91AB1A0417164300", false)]
    public void ValidatesDutchIbanByLengthFormAndChecksum(string entered, bool valid)
    {
        var entry = new IbanEntryViewModel { Iban = entered };

        Assert.Equal(valid, entry.Validate());
        Assert.Equal(valid, entry.ErrorMessage == null);
    }
}
