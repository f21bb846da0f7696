/*
 * Exception that ApiClient uses for non-success replies, Success-false bodies and unexpected
 * failures. It is Serializable and has the matching protected constructor, so instances can be
 * rebuilt from SerializationInfo.
 */
using System;
using System.Runtime.Serialization;

namespace CYTADOR.EQTR.Mobile.Network.Exceptions
{
    [Serializable]
    public class ServerErrorException : Exception
    {
        public ServerErrorException()
        {
        }

        public ServerErrorException(string message)
            : base(message)
        {
        }

        public ServerErrorException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        protected ServerErrorException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
