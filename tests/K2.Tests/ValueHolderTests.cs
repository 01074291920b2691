/*
 * Checks that a cloned ValueHolder around a struct keeps its own copy, so CopyFrom on the clone
 * leaves the original's value unchanged.
 */
using Xunit;

public class ValueHolderTests
{
    private struct Pair
    {
        public int First;
        public int Second;
    }

    [Fact]
    public void Clone_KeepsItsOwnCopyOfAStruct()
    {
        var original = new ValueHolder(new Pair { First = 1, Second = 2 });
        var clone = original.Clone();

        clone.CopyFrom(new ValueHolder(new Pair { First = 3, Second = 4 }));

        Assert.Equal(1, ((Pair)original.GetValue()).First);
        Assert.Equal(3, ((Pair)clone.BoxedValue).First);
    }
}
