using System;
using System.Net;
using System.Net.Http;
using System.Web.Http.Filters;
using IxtaVik;

namespace IxvaLia
{
    /// <summary>
    /// Fehler einer Operation des SAPI-Managers (DradaVel) oder einer ungültigen Anfrage: HTTP-Status (Vorgabe 400),
    /// Fehlercode des Servers und Meldung.
    /// </summary>
    public class DradaVelException : Exception
    {
        public DradaVelException(string message)
            : this(HttpStatusCode.BadRequest, TzCommandError.OK, message)
        {
        }

        public DradaVelException(TzCommandError errorCode, string message)
            : this(HttpStatusCode.BadRequest, errorCode, message)
        {
        }

        public DradaVelException(HttpStatusCode statusCode, TzCommandError errorCode, string message)
            : base(message)
        {
            StatusCode = statusCode;
            ErrorCode = (int)errorCode;
        }

        public HttpStatusCode StatusCode { get; private set; }

        public int ErrorCode { get; private set; }
    }

    /// <summary>
    /// Antwortet auf eine DradaVelException mit ihrem Status, ihrer Meldung und dem Fehlercode.
    /// </summary>
    public class DradaVelExceptionFilter : ExceptionFilterAttribute
    {
        public override void OnException(HttpActionExecutedContext context)
        {
            var exception = context.Exception as DradaVelException;
            if (exception == null)
                return;

            context.Response = context.Request.CreateResponse(exception.StatusCode,
                new { Message = exception.Message, ErrorCode = exception.ErrorCode });
        }
    }
}
