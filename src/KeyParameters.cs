// An initialisation vector together with the parameters it goes with (CbcTransform takes the IV, passes the rest on).
internal sealed class KeyParameters : ByteSourceBase
{
    private readonly ByteSourceBase parameters;
    private readonly byte[] iv;

    public KeyParameters(ByteSourceBase parameters, byte[] iv)
    {
        this.parameters = parameters;
        this.iv = (byte[])iv.Clone();
    }

    public byte[] GetIV()
    {
        return (byte[])iv.Clone();
    }

    public ByteSourceBase GetParameters()
    {
        return parameters;
    }
}
