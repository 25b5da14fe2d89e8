/*
 * An exception that carries an ErrorType and uses its name as the message.
 */
using System;

public class ExceptionDALLETRO : Exception
{
    public enum ErrorType { Imposible }

    public ErrorType Type;

    public ExceptionDALLETRO(ErrorType type) : base(type.ToString())
    {
        Type = type;
    }
}
