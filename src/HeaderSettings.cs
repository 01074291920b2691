/*
 * Unpacks a 19-byte block from a buffer at a given offset into static fields, splits the flag byte
 * into eight booleans and then refreshes the dependent views.
 */
using System;

public static class HeaderSettings
{
    public static byte leadByte;
    public static byte flags;
    public static byte[] keyMaterial = new byte[16];
    public static byte checksum;

    public static bool OptionFlag1 = true;
    public static bool OptionFlag6 = false;
    public static bool OptionFlag5 = false;
    public static bool OptionFlag4 = false;
    public static bool OptionFlag3 = false;
    public static bool OptionFlag2 = false;
    public static bool OptionFlag7 = false;
    public static bool OptionFlag8 = false;

    public static void ApplyHeader(ref byte[] @byte, int @int)
    {
        // The buffer must hold at least offset + 19 bytes: the lead byte, the flags byte, a
        // 16-byte block and the checksum.
        leadByte = @byte[@int++];
        flags = @byte[@int++];
        Array.Copy(@byte, @int, keyMaterial, 0, 16);
        @int += 16;
        checksum = @byte[@int];

        // Bit 0 maps to OptionFlag1 and so on up to bit 7 for OptionFlag8. For example, flags 5
        // sets OptionFlag1 and OptionFlag3.
        OptionFlag1 = (flags & 1) == 1;
        OptionFlag2 = (flags & 2) == 2;
        OptionFlag3 = (flags & 4) == 4;
        OptionFlag4 = (flags & 8) == 8;
        OptionFlag5 = (flags & 16) == 16;
        OptionFlag6 = (flags & 32) == 32;
        OptionFlag7 = (flags & 64) == 64;
        OptionFlag8 = (flags & 128) == 128;

        // These refreshes run after the flags are assigned, so they read the new values.
        DeviceLink.Context.Tone_Controls.ApplyLevelBands();
        DeviceLink.Context.OutputMixer.RefreshDisplay();
        DeviceLink.Context.RefreshBindings();
    }
}
