/*
 * Splits input into block-sized chunks and passes each full block to the wrapped BlockAlgorithm.
 * Any remainder stays in PendingBytes until more input or a final call arrives. Configure sets the
 * direction and resets the buffer before it initializes the inner transform. TransformBlocks does
 * the streaming work that Transform and TransformFinal build on. CopyFinalBlock flushes the
 * remainder and then resets the state, whether it succeeds or throws.
 */
using System;

internal class BufferedCipherStream : TransformBase2
{
	/// <summary>
	/// Sized to one block in the constructor; the first BufferedCount bytes hold input not yet
	/// passed to the cipher.
	/// </summary>
	internal byte[] PendingBytes;

	internal int BufferedCount;

	internal bool IsEncrypting;

	internal BlockAlgorithm InnerTransform;

	protected BufferedCipherStream()
	{
	}

	public BufferedCipherStream(BlockAlgorithm cipher)
	{
		if (cipher == null)
		{
			throw new ArgumentNullException(StringTable.Get(913171641));
		}
		this.InnerTransform = cipher;
		this.PendingBytes = new byte[cipher.GetBlockSize()];
		this.BufferedCount = 0;
	}

	public override string AlgorithmName
	{
		get
		{
			return InnerTransform.AlgorithmName;
		}
	}

	public override void Configure(bool forEncryption, ByteSourceBase parameters)
	{
		IsEncrypting = forEncryption;
		Reset();
		InnerTransform.Initialize(forEncryption, parameters);
	}

	public override int GetBlockSize()
	{
		return InnerTransform.GetBlockSize();
	}

	/// <summary>
	/// Rounds the buffered count plus the new input down to whole blocks; with block 16, 5 buffered
	/// and length 30 this gives 35 - 3 = 32 bytes of output.
	/// </summary>
	public override int GetFullBlockLength(int length)
	{
		int num = length + BufferedCount;
		int num2 = num % PendingBytes.Length;
		return num - num2;
	}

	public override int GetOutputSize(int length)
	{
		return length + BufferedCount;
	}

	/// <summary>
	/// Returns null for a length below one; otherwise it allocates the full-block size and trims
	/// the result to what TransformBlocks reports it wrote.
	/// </summary>
	public override byte[] Transform(byte[] input, int inOff, int length)
	{
		if (input == null)
		{
			throw new ArgumentNullException(StringTable.Get(913171626));
		}
		if (length < 1)
		{
			return null;
		}
		int num = GetFullBlockLength(length);
		byte[] array = ((num > 0) ? new byte[num] : null);
		int num2 = TransformBlocks(input, inOff, length, array, 0);
		if (num > 0 && num2 < num)
		{
			byte[] array2 = new byte[num2];
			Array.Copy(array, 0, array2, 0, num2);
			array = array2;
		}
		return array;
	}

	/// <summary>
	/// With block 16, 5 buffered and length 30, the first 11 bytes complete the pending block (16
	/// out), one 16-byte block goes straight from the input (32 out), and the last 3 bytes stay
	/// buffered.
	/// </summary>
	public override int TransformBlocks(byte[] input, int inOff, int length, byte[] output, int outOff)
	{
		if (length < 1)
		{
			if (length < 0)
			{
				throw new ArgumentException(StringTable.Get(913171665));
			}
			return 0;
		}
		int num = GetBlockSize();
		int num2 = GetFullBlockLength(length);
		// Output is only checked and written when at least one block will be produced, so it may
		// be null otherwise.
		if (num2 > 0 && outOff + num2 > output.Length)
		{
			throw new CryptoException(StringTable.Get(913171591));
		}
		int num3 = 0;
		int num4 = PendingBytes.Length - BufferedCount;
		if (length > num4)
		{
			Array.Copy(input, inOff, PendingBytes, BufferedCount, num4);
			num3 += InnerTransform.ProcessBlock(PendingBytes, 0, output, outOff);
			BufferedCount = 0;
			length -= num4;
			inOff += num4;
			// The strict greater-than leaves a final full block for the buffer below, which
			// processes it once it is complete.
			while (length > PendingBytes.Length)
			{
				num3 += InnerTransform.ProcessBlock(input, inOff, output, outOff + num3);
				length -= num;
				inOff += num;
			}
		}
		Array.Copy(input, inOff, PendingBytes, BufferedCount, length);
		BufferedCount += length;
		// A buffer that fills exactly is flushed now rather than waiting for more input.
		if (BufferedCount == PendingBytes.Length)
		{
			num3 += InnerTransform.ProcessBlock(PendingBytes, 0, output, outOff + num3);
			BufferedCount = 0;
		}
		return num3;
	}

	/// <summary>
	/// With nothing buffered there is no output and the state is reset here; otherwise
	/// CopyFinalBlock does the reset.
	/// </summary>
	public override byte[] TransformFinal()
	{
		byte[] array = TransformBase2.EmptyBytes;
		int num = GetOutputSize(0);
		if (num > 0)
		{
			array = new byte[num];
			int num2 = CopyFinalBlock(array, 0);
			if (num2 < array.Length)
			{
				byte[] array2 = new byte[num2];
				Array.Copy(array, 0, array2, 0, num2);
				return array2;
			}
			return array;
		}
		Reset();
		return array;
	}

	public override byte[] TransformFinal(byte[] input, int inOff, int length)
	{
		if (input == null)
		{
			throw new ArgumentNullException(StringTable.Get(913171687));
		}
		int num = GetOutputSize(length);
		byte[] array = TransformBase2.EmptyBytes;
		if (num > 0)
		{
			array = new byte[num];
			// Full blocks are written first, and the remainder is appended at the offset that call
			// returns.
			int outOff = ((length > 0) ? TransformBlocks(input, inOff, length, array, 0) : 0);
			outOff += CopyFinalBlock(array, outOff);
			if (outOff < array.Length)
			{
				byte[] array2 = new byte[outOff];
				Array.Copy(array, 0, array2, 0, outOff);
				return array2;
			}
			return array;
		}
		Reset();
		return array;
	}

	/// <summary>
	/// A non-empty remainder needs an inner algorithm that accepts partial blocks. Such an
	/// algorithm processes the whole buffer in place, and only BufferedCount bytes are copied out;
	/// any other algorithm throws.
	/// </summary>
	public override int CopyFinalBlock(byte[] output, int outOff)
	{
		try
		{
			if (BufferedCount != 0)
			{
				if (InnerTransform.IsPartialBlockOkay)
				{
					if (outOff + BufferedCount > output.Length)
					{
						throw new CryptoException(StringTable.Get(913171208));
					}
					InnerTransform.ProcessBlock(PendingBytes, 0, PendingBytes, 0);
					Array.Copy(PendingBytes, 0, output, outOff, BufferedCount);
					return BufferedCount;
				}
				throw new CryptoException(StringTable.Get(913171690));
			}
			return BufferedCount;
		}
		finally
		{
			// Runs on success and on throw, so a failed finish still leaves the buffer empty and
			// the inner transform reset.
			Reset();
		}
	}

	public override void Reset()
	{
		Array.Clear(PendingBytes, 0, PendingBytes.Length);
		BufferedCount = 0;
		InnerTransform.Reset();
	}
}
