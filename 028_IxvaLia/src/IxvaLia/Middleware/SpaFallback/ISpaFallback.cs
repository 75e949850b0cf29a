namespace IxvaLia.Middleware.SpaFallback {
    /// <summary>
    /// Findet die Startdateien (index.html) der Web-App unter ihrem Ordner.
    /// </summary>
    public interface IDefaultFilesFinder {
        FallbackFile[] GetDefaultFiles (string rootFolder);
    }

    /// <summary>
    /// Wählt die Startdatei, die eine unbekannte Adresse der Web-App beantwortet.
    /// </summary>
    public interface IFallbackPathProvider {
        FallbackFile GetFallbackPath (RequestPath requestPath);
    }

    /// <summary>
    /// Regel, nach der eine Adresse zu einer Startdatei passt.
    /// </summary>
    public interface IMatchPathToFileStrategy {
        FallbackFile Match (RequestPath requestPath, FallbackFile[] fallbackFiles);
    }
}
