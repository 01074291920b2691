// PKCS#7: n bytes of value n.
internal sealed class Pkcs7Padding : PaddingBase
{
    public override void Reset()
    {
        // PKCS#7 keeps nothing from one message to the next.
    }

    public override int Pad(byte[] block, int offset)
    {
        // With a 16-byte block and offset 10, count is 6, and the last six bytes each become 6.
        byte count = (byte)(block.Length - offset);
        for (int i = offset; i < block.Length; i++)
        {
            block[i] = count;
        }
        return count;
    }

    public override int Unpad(byte[] block)
    {
        int count = block[block.Length - 1];
        // The last byte gives the padding length; zero, or more than the block holds, means the
        // block is not padded.
        if (count < 1 || count > block.Length)
        {
            throw new CryptoException("pad block corrupted");
        }
        // Each of those last count bytes must equal count.
        for (int i = block.Length - count; i < block.Length; i++)
        {
            if (block[i] != count)
            {
                throw new CryptoException("pad block corrupted");
            }
        }
        return count;
    }
}
