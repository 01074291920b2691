/*
 * Computes byte counts from the bit length of the target's first element, and writes blocks
 * right-aligned into a field TailCount bytes wide with zero padding in front. Configure must run
 * first, because every other member reads the target or the counts it sets.
 */
using System;

internal sealed class BufferLayout
{
    private DualTarget _target;
    private int _bitLength;

    public int LeadCount { get; private set; }

    public int TailCount { get; private set; }

    public void Configure(bool reversed, DualTarget target)
    {
        _target = target;
        _bitLength = _target.GetFirst().GetLength();
        // For 256 bits the lead and tail counts are 32 and 31; reversed swaps them to 31 and 32.
        LeadCount = ComputeLeadCount(_bitLength, reversed);
        TailCount = ComputeTailCount(_bitLength, reversed);
    }

    private static int ComputeLeadCount(int bits, bool reversed)
    {
        if (!reversed)
        {
            return (bits + 7) / 8;
        }
        return (bits - 1) / 8;
    }

    private static int ComputeTailCount(int bits, bool reversed)
    {
        if (!reversed)
        {
            return (bits - 1) / 8;
        }
        return (bits + 7) / 8;
    }

    public Block CreateBlock(byte[] data, int offset, int count)
    {
        return new Block(1, data, offset, count);
    }

    public int WriteBlock(Block block, byte[] buffer, int offset)
    {
        // A block that needs more than TailCount bytes makes padding negative, and Array.Clear
        // then throws.
        int padding = TailCount - (block.GetLength() + 7) / 8;
        Array.Clear(buffer, offset, padding);
        offset += padding;
        block.Apply(buffer, offset);
        return TailCount;
    }

    public Block Finish(Block block)
    {
        return block.Apply(_target.GetSecond(), _target.GetFirst());
    }
}
