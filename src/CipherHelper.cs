/*
 * Converts values into big-endian bytes and encrypts them block by block. EncryptBlocks pads the
 * data to whole input blocks with bytes derived from the data and key, runs an in-place Xxtea pass
 * over the padded buffer, and then has the given cipher encrypt each input block into its own
 * output-block slot. EncryptWithCounter feeds in a counter as the key bytes.
 */
using System;
using System.IO;
using System.Security.Cryptography;

internal static class CipherHelper
{
    public static byte[] EncryptWithCounter(object data, ulong counter, CipherBase cipher, RandomNumberGenerator random)
    {
        // The counter is ulong, so it becomes 8 big-endian key bytes.
        return EncryptBlocks(ToBytes(data), ToBytes(counter), cipher, random);
    }

    public static byte[] EncryptBlocks(byte[] data, byte[] key, CipherBase cipher, RandomNumberGenerator random)
    {
        int length = data.Length;
        // Empty data is rejected with ArgumentException.
        if (length == 0)
        {
            throw new ArgumentException();
        }

        int inputBlockSize = cipher.GetInputBlockSize();
        int outputBlockSize = cipher.GetOutputBlockSize();
        int remainder = length % inputBlockSize;
        // Blocks rounded up: with 16-byte input blocks, 20 bytes give remainder 4 and blockCount
        // 2.
        int blockCount = (length + (inputBlockSize - 1)) / inputBlockSize;

        byte[] padded;
        if (remainder == 0)
        {
            // Whole blocks are copied so the in-place Xxtea pass below works on a separate buffer,
            // not the caller's array.
            padded = new byte[length];
            Buffer.BlockCopy(data, 0, padded, 0, length);
        }
        else
        {
            // Padding is one input block derived from the data and key; a remainder under 8 uses
            // 200 iterations, otherwise 1.
            byte[] filler = new FallbackDeriveBytes(data, key, GetIterationCount(remainder)).GetBytes(inputBlockSize);
            if (blockCount == 1)
            {
                padded = filler;
            }
            else
            {
                padded = new byte[inputBlockSize * blockCount];
                // The filler fills the last block slot, and the data copied next overwrites its
                // front. With 16-byte blocks and 20 bytes of data, bytes 20 to 31 come from filler
                // bytes 4 to 15.
                Buffer.BlockCopy(filler, 0, padded, inputBlockSize * (blockCount - 1), inputBlockSize);
            }
            Buffer.BlockCopy(data, 0, padded, 0, data.Length);
        }

        // The length is rounded down to a multiple of 4, so a 30-byte buffer has 28 bytes
        // processed.
        XxteaCipher.Encrypt(padded, 0, padded.Length / 4 * 4, key);

        // The output has one output block per input block, so its size may differ from the padded
        // input.
        byte[] result = new byte[cipher.GetOutputBlockSize() * blockCount];
        for (int block = 0; block < blockCount; block++)
        {
            cipher.EncryptBlock(padded, inputBlockSize * block, inputBlockSize, result, outputBlockSize * block, random);
        }
        return result;
    }

    private static int GetIterationCount(int remainder)
    {
        return remainder < 8 ? 200 : 1;
    }

    public static byte[] ToBytes(object value)
    {
        // Each integer is written big-endian at its natural width. A byte[] is returned as the
        // same array, and other arrays are flattened element by element. Null or any other type
        // throws InvalidOperationException.
        if (value is sbyte)
            return new byte[] { (byte)(sbyte)value };
        if (value is byte)
            return new byte[] { (byte)value };
        if (value is int)
            return Int32ToBytes((int)value);
        if (value is uint)
            return ToBytes((uint)value);
        if (value is long)
            return ToBytes((long)value);
        if (value is ulong)
            return ToBytes((ulong)value);

        byte[] bytes = value as byte[];
        if (bytes != null)
            return bytes;

        Array array = value as Array;
        if (array != null)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                foreach (object item in array)
                {
                    byte[] itemBytes = ToBytes(item);
                    stream.Write(itemBytes, 0, itemBytes.Length);
                }
                return stream.ToArray();
            }
        }

        throw new InvalidOperationException();
    }

    private static byte[] Int32ToBytes(int value)
    {
        byte[] bytes = new byte[4];
        for (int i = 0; i < 4; i++)
            bytes[3 - i] = (byte)(value >> (8 * i));
        return bytes;
    }

    private static byte[] ToBytes(uint value)
    {
        byte[] bytes = new byte[4];
        for (int i = 0; i < 4; i++)
            bytes[3 - i] = (byte)(value >> (8 * i));
        return bytes;
    }

    private static byte[] ToBytes(long value)
    {
        byte[] bytes = new byte[8];
        for (int i = 0; i < 8; i++)
            bytes[7 - i] = (byte)(value >> (8 * i));
        return bytes;
    }

    private static byte[] ToBytes(ulong value)
    {
        byte[] bytes = new byte[8];
        for (int i = 0; i < 8; i++)
            bytes[7 - i] = (byte)(value >> (8 * i));
        return bytes;
    }
}
