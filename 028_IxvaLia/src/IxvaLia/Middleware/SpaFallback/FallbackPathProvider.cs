/*
 * Picks the fallback page for a request. On every call it asks the files finder for candidate
 * files under the root folder, then lets the matching strategy choose one, which is null when
 * nothing matches.
 */
namespace IxvaLia.Middleware.SpaFallback {
    public class FallbackPathProvider : IFallbackPathProvider {
        private string _rootFolder;
        private IDefaultFilesFinder _defaultFilesFinder;
        private IMatchPathToFileStrategy _matchingStrategy;

        public FallbackPathProvider (string rootFolder, IDefaultFilesFinder defaultFilesFinder, IMatchPathToFileStrategy matchingStrategy) {
            _rootFolder = rootFolder;
            _defaultFilesFinder = defaultFilesFinder;
            _matchingStrategy = matchingStrategy;
        }

        public FallbackFile GetFallbackPath (RequestPath requestPath) {
            var files = _defaultFilesFinder.GetDefaultFiles (_rootFolder);
            return _matchingStrategy.Match (requestPath, files);
        }
    }
}
