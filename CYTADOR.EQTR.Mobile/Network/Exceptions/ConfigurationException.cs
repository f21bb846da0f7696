/*
 * Exception raised by the licensing and synchronization services when a value they need is absent
 * from application local storage, before any network call for that step.
 */
using System;
using System.Runtime.Serialization;

namespace CYTADOR.EQTR.Mobile.Network.Exceptions
{
    public class ConfigurationException : Exception
    {
        public ConfigurationException()
        {
        }

        public ConfigurationException(string message)
            : base(message)
        {
        }

        public ConfigurationException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        protected ConfigurationException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
