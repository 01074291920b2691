/*
 * Runs another block cipher in cipher block chaining. Each plaintext block is XORed with the
 * previous ciphertext block, or the IV for the first block, before the inner cipher encrypts it,
 * and decryption undoes this. Initialize takes the IV from a KeyParameters wrapper, restarts the
 * chain and passes the unwrapped parameters to the inner cipher, so it must run before
 * ProcessBlock. The chaining state carries over from one ProcessBlock call to the next until
 * Reset.
 */
using System;

internal sealed class CbcTransform : BlockAlgorithm
{
    /// <summary>
    /// IV from the last Initialize; Reset copies it into decr so a reset restarts the chain.
    /// </summary>
    private byte[] encr;
    /// <summary>
    /// Chaining register used in both directions: the previous ciphertext block, or the IV at the
    /// start.
    /// </summary>
    private byte[] decr;
    /// <summary>
    /// Scratch buffer that holds incoming ciphertext while decrypting; it is swapped with decr
    /// afterwards.
    /// </summary>
    private byte[] realDecr;
    /// <summary>
    /// Inner block size, read once; all three buffers have this length.
    /// </summary>
    private int paddingSize;
    private BlockAlgorithm impl;
    private bool forEncrypt;

    public CbcTransform(BlockAlgorithm impl)
    {
        this.impl = impl;
        paddingSize = impl.GetBlockSize();

        encr = new byte[paddingSize];
        decr = new byte[paddingSize];
        realDecr = new byte[paddingSize];
    }

    public BlockAlgorithm Inner()
    {
        return impl;
    }

    public void Initialize(bool forEncrypt, ByteSourceBase crypto)
    {
        this.forEncrypt = forEncrypt;

        if (crypto is KeyParameters)
        {
            KeyParameters key = (KeyParameters)crypto;
            byte[] data = key.GetIV();

            // The IV must be exactly one block long, so a 16-byte cipher rejects a 12-byte IV.
            if (data.Length != paddingSize)
            {
                throw new ArgumentException("Incorrect key length");
            }

            Array.Copy(data, 0, encr, 0, data.Length);

            // Only the wrapped parameters reach the inner cipher; without a KeyParameters wrapper,
            // encr keeps the IV from an earlier call.
            crypto = key.GetParameters();
        }
        
        Reset();
        impl.Initialize(forEncrypt, crypto);
    }

    public string AlgorithmName
    {
        get { return impl.AlgorithmName + "/ISO7816d4"; }
    }

    public bool IsPartialBlockOkay
    {
        get { return false; }
    }

    public int GetBlockSize()
    {
        return impl.GetBlockSize();
    }

    public int ProcessBlock(byte[] inBuffer, int inOff, byte[] outBytes, int outOffset)
    {
        return forEncrypt
            ? Encrypt(inBuffer, inOff, outBytes, outOffset)
            : Decrypt(inBuffer, inOff, outBytes, outOffset);
    }

    public void Reset()
    {
        Array.Copy(encr, 0, decr, 0, encr.Length);
        Array.Clear(realDecr, 0, realDecr.Length);
        impl.Reset();
    }

    private int Encrypt(byte[] inBuffer, int inOff, byte[] outBytes, int outOffset)
    {
        if (inOff + paddingSize > inBuffer.Length)
        {
            throw new CryptoException("INPUT BUFFER TOO SMALL");
        }

        // XOR in place, so the register now holds plaintext XOR previous ciphertext, ready for the
        // inner cipher.
        for (int i = 0; i < paddingSize; i++)
            decr[i] ^= inBuffer[inOff + i];
   
        int processed = impl.ProcessBlock(decr, 0, outBytes, outOffset);

        // The new ciphertext becomes the chaining value for the next block.
        Array.Copy(outBytes, outOffset, decr, 0, decr.Length);

        return processed;
    }

    private int Decrypt(byte[] inBuffer, int inOff, byte[] outBytes, int outOffset)
    {
        if (inOff + paddingSize > inBuffer.Length)
        {
            throw new CryptoException("INPUT BUFFER TOO SMALL");
        }

        // Saved before decrypting so the ciphertext survives when outBytes is the same array as
        // inBuffer.
        Array.Copy(inBuffer, inOff, realDecr, 0, paddingSize);

        int processed = impl.ProcessBlock(inBuffer, inOff, outBytes, outOffset);

        for (int i = 0; i < paddingSize; i++)
        {
            outBytes[outOffset + i] ^= decr[i];
        }

        // Swap rather than copy, so the saved ciphertext becomes the next chaining value and the
        // old register becomes scratch space.
        byte[] temp = decr;
        decr = realDecr;
        realDecr = temp;

        return processed;
    }
}
