/*
 * Wraps a WSError object as it appears in an error response.
 */
namespace Therefore
{
    public class ErrorResponse
    {
        public WSError WSError { get; set; }
    }
}
