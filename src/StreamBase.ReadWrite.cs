internal abstract partial class StreamBase
{
    /// <summary>
    /// Subclasses supply both; offset and count mark the buffer span used.
    /// </summary>
    public abstract int Read(byte[] buffer, int offset, int count);

    public abstract void Write(byte[] buffer, int offset, int count);
}
