// Mixing a key word into data; applying the same call twice restores the data.
internal static class BlockCipherOps
{
    // XORs the 4 bytes at buffer[offset] with key, little-endian.
    public static void XorWord(byte[] buffer, int offset, uint key)
    {
        LittleEndian.WriteUInt32(LittleEndian.ReadUInt32(buffer, offset) ^ key, buffer, offset);
    }

    // The same for the last (fewer than 4) bytes of buffer from offset.
    public static void XorTail(byte[] buffer, int offset, uint key)
    {
        for (int i = 0; i < 4 && offset + i < buffer.Length; i++)
        {
            buffer[offset + i] ^= (byte)(key >> (8 * i));
        }
    }
}
