/*
 * An exception that carries only a message, passed on to the base Exception.
 */
using System;

namespace Fentato.Dwergheim.Shared
{
    public class UserAuthenticationException : Exception
    {
        public UserAuthenticationException(string message) : base(message) { }
    }
}
