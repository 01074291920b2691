/*
 * An exception that carries only a message and nothing else.
 */
using System;

internal sealed class CryptoException : Exception
{
    public CryptoException(string message) : base(message)
    {
    }
}
