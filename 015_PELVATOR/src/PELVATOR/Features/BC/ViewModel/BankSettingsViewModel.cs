/*
 * Presents one bank connection's EBICS server settings to a settings screen as properties that
 * raise change notifications. Every property reads and writes through Settings, which is
 * NamedSettings.PrivateSettings cast to EBICSServerSettings. An instance is built either around
 * existing connection settings or from a masterdata DTO, whose values Map copies in. The
 * key-related setters depend on each other: switching AutoGenerateKeys or
 * UseAuthenticationSerfForEncryption can regenerate or clear the three keys, and each key change
 * re-raises KeysValid and the matching colour.
 */
using System;
using System.Drawing;
using LanviRa.EBICS;
using LanviRa.EBICS.Keys;
using PelvaTor.Features.BC;
using SelviRel;

namespace PelvaTor.Classes.BC.ViewModel
{
	public class BankSettingsViewModel : ViewModelBase
	{
		/// <summary>
		/// Certificate lifetime and key size that the AutoGenerateKeys and
		/// UseAuthenticationSerfForEncryption setters pass to GenerateKeys.
		/// </summary>
		private int _certExpirationDays;
		private int _keySize;

		/// <summary>
		/// The cast uses as, so if PrivateSettings is not an EBICSServerSettings this returns null
		/// and every member that reads Settings throws NullReferenceException.
		/// </summary>
		public EBICSServerSettings Settings => NamedSettings.PrivateSettings as EBICSServerSettings;
		public SelviRel.BankConnectionSettings NamedSettings { get; }

		public BankSettingsViewModel(SelviRel.BankConnectionSettings settings)
		{
			NamedSettings = settings;
			// The certificate lifetime comes from the client-wide settings, while the key size is
			// fixed at 2048 bits.
			_certExpirationDays = TzClient.ClientSettings.CertExpPeriodDays;
			_keySize = 2048;
		}

		public BankSettingsViewModel(MelroVik.Client.Services.Masterdata.DTO.EbicsSettings sourceSettings,
			string name, string description, int certExpirationDays, int keySize)
		{
			_certExpirationDays = certExpirationDays;
			_keySize = keySize;

			// NamedSettings is get-only and not yet assigned, so this branch runs on every call.
			// It creates a connection with id -1, empty server settings and empty public settings.
			if (NamedSettings == null)
			{
				NamedSettings = new SelviRel.BankConnectionSettings(-1,
					new EBICSServerSettings(),
					new PublicSettings(), null, null);
			}

			NamedSettings.Name = name;
			NamedSettings.Description = description;
			// Map must run after NamedSettings exists, because it writes through Settings.
			Map(sourceSettings);
		}

