/// <summary>
/// Holds six separate values for a channel: signed low and high values and unsigned low limit, high
/// limit, step and count, each read and written through its own Get and Set method. The setters
/// store values as given with no range check, so low may exceed high or lie outside the limits.
/// </summary>
internal sealed class ChannelMetrics
{
    private int _low;
    private int _high;
    private uint _lowLimit;
    private uint _highLimit;
    private uint _step;
    private uint _count;

    public int GetLow()
    {
        return _low;
    }

    public void SetLow(int value)
    {
        _low = value;
    }

    public int GetHigh()
    {
        return _high;
    }

    public void SetHigh(int value)
    {
        _high = value;
    }

    public uint GetLowLimit()
    {
        return _lowLimit;
    }

    public void SetLowLimit(uint value)
    {
        _lowLimit = value;
    }

    public uint GetHighLimit()
    {
        return _highLimit;
    }

    public void SetHighLimit(uint value)
    {
        _highLimit = value;
    }

    public uint GetStep()
    {
        return _step;
    }

    public void SetStep(uint value)
    {
        _step = value;
    }

    public uint GetCount()
    {
        return _count;
    }

    public void SetCount(uint value)
    {
        _count = value;
    }
}
