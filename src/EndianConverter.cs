/*
 * Both readers assemble the raw bits through LittleEndian.ReadUInt32 and split them into sign,
 * biased exponent and stored mantissa. FromBits then rebuilds the value arithmetically from these
 * fields and the format's all-ones exponent, mantissa width and bias.
 */
using System;

// Floating-point numbers from their IEEE 754 bits stored little-endian, computed without relying on memory layout.
internal static class EndianConverter
{
    public static float ReadSingle(byte[] buffer, int offset)
    {
        uint bits = LittleEndian.ReadUInt32(buffer, offset);
        return (float)FromBits((bits >> 31) != 0, (int)((bits >> 23) & 0xFF), bits & 0x7FFFFF, 255, 23, 127);
    }

    public static double ReadDouble(byte[] buffer, int offset)
    {
        ulong bits = LittleEndian.ReadUInt32(buffer, offset) | ((ulong)LittleEndian.ReadUInt32(buffer, offset + 4) << 32);
        return FromBits((bits >> 63) != 0, (int)((bits >> 52) & 0x7FF), bits & 0xFFFFFFFFFFFFFUL, 2047, 52, 1023);
    }

    private static double FromBits(bool negative, int exponent, ulong mantissa, int maxExponent, int mantissaBits, int bias)
    {
        double value;
        if (exponent == maxExponent)
        {
            value = mantissa != 0 ? double.NaN : double.PositiveInfinity;
        }
        else if (exponent == 0)
        {
            // A zero exponent is subnormal, with no implicit leading 1, so a single mantissa of 1
            // gives 2^-149.
            value = mantissa * Math.Pow(2, 1 - bias - mantissaBits);
        }
        else
        {
            // Restores the implicit leading 1, so a single 1.0 (exponent 127, mantissa 0) gives
            // 2^23 × 2^-23 = 1.
            value = (mantissa | (1UL << mantissaBits)) * Math.Pow(2, exponent - bias - mantissaBits);
        }
        return negative ? -value : value;
    }
}
