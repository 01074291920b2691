using System;

internal sealed partial class BlockCache
{
    private sealed partial class CacheEntry
    {
        // Keeps a copy of buffer[offset .. offset + count) and whether it is the whole of the data.
        public void SetData(byte[] buffer, int offset, int count, bool complete2)
        {
            byte[] copy = new byte[count];
            Buffer.BlockCopy(buffer, offset, copy, 0, count);
            data = copy;
            complete = complete2;
        }
    }
}
