/*
 * Computes, once per T, the byte size of one element via Buffer.ByteLength, which accepts only
 * primitive element types.
 */
using System;

namespace K2;

internal sealed class ElementSizeCache<T>
{
	public ElementSizeCache()
	{
	}

	public static readonly int ElementSize = Buffer.ByteLength(new T[1]);
}
