/*
 * Exception for serialized input that cannot be read, thrown by DeserializationStream when a
 * declared length exceeds the remaining bytes; each constructor only forwards its arguments to
 * Exception.
 */
using System;
using System.Runtime.Serialization;

namespace ObteDor.LanveVel.Contracts.Serialization
{
    [Serializable]
    public class DeserializationException : Exception
    {
        public DeserializationException()
        {
        }

        public DeserializationException(string message) : base(message)
        {
        }

        public DeserializationException(string message, Exception inner) : base(message, inner)
        {
        }

        protected DeserializationException(
            SerializationInfo info,
            StreamingContext context) : base(info, context)
        {
        }
    }
}
