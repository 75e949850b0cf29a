using System;
using System.Collections.Generic;
using System.Data;
using System.Security.Cryptography.X509Certificates;
using IxtaVik;
using IxtaVik.Shared.Helpers;

namespace JalraRex
{
    /// <summary>
    /// Zertifikate der Instanz (Server-Agent 013 TzFormMain und 029 TzFormServerSettings über 030 ServerCertificateManager,
    /// RestServerSertificateManager: CMD_GLOBAL_GET_CERTIFICATES, _GET/_SET/_IMPORT_CERTIFICATE, _GET/_SET_REST_CERTIFICATE),
    /// aus JalraRex/TZ/TZSLib/TzNetClient.cs hierher verschoben, der Vergleich X509Certificate2Comparer aus lib/TZNetClient.cs
    /// </summary>
    public partial class TzNetClient
    {
        internal TzCommandError GetCertificateList()
        {
            AddOutTable(GetCertList());

            return TzCommandError.ecNone;
        }

        internal TzCommandError GetCertificate()
        {
            TzCommandError err;
            if ((err = CheckOnInputValues(TZ_CI.ds_in, "Certificate", 1, "instance", typeof(string), -1)) != 0)
                return err;

            string instance = ds_in.Tables["Certificate"].Rows[0]["instance"].ToString();
            var inst = Server.Settings.GetInstanceByName(instance);

            X509Store store = new X509Store (StoreName.My, StoreLocation.LocalMachine);
            store.Open(OpenFlags.ReadOnly);

            X509Certificate2Collection collection = store.Certificates.Find(X509FindType.FindByThumbprint, inst.CertThumbprint, false);
            store.Close();
            if (collection.Count == 0) return TzCommandError.ecATLAS_SSL_CERTIFICATE_NOT_FOUND;

            DataTable crt = new DataTable("Certificate");
            crt.Columns.Add("rawData", typeof(byte[]));
            crt.Rows.Add(new object[] { collection[0].RawData });
            AddOutTable(crt);

            return TzCommandError.ecNone;
        }

        internal TzCommandError SetCertificate()
        {
            TzCommandError err;
            if ((err = CheckOnInputValues(TZ_CI.ds_in, "Certificate", 1, "thumbPrint", typeof(string), -1, "instance", typeof(string), -1)) != 0)
                return err;

            string instance = ds_in.Tables["Certificate"].Rows[0]["instance"].ToString();

            var inst = Server.Settings.GetInstanceByName(instance);

            inst.CertThumbprint = ds_in.Tables["Certificate"].Rows[0]["thumbPrint"].ToString();

            if (String.IsNullOrEmpty(inst.CertThumbprint))
                inst.OnlySSL = false;
            else
            {
                X509Certificate2 certificate;
                err = ObbenixSslStream.CheckCertificate(inst.CertThumbprint, out certificate);
                if (err > 0) return err;
            }

            ServiceLocator.SettingsProvider.SaveInstanceSettings(inst, OnServerSettingsChanged);

            return TzCommandError.ecNone;
        }

        internal TzCommandError GetRestCertificate()
        {
            TzCommandError err;
            if ((err = CheckOnInputValues(TZ_CI.ds_in, "Certificate", 1, "instance", typeof(string), -1)) != 0)
                return err;

            string instance = ds_in.Tables["Certificate"].Rows[0]["instance"].ToString();
            var inst = Server.Settings.GetInstanceByName(instance);

            X509Store store = new X509Store(StoreName.My, StoreLocation.LocalMachine);
            store.Open(OpenFlags.ReadOnly);

            X509Certificate2Collection collection = store.Certificates.Find(X509FindType.FindByThumbprint, inst.RestCertThumbprint, false);
            store.Close();
            if (collection.Count == 0) return TzCommandError.ecATLAS_SSL_CERTIFICATE_NOT_FOUND;

            DataTable crt = new DataTable("Certificate");
            crt.Columns.Add("rawData", typeof(byte[]));
            crt.Rows.Add(new object[] { collection[0].RawData });
            AddOutTable(crt);

            return TzCommandError.ecNone;
        }

        internal TzCommandError SetRestCertificate()
        {
            TzCommandError err;
            if ((err = CheckOnInputValues(TZ_CI.ds_in, "Certificate", 1, "thumbPrint", typeof(string), -1)) != 0)
                return err;

            var thumprint = ds_in.Tables["Certificate"].Rows[0]["thumbPrint"].ToString();

            if (String.IsNullOrEmpty(thumprint))
                return TzCommandError.ecNone;
            else
            {
                X509Certificate2 certificate;
                err = ObbenixSslStream.CheckCertificate(thumprint, out certificate);
                if (err > 0) return err;
            }

            return TzCommandError.ecNone;
        }

        internal TzCommandError ImportCertificate()
        {
            TzCommandError err;
            if ((err = CheckOnInputValues(TZ_CI.ds_in, "Certificate", 1, "password", typeof(string), -1)) != 0)
                return err;

            string pwrd = ds_in.Tables["Certificate"].Rows[0]["password"].ToString();

            TzQueryAttachment attachment = readQuery.Attachments["certificate"];

            X509Certificate2Collection collection = new X509Certificate2Collection();

            collection.Import(attachment.filePath, pwrd, X509KeyStorageFlags.MachineKeySet | X509KeyStorageFlags.PersistKeySet);

            X509Store store = new X509Store(StoreName.My, StoreLocation.LocalMachine);
            store.Open(OpenFlags.ReadWrite);
            foreach (X509Certificate2 certif in collection)
            {
                store.Add(certif);
            }
            store.Close();

            AddOutTable(GetCertList());

            return TzCommandError.ecNone;
        }

        /// <summary>
        /// Функция возвращает таблицу с сертификатами системы
        /// </summary>
        /// <returns></returns>
        private DataTable GetCertList()
        {
            DataTable crtInfo = new DataTable("Certificate");
            crtInfo.Columns.Add("thumbprint", typeof(string));
            crtInfo.Columns.Add("hasPrivateKey", typeof(bool));
            crtInfo.Columns.Add("rawData", typeof(byte[]));

            var certif = new List<X509Certificate2>();
            X509Store store = new X509Store(StoreName.My, StoreLocation.LocalMachine);
            store.Open(OpenFlags.ReadOnly);
            foreach (X509Certificate2 certific in store.Certificates)
            {
                certif.Add(certific);
            }

            certif.Sort(new X509Certificate2Comparer());
            foreach (X509Certificate2 certific in certif)
            {
                crtInfo.Rows.Add(new object[] { certific.Thumbprint, certific.HasPrivateKey, certific.RawData });
            }
            store.Close();

            return crtInfo;
        }

        public class X509Certificate2Comparer : IComparer<X509Certificate2>
        {
            public int Compare(X509Certificate2 x, X509Certificate2 y)
            {
                return x.Subject.CompareTo(y.Subject);
            }
        }
    }
}
