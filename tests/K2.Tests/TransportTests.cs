using System;
using System.Net;
using System.Net.Sockets;
using K2;
using Xunit;

// Sending (SendEncoded names MessageBox) and DeviceLink's rules (8.24 fixed point, checksums: DeviceLink
// holds a MainWindow4 field) cannot run under Mono, so they are not tested here.
[Collection("DeviceConnection")] // DeviceConnection is static: tests that use it must not run side by side
public class TransportTests
{
    // A message that FrameCodec encodes is read back whole by Receive, also when it spans packets.
    [Theory]
    [InlineData(65)]
    [InlineData(2796)]
    [InlineData(3000)]
    public void EncodedMessage_IsReceivedWhole(int size)
    {
        byte[] message = new byte[size];
        for (int i = 0; i != size; i++)
            message[i] = (byte)(i * 7 + 1);

        byte[] received = null;
        WithPeer(peer =>
        {
            byte[] frame = FrameCodec.Encode(ref message, message[2], false);
            peer.Write(frame, 0, frame.Length);
            Assert.True(DeviceConnection.Receive(out received));
        });
        Assert.Equal(message, received);
    }

    [Fact]
    public void Receive_RefusesAReplyOver10000Bytes()
    {
        WithPeer(peer =>
        {
            byte[] packet = new byte[1400];
            BitConverter.GetBytes(10001).CopyTo(packet, 0);
            peer.Write(packet, 0, packet.Length);
            Assert.False(DeviceConnection.Receive(out byte[] data));
        });
    }

    // Connects DeviceConnection to a listener on the loopback and hands over the listener's end.
    static void WithPeer(Action<NetworkStream> exchange)
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        try
        {
            Assert.True(DeviceConnection.Connect("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port));
            using (TcpClient peer = listener.AcceptTcpClient())
                exchange(peer.GetStream());
        }
        finally
        {
            DeviceConnection.SetConnected(false);
            DeviceConnection.TcpSocket.Close();
            listener.Stop();
        }
    }
}
