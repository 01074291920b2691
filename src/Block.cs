using System;
using System.Numerics;

// A big integer (BufferLayout's RSA arithmetic).
internal sealed class Block
{
    private readonly BigInteger value;

    private Block(BigInteger value)
    {
        this.value = value;
    }

    // sign (-1, 0, 1) and magnitude, unsigned big-endian in data[offset .. offset + count).
    public Block(int sign, byte[] data, int offset, int count)
    {
        byte[] little = new byte[count + 1];
        for (int i = 0; i < count; i++)
        {
            little[i] = data[offset + count - 1 - i];
        }
        BigInteger magnitude = new BigInteger(little);
        value = sign < 0 ? -magnitude : sign == 0 ? BigInteger.Zero : magnitude;
    }

    // Length in bits of the magnitude.
    public int GetLength()
    {
        byte[] little = BigInteger.Abs(value).ToByteArray();
        int top = little.Length - 1;
        while (top > 0 && little[top] == 0)
        {
            top--;
        }
        int bits = top * 8;
        for (int b = little[top]; b != 0; b >>= 1)
        {
            bits++;
        }
        return bits;
    }

    // Writes the magnitude unsigned big-endian, (GetLength() + 7) / 8 bytes, at buffer[offset].
    public void Apply(byte[] buffer, int offset)
    {
        byte[] little = BigInteger.Abs(value).ToByteArray();
        int count = (GetLength() + 7) / 8;
        for (int i = 0; i < count; i++)
        {
            buffer[offset + i] = little[count - 1 - i];
        }
    }

    // this ^ exponent mod modulus.
    public Block Apply(Block exponent, Block modulus)
    {
        return new Block(BigInteger.ModPow(value, exponent.value, modulus.value));
    }
}
