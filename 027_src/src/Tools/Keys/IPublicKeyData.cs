namespace LanviRa.EBICS.Keys
{
    public interface IPublicKeyData
    {
        // RSA key public exponent.
        byte[] Exponent { get; }

        // RSA key public modulus.
        byte[] Modulus { get; }
    }
}
