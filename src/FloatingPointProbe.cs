using System;

internal static class FloatingPointProbe
{
    // Whether a double's bytes lie in memory as those of the long with its bits (reversing them then swaps it).
    public static readonly bool IsBitLayoutValid = BitConverter.ToInt64(BitConverter.GetBytes(1.0), 0) == 0x3FF0000000000000L;
}
