internal sealed class FnvHash
{
    /// <param name="data">string data</param>
    internal static uint ComputeFnvHash(string data)
    {
        uint hash = 0;

        if (data != null)
        {
            hash = 0x811c9dc5; // FNV_offset_basis

            // foreach character of the data
            for (int i = 0; i < data.Length; ++i)
            {
                // bitwise XOR the character value with the current hash value
                // multiply the current hash value by the FNV_prime
                hash = (data[i] ^ hash) * 0x01000193; // FNV_prime
            }
        }

        return hash;
    }
}