		/// <summary>
		/// Copies values onto the existing Settings without raising any notification. It does not
		/// touch UserID, PartnerID or the three keys.
		/// </summary>
		public void Map(MelroVik.Client.Services.Masterdata.DTO.EbicsSettings sourceSettings)
		{
			// Enums are converted by name, so a DTO value whose name is not a member of
			// SecurityVersion makes Enum.Parse throw.
			Settings.AuthenticationVersion = (SecurityVersion)System.Enum.Parse(typeof(SecurityVersion), sourceSettings.AuthenticationVersion.ToString());
			Settings.BankName = sourceSettings.BankName;
			Settings.camt53OrderType = sourceSettings.Camt53OrderType;
			Settings.camt54OrderType = sourceSettings.Camt54OrderType;
			Settings.CountryCode = sourceSettings.CountryCode;
			Settings.EncryptionVersion = (SecurityVersion)System.Enum.Parse(typeof(SecurityVersion), sourceSettings.EncryptionVersion.ToString());
			Settings.HostID = sourceSettings.HostID;
			Settings.LanguageCode = sourceSettings.LanguageCode;
			Settings.pain001OrderType = sourceSettings.Pain001OrderType;
			Settings.pain002OrderType = sourceSettings.Pain002OrderType;
			Settings.pain008OrderType = sourceSettings.Pain008OrderType;
			Settings.Port = sourceSettings.Port;
			Settings.SendX509Data = sourceSettings.SendX509Data;
			Settings.SignatureVersion = (SecurityVersion)System.Enum.Parse(typeof(SecurityVersion), sourceSettings.SignatureVersion.ToString());
			Settings.Url = sourceSettings.Url;
			Settings.Version = (EbicsVersion)System.Enum.Parse(typeof(EbicsVersion), sourceSettings.Version.ToString());
			// Only the bank's public key digests are copied here, not key objects.
			Settings.AuthorizationPublicKeyDigest = sourceSettings.AuthorizationPublicKey;
			Settings.EncryptionPulbicKeyDigest = sourceSettings.EncryptionPulbicKey;
			Settings.AuthorizationPublicKeyDigest_V3 = sourceSettings.AuthorizationPublicKey_V3;
			Settings.EncryptionPulbicKeyDigest_V3 = sourceSettings.EncryptionPulbicKey_V3;

			// Each service parameter set becomes a new LanviRa object and is not shared with the
			// DTO.
			Settings.Pain001ServiceParams = CopyParamsFrom(sourceSettings.Pain001ServiceParams);
			Settings.Pain008ServiceParams = CopyParamsFrom(sourceSettings.Pain008ServiceParams);
			Settings.Pain002ServiceParams = CopyParamsFrom(sourceSettings.Pain002ServiceParams);
			Settings.Camt053ServiceParams = CopyParamsFrom(sourceSettings.Camt053ServiceParams);
			Settings.Camt054ServiceParams = CopyParamsFrom(sourceSettings.Camt054ServiceParams);
		}

		/// <summary>
		/// While true, toggling UseAuthenticationSerfForEncryption leaves the keys untouched, so
		/// loaded settings are not overwritten.
		/// </summary>
		private bool _loadingMode;
		public bool IsLoadingMode
		{
			get => _loadingMode;
			set
			{
				if (_loadingMode != value)
				{
					_loadingMode = value;
					NotifyPropertyChanged(nameof(IsLoadingMode));
				}
			}
		}

		/// <summary>
		/// Starts true, but keys are generated only when the value changes, so construction creates
		/// no keys.
		/// </summary>
		private bool _autoGenerateKeys = true;
		public bool AutoGenerateKeys
		{
			get => _autoGenerateKeys;
			set
			{
				if (_autoGenerateKeys != value)
				{
					_autoGenerateKeys = value;

					if (_autoGenerateKeys)
					{
						GenerateKeys(_certExpirationDays, _keySize);
					}
					else
					{
						// Turning automatic generation off clears all three keys, which makes
						// KeysValid false until keys are assigned again.
						AuthenticationKey = null;
						EncryptionKey = null;
						SignKey = null;
					}
				}

			}
		}

		public string UserID
		{
			get => Settings.UserID;
			set
			{
				if (Settings.UserID != value)
				{
					Settings.UserID = value;
					NotifyPropertyChanged(nameof(UserID));
					NotifyPropertyChanged(nameof(UserInfoValid));
				}
			}
		}

		public string PartnerID
		{
			get => Settings.PartnerID;
			set
			{
				if (Settings.PartnerID != value)
				{
					Settings.PartnerID = value;
					NotifyPropertyChanged(nameof(PartnerID));
					NotifyPropertyChanged(nameof(UserInfoValid));
				}
			}
		}

		public bool UseAuthenticationSerfForEncryption
		{
			get => Settings.UseAuthenticationSerfForEncryption;
			set
			{
				if (Settings.UseAuthenticationSerfForEncryption != value)
				{
					Settings.UseAuthenticationSerfForEncryption = value;

					// With auto-generation on, all three keys are regenerated because the key
					// helper takes the shared-key flag. With it off and the flag newly true, the
					// authentication key is reused for encryption. With it off and the flag false,
					// the encryption key stays as it is.
					if (!IsLoadingMode)
					{
						if (AutoGenerateKeys)
						{
							GenerateKeys(_certExpirationDays, _keySize);
						}
						else if (value)
						{
							EncryptionKey = AuthenticationKey;
						}
					}

					NotifyPropertyChanged(nameof(UseAuthenticationSerfForEncryption));
					NotifyPropertyChanged(nameof(KeysValid));
					NotifyPropertyChanged(nameof(IsEncryptionKeyInUse));
				}
			}
		}

