using System;
using System.Net;

namespace MelroVik.ClientLibrary.Services
{
    public class ApiException : Exception
    {
        public HttpStatusCode StatusCode { get; }

        public ApiException(HttpStatusCode statusCode, string content)
            : base($"{(int)statusCode} {statusCode}: {content}")
        {
            StatusCode = statusCode;
        }
    }
}
