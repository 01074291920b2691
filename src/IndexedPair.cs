/// <summary>
/// Plain data holder pairing an integer index with two double values; it has no behavior.
/// </summary>
public sealed class IndexedPair {
    public int Index;
    public double ValueA;
    public double ValueB;
}
