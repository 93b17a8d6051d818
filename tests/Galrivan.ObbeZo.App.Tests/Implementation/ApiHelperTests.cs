/*
 * Checks the retry helper, which calls an operation until a predicate calls its answer final or
 * the attempt limit is reached; a zero delay keeps the tests from waiting between attempts.
 */
using Galrivan.ObbeZo.App.Implementation.Exceptions;
using Galrivan.ObbeZo.App.Implementation.Helpers;
using Xunit;

namespace Galrivan.ObbeZo.App.Tests.Implementation;

public class ApiHelperTests
{
    [Fact]
    public async Task RetriesUntilTheAnswerIsFinal()
    {
        var calls = 0;

        // Calls count 1, 2, 3; the third answer is final, so two of the five allowed attempts are
        // never used.
        var answer = await ApiHelper.RetryApiCallAsync(() => Task.FromResult(++calls), n => n == 3, 5, TimeSpan.Zero);

        Assert.Equal(3, answer);
        Assert.Equal(3, calls);
    }

    [Fact]
    public async Task GivesUpAfterTheLastAttempt()
    {
        var calls = 0;

        await Assert.ThrowsAsync<RetryException>(() =>
            ApiHelper.RetryApiCallAsync(() => Task.FromResult(++calls), _ => false, 4, TimeSpan.Zero));
        // Exactly four calls for a limit of four: the helper gives up without an extra call.
        Assert.Equal(4, calls);
    }
}
