/*
 * Serializable REST settings held in public fields. Address, ports, server IP and instance default
 * to TzTypesSettings values, HTTPS defaults on, SSL and web-app hosting off, restart delay zero,
 * and the certificate thumbprint empty.
 */
using System;

namespace IxtaVik
{
    [Serializable]
    public class TzRestSettings : IXmlSettings
    {
        public string Address = TzTypesSettings.RestAddress;
        public ushort Port = TzTypesSettings.RestApiPort;

        public string ServerIP = TzTypesSettings.ServerIP;
        public ushort ServerPort = TzTypesSettings.ServerPort;

        public int RestartDelay = 0;

        public bool HTTPS = true;

        public bool USESSL = false;
        
        public bool HOST_WEB_APP = false;

        public string ServerInstance = TzTypesSettings.ServerInstance;
        public string CertThumbprint = string.Empty;



        public TzRestSettings()
        {

        }

     }
}
