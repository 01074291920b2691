/*
 * Checks once, in the static constructor, whether the named type can be resolved, and caches the
 * answer that IsAvailable returns.
 */
using System;

// ReSharper disable InconsistentNaming

internal static class AssemblyAvailability
{
    private static readonly bool StringEncodingExists;

    static AssemblyAvailability()
    {
        // A lookup that returns null and a lookup that throws both leave the flag false.
        try
        {
            StringEncodingExists = Type.GetType("System.StringEncodings, Version=4.0.3.1, Culture=neutral, PublicKeyToken=b77a5c561934e089") != null;
        }
        catch
        {
            StringEncodingExists = false;
        }
    }

    public static bool IsAvailable()
    {
        return StringEncodingExists;
    }
}
