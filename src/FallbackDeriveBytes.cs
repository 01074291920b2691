/*
 * Derives key bytes with Rfc2898DeriveBytes and switches to Pbkdf2DeriveBytes, built from the same
 * password, salt and iteration count, when creating or calling the former throws. The switch is a
 * static flag, so after one failure every instance in the process goes straight to the fallback.
 */
using System;
using System.Security.Cryptography;

internal sealed class FallbackDeriveBytes :System.Security.Cryptography.DeriveBytes
{
    private readonly byte[] password;
    private readonly byte[] salt;
    private readonly int iterations;
    public FallbackDeriveBytes(byte[] password2, byte[] salt2, int iterations2)
    {
        password = password2;
        salt = salt2;
        iterations = iterations2;
        if (!useFallback)
        {
            try
            {
                inner = new System.Security.Cryptography.Rfc2898DeriveBytes(password2, salt2, iterations2);
            }
            catch
            {
                useFallback = true;
            }
        }
        if (inner == null)
        {
            inner = new Pbkdf2DeriveBytes(password2, salt2, iterations2);
        }
    }

    public override byte[] GetBytes(int count)
    {
        byte[] result = null;
        if (!useFallback)
        {
            try
            {
                result = inner.GetBytes(count);
            }
            catch
            {
                useFallback = true;
            }
        }
        if (result == null)
        {
            // An instance built before another instance set the flag still holds the first
            // implementation, so it is replaced here.
            if (!(inner is Pbkdf2DeriveBytes))
                inner = new Pbkdf2DeriveBytes(password, salt, iterations);
            result = inner.GetBytes(count);
        }
        return result;
    }

    public override void Reset()
    {
        throw new NotSupportedException();
    }

    private System.Security.Cryptography.DeriveBytes inner;
    private static volatile bool useFallback;
}
