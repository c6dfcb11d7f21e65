/*
 * A serializable exception that offers the usual message, inner-exception and serialization
 * constructors and adds no behaviour of its own.
 */
using System;
using System.Runtime.Serialization;

namespace ObteDor.LanveVel.Contracts.Chain
{
    [Serializable]
    public class EvaluatorException : Exception
    {
        public EvaluatorException()
        {
        }

        public EvaluatorException(string message) : base(message)
        {
        }

        public EvaluatorException(string message, Exception inner) : base(message, inner)
        {
        }

        /// <summary>
        /// Lets runtime serialization rebuild the exception from SerializationInfo.
        /// </summary>
        protected EvaluatorException(
            SerializationInfo info,
            StreamingContext context) : base(info, context)
        {
        }
    }
}
