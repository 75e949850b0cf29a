using System;
using System.ServiceModel;
using System.ServiceModel.Channels;
using DalsaRa;

namespace IxtaVik
{
    /// <summary>
    /// Verbindung zum Lizenzdienst DalsaRa (ObbenixLicenseHost, net.pipe://localhost/DalsaRa; unter Mono, das keinen
    /// net.pipe-Kanal hat, net.tcp://127.0.0.1:TzTypesSettings.LicensePort/DalsaRa), der die native
    /// Lizenzbibliothek (license.dll/licensegui.dll) aufruft. Ist der Dienst nicht erreichbar, liefert jeder Aufruf -1
    /// und Exception nennt den Grund: die Lizenz bleibt dann ungeprüft, also nicht gültig.
    /// </summary>
    public class TzLicenseProxyManager : IDisposable
    {
        private readonly string address = TzTypesSettings.IsLinux ? "net.tcp://127.0.0.1:" + TzTypesSettings.LicensePort + "/DalsaRa" : "net.pipe://localhost/DalsaRa";

        private ChannelFactory<ILicenseServiceContract> factory;
        private ILicenseServiceContract proxy;

        /// <summary>Letzter Fehler der Verbindung zum Lizenzdienst.</summary>
        public static Exception Exception { get; private set; }

        public TzLicenseProxyManager()
        {
            Exception = null;
            try
            {
                factory = new ChannelFactory<ILicenseServiceContract>(CreateBinding(), new EndpointAddress(address));
                proxy = factory.CreateChannel();
                proxy.Init();
            }
            catch (Exception ex)
            {
                OnException(ex);
                proxy = null;
            }
        }

        /// <summary>
        /// Bindung des Lizenzdienstes (auch für ObbenixLicenseHost). Unter Mono TCP mit binärer Kodierung wie NetTcpBinding,
        /// aber ohne dessen Transaktionsbindung: Mono öffnet dafür im Thread des Aufrufers einen TransactionScope, den es
        /// nicht freigibt, und die SQL-Verbindungen des Threads scheitern danach.
        /// </summary>
        public static Binding CreateBinding()
        {
            if (!TzTypesSettings.IsLinux)
                return new NetNamedPipeBinding(NetNamedPipeSecurityMode.Transport);
            return new CustomBinding(new BinaryMessageEncodingBindingElement(), new TcpTransportBindingElement());
        }

        private ILicenseServiceContract Service
        {
            get { return proxy ?? throw new CommunicationException("License service not connected: " + address, Exception); }
        }

        private int OnException(Exception ex)
        {
            if (Exception == null)
                Exception = ex;
            TzTypesSettings.LogException("TzLicenseProxyManager", ex);
            return -1;
        }

        public int openSession(ref string session, ref string licenseFileName)
        {
            try { return Service.openSession(ref session, ref licenseFileName); }
            catch (Exception ex) { return OnException(ex); }
        }

        /// <summary>
        /// Beendet die Sitzung und schliesst den Kanal ohne Done() (der Dienst läuft weiter): TzServerLicenseInstance nimmt
        /// für jede Sitzung einen neuen Proxy und gibt ihn nicht frei; offene Kanäle hielten sonst den Dienst besetzt.
        /// </summary>
        public int closeSession()
        {
            try { return Service.closeSession(); }
            catch (Exception ex) { return OnException(ex); }
            finally { Close(false); }
        }

        public int getLastException(ref string message, ref int helpContext)
        {
            try { return Service.getLastException(ref message, ref helpContext); }
            catch (Exception ex) { return OnException(ex); }
        }

        public int importData(ref string data)
        {
            try { return Service.importData(ref data); }
            catch (Exception ex) { return OnException(ex); }
        }

        public int importEmergencyCode(ref string emergencyCode)
        {
            try { return Service.importEmergencyCode(ref emergencyCode); }
            catch (Exception ex) { return OnException(ex); }
        }

        public int queryProperty(ref string query, ref string result)
        {
            try { return Service.queryProperty(ref query, ref result); }
            catch (Exception ex) { return OnException(ex); }
        }

        public int registerMobileAccess(ref string computername, ref string installationCode)
        {
            try { return Service.registerMobileAccess(ref computername, ref installationCode); }
            catch (Exception ex) { return OnException(ex); }
        }

        public int unregisterMobileAccess(ref string computername, ref string installationCode)
        {
            try { return Service.unregisterMobileAccess(ref computername, ref installationCode); }
            catch (Exception ex) { return OnException(ex); }
        }

        public int getLicenseDataByDialog(int wnd, ref string connection, ref string license, ref string newLicense)
        {
            try { return Service.getLicenseDataByDialog(wnd, ref connection, ref license, ref newLicense); }
            catch (Exception ex) { return OnException(ex); }
        }

        public int getLicenseDataFromWeb(int wnd, ref string connection, ref string license, ref string newLicense)
        {
            try { return Service.getLicenseDataFromWeb(wnd, ref connection, ref license, ref newLicense); }
            catch (Exception ex) { return OnException(ex); }
        }

        public int showEmergencyDialog(int wnd, ref string installationCode, ref string emergencyCode)
        {
            try { return Service.showEmergencyDialog(wnd, ref installationCode, ref emergencyCode); }
            catch (Exception ex) { return OnException(ex); }
        }

        public void Dispose()
        {
            Close(true);
        }

        private void Close(bool done)
        {
            if (factory == null)
                return;
            try
            {
                if (proxy != null && done)
                    proxy.Done();
                factory.Close();
            }
            catch (Exception)
            {
                factory.Abort();
            }
            factory = null;
            proxy = null;
        }
    }
}
