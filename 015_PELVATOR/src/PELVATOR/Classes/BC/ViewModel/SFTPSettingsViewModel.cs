/*
 * View model for an SFTP bank connection. It wraps a new BankConnectionSettings whose private part
 * is an SFTPServerSettings, initialised from a masterdata DTO. Key operations delegate to
 * SFTPHelper and then set two flags that record whether the private key and the public key have
 * been saved to files. IsValid requires key content, a user name and both flags. Each setter
 * raises change notifications for the computed validity and colour properties that depend on it,
 * so bound controls refresh together.
 */
using System.Drawing;
using System.Threading.Tasks;
using SelviRel;

namespace PelvaTor.Classes.BC.ViewModel
{
	internal class SFTPSettingsViewModel : ViewModelBase
	{
		private bool _isKeySaved;
		public bool IsKeySaved
		{
			get => _isKeySaved;
			private set
			{
				_isKeySaved = value;
				NotifyPropertyChanged(nameof(IsKeySaved));
				NotifyPropertyChanged(nameof(IsValid));
				NotifyPropertyChanged(nameof(SaveKeyColor));
			}
		}
		private bool _isPublicKeySaved;
		public bool IsPublicKeySaved
		{
			get => _isPublicKeySaved;
			private set
			{
				_isPublicKeySaved = value;
				NotifyPropertyChanged(nameof(IsPublicKeySaved));
				NotifyPropertyChanged(nameof(IsValid));
				NotifyPropertyChanged(nameof(SavePublicKeyColor));
			}
		}

		/// <summary>
		/// Created in the constructor with an SFTPServerSettings as its private settings, which the
		/// Settings cast below relies on.
		/// </summary>
		public SelviRel.BankConnectionSettings NamedSettings { get; }

		/// <summary>
		/// Returns null if the private settings are not SFTPServerSettings.
		/// </summary>
		private SelviRel.SFTPServerSettings Settings => NamedSettings.PrivateSettings as SelviRel.SFTPServerSettings;

		public SFTPSettingsViewModel(MelroVik.Client.Services.Masterdata.DTO.SFTPSettings sourceSettings, string name, string description)
		{
			NamedSettings = new SelviRel.BankConnectionSettings(-1, new SelviRel.SFTPServerSettings(), null, null, null);
			NamedSettings.Name = name;
			NamedSettings.Description = description;
			Map(sourceSettings);
		}

		private void Map(MelroVik.Client.Services.Masterdata.DTO.SFTPSettings sourceSettings)
		{
			// Only server, port and folder values come from the DTO; the key content and the user
			// name are left for the user to provide.
			Settings.UseKeyFile = true;
			Settings.Camt053SubFolder = sourceSettings.Camt053SubFolder;
			Settings.Camt054SubFolder = sourceSettings.Camt054SubFolder;
			Settings.Pain001SubFolder = sourceSettings.Pain001SubFolder;
			Settings.Pain002SubFolder = sourceSettings.Pain002SubFolder;
			Settings.Pain008SubFolder = sourceSettings.Pain008SubFolder;
			Settings.Port = sourceSettings.Port;
			Settings.ServerUrl = sourceSettings.ServerUrl;
		}

		public string KeyContent
		{
			get => Settings.KeyContent;
			set
			{
				Settings.KeyContent = value;
				NotifyKeyContentChanged();
			}
		}

		public string UserName
		{
			get => Settings.UserName;
			set
			{
				Settings.UserName = value;
				NotifyPropertyChanged(nameof(UserName));
				NotifyPropertyChanged(nameof(IsValid));
			}
		}

		private void NotifyKeyContentChanged()
		{
			NotifyPropertyChanged(nameof(KeyContent));
			NotifyPropertyChanged(nameof(IsValid));
			NotifyPropertyChanged(nameof(KeyColor));
		}

		public bool IsKeyValid => !string.IsNullOrEmpty(Settings.KeyContent);
		/// <summary>
		/// False until a key exists, a user name is entered, and both the private and public key
		/// files have been saved.
		/// </summary>
		public bool IsValid => IsKeyValid && !string.IsNullOrEmpty(UserName) && IsKeySaved && IsPublicKeySaved;
		public Color KeyColor => IsKeyValid ? SystemColors.ControlText : Color.Red;
		public Color SaveKeyColor => IsKeySaved ? SystemColors.ControlText : Color.Red;
		public Color SavePublicKeyColor => IsPublicKeySaved ? SystemColors.ControlText : Color.Red;

		/// <summary>
		/// A loaded key counts as saved, but the public key still has to be written out, so only
		/// the public flag is cleared.
		/// </summary>
		public void LoadKeyFile(string path, string password)
		{
			SFTPHelper.LoadKeyFile(Settings, path, password);
			IsKeySaved = true;
			IsPublicKeySaved = false;
			NotifyKeyContentChanged();
		}

		public void SaveKeyFile(string path, string password)
		{
			SFTPHelper.SaveKeyFile(Settings, path, password);
			IsKeySaved = true;
		}

		public void SavePubKeyFile(string path)
		{
			SFTPHelper.SavePubKeyFile(Settings, path);
			IsPublicKeySaved = true;
		}

		/// <summary>
		/// A freshly generated key exists only in memory, so both saved flags are cleared until the
		/// key files are written.
		/// </summary>
		public async Task GenerateKeyAsync(int keySize)
		{
			await SFTPHelper.GenerateKeyAsync(Settings, keySize);
			IsKeySaved = false;
			IsPublicKeySaved = false;
			NotifyKeyContentChanged();
		}

	}
}
