// A buffered cipher: takes input of any length, hands out whole blocks, and finishes the last one.
internal abstract class TransformBase2
{
    protected static readonly byte[] EmptyBytes = new byte[0];

    public abstract string AlgorithmName { get; }

    public abstract void Configure(bool forEncryption, ByteSourceBase parameters);

    public abstract int GetBlockSize();

    public abstract int GetFullBlockLength(int length);

    public abstract int GetOutputSize(int length);

    public abstract byte[] Transform(byte[] input, int inOff, int length);

    public abstract int TransformBlocks(byte[] input, int inOff, int length, byte[] output, int outOff);

    public abstract byte[] TransformFinal();

    public abstract byte[] TransformFinal(byte[] input, int inOff, int length);

    public abstract int CopyFinalBlock(byte[] output, int outOff);

    public abstract void Reset();
}
