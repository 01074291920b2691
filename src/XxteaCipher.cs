// XXTEA (corrected block TEA) over little-endian 32-bit words; the key is read as four words, missing bytes 0.
internal static class XxteaCipher
{
    private const uint Delta = 0x9E3779B9;

    public static void Encrypt(byte[] data, int offset, int length, byte[] key)
    {
        int n = length / 4;
        if (n < 2)
        {
            return;
        }
        uint[] v = new uint[n];
        for (int i = 0; i < n; i++)
        {
            v[i] = LittleEndian.ReadUInt32(data, offset + 4 * i);
        }
        byte[] keyBytes = new byte[16];
        System.Array.Copy(key, keyBytes, System.Math.Min(key.Length, 16));
        uint[] k = new uint[4];
        for (int i = 0; i < 4; i++)
        {
            k[i] = LittleEndian.ReadUInt32(keyBytes, 4 * i);
        }
        uint sum = 0;
        uint z = v[n - 1];
        for (int rounds = 6 + 52 / n; rounds > 0; rounds--)
        {
            sum += Delta;
            uint e = (sum >> 2) & 3;
            for (int p = 0; p < n; p++)
            {
                uint y = v[(p + 1) % n];
                v[p] += (((z >> 5) ^ (y << 2)) + ((y >> 3) ^ (z << 4))) ^ ((sum ^ y) + (k[(p & 3) ^ e] ^ z));
                z = v[p];
            }
        }
        for (int i = 0; i < n; i++)
        {
            LittleEndian.WriteUInt32(v[i], data, offset + 4 * i);
        }
    }
}
