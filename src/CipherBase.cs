using System;
using System.Security.Cryptography;

// RSA encryption with PKCS#1 v1.5 padding (block type 2), one block at a time through BufferLayout.
internal sealed class CipherBase
{
    private readonly BufferLayout layout = new BufferLayout();

    public CipherBase(DualTarget key)
    {
        layout.Configure(true, key);
    }

    // The RSA input block less the padding's type byte, 8 bytes at least of padding and its end mark.
    public int GetInputBlockSize()
    {
        return layout.LeadCount - 10;
    }

    public int GetOutputBlockSize()
    {
        return layout.TailCount;
    }

    public void EncryptBlock(byte[] input, int inOff, int inLen, byte[] output, int outOff, RandomNumberGenerator random)
    {
        byte[] block = new byte[layout.LeadCount];
        byte[] padding = new byte[block.Length - inLen - 2];
        random.GetNonZeroBytes(padding);
        block[0] = 2;
        Buffer.BlockCopy(padding, 0, block, 1, padding.Length);
        Buffer.BlockCopy(input, inOff, block, block.Length - inLen, inLen);
        layout.WriteBlock(layout.Finish(layout.CreateBlock(block, 0, block.Length)), output, outOff);
    }
}
