/*
 * Exception for a fault-codes source that cannot be found, with the usual exception constructors,
 * each forwarding to the base Exception.
 */
using System;
using System.Runtime.Serialization;

namespace CYTADOR.EQTR.Mobile.FaultCodes.DataAccessors.Exceptions {
    public class FaultCodesSourceNotFoundException : Exception {
        public FaultCodesSourceNotFoundException() { }

        /// <summary>
        /// Serialization constructor that rebuilds the exception from SerializationInfo.
        /// </summary>
        protected FaultCodesSourceNotFoundException(SerializationInfo info, StreamingContext context)
            : base(info, context) { }

        public FaultCodesSourceNotFoundException(string message) : base(message) { }

        public FaultCodesSourceNotFoundException(string message, Exception innerException) : base(message,
            innerException) { }
    }
}
