/*
 * Finalization of this guard copies its array into a shared TransferBuffer once, then zeroes the
 * array.
 */
using System;

internal sealed class ArrayReleaseGuard
{
	
	public readonly Array arrayToRelease;

	
	public readonly SeriesReferenceHolder owner;

	
	public readonly TransferBuffer releaseState;

	
	public ArrayReleaseGuard(Array arr, SeriesReferenceHolder holder, TransferBuffer store)
	{
		this.arrayToRelease = arr;
		this.owner = holder;
		this.releaseState = store;
	}

	
	/// <summary>
	/// The lock and isCancelled flag let only the first finalizer store data, and the copy is made
	/// before the array is cleared.
	/// </summary>
	~ArrayReleaseGuard()
	{
		lock (this.releaseState.syncRoot)
		{
			if (!this.releaseState.isCancelled)
			{
				this.releaseState.data = ByteArrayHelper.ToByteArray(this.arrayToRelease);
				this.releaseState.isCancelled = true;
				Array.Clear(this.arrayToRelease, 0, this.arrayToRelease.Length);
			}
		}
	}
}
