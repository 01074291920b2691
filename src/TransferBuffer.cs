/// <summary>
/// Groups a byte buffer, offset, optional timeout and completion flags with a lock object.
/// </summary>
internal sealed class TransferBuffer
{
    public readonly object syncRoot = new object();
    public byte[] data;
    public int offset;
    public int? readTimeout;
    public bool isComplete;
    public bool isCancelled;
}
