using System;

namespace renrelio.vbecs.AdminApp.Exceptions
{
    /// <summary>
    /// A kind of <seealso cref="Exception"/> that is thrown when
    /// a critical, non-recoverable error occurs.
    /// </summary>
    /// <seealso cref="System.Exception" />
    public class UnrecoverableException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="UnrecoverableException"/> class.
        /// </summary>
        /// <param name="message">The message that describes the error.</param>
        public UnrecoverableException(string message) : base(message)
        {
        }
    }
}
