/*
 * Builds the key=value pieces of a DocuWare integration URL: each parameter class fixes a key and
 * overrides OnGetValue to transform the stored value, and the base GetUrlString joins the key with
 * that result. Subclasses chain, so the credential and query parameters inherit the URL-token
 * Base64 step, while the encrypted parameter passes its value to a DocuwareDecryptor built from
 * the passphrase.
 */
using System.Text;

using System.Web;

namespace IxtaVik
{
    public class DocuwareActionUrlParameter : DocuwareUrlParameter
    {
        private TzDWIntegratorAction _action;

        /// <summary>
        /// The base value is empty because OnGetValue ignores its argument and derives the output
        /// only from the stored action.
        /// </summary>
        public DocuwareActionUrlParameter(TzDWIntegratorAction action) : base("p", string.Empty)
        {
            _action = action;
        }

        protected override string OnGetValue(string value)
        {
            // Both download actions map to "D"; OPEN and any other action value fall back to "V".
            switch (_action)
            {
                case TzDWIntegratorAction.DOWNLOAD :
                    return "D";
                case TzDWIntegratorAction.DOWNLOAD_AND_OPEN :
                    return "D";
                case TzDWIntegratorAction.OPEN :
                    return "V";
                default:
                    return "V";
            }
        }
    }

    public class DocuwareBase64UrlParameter : DocuwareUrlParameter
    {
        public DocuwareBase64UrlParameter(string key, string value) : base(key, value)
        { }

        protected override string OnGetValue(string value)
        {
            // Encodes the UTF-8 bytes as URL-safe Base64: UrlTokenEncode swaps '+' and '/' for '-'
            // and '_' and replaces the trailing '=' padding with a digit giving its count.
            return HttpServerUtility.UrlTokenEncode(System.Text.Encoding.UTF8.GetBytes(value));
        }
    }

    public class DocuwareCredentialUrlParameter : DocuwareBase64UrlParameter
    {
        public DocuwareCredentialUrlParameter(string userName, string password) : base("lc", string.Format("User={0}\\nPwd={1}", userName, password))
        { }
    }

    public class DocuwareEncrytedUrlParameter : DocuwareUrlParameter
    {
        private DocuwareDecryptor _cryptor;

        /// <summary>
        /// One cryptor is created per parameter from the passphrase and reused on every
        /// GetUrlString call.
        /// </summary>
        public DocuwareEncrytedUrlParameter(string key, string value, string passphrase) : base(key, value)
        {
            _cryptor = new DocuwareDecryptor(passphrase);
        }
        public DocuwareEncrytedUrlParameter(string value, string passphrase) : this("ep", value, passphrase)
        { }

        protected override string OnGetValue(string value)
        {
            return _cryptor.Encrypt(value);
        }
    }

    public class DocuwareFileCabinetUrlParameter : DocuwareUrlParameter
    {
        public DocuwareFileCabinetUrlParameter(string fileCabinetID) : base("fc", fileCabinetID)
        { }
    }

    public class DocuwareQueryUrlParameter : DocuwareBase64UrlParameter
    {
        public DocuwareQueryUrlParameter(string query) : base("q", query)
        { }
    }

    public class DocuwareUrlParameter
    {
        private string _key;
        private string _value;

        public DocuwareUrlParameter(string key, string value)
        {
            _key = key;
            _value = value;
        }

        protected virtual string OnGetValue(string value)
        {
            return value;
        }

        /// <summary>
        /// Output is the key, an equals sign and whatever OnGetValue returns; this method applies
        /// no escaping of its own, so any encoding of the value comes only from the subclass
        /// override.
        /// </summary>
        public string GetUrlString()
        {
            return string.Format("{0}={1}", _key, OnGetValue(_value));
        }
    }
}
