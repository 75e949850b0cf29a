using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Therefore
{
    public class ConnectionToken
    {
        public string Token { get; set; }
    }

    /// <summary>
    /// Fehlerangabe der Therefore Web API
    /// </summary>
    public class WSError
    {
        public int ErrorCode { get; set; }
        public string ErrorCodeString { get; set; }
        public string ErrorMessage { get; set; }
    }

    public class DisplayProperties
    {
        public int? Alignment { get; set; }
        public string Format { get; set; }
    }

    public class Tab
    {
        public int TabNo { get; set; }
        public string Caption { get; set; }
    }

    public class RoleAccessMask
    {
        public long Value { get; set; }
    }

    /// <summary>
    /// Fehler einer Therefore-Anfrage mit der Meldung des Servers
    /// </summary>
    public class ThereforeException : Exception
    {
        public ThereforeException(string message, WSError error) : base(message)
        {
            Error = error;
        }

        public WSError Error { get; }

        /// <summary>
        /// Ausnahme aus dem Inhalt einer Fehlerantwort (ErrorResponse im JSON, sonst der Text selbst)
        /// </summary>
        public static ThereforeException FromContent(string content)
        {
            try
            {
                var response = JsonConvert.DeserializeObject<ErrorResponse>(content);
                if (response?.WSError != null)
                {
                    return new ThereforeException(response.WSError.ErrorMessage ?? response.WSError.ErrorCodeString, response.WSError);
                }
            }
            catch (JsonException)
            {
            }

            return new ThereforeException(string.IsNullOrEmpty(content) ? "Therefore: empty error response" : content, null);
        }
    }
}
