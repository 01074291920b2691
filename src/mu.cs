using System;

// One block of BlockCache: its bytes (SamplingSettings.MaxValue long), key, a value kept with it, and last use.
internal sealed class mu
{
    public byte[] dqk;
    public int dql;
    public int dqm;
    public DateTime dqn;
}
