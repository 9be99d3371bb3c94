/*
 * Exception that keeps the offending token next to its message; the format overload builds the
 * message with string.Format, so ("ab", "{0} is invalid token.", "ab") gives "ab is invalid
 * token.".
 */
using System;

namespace SolriLix.TextLibrary.Tokenize
{
    public class TokenException : Exception
    {
        //--Constructor--//
        public TokenException(string token, string message)
            : base(message) 
        {
            Token = token;
        }

        public TokenException(string token, string format, params object[] values)
            : this(token, string.Format(format, values))
        {
            // nop
        }
            
        //--Property--//
        public string Token { get; set; }
    }
}
