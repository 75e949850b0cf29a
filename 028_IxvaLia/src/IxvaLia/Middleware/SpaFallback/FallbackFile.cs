/*
 * Pairs a normalized request path with the text served for it as a fallback page.
 */
namespace IxvaLia.Middleware.SpaFallback {
    public class FallbackFile {
        public FallbackFile (RequestPath path, string content) {
            Path = path;
            Content = content;
        }

        public RequestPath Path { get; }
        public string Content { get; }
    }
}
