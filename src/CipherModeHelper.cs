/*
 * Converts between arrays of primitive elements and keyed byte strings. TransformBytes reads the
 * raw bytes of any array one 16-byte block at a time. It gathers each block's bytes in the order
 * given by the first sixteen entries of the rows array from FGetShareRows, then XORs four key
 * words over them. Leftover 4-byte words use the next four entries and Key0, and a final fragment
 * under four bytes is only XORed. TransformElements mirrors this: it XORs first, scatters each
 * byte back to the position it was gathered from, and can swap byte order on big-endian hosts.
 */
using System;
using K2;

internal static class CipherModeHelper
{
	/// <summary>
	/// Null input yields null and an empty array yields an empty byte array; otherwise the result
	/// has Buffer.ByteLength bytes, so 23 bytes become one block, one word and a 3-byte tail.
	/// </summary>
	public static byte[] TransformBytes(Array rarray, CipherKeys CPar, Func<byte[]> FGetShareRows)
	{
		if (rarray == null)
		{
			return null;
		}
		if (rarray.Length == 0)
		{
			return new byte[0];
		}
		int num = Buffer.ByteLength(rarray);
		byte[] array = new byte[num];
		byte[] array2 = null;
		byte[] array3;
		// A byte[] is read in place at the block offset; any other element type is copied block by
		// block into a small scratch buffer, so row indices stay relative to that copy.
		byte[] array4 = rarray as byte[];
		if (array4 != null)
		{
			array3 = array4;
		}
		else
		{
			array2 = new byte[Math.Min(num, 16)];
			array3 = array2;
		}
		int num2 = 0;
		byte[] rows = null;
		int num3 = num / 16;
		// The rows delegate is called only when a block or word exists, and at most once per call.
		if (num3 > 0)
		{
			rows = FGetShareRows();
			for (int i = 0; i < num3; i++)
			{
				int num4 = 0;
				if (array4 != null)
				{
					num4 = num2;
				}
				else
				{
					Buffer.BlockCopy(rarray, num2, array2, 0, 16);
				}
				int num5 = num2;
				// Output byte k takes source byte rows[k] of the same block, so these rows entries
				// must stay below 16.
				array[num5++] = array3[num4 + rows[0]];
				array[num5++] = array3[num4 + rows[1]];
				array[num5++] = array3[num4 + rows[2]];
				array[num5++] = array3[num4 + rows[3]];
				array[num5++] = array3[num4 + rows[4]];
				array[num5++] = array3[num4 + rows[5]];
				array[num5++] = array3[num4 + rows[6]];
				array[num5++] = array3[num4 + rows[7]];
				array[num5++] = array3[num4 + rows[8]];
				array[num5++] = array3[num4 + rows[9]];
				array[num5++] = array3[num4 + rows[10]];
				array[num5++] = array3[num4 + rows[11]];
				array[num5++] = array3[num4 + rows[12]];
				array[num5++] = array3[num4 + rows[13]];
				array[num5++] = array3[num4 + rows[14]];
				array[num5++] = array3[num4 + rows[15]];
				BlockCipherOps.XorWord(array, num2, CPar.Key0);
				BlockCipherOps.XorWord(array, num2 + 4, CPar.Key1);
				BlockCipherOps.XorWord(array, num2 + 8, CPar.Key2);
				BlockCipherOps.XorWord(array, num2 + 12, CPar.Key3);
				num2 += 16;
			}
		}
		if (num2 < num)
		{
			// Whole 4-byte words left after the blocks use rows[16] to rows[19] as offsets within
			// the word.
			num3 = (num - num2) / 4;
			if (num3 > 0)
			{
				if (rows == null)
				{
					rows = FGetShareRows();
				}
				for (int k = 0; k < num3; k++)
				{
					int num7 = 0;
					if (array4 != null)
					{
						num7 = num2;
					}
					else
					{
						Buffer.BlockCopy(rarray, num2, array2, 0, 4);
					}
					int num8 = num2;
					array[num8++] = array3[num7 + rows[16]];
					array[num8++] = array3[num7 + rows[17]];
					array[num8++] = array3[num7 + rows[18]];
					array[num8++] = array3[num7 + rows[19]];
					BlockCipherOps.XorWord(array, num2, CPar.Key0);
					num2 += 4;
				}
			}
		}
		int num6 = num - num2;
		if (num6 > 0)
		{
			// The last bytes are copied without reordering and only XORed with Key0.
			Buffer.BlockCopy(rarray, num2, array, num2, num6);
			BlockCipherOps.XorTail(array, num2, CPar.Key0);
		}
		// The rows array from the delegate is wiped here, so the delegate must supply an array its
		// caller does not reuse.
		if (rows != null)
		{
			Array.Clear(rows, 0, rows.Length);
		}
		if (array2 != null)
		{
			Array.Clear(array2, 0, array2.Length);
		}
		return array;
	}

