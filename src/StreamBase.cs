/*
 * Dispose routes to Close, which calls Dispose2(true) and suppresses finalization, so subclasses
 * free resources by overriding Dispose2.
 */
using System;

internal abstract partial class StreamBase : IDisposable
{
    public abstract bool IsValid();

    public abstract void SetLength(long value);

    public abstract long Seek(long offset, int origin);

    public abstract void SetPosition(long value);

    protected StreamBase()
    {
    }

    public virtual void Close()
    {
        Dispose2(true);
        GC.SuppressFinalize(this);
    }

    public void Dispose()
    {
        Close();
    }

    protected virtual void Dispose2(bool disposing)
    {
    }

    public virtual int ReadByte()
    {
        byte[] buffer = new byte[1];
        // A zero-byte read is reported as −1, which keeps 0 to 255 for real bytes.
        if (Read(buffer, 0, 1) == 0)
        {
            return -1;
        }
        return buffer[0];
    }

    public virtual void WriteByte(byte value)
    {
        byte[] buffer = new byte[1];
        buffer[0] = value;
        Write(buffer, 0, 1);
    }
}
