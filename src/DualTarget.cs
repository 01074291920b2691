// An RSA key for BufferLayout: the modulus and the exponent.
internal sealed class DualTarget
{
    private readonly Block first;
    private readonly Block second;

    public DualTarget(Block modulus, Block exponent)
    {
        first = modulus;
        second = exponent;
    }

    public Block GetFirst()
    {
        return first;
    }

    public Block GetSecond()
    {
        return second;
    }
}
