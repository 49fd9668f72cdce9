/*
 * Runs Program.Main with argument "20" and expects exit code 0.
 */
using Xunit;

public class StartTests
{
    [Fact]
    public void ARoundRunsToItsEnd() => Assert.Equal(0, Program.Main(new[] { "20" }));
}