		public bool IsEncryptionKeyInUse => !Settings.UseAuthenticationSerfForEncryption;

		public bool EnableEDS
		{
			get => Settings.EnableEDS;
			set
			{
				if (Settings.EnableEDS != value)
				{
					Settings.EnableEDS = value;
					NotifyPropertyChanged(nameof(EnableEDS));
				}
			}
		}

		/// <summary>
		/// Missing keys are shown in red, otherwise in the normal control text colour.
		/// </summary>
		public Color AuthenticationColor => AuthenticationKey != null ? SystemColors.ControlText : Color.Red;

		public IKey AuthenticationKey
		{
			get => Settings.AuthenticationKey;
			set
			{
				if (Settings.AuthenticationKey != value)
				{
					Settings.AuthenticationKey = value;
					NotifyPropertyChanged(nameof(AuthenticationKey));
					NotifyPropertyChanged(nameof(AuthenticationColor));
					NotifyPropertyChanged(nameof(KeysValid));
				}
			}
		}

		public Color EncryptionColor => EncryptionKey != null ? SystemColors.ControlText : Color.Red;

		public IKey EncryptionKey
		{
			get => Settings.EncryptionKey;
			set
			{
				if (Settings.EncryptionKey != value)
				{
					Settings.EncryptionKey = value;
					NotifyPropertyChanged(nameof(EncryptionKey));
					NotifyPropertyChanged(nameof(EncryptionColor));
					NotifyPropertyChanged(nameof(KeysValid));
				}
			}
		}

		public Color SignColor => SignKey != null ? SystemColors.ControlText : Color.Red;

		public IKey SignKey
		{
			get => Settings.SignKey;
			set
			{
				if (Settings.SignKey != value)
				{
					Settings.SignKey = value;
					NotifyPropertyChanged(nameof(SignKey));
					NotifyPropertyChanged(nameof(SignColor));
					NotifyPropertyChanged(nameof(KeysValid));
				}
			}
		}

		public void GenerateKeys(int certExpirationDays, int keySize)
		{
			// Generation uses the current EBICS version and the shared-key flag. Each assignment
			// goes through its setter, so KeysValid is raised once per key that changed.
			var (sign, auth, enc) = KeyHelper.GenerateKeys(Settings.Version, UseAuthenticationSerfForEncryption, certExpirationDays, keySize);
			AuthenticationKey = auth;
			EncryptionKey = enc;
			SignKey = sign;
		}

		public bool UserInfoValid
		{
			get => !string.IsNullOrWhiteSpace(UserID) && !string.IsNullOrWhiteSpace(PartnerID);
		}

		/// <summary>
		/// Reads Settings directly instead of the key properties, and needs all three keys to be
		/// present.
		/// </summary>
		public bool KeysValid => Settings.AuthenticationKey != null && Settings.EncryptionKey != null && Settings.SignKey != null;

		/// <summary>
		/// Copies the DTO fields into a new object in constructor order. A null sourceParams throws
		/// NullReferenceException.
		/// </summary>
		private LanviRa.EBICS.ServiceParams CopyParamsFrom(MelroVik.Client.Services.Masterdata.DTO.ServiceParams sourceParams)
		{
			return new LanviRa.EBICS.ServiceParams(
				sourceParams.ServiceName,
				sourceParams.Scope,
				sourceParams.ServiceOption,
				sourceParams.MsgName,
				sourceParams.MsgVersion,
				sourceParams.Container
			);
		}
	}
}
