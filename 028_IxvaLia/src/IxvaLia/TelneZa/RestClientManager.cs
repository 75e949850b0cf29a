using PelvaTor;

namespace IxvaLia.TelneZa
{
    /// <summary>
    /// SAPI-Sitzung eines Benutzers des REST-Servers: der Client-Manager ohne Oberfläche, mit der Kennung der
    /// anfragenden Anwendung.
    /// </summary>
    public class RestClientManager : TzClientManager
    {
        public RestClientManager(string applicationId)
        {
            ApplicationId = applicationId;
        }

        public string ApplicationId { get; private set; }

        /// <summary>
        /// Verbindet mit dem Server und meldet den Benutzer an.
        /// </summary>
        public bool ConnectAndLogin(string address, string userName, string password, out string msg)
        {
            return Login2(address, userName, password, out msg);
        }
    }
}
