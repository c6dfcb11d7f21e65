/*
 * A serializable exception that offers the usual message, inner-exception and serialization
 * constructors and adds no behaviour of its own.
 */
using System;
using System.Runtime.Serialization;

namespace ObteDor.LanveVel.Contracts.Chain
{
    [Serializable]
    public class ChainException : Exception
    {
        public ChainException()
        {
        }

        public ChainException(string message) : base(message)
        {
        }

        public ChainException(string message, Exception inner) : base(message, inner)
        {
        }

        /// <summary>
        /// Lets runtime serialization rebuild the exception from SerializationInfo.
        /// </summary>
        protected ChainException(
            SerializationInfo info,
            StreamingContext context) : base(info, context)
        {
        }
    }
}
