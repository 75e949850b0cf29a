namespace LanviRa.EBICS
{
    // Order attribute:
    // OZHNN / DZHNN / DZNNN / UZHNN are from the bank to a customer;
    // NNNNN means no information about direction.
    //
    // Download                     a file transmission is:                     from the bank to a customer;
    // Download, authenticate       a file transmission is authenticated;       from the bank to a customer;
    // Download, authenticate, zip  a file transmission is authenticated, zip;  from the bank to a customer;
    // Download, zip                a file transmission is zip;                 from the bank to a customer;
    // Not known, attributes changed(?)
    
    // "OZHNN" - means a file transmission is not zipped (Z) from the bank to a customer (O - otherside);
    // "DZHNN" - means a file transmission is zipped (Z) and without authentication from the bank to a customer (O - otherside);
    // "DZNNN" - means a file transmission is zipped (Z) with authentication (V) from the bank to a customer (O - otherside);
    // "UZHNN" - means a file transmission is not zipped (Z) to the bank from a customer (O - otherside);
    public enum OrderAttributeType
    {
        OZHNN,
        UZHNN,
        DZHNN,
        DZNNN,
        NNNNN
    }
}
