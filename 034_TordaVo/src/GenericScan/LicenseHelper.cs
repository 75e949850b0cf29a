/*
 * Sets the IronBarCode license key at startup by decrypting a key stored in the application
 * resources with a password read from a machine-level environment variable. Decrypt and Encrypt
 * derive the same AES key and IV from that password and the Salt resource, so text produced by
 * Encrypt can be read back by Decrypt with the same password.
 */
using System;
using IronBarCode;
using System.Text;
using System.Security.Cryptography;
using System.IO;
using System.Xml.Serialization;

namespace TordaVo.Services
{
	public static class LicenseHelper
	{
		/// <summary>
		/// PBKDF2 round count; Encrypt and Decrypt must use the same value, or the derived keys
		/// differ and decryption fails.
		/// </summary>
		private const int Iterations = 10000;

		public static void CheckLicense()
		{
			try
			{
				var salt = Properties.Resources.IronBarCodeLicenseKey;
				// Read from the machine scope only, so a user-level or process-level variable of
				// the same name is not seen; if it is missing or empty, the method returns before
				// touching the License settings.
				var password = Environment.GetEnvironmentVariable("TordaVoPrivateKey", EnvironmentVariableTarget.Machine);
				if (string.IsNullOrEmpty(password))
				{
					Console.WriteLine("Obbenix private key not found");
					return;
				}
				License.DisableAppAnalytics();
				// Any failure in Decrypt, such as text that is not valid Base64 or a password that
				// does not match, is caught below and printed instead of thrown.
				License.LicenseKey = Decrypt(salt, password);
				if (License.IsLicensed)
				{
					Console.ForegroundColor = ConsoleColor.Green;
					Console.WriteLine("IronBarCode licensed");
				}
				else
				{
					Console.ForegroundColor = ConsoleColor.Red;
					Console.WriteLine("IronBarCode not licensed");
				}
			}
			catch(Exception ex)
			{
				Console.ForegroundColor = ConsoleColor.Red;
				Console.WriteLine("IronBarCode CheckLicense error: " + ex.Message);
			}
		}

		public static string Decrypt(string cipherText, string password)
		{
			using (Aes aes = Aes.Create())
			{
				var pbkdf2 = new Rfc2898DeriveBytes(password, Encoding.UTF8.GetBytes(Properties.Resources.Salt), Iterations);
				// Key and IV come from one PBKDF2 output stream: the first 32 bytes are the
				// AES-256 key and the next 16 bytes are the IV, so the order of these two calls
				// matters.
				aes.Key = pbkdf2.GetBytes(32);
				aes.IV = pbkdf2.GetBytes(16);

				using (var dec = aes.CreateDecryptor())
				{
					using (var ms = new MemoryStream(Convert.FromBase64String(cipherText)))
					{
						using (var cs = new CryptoStream(ms, dec, CryptoStreamMode.Read))
						{
							using (var sreader = new StreamReader(cs))
							{
								return sreader.ReadToEnd();
							}
						}
					}
				}
			}
		}

		public static string Encrypt(string plainText, string password)
		{
			using (Aes aes = Aes.Create())
			{
				var pbkdf2 = new Rfc2898DeriveBytes(password, Encoding.UTF8.GetBytes(Properties.Resources.Salt), Iterations);

				aes.Key = pbkdf2.GetBytes(32);
				aes.IV = pbkdf2.GetBytes(16);

				using (var enc = aes.CreateEncryptor())
				{
					using (var ms = new MemoryStream())
					{
						using (var cs = new CryptoStream(ms, enc, CryptoStreamMode.Write))
						{
							using (var writer = new StreamWriter(cs))
							{
								writer.Write(plainText);
							}
						}
						// Read only after the writer, and with it the CryptoStream, is disposed,
						// because that disposal writes the final padded block; ToArray still works
						// on the closed MemoryStream.
						return Convert.ToBase64String(ms.ToArray());
					}
				}
			}
		}
	}
}
