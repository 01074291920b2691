/*
 * Wraps a block cipher so input of any length can be encrypted or decrypted with padding.
 * Configure sets the direction and must run before any data is passed. TransformBlocks then
 * processes whole blocks as they become available while holding the last, possibly partial, block
 * in PendingBytes. CopyFinalBlock pads or unpads that held block and ends the operation.
 * GetOutputSize and GetFullBlockLength let callers size output buffers for those two calls.
 */
using System;

sealed class PaddedBlockCipher : BufferedCipherStream {
    private readonly PaddingBase padding;

    public PaddedBlockCipher(BlockAlgorithm cipher, PaddingBase padding) {
        InnerTransform = cipher;
        this.padding = padding;
        // The holding buffer is exactly one cipher block long, and BufferedCount tracks how much
        // of it is filled.
        PendingBytes = new byte[cipher.GetBlockSize()];
        this.BufferedCount = 0;
    }

    public PaddedBlockCipher(BlockAlgorithm cipher)
        : this(cipher, new Pkcs7Padding()) { }

    public override void Configure(bool encrypting, ByteSourceBase parameters) {
        IsEncrypting = encrypting;
        Reset();
        this.padding.Reset();
        InnerTransform.Initialize(encrypting, parameters);
    }

    /// <summary>
    /// Output size for the remaining data, including the final block. With 16-byte blocks and
    /// nothing buffered, 32 bytes give 48 when encrypting (a whole padding block is added) and 32
    /// when decrypting. 20 bytes round up to 32.
    /// </summary>
    public override int GetOutputSize(int length) {
        int total = length + BufferedCount;
        int remainder = total % PendingBytes.Length;
        if (remainder == 0) {
            if (IsEncrypting) {
                return total + PendingBytes.Length;
            }

            return total;
        }

        return total - remainder + PendingBytes.Length;
    }

    /// <summary>
    /// Bytes TransformBlocks will write now. One block is held back even when the total is a block
    /// multiple, so 32 gives 16 and 20 also gives 16.
    /// </summary>
    public override int GetFullBlockLength(int length) {
        int total = length + BufferedCount;
        int remainder = total % PendingBytes.Length;
        if (remainder == 0) {
            return total - PendingBytes.Length;
        }

        return total - remainder;
    }

    public override int TransformBlocks(byte[] input, int inputOffset, int length, byte[] output, int outputOffset) {
        if (length < 0) {
            throw new ArgumentException("");
        }

        int blockSize = GetBlockSize();
        int fullLength = GetFullBlockLength(length);
        if (fullLength > 0 && outputOffset + fullLength > output.Length) {
            throw new CryptoException("");
        }

        int written = 0;
        int gap = PendingBytes.Length - BufferedCount;
        // The strict > leaves input that exactly fills the buffer buffered for CopyFinalBlock.
        // With 16-byte blocks, nothing buffered and length 40, 16 bytes fill and flush the buffer,
        // one more block is processed straight from input, and 8 bytes stay buffered, returning
        // 32.
        if (length > gap) {
            Array.Copy(input, inputOffset, PendingBytes, BufferedCount, gap);
            written += InnerTransform.ProcessBlock(PendingBytes, 0, output, outputOffset);
            BufferedCount = 0;
            length -= gap;
            inputOffset += gap;
            while (length > PendingBytes.Length) {
                written += InnerTransform.ProcessBlock(input, inputOffset, output, outputOffset + written);
                length -= blockSize;
                inputOffset += blockSize;
            }
        }

        Array.Copy(input, inputOffset, PendingBytes, BufferedCount, length);
        BufferedCount += length;
        return written;
    }

    public override int CopyFinalBlock(byte[] output, int outputOffset) {
        int blockSize = InnerTransform.GetBlockSize();
        int written = 0;
        if (IsEncrypting) {
            // A full held block is encrypted first and a whole block of padding follows, so room
            // for two blocks is checked before writing.
            if (BufferedCount == blockSize) {
                if (outputOffset + 2 * blockSize > output.Length) {
                    Reset();
                    throw new CryptoException("");
                }

                written = InnerTransform.ProcessBlock(PendingBytes, 0, output, outputOffset);
                BufferedCount = 0;
            }

            padding.Pad(PendingBytes, BufferedCount);
            written += InnerTransform.ProcessBlock(PendingBytes, 0, output, outputOffset + written);
            Reset();
        } else {
            // Decryption needs a whole held block; any other count means the ciphertext length was
            // not a block multiple.
            if (BufferedCount == blockSize) {
                written = InnerTransform.ProcessBlock(PendingBytes, 0, PendingBytes, 0);
                BufferedCount = 0;
            } else {
                Reset();
                throw new CryptoException("");
            }

            // The block was decrypted in place, and its length minus Unpad's result is copied out.
            // Reset sits in finally so it runs even when Unpad throws.
            try {
                written -= padding.Unpad(PendingBytes);
                Array.Copy(PendingBytes, 0, output, outputOffset, written);
            } finally {
                Reset();
            }
        }

        return written;
    }
}
