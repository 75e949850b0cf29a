/*
 * Immutable client option whose VAT auto-resolve flag stays null, not false, when omitted.
 */
namespace Obbenix.Core.Application.Providers
{
    public class ClientConfig
    {
        public bool? AutoresolveVat { get; }

        public ClientConfig(bool? autoresolveVat = null)
        {
            AutoresolveVat = autoresolveVat;
        }
    }
}
