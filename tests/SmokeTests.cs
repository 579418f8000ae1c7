using Xunit;

public class SmokeTests
{
    [Fact]
    public void EnumsLoad() { Assert.Equal("QUAMETO", typeof(QUAMETO.emunType).Namespace); }
}
