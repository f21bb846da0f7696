/*
 * Exception that ApiClient's request helpers throw in place of a WebException, with a fixed
 * message and no inner exception.
 */
using System;

namespace CYTADOR.EQTR.Mobile.Network.Exceptions
{
    public class InternetConnectivityException : Exception
    {
        public InternetConnectivityException()
        {
        }

        public InternetConnectivityException(string message)
            : base(message)
        {
        }

        public InternetConnectivityException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
