/*
 * An Exception subclass whose only constructor takes a message.
 */
using System;

namespace DizzyApp.Core.Exceptions
{
    public class AlreadyExistException : Exception
    {
        public AlreadyExistException(string message) : base(message)
        {
        }
    }
}
