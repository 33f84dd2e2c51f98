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
    public sealed class DwmCompositionException : Exception
    {
        public DwmCompositionException()
        {}

        public DwmCompositionException( string message )
            : base( message )
        {}

        public DwmCompositionException( string message, Exception innerException )
            : base( message, innerException )
        {}

        // constructor for deserialization
        private DwmCompositionException( SerializationInfo info, StreamingContext context )
            : base( info, context )
        {}
    }
}
