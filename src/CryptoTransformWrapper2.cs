/*
 * Adapts an ICryptoTransform to TransformBase by forwarding the block size, the reuse flag and
 * both transform calls unchanged to the wrapped object.
 */
using System.Security.Cryptography;

internal sealed class CryptoTransformWrapper2 :TransformBase
{
    System.Security.Cryptography.ICryptoTransform inner;
    public CryptoTransformWrapper2(System.Security.Cryptography.ICryptoTransform transform)
    {
        inner = transform;
    }

    /// <summary>
    /// The wrapper owns the wrapped transform: disposing the wrapper disposes it.
    /// </summary>
    public override void Dispose()
    {
        this.inner.Dispose();
    }

    public override bool CanReuseTransform
    {
        get { return inner.CanReuseTransform; }
    }

    public override int InputBlockSize
    {
        get { return inner.InputBlockSize; }
    }
	
    public override int TransformBlock(byte[] input, int 
        inputOffset, int inputCount, byte[] output, int outputOffset) { 
	return
		inner.TransformBlock(input, inputOffset, inputCount, output, outputOffset); }
	public override byte[] TransformFinalBlock(byte[] input, int inputOffset, int inputCount) { 
	return inner.TransformFinalBlock(input, inputOffset, inputCount); }
}
