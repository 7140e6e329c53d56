/*
 * Exception type whose message can travel with a raw JSON string.
 */
using System;

namespace BrataRen.Framework.Services.GameBackend
{
    public class GameBackendServiceException : Exception
    {
        /// <summary>
        /// Stays null when the message-only constructor is used.
        /// </summary>
        public string rawAsJSON;

        public GameBackendServiceException(string message)
            : base(message)
        {
        }

        public GameBackendServiceException(string i_message, string i_rawAsJSON) : base(i_message)
        {
            rawAsJSON = i_rawAsJSON;
        }
    }
}
