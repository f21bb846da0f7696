/*
 * Plain Exception subtype with a parameterless constructor and a message constructor.
 */
using System;

namespace CYTADOR.EQTR.Mobile.Models.Exceptions;

public class EulaException : Exception
{
    public EulaException()
    {
    }

    public EulaException(string message) : base(message)
    {
    }
}
