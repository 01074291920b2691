/*
 * Abstract block transform: TransformBlock writes whole blocks into the caller's output buffer and
 * returns an int, while TransformFinalBlock takes the last part and returns a new array.
 */
using System;

// A cryptographic transform (CryptoTransformWrapper2 adapts System.Security.Cryptography.ICryptoTransform to it).
internal abstract class TransformBase : IDisposable
{
    public abstract bool CanReuseTransform { get; }

    public abstract int InputBlockSize { get; }

    public abstract int TransformBlock(byte[] input, int inputOffset, int inputCount, byte[] output, int outputOffset);

    public abstract byte[] TransformFinalBlock(byte[] input, int inputOffset, int inputCount);

    public abstract void Dispose();
}
