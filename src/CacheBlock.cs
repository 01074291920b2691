using System;

// One block of BlockCache: its bytes (SamplingSettings.MaxValue long), key, a value kept with it, and last use.
internal sealed class CacheBlock
{
    public byte[] Data;
    public int Key;
    public int Value;
    public DateTime LastUsed;
}
