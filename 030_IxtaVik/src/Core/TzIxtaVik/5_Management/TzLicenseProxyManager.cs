using System;
using System.ServiceModel;
using DalsaRa;

namespace IxtaVik
{
    /// <summary>
    /// Verbindung zum Lizenzdienst DalsaRa (ObbenixLicenseHost, net.pipe://localhost/DalsaRa), der die native
    /// Lizenzbibliothek (license.dll/licensegui.dll) aufruft. Ist der Dienst nicht erreichbar, liefert jeder Aufruf -1
    /// und Exception nennt den Grund: die Lizenz bleibt dann ungeprüft, also nicht gültig.
    /// </summary>
    public class TzLicenseProxyManager : IDisposable
    {
        private const string address = "net.pipe://localhost/DalsaRa";

        private ChannelFactory<ILicenseServiceContract> factory;
        private ILicenseServiceContract proxy;

        /// <summary>Letzter Fehler der Verbindung zum Lizenzdienst.</summary>
        public static Exception Exception { get; private set; }

        public TzLicenseProxyManager()
        {
            Exception = null;
            try
            {
                factory = new ChannelFactory<ILicenseServiceContract>(new NetNamedPipeBinding(NetNamedPipeSecurityMode.Transport), new EndpointAddress(address));
                proxy = factory.CreateChannel();
                proxy.Init();
            }
            catch (Exception ex)
            {
                OnException(ex);
                proxy = null;
            }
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

        public int closeSession()
        {
            try { return Service.closeSession(); }
            catch (Exception ex) { return OnException(ex); }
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
            if (factory == null)
                return;
            try
            {
                if (proxy != null)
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
