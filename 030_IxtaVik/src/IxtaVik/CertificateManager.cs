/*
 * Lets the user pick a certificate file, load it and optionally add it to a certificate store, and
 * shows a certificate by writing it to a temporary file and handing that file to Process.Start.
 * ImportCertificate first tries the file with an empty password. After a failure it asks for a
 * password in a loop until the load succeeds or the user cancels. It can strip private keys from
 * the loaded certificates before they are stored or returned. The string overload of
 * ShowCertificate finds a certificate by thumbprint in the current user's personal store and
 * passes it to the X509Certificate2 overload.
 */
using System;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;
using PelriDor;

namespace IxtaVik
{
    public class CertificateManager
    {
        // EKU-OIDs: Serverauthentifizierung / Clientauthentifizierung (wie in X509Certificate2Data)
        public const string ServerAuthID = X509Certificate2Data.serverOID;
        public const string ClientAuthID = X509Certificate2Data.clientOID;

        /// <summary>
        /// Импорт сертификата из файла
        /// </summary>
        /// <param name="owner"></param>
        /// <param name="withPrivateKey">Закрытый ключ обязательный</param>
        /// <param name="saveToStore">Сохранить в хранилище</param>
        /// <returns></returns>
        public static X509Certificate2 ImportCertificate(IWin32Window owner, bool withPrivateKey, bool saveToStore, out string password, out string path, StoreName name = StoreName.My, StoreLocation location = StoreLocation.CurrentUser)
        {
            // Never assigned after this, so every path that does not reach the return inside the
            // loop returns null: dialog cancelled, password prompt cancelled, retry declined, or a
            // file that yields no certificates.
            X509Certificate2 cert = null;
            string fileName = null;
            password = string.Empty;
            path = string.Empty;

            using (OpenFileDialog ofd = new OpenFileDialog())
            {
                ofd.Title = TzLocalization.CreateToolTipText(308010, "Choose SSL Certificate");
                // Without a required private key, plain .cer/.cert files are offered as well as
                // .p12/.pfx, because a public-only certificate is then acceptable.
                ofd.Filter = TzLocalization.CreateText(308010, "Certificate files{0}",
                    withPrivateKey ? "|*.p12;*.pfx" : "|*.cer;*.cert;*.p12;*.pfx");

                if (ofd.ShowDialog(owner) != DialogResult.OK)
                    return cert;

                fileName = ofd.FileName;
                path = fileName;
            }

            //для pfx/p12 файлов требуется пароль
            string pwd = string.Empty;
            Exception lastException = null;
            bool retry = false;
            do
            {
                retry = false;
                try
                {
                    // Null only after a failed attempt (set in the catch), which is what makes the
                    // password form appear on the second and later passes.
                    if (pwd == null)
                    {
                        using (TzFormPassword passwordForm = new TzFormPassword())
                        {
                            passwordForm.Text = "Certificate Password";
                            // Cancelling the password form leaves the do-while, and the method
                            // returns null.
                            if (passwordForm.ShowDialog(owner) != DialogResult.OK) 
                                break;
                            pwd = passwordForm.Password;
                        }
                    }
                    //Загрузка сертификата из файла
                    var certs = new X509Certificate2Collection();
                    // MachineKeySet puts any private key in the machine key container rather than
                    // the user's, and PersistKeySet keeps it there after the certificate object is
                    // released.
                    certs.Import(fileName, pwd, X509KeyStorageFlags.MachineKeySet | X509KeyStorageFlags.PersistKeySet);
                    // The out password is set only once Import has not thrown, so the caller never
                    // receives a password that failed.
                    password = pwd;
                    // If the file holds no certificates, retry is still false, the loop ends and
                    // null is returned.
                    if (certs.Count > 0)
                    {
                        //загрузить как в x509store (только сертификаты без приватного ключа)
                        if (!withPrivateKey)
                        {
                            //переделаем коллекцию, удалив 
                            var certCollectionEx = new X509Certificate2Collection();
                            // Visits indices 0 to Count-1: with Count 2, imax is 1 and i becomes 0
                            // and then 1 before the test 1 < 1 stops the loop.
                            for (int i = -1, imax = certs.Count - 1; i++ < imax;)
                            {
                                var cert1 = certs[i];
                                if (cert1.HasPrivateKey)
                                    cert1 = new X509Certificate2 (cert1.RawData);
                                certCollectionEx.Add(cert1);
                            }
                            certs.Clear();
                            certs = certCollectionEx;
                        }

                        //Сохранение в хранилище
                        if (saveToStore)
                        {
                            var store = new X509Store(name, location);
                            store.Open(OpenFlags.ReadWrite);
                            foreach (var cert1 in certs)
                                store.Add(cert1);
                            store.Close();
                        }
                        //Хватит одного сертификата
                        return certs[0];
                    }
                }
                catch(Exception ex)
                {
                    // Any exception from the try block lands here, including store errors. The
                    // first one retries silently with a password prompt; each later one asks the
                    // user through a Retry/Cancel box showing the exception message.
                    pwd = null;
                    if (lastException == null)
                    {
                        lastException = ex;
                        retry = true;
                    }
                    else
                    {
                        lastException = ex;
                        retry = MessageBox.Show(owner, ex.Message, 
                            TzLocalization.CreateText(308011, "Certificate password"), 
                            MessageBoxButtons.RetryCancel, MessageBoxIcon.Question) == DialogResult.Retry;
                    }
                }
            }
            while (retry);
            return cert;
        }

        public static void ShowCertificate(X509Certificate2 certificate)
        {
            if (certificate == null)
                return;
            //запись сертификата во временный файл с последующим запуском
            string fileName = Path.Combine(TzTypesSettings.GetTempDirectory(), certificate.Thumbprint + ".cer");
            // Exports only the public certificate (DER, X509ContentType.Cert); a private key is
            // never written to disk.
            File.WriteAllBytes(fileName,
                certificate.Export(X509ContentType.Cert));
            System.Diagnostics.Process.Start(fileName);
        }

        public static void ShowCertificate(string certThumbprint)
        {
            if (string.IsNullOrEmpty(certThumbprint))
            {
                MessageBox.Show(TzLocalization.CreateText(308008, "Certificate thumbprint is empty"));
                return;
            }

            var store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
            store.Open(OpenFlags.ReadOnly);
            // validOnly is false, so expired or untrusted certificates are still found.
            var certs = store.Certificates.Find(X509FindType.FindByThumbprint, certThumbprint, false);
            store.Close();
            if (certs.Count > 0)
            {
                ShowCertificate(certs[0]);
            }
            else MessageBox.Show(TzLocalization.CreateText(308009, "Certificate '{0}' not found", certThumbprint));
        }
    }
}
