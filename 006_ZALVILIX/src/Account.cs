/*
 * Plain data holder for an account's IBAN and Id, implementing IAccount.
 */
namespace ZALVILIX
{
    public class Account : IAccount
    {
        public string IBAN { get; set;}
        public string Id { get; set;}
    }
}
