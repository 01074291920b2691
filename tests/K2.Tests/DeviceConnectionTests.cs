/*
 * Tests that DeviceConnection.Receive returns a whole reply when the stream hands it out in
 * pieces. The reply is a four-byte length of 3000 in machine byte order, followed by 3000 payload
 * bytes, and it is served at most 500 bytes a read.
 */
using System.IO;
using Xunit;

public class DeviceConnectionTests
{
    // Hands out at most 500 bytes a read, as a reply split into TCP segments does.
    class SegmentedStream : MemoryStream
    {
        public SegmentedStream(byte[] bytes) : base(bytes) { }

        public override int Read(byte[] buffer, int offset, int count)
        {
            return base.Read(buffer, offset, System.Math.Min(count, 500));
        }
    }

    [Fact]
    public void Receive_JoinsAReplyThatArrivesInSegments()
    {
        byte[] reply = new byte[4 + 3000];
        System.BitConverter.GetBytes(3000).CopyTo(reply, 0);
        // The bytes follow i % 251, so a segment joined at the wrong offset shows as a mismatch.
        for (int i = 0; i != 3000; i++)
            reply[4 + i] = (byte)(i % 251);
        K2.DeviceConnection.DeviceStream = new SegmentedStream(reply);
        K2.DeviceConnection.SetConnected(true);

        Assert.True(K2.DeviceConnection.Receive(out byte[] data));

        Assert.Equal(3000, data.Length);
        for (int i = 0; i != 3000; i++)
            Assert.Equal((byte)(i % 251), data[i]);
    }
}
