/*
 * Normalizes a path to lower case, forward slashes and a leading slash, and computes its parent
 * lazily, then caches it. The parent drops the last segment: "/a/b" gives "/a", "/a" gives "/"
 * because the empty result is re-prefixed, and "/" gives null.
 */
namespace IxvaLia.Middleware.SpaFallback {
    public class RequestPath {
        private RequestPath _parent;
        public RequestPath (string path) {
            path = path.ToLower ().Replace ("\\", "/");
            if (!path.StartsWith ("/")) {
                path = "/" + path;
            }
            Value = path;
        }

        public string Value { get; }
        public RequestPath Parent {
            get {
                if (_parent == null) {
                    _parent = GetParent ();
                }
                return _parent;
            }
        }

        private RequestPath GetParent () {
            if (Value == "/") {
                return null;
            }
            return new RequestPath (Value.Substring (0, Value.LastIndexOf ("/")));
        }

    }
}
