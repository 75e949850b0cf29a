namespace LanviRa.EBICS
{
    // X.509 data for use in key management. 
    // 1.5 [8 1536 RSA/SHA256]
    // 1.6 [10 2048 RSA/SHA256]
    // 2.5 [16 3072 RSA/SHA256]
    // http://www.jarvana.com/jarvana/view/org/ebics/security/2.3/security-2.3-javadoc.jar!/org/ebics/security/xml/XAdESHeader.html
    public enum SecurityVersion
    {
        [Algorithm("http://www.w3.org/2001/04/xmlenc#sha256")]
        X002, // 1536 bits, SHA-256

        A004, // 2048 bits, SHA-256

        [Algorithm("http://www.w3.org/2001/04/xmlenc#sha256")]
        A005, // 3072 bits, SHA-512 (usage of SHA-512 is still to be defined, so SHA-256 used for now).

        [Algorithm("http://www.w3.org/2001/04/xmlenc#sha256")]
        A006, // 3072 bits, ECC

        [Algorithm("http://www.w3.org/2001/04/xmlenc#sha256")]
        E002, // 3072 bits
    }
}
