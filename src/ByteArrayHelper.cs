using System;

internal static class ByteArrayHelper
{
    // The raw bytes of an array of primitives.
    public static byte[] ToByteArray(Array array)
    {
        byte[] bytes = new byte[Buffer.ByteLength(array)];
        Buffer.BlockCopy(array, 0, bytes, 0, bytes.Length);
        return bytes;
    }
}
