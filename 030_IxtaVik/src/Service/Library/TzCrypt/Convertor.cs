/*
 * Converts between byte arrays and uppercase hexadecimal text, two characters per byte, so
 * GetString and GetBytes reverse each other.
 */
using System;
using System.Text;

namespace IxtaVik.Encryption
{
	public class BytesToHexStringConverter: IBytesToStringConverter
	{
		/// <summary>
		/// Each pair of characters is parsed in base 16, so "0AFF" gives {0x0A, 0xFF}. A string of
		/// odd length makes the last Substring call throw.
		/// </summary>
		public byte[] GetBytes( string hex )
		{
            int len = hex.Length;
            byte[] bytes = new byte[len / 2];
            for (int i = 0; i < len; i += 2)
            {
                bytes[i / 2] = Convert.ToByte(hex.Substring(i, 2), 16);
            }
            return bytes;
		}

		public string GetString( byte[] bytes )
		{
            StringBuilder hex = new StringBuilder(bytes.Length * 2);
            foreach (byte b in bytes)
            {
                hex.AppendFormat( "{0:X2}", b );
            }
            return hex.ToString();
        }
	}
}
