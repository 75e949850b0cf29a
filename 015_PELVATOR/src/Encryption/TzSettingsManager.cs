/*
 * Builds a SettingsManager from the concrete providers. Row and hash storage share one
 * TzClientManager, and dialogs attach to the given owner control. The password cache period comes
 * from TzTypesSettings.
 */
using System.Windows.Forms;
using IxtaVik;
using IxtaVik.Encryption;

namespace PelvaTor.Encryption
{
    /// <summary>
    /// OBBENIX implementation of <see cref="SettingsManager"/>
    /// </summary>
    public class TzSettingsManager : SettingsManager
    {
        public TzSettingsManager(Control owner, TzClientManager manager)
            : base(new TzDataRowSettingsProvider(new TzDataRowStorage(manager)),
                   new SettingsEncryptor(new EncryptionProvider()),
                   new PasswordProvider(owner),
                   new TzPasswordCashProvider(TzTypesSettings.PasswordCashPeriod),
                   new Sha256SaltedHasher(1000),
                   new TzHashStorage(manager))
        {
        }
    }
}
