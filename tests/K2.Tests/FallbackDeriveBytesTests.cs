/*
 * Checks that FallbackDeriveBytes gives the same 40 bytes whether asked once for 40 or twice for
 * 20, given the same password, short salt and third argument of 10.
 */
using Xunit;

public class FallbackDeriveBytesTests
{
    [Fact]
    public void Fallback_ContinuesItsStreamFromOneCallToTheNext()
    {
        byte[] password = { 1, 2, 3 };
        byte[] shortSalt = { 4, 5, 6 };
        byte[] whole = new FallbackDeriveBytes(password, shortSalt, 10).GetBytes(40);

        var deriver = new FallbackDeriveBytes(password, shortSalt, 10);
        byte[] first = deriver.GetBytes(20);
        byte[] second = deriver.GetBytes(20);

        Assert.Equal(whole, System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Concat(first, second)));
    }
}
