using System.Text;

namespace PelvaTor.Classes.BC.EBICS.PrintLetter
{
    /// <summary>
    /// Darstellung öffentlicher Schlüssel und ihrer Hashwerte im Initialisierungsbrief und in den Bankschlüssel-Ansichten.
    /// </summary>
    public static class PublicKeyHelper
    {
        /// <summary>
        /// Bytes hexadezimal in Grossbuchstaben, durch Leerzeichen getrennt, bytesPerLine Bytes je Zeile
        /// (SHA-256 mit 16 je Zeile: zwei Zeilen wie im EBICS-Initialisierungsbrief).
        /// </summary>
        public static string FormatHEX(byte[] data, int bytesPerLine)
        {
            if (data == null)
                return string.Empty;
            if (bytesPerLine <= 0)
                bytesPerLine = data.Length;

            var text = new StringBuilder();
            for (int i = 0; i < data.Length; i++)
            {
                if (i > 0)
                    text.Append(i % bytesPerLine == 0 ? "\r\n" : " ");
                text.Append(data[i].ToString("X2"));
            }
            return text.ToString();
        }
    }

    /// <summary>
    /// Text-IDs des Initialisierungsbriefs (PrintKeysHelper).
    /// </summary>
    public static class SID
    {
        public const int PublicIdentificationAndAuthenticationKey = 316402;
        public const int IdentificationAndAuthenticationSignatureVersion = 316403;
        public const int PublicEncryptionKey = 316404;
        public const int EncryptionVersion = 316405;
        public const int ElectronicSignaturePublicKey = 316406;
        public const int ElectronicSignatureVersion = 316407;
    }
}
