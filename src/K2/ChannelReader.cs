/*
 * Reads 34 channel values from the device, each built high byte first from four bytes and passed
 * through DeviceLink.FromFixedPoint. The values come either from one 136-byte reply or from three
 * replies, and channels muted on the control or channel panel are zeroed. Each successful ReadAll
 * adds its elapsed time to two static counters. GetAverageReadTime averages those counters and
 * then clears them, so the average covers only the reads since its previous call.
 */
using System.Diagnostics;

namespace K2;

public static class ChannelReader
{
	private static double totalMilliseconds = 0;
	private static int readCount = 0;
	/// <summary>
	/// Returns 0 when nothing was timed. For example, reads of 10 and 14 ms give 12, and then both
	/// counters start again from zero.
	/// </summary>
	public static double GetAverageReadTime()
	{
		if (readCount == 0)
		{
			return 0.0;
		}

		double average = totalMilliseconds / readCount;
		readCount = 0;
		totalMilliseconds = 0.0;

		return average;
	}

	/// <summary>
	/// Returns null when disconnected or when any send or read fails; those calls add nothing to
	/// the timing counters.
	/// </summary>
	public static float[] ReadAll(bool separateReads)
	{
		if (!DeviceLink.IsConnected())
			return null;

		Stopwatch sw = new();
		sw.Start();

		float[] readings = new float[34];
		byte[] frame = new byte[65];

		// Byte 0 stays zero and bytes 1 and 2 carry the fixed request bytes; the rest of the
		// 65-byte frame is zero.
		frame[0] = 0;
		frame[1] = 165;
		frame[2] = 184;

		if (!DeviceLink.SendFrame(ref frame, false))
			return null;

		if (separateReads)
		{
			if (!DeviceLink.ReadDeviceBytes(out frame, false))
				return null;
			// Each reply's payload starts at byte 1. The three replies carry 10, 16 and 8 values,
			// filling readings 0–33 in order.
			int position = 1;
			int index = 0;
			int count;

			count = 0;
			while (count != 10)
			{
				int raw = frame[position++] << 24;
				raw += frame[position++] << 16;
				raw += frame[position++] << 8;
				raw += frame[position++];

				readings[index++] = (float)DeviceLink.FromFixedPoint((uint)raw);

				count++;
			}

			if (!DeviceLink.ReadDeviceBytes(out frame, false))
				return null;
			position = 1;
			count = 0;
			while (count != 16)
			{
				int raw = frame[position++] << 24;
				raw += frame[position++] << 16;
				raw += frame[position++] << 8;
				raw += frame[position++];

				readings[index++] = (float)DeviceLink.FromFixedPoint((uint)raw);
				count++;
			}

			if (!DeviceLink.ReadDeviceBytes(out frame, false))
				return null;
			position = 1;

			if (DeviceLink.Context.ControlPanel.Mute_Dac)
			{
				count = 0;
				while (count != 8)
				{
					readings[index++] = 0;
					count++;
				}
			}
			else
			{
				count = 0;
				while (count != 8)
				{
					if (DeviceLink.Context.ChannelPanel.MutedChannels[count])
					{
						readings[index++] = (0);
						// A muted channel still skips its four bytes so that later channels stay
						// aligned.
						position += 4;
					}
					else
					{
						int raw = frame[position++] << 24;
						raw += frame[position++] << 16;
						raw += frame[position++] << 8;
						raw += frame[position++];

						readings[index++] = (float)DeviceLink.FromFixedPoint((uint)raw);
					}
					count++;
				}
			}
		}
		else
		{
			int position = 0;
			int index = 0;

			// The single-read layout starts at byte 0 and must be exactly 136 bytes, four per
			// value.
			if (!DeviceLink.ReadDeviceBytes(out byte[] block, false) || block.Length != 136)
				return null;

			if (DeviceLink.Context.ControlPanel.Mute_Dac)
			{
				for (int count = 0; count != 26; count++)
				{
					int raw = block[position++] << 24;
					raw += block[position++] << 16;
					raw += block[position++] << 8;
					raw += block[position++];

					readings[index++] = (float)DeviceLink.FromFixedPoint((uint)raw);
				}

				// When Mute_Dac is set, only the first 26 values are decoded and the last eight
				// are zeroed.
				for (int count = 26; count != 34; count++)
				{
					readings[index++] = (0);
				}
			}
			else
			{
				for (int count = 0; count != 34; count++)
				{
					int raw = block[position++] << 24;
					raw += block[position++] << 16;
					raw += block[position++] << 8;
					raw += block[position++];

					readings[index++] = (float)DeviceLink.FromFixedPoint((uint)raw);
				}
			}
		}

		// ElapsedMilliseconds is truncated to whole milliseconds before it is added.
		totalMilliseconds += (int)sw.ElapsedMilliseconds;
		readCount++;
		return readings;
	}
}
