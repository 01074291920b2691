namespace K2;

// The frame the host sends the amplifier over TCP: the mirror of DeviceConnection.Receive.
public static class FrameCodec
{
	// A 1400-byte packet: the message's length (4 bytes, little-endian), the message, zero padding.
	// A message longer than 1396 bytes runs on past the first packet, as Receive reads it.
	// The length and encrypt arguments do not change the frame.
	public static byte[] Encode(ref byte[] data, int length, bool encrypt)
	{
		byte[] frame = new byte[System.Math.Max(1400, data.Length + 4)];
		System.BitConverter.GetBytes(data.Length).CopyTo(frame, 0);
		data.CopyTo(frame, 4);
		return frame;
	}
}
