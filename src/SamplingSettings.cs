/*
 * Holds five integer settings with defaults and compares instances by value. Both Equals overloads
 * go through AreEqual, which accepts identical references, rejects a null side and otherwise
 * compares every property. GetHashCode mixes the same five properties, so equal instances hash
 * alike.
 */
using System;

internal sealed class SamplingSettings : IEquatable<SamplingSettings>
{
    public int MaxValue { get; set; } = 255;
    public int PageSize { get; set; } = 12;
    public int Scale { get; set; } = 96;
    public int Retries { get; set; } = 10;
    public int Threads { get; set; } = 4;

    /// <summary>
    /// Default is one shared, mutable instance, so a change made through it is seen by every caller
    /// of Default.
    /// </summary>
    private static readonly SamplingSettings _defaultInstance = new SamplingSettings();

    public static SamplingSettings Default
    {
        get { return _defaultInstance; }
    }

    public override bool Equals(object obj)
    {
        return AreEqual(this, obj as SamplingSettings);
    }

    public bool Equals(SamplingSettings gc)
    {
        return AreEqual(this, gc);
    }

    public static bool AreEqual(SamplingSettings Arg1, SamplingSettings Arg2)
    {
        if (ReferenceEquals(Arg1, Arg2))
        {
            return true;
        }
        else
        {
            if (Arg1 == null || Arg2 == null)
            {
                return false;
            }
            return Arg1.MaxValue == Arg2.MaxValue
                && Arg1.PageSize == Arg2.PageSize
                && Arg1.Scale == Arg2.Scale
                && Arg1.Retries == Arg2.Retries
                && Arg1.Threads == Arg2.Threads;
        }
    }

    public override int GetHashCode()
    {
        // Changing a property after the instance is stored in a hashed collection changes its hash
        // code.
        int hashCode = -8832819 + MaxValue.GetHashCode();
        hashCode = hashCode * -1521134295 + PageSize.GetHashCode();
        hashCode = hashCode * -1521134295 + Scale.GetHashCode();
        hashCode = hashCode * -1521134295 + Retries.GetHashCode();
        hashCode = hashCode * -1521134295 + Threads.GetHashCode();
        return hashCode;
    }
}
