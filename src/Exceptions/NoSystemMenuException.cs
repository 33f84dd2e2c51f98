/*
 * Defines a sealed, serializable exception carrying nothing beyond Exception's message and inner
 * exception, with the usual four constructors; the private one rebuilds an instance from
 * SerializationInfo.
 */
using System;
using System.Runtime.Serialization;

namespace StartComp.Exceptions
{
    [Serializable]
    public sealed class NoSystemMenuException : Exception
    {
        public NoSystemMenuException()
        {}

        public NoSystemMenuException( string message )
            : base( message )
        {}

        public NoSystemMenuException( string message, Exception innerException )
            : base( message, innerException )
        {}

        // constructor for deserialization
        private NoSystemMenuException( SerializationInfo info, StreamingContext context )
            : base( info, context )
        {}
    }
}
