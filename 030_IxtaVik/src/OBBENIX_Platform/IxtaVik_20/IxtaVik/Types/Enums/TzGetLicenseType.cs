namespace IxtaVik
{
    public enum TzGetLicenseType
    {
        Web,
        Dialog,
        // Name, unter dem das Hauptfenster (015) die Lizenz über den Dialog erneuert
        Update = Dialog,
    }
}
