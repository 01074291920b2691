// Pads the last block of a message and finds the padding again (PaddedBlockCipher).
internal abstract class PaddingBase
{
    public abstract void Reset();

    // Pads block[offset ..] to the end; returns the count of bytes added.
    public abstract int Pad(byte[] block, int offset);

    // Returns the count of padding bytes at the end of block.
    public abstract int Unpad(byte[] block);
}
