/*
 * Automation action that writes the instance's database settings, serialized to XML, to the
 * configured backup file as plain text or as password-encrypted bytes. It runs synchronously and
 * returns an already completed task.
 */
using System.IO;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using JalraRex;
using IxtaVik;
using IxtaVik.Encryption;

namespace RenvaVex
{
	public class BackupDBSettingsAction : IAutomationAction
	{
		// -------
		public string ActionName => "Backup DB Settings";

		// Execute
		public Task Execute(AutomationManager manager, ISettings settings, TzNetClient TZ_CI, CancellationToken cancellationToken)
		{
			// -----
			var backupSettings = settings as BackupDBSettingsSettings;
			// -----
			string xml = TZ_CI.InstanceSettings.DBSettings.ToXML(new TzSettingsKey[1]);
			// -----
			if (backupSettings.Encrypt)
			{
				// The XML is encoded as UTF-8 before encryption, so a restore must decrypt with
				// the same password and decode UTF-8.
				byte[] encryptedBytes = new EncryptionProvider().Encrypt(backupSettings.Password, Encoding.UTF8.GetBytes(xml));
				File.WriteAllBytes(backupSettings.BackupFilePath, encryptedBytes);
			}
			else
			{
				File.WriteAllText(backupSettings.BackupFilePath, xml);
			}
			return Task.CompletedTask;
		}
	}
}
