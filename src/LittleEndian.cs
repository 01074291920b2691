/// <summary>
/// Static helpers that write and read a 32-bit unsigned value in little-endian order, least
/// significant byte first, so 0x12345678 is stored as 78 56 34 12 from offset. The private
/// constructor blocks instances.
/// </summary>
sealed class LittleEndian {
    private LittleEndian() { }

    internal static void WriteUInt32(uint value, byte[] buffer, int offset) {
        buffer[offset] = (byte)value;
        buffer[++offset] = (byte)(value >> 8);
        buffer[++offset] = (byte)(value >> 16);
        buffer[++offset] = (byte)(value >> 24);
    }

    internal static uint ReadUInt32(byte[] buffer, int offset) {
        uint low = (uint)(buffer[offset] | (buffer[++offset] << 8));
        uint middle = (uint)(low | (buffer[++offset] << 16));
        return middle | ((uint)buffer[++offset] << 24);
    }
}
