using System;

internal static class FloatSwapFlags
{
    // Whether a float's bytes lie in memory as those of the int with its bits (reversing them then swaps it).
    public static readonly bool FloatBytesMatchInt = BitConverter.ToInt32(BitConverter.GetBytes(1f), 0) == 0x3F800000;
}
