/*
 * Derives key bytes with PBKDF2: each 20-byte block is HMAC-SHA1, keyed by the password, of the
 * salt plus a block number, re-hashed iterations times with every result XOR-ed in. GetBytes hands
 * these blocks out byte by byte and keeps the unread rest of the last block for its next call.
 */
using System;
using System.Security.Cryptography;

// PBKDF2 with HMAC-SHA1 in managed code: FallbackDeriveBytes' stand-by when Rfc2898DeriveBytes refuses
// its arguments (a salt under 8 bytes, for one).
internal sealed class Pbkdf2DeriveBytes : DeriveBytes
{
    private readonly HMACSHA1 hmac;
    private readonly byte[] salt;
    private readonly int iterations;
    /// <summary>
    /// Number of the last block made; Reset sets it back to 0, so the next block is block 1 again.
    /// </summary>
    private uint blockIndex;
    private byte[] block = new byte[0];
    private int used;

    public Pbkdf2DeriveBytes(byte[] password, byte[] salt, int iterations)
    {
        hmac = new HMACSHA1(password);
        this.salt = salt;
        this.iterations = iterations;
    }

    public override byte[] GetBytes(int count)
    {
        byte[] result = new byte[count];
        for (int i = 0; i < count; i++)
        {
            // A call for 30 bytes takes all of block 1 and 10 bytes of block 2; the next call
            // starts at byte 11 of block 2.
            if (used == block.Length)
            {
                block = NextBlock();
                used = 0;
            }
            result[i] = block[used++];
        }
        return result;
    }

    public override void Reset()
    {
        blockIndex = 0;
        block = new byte[0];
        used = 0;
    }

    private byte[] NextBlock()
    {
        blockIndex++;
        byte[] input = new byte[salt.Length + 4];
        Buffer.BlockCopy(salt, 0, input, 0, salt.Length);
        // Appends the block number big-endian, so block 1 adds 00 00 00 01.
        for (int i = 0; i < 4; i++)
        {
            input[salt.Length + i] = (byte)(blockIndex >> (24 - 8 * i));
        }
        byte[] u = hmac.ComputeHash(input);
        byte[] t = (byte[])u.Clone();
        // With iterations of 1 or less the loop does not run and the block is the first hash
        // alone.
        for (int n = 1; n < iterations; n++)
        {
            u = hmac.ComputeHash(u);
            for (int i = 0; i < t.Length; i++)
            {
                t[i] ^= u[i];
            }
        }
        return t;
    }
}
