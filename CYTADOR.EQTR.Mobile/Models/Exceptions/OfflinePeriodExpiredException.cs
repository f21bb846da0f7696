/*
 * Plain Exception subtype offering a parameterless constructor and one passing its message to the
 * base.
 */
using System;

namespace CYTADOR.EQTR.Mobile.Models.Exceptions;

public class OfflinePeriodExpiredException : Exception
{
    public OfflinePeriodExpiredException()
    {
    }

    public OfflinePeriodExpiredException(string message) : base(message)
    {
    }
}
