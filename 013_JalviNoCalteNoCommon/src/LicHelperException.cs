/*
 * An exception type with no state of its own; each constructor passes its message, inner exception
 * or serialization data straight to Exception.
 */
using System;

namespace JalviNo.CalteNo.Common
{
    public class LicHelperException : Exception
    {
        public LicHelperException()
        {
        }

        public LicHelperException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Used when a serialized instance is rebuilt from SerializationInfo and its
        /// StreamingContext.
        /// </summary>
        protected LicHelperException(
            System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }

        public LicHelperException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
