namespace IxtaVik
{
    public enum TzGetLicenseType
    {
        Web,
        Dialog
    }
}
