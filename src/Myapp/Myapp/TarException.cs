using System;

namespace Myapp
{
        /// <summary>
        /// Exception class for handling unique tar-formatting problems.
        /// </summary>
        public class TarException : Exception
        {
                /// <summary>
                /// Creates new instance of tar exception.
                /// </summary>
                /// <param name="message">Message to be shown in the exception.</param>
                public TarException(string message) : base(message)
                {
                }
        }
}
