namespace IxtaVik
{
    public enum TzImportVatConversionKind
    {
        None,
        Default,
        File        
    }
}
