/*
 * Manages one TCP link to the device on port 6666, plus UDP discovery on port 6667 and a ping
 * sweep of the local subnet. Connect replaces the shared TcpSocket and DeviceStream that Send,
 * SendEncoded and Receive use, and an I/O exception in any of them calls Disconnect. Discover
 * waits for a reply whose handler stores the sender's address in Last_TCP_Address, which Reconnect
 * then connects to. FindDevice instead pings each host of the local /24 range and matches the MAC
 * prefix that GetMacAddress extracts from an external command's output. MainForm must be set
 * before any method that updates the panels runs.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Windows;
using System.Windows.Input;

namespace K2;

public static class DeviceConnection
{
	/// <summary>
	/// Stream of the current TcpSocket, set by each successful Connect; Send, SendEncoded and
	/// Receive use it directly.
	/// </summary>
	public static System.IO.Stream DeviceStream;

	private static bool connected = false;

	public static bool IsConnected() => connected;
	public static void SetConnected(bool value) => connected = value;

	/// <summary>
	/// Dereferenced by Disconnect, Reconnect and Connect, so it must be assigned before they run.
	/// </summary>
	public static Device MainForm;
	/// <summary>
	/// Counts consecutive failed connects and is reset to 0 on success.
	/// </summary>
	public static int FailedAttempts;

	/// <summary>
	/// Does nothing when already disconnected. Otherwise it closes the stream only if the socket
	/// still reports a connection, then closes the socket and shows the control panel as
	/// disconnected.
	/// </summary>
	public static void Disconnect()
	{
		if (!IsConnected())
			return;

		SetConnected(false);
		if (TcpSocket.Connected)
		{
			TcpSocket.GetStream().Close();
		}
		TcpSocket.Close();

		MainForm.ControlPanel.SetConnected(false);
	}

	/// <summary>
	/// Initial socket. Connect replaces it with a new instance on every attempt, since a closed
	/// TcpClient cannot be reopened.
	/// </summary>
	public static System.Net.Sockets.TcpClient TcpSocket = new(System.Net.Sockets.AddressFamily.InterNetwork);

	/// <summary>
	/// Always disconnects first, then returns false if the stored address starts with the
	/// string-table prefix. If the direct connect fails, it runs Discover, which can overwrite the
	/// stored address, and tries once more; that second path also resets the scope panel. The
	/// result is saved in Last_TCP_Connected and shown on the control panel, and the cursor
	/// override is cleared on every path past the prefix check.
	/// </summary>
	public static bool Reconnect()
	{
		Disconnect();

		if (K2.Properties.Settings.Default.Last_TCP_Address.StartsWith(StringTable.Get(913159859)))
			return false;

		K2.Properties.Settings.Default.Last_TCP_Connected = Connect(K2.Properties.Settings.Default.Last_TCP_Address, 6666);

		if (K2.Properties.Settings.Default.Last_TCP_Connected)
		{
			MainForm.FirmwarePanel.SetLocked((false));
			DeviceLink.Context.Configure(false, true);
			DeviceLink.ReadSerialNumbers();
			DeviceLink.Context.FirmwarePanel.RefreshInfo();
		}
		else
		if (Discover())
		{
			K2.Properties.Settings.Default.Last_TCP_Connected = Connect(K2.Properties.Settings.Default.Last_TCP_Address, 6666);

			if (K2.Properties.Settings.Default.Last_TCP_Connected)
			{
				MainForm.FirmwarePanel.SetLocked((false));
				DeviceLink.Context.Configure(false, true);
				MainForm.ScopePanel.Reset();
				DeviceLink.ReadSerialNumbers();
				DeviceLink.Context.FirmwarePanel.RefreshInfo();
			}
		}
		MainForm.ControlPanel.SetConnected(K2.Properties.Settings.Default.Last_TCP_Connected);

		System.Windows.Input.Mouse.OverrideCursor = (null);

		return K2.Properties.Settings.Default.Last_TCP_Connected;
	}

	public static bool Connect(string address, int port)
	{
		try
		{
			TcpSocket = new(AddressFamily.InterNetwork);
			System.Net.IPAddress ipAddress = System.Net.IPAddress.Parse(address);
			{
				// Wait returns false once 2000 ms pass without a connection. A parse error or a
				// faulted connect throws and lands in the catch.
				SetConnected(TcpSocket.ConnectAsync(ipAddress, port).Wait(2000));

				if (IsConnected())
				{
					DeviceStream = TcpSocket.GetStream();
					DeviceStream.ReadTimeout = 2000;
					DeviceStream.WriteTimeout = 4000;
					FailedAttempts = 0;
				}
				else
				{
					FailedAttempts++;
				}
			}
		}
		catch
		{
			SetConnected(false);
			FailedAttempts++;
		}

		// From the seventh consecutive failure on, USB_Connect_Type is set on the main form.
		if (FailedAttempts > 6)
		{
			MainForm.USB_Connect_Type = (true);
		}

		K2.Properties.Settings.Default.Last_TCP_Connected = IsConnected();
		return IsConnected();
	}

	//-----------------------------------------------------------------------------
	private static bool IsIpAddress(string address)
	{
		return address.Split('.').Length == 4;
	}

	//-----------------------------------------------------------------------------
	public static bool Send(ref byte[] data)
	{
		if (!IsConnected())
			return false;

		try
		{
			DeviceStream.Write(data, 0, data.Length);
			return true;
		}
		catch (Exception ex)
		{
			MessageBox.Show(ex.Message ?? string.Empty, ResourceStrings2.Error());
			Disconnect();
			return false;
		}
	}
	//-----------------------------------------------------------------------------
	public static bool SendEncoded(ref byte[] data, int length)
	{
		if (!IsConnected())
			return false;

		// FrameCodec.Encode builds the bytes actually written from data and the given length.
		byte[] encoded = FrameCodec.Encode(ref data, length, false);

		try
		{
			if (!IsConnected())
				return false;

			DeviceStream.Write(encoded, 0, encoded.Length);
			return true;
		}
		catch (Exception ex)
		{
			MessageBox.Show(ex.Message ?? string.Empty, ResourceStrings2.Error());
			Disconnect();
			return false;
		}
	}
	//-----------------------------------------------------------------------------
	public static bool Receive(out byte[] data)
	{
		// Reads one reply: a first 1400-byte block, whose first four bytes give the payload length
		// in the machine's byte order, followed by the rest of the payload. Lengths beyond ±10000
		// are rejected. A negative length makes the allocation throw, and the catch turns that
		// into a disconnect.
		byte[] header = new byte[1400];
		data = null;
		if (!IsConnected())
			return false;

		try
		{
			if (!ReadWhole(header, 0, 1400))
			{
				return false;
			}

			int length = System.BitConverter.ToInt32(header, 0);

			if (Math.Abs(length) > 10000)
				return false;

			data = new byte[length];
			int remainder, chunk, chunkCount, offset;
			// Up to 1396 payload bytes follow the length in the first block. For example, a length
			// of 3000 copies 1396 bytes and leaves 1604, then reads one 1400-byte chunk at offset
			// 1396 and a 204-byte tail at offset 2796.
			int firstPart = length < 1396 ? length : 1396;
			Array.Copy(header, 4, data, 0, firstPart);
			length -= 1396;
			chunkCount = length / 1400;
			remainder = length % 1400;
			offset = 1396;

			// Payloads of at most 1396 bytes end here, because the subtraction left a count of
			// zero or less; the unused rest of the first block is dropped.
			if (chunkCount == 0 && remainder <= 0)
				return true;

			for (chunk = 0; chunk != chunkCount; chunk++)
			{
				System.Threading.Thread.Sleep(1);
				if (!ReadWhole(data, offset, 1400))
					return false;

				offset += 1400;
			}

			if (remainder > 0 && !ReadWhole(data, offset, remainder))
				return false;

		}
		catch (Exception)
		{
			Disconnect();
			return false;
		}
		return true;

	}

	// Reads until count bytes stand in buffer; a reply may arrive in several segments.
	private static bool ReadWhole(byte[] buffer, int offset, int count)
	{
		while (count > 0)
		{
			int read = DeviceStream.Read(buffer, offset, count);
			// A zero-byte read means the peer closed the stream, so the method fails instead of
			// looping forever.
			if (read == 0)
				return false;
			offset += read;
			count -= read;
		}
		return true;
	}

	//-----------------------------------------------------------------------------
	public static void ToggleDiscovery()
	{
		// A second call only clears the flag, which lets the running loop finish its current
		// Discover and exit. A first call resets the reply count and device list and starts the
		// loop on a new thread.
		if (discovering)
		{
			discovering = false;
			return;
		}

		discovering = true;
		discoveryCount = 0;
		{
			System.Threading.Thread thread = new(DiscoveryLoop);
			discoveredDevices = new List<DiscoveredDevice>();
			thread.Start();
		}
	}

	private static void DiscoveryLoop()
	{
		do
		{
			Discover();
		} while (discovering);
	}

	public static bool Discover()
	{
		// Binds a fresh UdpClient to port 6667 with address reuse and starts one asynchronous
		// receive. It then checks the flag the callback sets every 500 ms, ten times, giving up
		// after about five seconds. The client is closed on both outcomes, so each call accepts at
		// most one packet.
		udpClient = new UdpClient();
		IPEndPoint localEndPoint = new(IPAddress.Any, 6667);
		discoveryReceived = false;
		udpClient.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);

		udpClient.Client.Bind(localEndPoint);
		udpClient.BeginReceive(new AsyncCallback(OnDiscoveryReceived), null);

		for (int attempt = 0; attempt != 10; attempt++)
		{
			if (discoveryReceived)
			{
				udpClient.Close();
				return true;
			}
			System.Threading.Thread.Sleep(500);
		}
		udpClient.Close();

		return false;
	}

	private static void OnDiscoveryReceived(System.IAsyncResult result)
	{
		try
		{
			// Returns without reading when the client no longer has a socket.
			if (udpClient.Client == null)
				return;

			IPEndPoint sender = new(IPAddress.Any, 6667);
			byte[] packet = udpClient.EndReceive(result, ref sender);
			// discoveryCount counts replies across the whole discovery session, not per Discover
			// call.
			DeviceLink.Context.FirmwarePanel.Firmware_TextViewer = string.Format(StringTable.Get(913159865), ++discoveryCount);

			string address;
			// Packet layout: bytes 0–3 hold the IPv4 address, bytes 4–9 the MAC address, and
			// everything from byte 10 a UTF-8 name. The address is stored as the next connection
			// target.
			address = string.Format(StringTable.Get(913159891), packet[0], packet[1], packet[2], packet[3]);
			K2.Properties.Settings.Default.Last_TCP_Address = address;
			DeviceLink.Context.FirmwarePanel.Firmware_TextViewer += (StringTable.Get(913159885) + K2.Properties.Settings.Default.Last_TCP_Address + StringTable.Get(913168653));

			string macAddress;
			macAddress = string.Format(StringTable.Get(913159928), packet[4], packet[5], packet[6], packet[7], packet[8], packet[9]);
			DeviceLink.Context.FirmwarePanel.Firmware_TextViewer += (StringTable.Get(913159432) + macAddress + StringTable.Get(913168653));

			string name;
			name = System.Text.Encoding.UTF8.GetString(packet, 10, packet.Length - 10);
			DeviceLink.Context.FirmwarePanel.Firmware_TextViewer += (StringTable.Get(913159487) + name);

			// Set before the list work, so a later failure in that work still lets Discover report
			// success.
			discoveryReceived = true;

			DiscoveredDevice device = new()
			{
				MacAddress = macAddress,
				IpAddress = address,
				Name = name
			};

			bool known = false;

			// Devices are matched by IP address only, so a known address keeps the MAC and name it
			// was first seen with.
			foreach (DiscoveredDevice existing in discoveredDevices)
			{
				if (existing.IpAddress == address)
				{
					known = true;
					break;
				}
			}
			if (!known)
			{
				discoveredDevices.Add(device);
			}

			// Walks backwards so that RemoveAt does not skip the entry after a removed one. An
			// entry is dropped only when two 2 ms pings both fail.
			for (int index = discoveredDevices.Count - 1; index >= 0; index--)
			{
				string deviceAddress = discoveredDevices[index].IpAddress;
				if (!Ping(deviceAddress, 2) && !Ping(deviceAddress, 2))
				{
					discoveredDevices.RemoveAt(index);
				}
			}
		}
		catch (Exception ex)
		{
			System.Console.WriteLine(ex.Message);
		}
	}

	/// <summary>
	/// Returns the stored address when it is set, answers two pings, and its lowercased MAC starts
	/// with the string-table prefix. Otherwise it warns, shows a wait cursor and sweeps hosts 1–254
	/// on the subnet of this machine's first IPv4 address. It stores and returns the first host
	/// whose MAC matches, or returns an empty string after a message box.
	/// </summary>
	public static string FindDevice()
	{
		DeviceLink.Context.FirmwarePanel.Firmware_TextViewer = string.Empty;
		try
		{
			if (K2.Properties.Settings.Default.Last_TCP_Address != StringTable.Get(913159456) && K2.Properties.Settings.Default.Last_TCP_Address != string.Empty && Ping(K2.Properties.Settings.Default.Last_TCP_Address, 1) && Ping(K2.Properties.Settings.Default.Last_TCP_Address, 1))
			{
				string macAddress = GetMacAddress(K2.Properties.Settings.Default.Last_TCP_Address);

				if (macAddress.ToLower().StartsWith(StringTable.Get(913159506)))
				{
					DeviceLink.Context.FirmwarePanel.Firmware_TextViewer = K2.Properties.Settings.Default.Last_TCP_Address;
					return K2.Properties.Settings.Default.Last_TCP_Address;
				}
			}
		}
		catch (Exception ex)
		{
			DeviceLink.Context.FirmwarePanel.Firmware_TextViewer = ex.Message;
		}
		_ = MessageBox.Show(StringTable.Get(913159493) + K2.Properties.Settings.Default.Last_TCP_Address + StringTable.Get(913159525) + System.Environment.NewLine + StringTable.Get(913159568));
		System.Windows.Input.Mouse.OverrideCursor = (Cursors.Wait);
		{
			{
				{
					{
						{
							try
							{
								string hostName = System.Net.Dns.GetHostName();

								int addressCount = System.Net.Dns.GetHostEntry(hostName).AddressList.Length;
								// If the host has no IPv4 address, Find returns null and ToString
								// throws into the catch below, which returns an empty string.
								string subnet = Array.Find(System.Net.Dns.GetHostEntry(hostName).AddressList, address => address.AddressFamily == AddressFamily.InterNetwork).ToString();

								_ = System.Net.Dns.GetHostEntry(hostName).AddressList;

								for (int index = 0; index != addressCount; index++)
								{
									DeviceLink.Context.FirmwarePanel.Firmware_TextViewer += (System.Net.Dns.GetHostEntry(hostName).AddressList[index].ToString() + StringTable.Get(913168653));
								}
								string[] octets = subnet.Split('.');
								// Keeps the first three octets, each followed by the string-table
								// separator, as the prefix for every candidate.
								subnet = octets[0] + StringTable.Get(913173347) + octets[1] + StringTable.Get(913173347) + octets[2] + StringTable.Get(913173347);

								string candidate;
								for (int host = 1; host != 255; host++)
								{
									candidate = string.Format(StringTable.Get(913159641), subnet, host);

									DeviceLink.Context.FirmwarePanel.Firmware_TextViewer += (candidate + StringTable.Get(913168653));
									// DoEvents pumps the message queue so that the viewer updates
									// during the long sweep.
									System.Windows.Forms.Application.DoEvents();

									if (Ping(candidate, 1))
									{

										string macAddress = GetMacAddress(candidate);
										DeviceLink.Context.FirmwarePanel.Firmware_TextViewer += (macAddress + StringTable.Get(913168653));
										System.Windows.Forms.Application.DoEvents();

										if (macAddress.StartsWith(StringTable.Get(913159626)))
										{
											K2.Properties.Settings.Default.Last_TCP_Address = candidate;
											System.Windows.Input.Mouse.OverrideCursor = (null);
											return candidate;
										}
									}
								}
								System.Windows.Input.Mouse.OverrideCursor = (null);
								_ = MessageBox.Show(StringTable.Get(913159678));
								return string.Empty;
							}
							catch (System.Exception ex)
							{
								System.Windows.Input.Mouse.OverrideCursor = (null);
								_ = MessageBox.Show(ex.Message);
								return string.Empty;
							}
						}
					}
				}
			}
		}
	}

	public static void PingDefaultDevice()
	{
		string address = StringTable.Get(913159169);

		if (Ping(address, 1))
		{
			GetMacAddress(address);
		}
	}

	/// <summary>
	/// The timeout is in milliseconds. A PingException counts as unreachable, while other
	/// exceptions reach the caller, and the Ping object is disposed on every path.
	/// </summary>
	private static bool Ping(string address, int timeout)
	{
		bool reachable = false;
		System.Net.NetworkInformation.Ping ping = null;


		try
		{
			ping = new System.Net.NetworkInformation.Ping();
			reachable = ping.Send(address, timeout).Status == System.Net.NetworkInformation.IPStatus.Success;

		}
		catch (System.Net.NetworkInformation.PingException)
		{
		}
		finally
		{
			ping?.Dispose();
		}
		return reachable;
	}

	/// <summary>
	/// Returns the string-table fallback for a string that is not a valid host name, or when the
	/// output has fewer than nine dash-separated parts. Otherwise it runs the configured command
	/// hidden, with the address appended to its arguments and its output redirected. It rebuilds a
	/// MAC from parts 3 to 8: the last two characters of part 3, parts 4–7 whole, and the first two
	/// characters of part 8, joined by the string-table separator. For example, if part 3 ends in
	/// aa and part 8 begins with ff, the result runs from aa to ff.
	/// </summary>
	public static string GetMacAddress(string address)
	{
		if (Uri.CheckHostName(address) == UriHostNameType.Unknown)
		{
			return StringTable.Get(913159209);
		}

		System.Diagnostics.Process process = new()
		{
			StartInfo = {
							FileName = StringTable.Get(913159229),
							Arguments = StringTable.Get(913159203) + address,
							UseShellExecute = false, //Not use OS shell
							RedirectStandardOutput = true, //Redirect the output of the command    
							CreateNoWindow = true
						}
		};

		process.Start();
		string[] parts = process.StandardOutput.ReadToEnd().Split('-');

		if (parts.Length >= 9)
		{
			return parts[3].Substring(Math.Max(0, parts[3].Length - 2)) + StringTable.Get(913160157) + parts[4] + StringTable.Get(913160157) + parts[5] + StringTable.Get(913160157) + parts[6] + StringTable.Get(913160157) + parts[7] + StringTable.Get(913160157) + parts[8].Substring(0, 2);
		}
		else
		{
			return StringTable.Get(913159209);
		}
	}

	//-----------------------------------------------------------------------
	private static List<string> GetServiceEndpoints()
	{
		// Reads the client endpoints of the service-model section in this executable's
		// configuration file and returns each address as a string.
		List<string> addresses = new();
		System.ServiceModel.Configuration.ServiceModelSectionGroup group = System.ServiceModel.Configuration.ServiceModelSectionGroup.GetSectionGroup(System.Configuration.ConfigurationManager.OpenExeConfiguration(System.Configuration.ConfigurationUserLevel.None));

		foreach (System.ServiceModel.Configuration.ChannelEndpointElement endpoint in group.Client.Endpoints)
		{
			addresses.Add(endpoint.Address.ToString());
		}

		return addresses;
	}

	#region ASYNC UDP

	/// <summary>
	/// Null until ToggleDiscovery creates it; holds one entry per distinct IP address seen.
	/// </summary>
	private static List<DiscoveredDevice> discoveredDevices = null;
	private static int discoveryCount = 0;
	/// <summary>
	/// DiscoveryLoop checks this flag after each Discover, and ToggleDiscovery flips it.
	/// </summary>
	private static bool discovering = false;

	/// <summary>
	/// Replaced on every Discover call; the receive callback reads whichever instance is current.
	/// </summary>
	private static System.Net.Sockets.UdpClient udpClient;
	/// <summary>
	/// Written by the receive callback on another thread and polled by Discover.
	/// </summary>
	private static bool discoveryReceived;

	#endregion
}
