using System.Drawing;
using LanviRa.EBICS;
using LanviRa.EBICS.Keys;
using PelvaTor.Classes.BC.ViewModel;

namespace PelvaTor.Features.BC.ViewModel
{
    /// <summary>
    /// Neue Schlüssel eines EBICS-Teilnehmers (Schlüsselaktualisierung, FormUpdateKeys): selbst erzeugt
    /// (AutoGenerateKeys) oder aus Dateien gewählt. Die Einstellungen der Bankverbindung bleiben unverändert, bis die
    /// Bank die Schlüssel angenommen hat.
    /// </summary>
    public class KeyViewModel : ViewModelBase
    {
        private readonly EbicsVersion _version;
        private readonly int _certExpirationDays;
        private readonly int _keySize;
        private bool _autoGenerateKeys = true;
        private bool _useAuthenticationSerfForEncryption;
        private IKey _authenticationKey;
        private IKey _encryptionKey;
        private IKey _signKey;

        /// <summary>
        /// Erzeugt gleich neue Schlüssel (Vorgabe: selbst erzeugen)
        /// </summary>
        /// <param name="version">EBICS-Version der Bankverbindung (ab H005 Zertifikate)</param>
        /// <param name="certExpirationDays">Gültigkeit erzeugter Zertifikate in Tagen</param>
        /// <param name="keySize">Schlüssellänge in Bit</param>
        public KeyViewModel(EbicsVersion version, int certExpirationDays, int keySize)
        {
            _version = version;
            _certExpirationDays = certExpirationDays;
            _keySize = keySize;
            GenerateKeys();
        }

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
                        GenerateKeys();
                    }
                    else
                    {
                        AuthenticationKey = null;
                        EncryptionKey = null;
                        SignKey = null;
                    }
                    NotifyPropertyChanged(nameof(AutoGenerateKeys));
                }
            }
        }

        public bool UseAuthenticationSerfForEncryption
        {
            get => _useAuthenticationSerfForEncryption;
            set
            {
                if (_useAuthenticationSerfForEncryption != value)
                {
                    _useAuthenticationSerfForEncryption = value;

                    if (AutoGenerateKeys)
                    {
                        GenerateKeys();
                    }
                    else if (value)
                    {
                        EncryptionKey = AuthenticationKey;
                    }

                    NotifyPropertyChanged(nameof(UseAuthenticationSerfForEncryption));
                    NotifyPropertyChanged(nameof(KeysValid));
                    NotifyPropertyChanged(nameof(IsEncryptionKeyInUse));
                }
            }
        }

        /// <summary>Ein eigener Verschlüsselungsschlüssel wird gebraucht (nicht der Authentifikationsschlüssel)</summary>
        public bool IsEncryptionKeyInUse => !_useAuthenticationSerfForEncryption;

        public Color AuthenticationColor => AuthenticationKey != null ? SystemColors.ControlText : Color.Red;

        public IKey AuthenticationKey
        {
            get => _authenticationKey;
            set
            {
                if (_authenticationKey != value)
                {
                    _authenticationKey = value;
                    NotifyPropertyChanged(nameof(AuthenticationKey));
                    NotifyPropertyChanged(nameof(AuthenticationColor));
                    NotifyPropertyChanged(nameof(KeysValid));
                }
            }
        }

        public Color EncryptionColor => EncryptionKey != null ? SystemColors.ControlText : Color.Red;

        public IKey EncryptionKey
        {
            get => _encryptionKey;
            set
            {
                if (_encryptionKey != value)
                {
                    _encryptionKey = value;
                    NotifyPropertyChanged(nameof(EncryptionKey));
                    NotifyPropertyChanged(nameof(EncryptionColor));
                    NotifyPropertyChanged(nameof(KeysValid));
                }
            }
        }

        public Color SignColor => SignKey != null ? SystemColors.ControlText : Color.Red;

        public IKey SignKey
        {
            get => _signKey;
            set
            {
                if (_signKey != value)
                {
                    _signKey = value;
                    NotifyPropertyChanged(nameof(SignKey));
                    NotifyPropertyChanged(nameof(SignColor));
                    NotifyPropertyChanged(nameof(KeysValid));
                }
            }
        }

        /// <summary>Alle drei Schlüssel sind da</summary>
        public bool KeysValid => AuthenticationKey != null && EncryptionKey != null && SignKey != null;

        private void GenerateKeys()
        {
            var (auth, enc, sign) = KeyHelper.GenerateKeys(_version, _useAuthenticationSerfForEncryption, _certExpirationDays, _keySize);
            AuthenticationKey = auth;
            EncryptionKey = enc;
            SignKey = sign;
        }
    }
}
