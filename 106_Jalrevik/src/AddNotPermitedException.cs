/*
 * Exception type visible only within its assembly, with an optional message and wrapped cause.
 */
using System;

internal class AddNotPermitedException : Exception
{
    public AddNotPermitedException()
    {
    }

    public AddNotPermitedException(string s) : base(s)
    {
    }

    public AddNotPermitedException(string s, Exception ex) : base(s, ex)
    {
    }
}
