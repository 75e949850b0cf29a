/*
 * Finds the fallback file nearest a request path by walking up its ancestors. At each level, the
 * first file whose parent directory equals that level wins; for example, "/app/orders/5" falls
 * back to "/app/index.html". If no level matches, the result is null.
 */
using System.Linq;

namespace IxvaLia.Middleware.SpaFallback {
    public class MatchPathToFileStrategy : IMatchPathToFileStrategy {
        public FallbackFile Match (RequestPath requestPath, FallbackFile[] fallbackFiles) {
            do {
                var file = fallbackFiles.Where (f => Comapre (requestPath, f.Path)).FirstOrDefault ();
                if (file != null) {
                    return file;
                }
                requestPath = requestPath.Parent;
            } while (requestPath != null);
            return null;
        }

        public bool Comapre (RequestPath requestPath, RequestPath defaultPath) {
            return defaultPath.Parent.Value == requestPath.Value;
        }
    }
}