	/// <summary>
	/// Reads from nOffsetAtAvailBuffer to the end of availBuffer; the element count is that byte
	/// count divided by the element size.
	/// </summary>
	public static T[] TransformElements<T>(byte[] availBuffer, int nOffsetAtAvailBuffer, CipherKeys cPar, Func<byte[]> FGetShareRows, bool TransferEndian)
	{
		if (availBuffer == null)
		{
			return null;
		}
		int num = availBuffer.Length - nOffsetAtAvailBuffer;
		if (num <= 0)
		{
			return new T[0];
		}
		int num2 = num;
		int num3 = ElementSizeCache<T>.ElementSize;
		T[] array = new T[num2 / num3];
		int i = 0;
		byte[] dest = new byte[Math.Min(num2, 16)];
		byte[] array2 = null;
		byte[] array3;
		// For byte output the scatter writes straight into the result at offset i; for other types
		// it writes into scratch and then block-copies into the result.
		if ((object)array is byte[])
		{
			array3 = (byte[])(object)array;
		}
		else
		{
			array2 = new byte[dest.Length];
			array3 = array2;
		}
		byte[] array5 = null;
		int blocks = (num2 - i) / 16;
		if (blocks > 0)
		{
			array5 = FGetShareRows();
			for (int j = blocks; j > 0; j--)
			{
				Array.Copy(availBuffer, i + nOffsetAtAvailBuffer, dest, 0, 16);
				BlockCipherOps.XorWord(dest, 0, cPar.Key0);
				BlockCipherOps.XorWord(dest, 4, cPar.Key1);
				BlockCipherOps.XorWord(dest, 8, cPar.Key2);
				BlockCipherOps.XorWord(dest, 12, cPar.Key3);
				int num4 = 0;
				int num5 = 0;
				if ((object)array3 == array)
				{
					num5 = i;
				}
				// XORed input byte k goes to position rows[k] of the block, which reverses the
				// gather in TransformBytes.
				array3[num5 + array5[0]] = dest[num4++];
				array3[num5 + array5[1]] = dest[num4++];
				array3[num5 + array5[2]] = dest[num4++];
				array3[num5 + array5[3]] = dest[num4++];
				array3[num5 + array5[4]] = dest[num4++];
				array3[num5 + array5[5]] = dest[num4++];
				array3[num5 + array5[6]] = dest[num4++];
				array3[num5 + array5[7]] = dest[num4++];
				array3[num5 + array5[8]] = dest[num4++];
				array3[num5 + array5[9]] = dest[num4++];
				array3[num5 + array5[10]] = dest[num4++];
				array3[num5 + array5[11]] = dest[num4++];
				array3[num5 + array5[12]] = dest[num4++];
				array3[num5 + array5[13]] = dest[num4++];
				array3[num5 + array5[14]] = dest[num4++];
				array3[num5 + array5[15]] = dest[num4++];
				if ((object)array3 != array)
				{
					Buffer.BlockCopy(array3, 0, array, i, 16);
				}
				i += 16;
			}
		}
		int words = (num2 - i) / 4;
		if (words > 0)
		{
			if (array5 == null)
			{
				array5 = FGetShareRows();
			}
			for (int j = words; j > 0; j--)
			{
				Array.Copy(availBuffer, i + nOffsetAtAvailBuffer, dest, 0, 4);
				BlockCipherOps.XorWord(dest, 0, cPar.Key0);
				int num6 = 0;
				int num7 = 0;
				if ((object)array3 == array)
				{
					num7 = i;
				}
				array3[num7 + array5[16]] = dest[num6++];
				array3[num7 + array5[17]] = dest[num6++];
				array3[num7 + array5[18]] = dest[num6++];
				array3[num7 + array5[19]] = dest[num6++];
				if ((object)array3 != array)
				{
					Buffer.BlockCopy(array3, 0, array, i, 4);
				}
				i += 4;
			}
		}
		int num8 = num2 - i;
		if (num8 > 0)
		{
			// The tail is XORed in scratch and copied without reordering, as in TransformBytes.
			Array.Copy(availBuffer, i + nOffsetAtAvailBuffer, dest, 0, num8);
			BlockCipherOps.XorTail(dest, 0, cPar.Key0);
			Buffer.BlockCopy(dest, 0, array, i, num8);
		}
		if (array5 != null)
		{
			Array.Clear(array5, 0, array5.Length);
		}
		Array.Clear(dest, 0, dest.Length);
		if (array2 != null)
		{
			Array.Clear(array2, 0, array2.Length);
		}
		// Swapping runs only when requested, on a big-endian host, and for multi-byte elements.
		if (TransferEndian && !BitConverter.IsLittleEndian && array.Length != 0 && num3 != 1)
		{
			SwapEndianness(array);
		}
		return array;
	}

	/// <summary>
	/// Reverses each element's bytes in place. Float and double go through EndianConverter instead
	/// when their flags report a differing layout.
	/// </summary>
	private static void SwapEndianness<T>(T[] rspan)
	{
		int num = ElementSizeCache<T>.ElementSize;
		if (num == 1)
		{
			return;
		}
		byte[] array = new byte[num];
		byte[] array2 = new byte[num];
		for (int i = 0; i < rspan.Length; i++)
		{
			Buffer.BlockCopy(rspan, i * num, array, 0, num);
			if (typeof(T) == typeof(float) && !FloatSwapFlags.FloatBytesMatchInt)
			{
				rspan[i] = (T)(object)EndianConverter.ReadSingle(array, 0);
				continue;
			}
			if (typeof(T) == typeof(double) && !FloatingPointProbe.IsBitLayoutValid)
			{
				rspan[i] = (T)(object)EndianConverter.ReadDouble(array, 0);
				continue;
			}
			for (int j = 0; j < num; j++)
			{
				array2[num - j - 1] = array[j];
			}
			Buffer.BlockCopy(array2, 0, rspan, i * num, num);
		}
		Array.Clear(array, 0, array.Length);
		Array.Clear(array2, 0, array2.Length);
	}
}
