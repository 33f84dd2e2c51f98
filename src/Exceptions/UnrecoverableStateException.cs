/*
 * Defines a sealed, serializable exception that adds a description and a top window handle to
 * Exception's message. Only Description takes part in serialization, so a deserialized instance
 * has TopWindowHandle equal to IntPtr.Zero.
 */
using System;
using System.Text;
using System.Runtime.Serialization;

namespace StartComp.Exceptions
{
    [Serializable]
    public sealed class UnrecoverableStateException : Exception
    {
        private string description;
        private IntPtr topWindowHandle;

        public UnrecoverableStateException()
        {}

        public UnrecoverableStateException( string message )
            : base( message )
        {}

        public UnrecoverableStateException( string message, Exception innerException )
            : base( message, innerException )
        {}

        /// <summary>
        /// The description is kept apart from message, which goes to the base Exception.
        /// </summary>
        public UnrecoverableStateException( string description, string message, IntPtr topWindowHandle )
            : base( message )
        {
            this.description = description;
            this.topWindowHandle = topWindowHandle;
        }

        // constructor for deserialization
        private UnrecoverableStateException( SerializationInfo info, StreamingContext context )
            : base( info, context )
        {
            // Reads the entry that GetObjectData writes; the base constructor restores message and
            // the other base fields.
            this.description = info.GetString( "Description" );
        }
        
        public string Description
        {
            get { return this.description; }
            set { this.description = value; }
        }

        public IntPtr TopWindowHandle
        {
            get { return this.topWindowHandle; }
            set { this.topWindowHandle = value; }
        }
        
        /// <summary>
        /// Adds Description, possibly null, before the base data, so the private constructor can
        /// read it back.
        /// </summary>
        public override void GetObjectData( SerializationInfo info, StreamingContext context )
        {
            info.AddValue( "Description", Description );
            base.GetObjectData( info, context );
        }       
    }
}
