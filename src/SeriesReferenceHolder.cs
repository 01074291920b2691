/*
 * Holds two weak references and a TransferBuffer, with no behaviour of its own.
 */
using System;

internal sealed class SeriesReferenceHolder
{
	public WeakReference FirstWeakReference;

	public WeakReference SecondWeakReference;

	public TransferBuffer State;

	public SeriesReferenceHolder()
	{
	}
}
