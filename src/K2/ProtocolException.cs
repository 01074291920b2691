/*
 * Exception type exposing the three standard constructors: no arguments, a message, or a message
 * plus an inner exception.
 */
using System;

namespace K2;

internal class ProtocolException : Exception
{
    public ProtocolException()
    {
    }

    public ProtocolException(string message)
        : base(message)
    {
    }

    public ProtocolException(string message, Exception inner)
        : base(message, inner)
    {
    }
}
