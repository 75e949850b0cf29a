// Stand-in für den EBICS-Server einer Bank: die Kryptografie der Bankseite (eigene Umsetzung, unabhängig vom Client):
// X002 (Authentifikationssignatur über die C14N-Knoten mit authenticate="true"), E002 (AES-128-CBC mit
// RSA-verschlüsseltem Transaktionsschlüssel), A005/A006 (Prüfung der EU), ZLIB, Hashwerte der öffentlichen Schlüssel.
using System;
using System.IO;
using System.IO.Compression;
using System.Numerics;
using System.Security.Cryptography;
using System.Security.Cryptography.Xml;
using System.Text;
using System.Xml;

namespace EbicsBank
{
	/// <summary>Öffentlicher RSA-Schlüssel eines Teilnehmers mit Version (A00x, X00x, E00x).</summary>
	internal sealed class PublicKey
	{
		public string Version;
		public byte[] Modulus;
		public byte[] Exponent;

		public string ToXml()
		{
			return $"<Key Version=\"{Version}\"><Modulus>{Convert.ToBase64String(Modulus)}</Modulus><Exponent>{Convert.ToBase64String(Exponent)}</Exponent></Key>";
		}

		public static PublicKey FromXml(string xml)
		{
			var doc = new XmlDocument();
			doc.LoadXml(xml);
			return new PublicKey
			{
				Version = doc.DocumentElement.GetAttribute("Version"),
				Modulus = Convert.FromBase64String(doc.DocumentElement["Modulus"].InnerText),
				Exponent = Convert.FromBase64String(doc.DocumentElement["Exponent"].InnerText),
			};
		}

		public RSACryptoServiceProvider ToRsa()
		{
			var rsa = new RSACryptoServiceProvider { PersistKeyInCsp = false };
			rsa.ImportParameters(new RSAParameters { Modulus = Modulus, Exponent = Exponent });
			return rsa;
		}

		/// <summary>SHA-256 über "exponent modulus" (hex, klein, ohne führende Nullen), Base64.</summary>
		public string Digest()
		{
			string text = Hex(Exponent) + " " + Hex(Modulus);
			using (var sha = SHA256.Create())
				return Convert.ToBase64String(sha.ComputeHash(Encoding.ASCII.GetBytes(text)));
		}

		private static string Hex(byte[] value)
		{
			var sb = new StringBuilder();
			foreach (byte b in value)
				sb.Append(b.ToString("x2"));
			string hex = sb.ToString().TrimStart('0');
			return hex.Length == 0 ? "0" : hex;
		}
	}

	internal static class Crypto
	{
		public const string Ds = "http://www.w3.org/2000/09/xmldsig#";

		public static byte[] Sha256(byte[] data)
		{
			using (var sha = SHA256.Create())
				return sha.ComputeHash(data);
		}

		/// <summary>C14N der Knotenmenge des XPath-Filters (wie die Reference "#xpointer(//*[@authenticate='true'])").</summary>
		public static byte[] Canonicalize(XmlDocument document, string xpath)
		{
			var xpathDoc = new XmlDocument();
			xpathDoc.LoadXml("<XPath xmlns:ds=\"" + Ds + "\">" + xpath + "</XPath>");
			var filter = new XmlDsigXPathTransform();
			filter.LoadInnerXml(xpathDoc.ChildNodes);
			filter.LoadInput(document);
			var c14n = new XmlDsigC14NTransform();
			c14n.LoadInput((XmlNodeList)filter.GetOutput(typeof(XmlNodeList)));
			using (var stream = (Stream)c14n.GetOutput(typeof(Stream)))
			using (var result = new MemoryStream())
			{
				stream.CopyTo(result);
				return result.ToArray();
			}
		}

		/// <summary>Prüft die AuthSignature (X002) einer Anfrage mit dem Authentifikationsschlüssel des Teilnehmers.</summary>
		public static bool VerifyAuthSignature(XmlDocument request, PublicKey key)
		{
			var ns = new XmlNamespaceManager(request.NameTable);
			ns.AddNamespace("ds", Ds);
			var digest = request.SelectSingleNode("/*/*[local-name()='AuthSignature']/ds:SignedInfo/ds:Reference/ds:DigestValue", ns);
			var value = request.SelectSingleNode("/*/*[local-name()='AuthSignature']/ds:SignatureValue", ns);
			if (digest == null || value == null)
				return false;
			if (Convert.ToBase64String(Sha256(Canonicalize(request, "ancestor-or-self::*[@authenticate='true']"))) != digest.InnerText.Trim())
				return false;
			using (var rsa = key.ToRsa())
				return rsa.VerifyHash(Sha256(Canonicalize(request, "ancestor-or-self::ds:SignedInfo")), CryptoConfig.MapNameToOID("SHA256"), Convert.FromBase64String(value.InnerText.Trim()));
		}

		/// <summary>Prüft die EU der Auftragsdaten: A005 PKCS#1 v1.5, A006 PSS (SHA-256, MGF1-SHA-256, Salz 32).</summary>
		public static bool VerifyOrderSignature(PublicKey key, string version, byte[] orderData, byte[] signature)
		{
			byte[] hash = Sha256(orderData);
			if (version == "A005")
			{
				using (var rsa = key.ToRsa())
					return rsa.VerifyHash(hash, CryptoConfig.MapNameToOID("SHA256"), signature);
			}
			if (version != "A006")
				return false;

			// RSASSA-PSS-VERIFY nach RFC 8017 9.1.2
			BigInteger n = ToInteger(key.Modulus), e = ToInteger(key.Exponent);
			int modBits = key.Modulus.Length * 8;
			for (int top = key.Modulus[0]; top < 0x80 && modBits > 0; top <<= 1)
				modBits--;
			int emBits = modBits - 1, emLen = (emBits + 7) / 8;
			byte[] em = ToBytes(BigInteger.ModPow(ToInteger(signature), e, n), emLen);
			if (em[emLen - 1] != 0xBC)
				return false;
			int dbLen = emLen - 32 - 1;
			byte[] db = new byte[dbLen], h = new byte[32];
			Buffer.BlockCopy(em, 0, db, 0, dbLen);
			Buffer.BlockCopy(em, dbLen, h, 0, 32);
			byte[] mask = Mgf1(h, dbLen);
			for (int i = 0; i < dbLen; i++)
				db[i] ^= mask[i];
			db[0] &= (byte)(0xFF >> (8 * emLen - emBits));
			int saltStart = dbLen - 32;
			for (int i = 0; i < saltStart - 1; i++)
				if (db[i] != 0)
					return false;
			if (db[saltStart - 1] != 1)
				return false;
			byte[] mPrime = new byte[8 + 32 + 32];
			Buffer.BlockCopy(hash, 0, mPrime, 8, 32);
			Buffer.BlockCopy(db, saltStart, mPrime, 40, 32);
			byte[] h2 = Sha256(mPrime);
			for (int i = 0; i < 32; i++)
				if (h[i] != h2[i])
					return false;
			return true;
		}

		private static byte[] Mgf1(byte[] seed, int length)
		{
			var result = new byte[length];
			for (int counter = 0, pos = 0; pos < length; counter++)
			{
				var input = new byte[seed.Length + 4];
				Buffer.BlockCopy(seed, 0, input, 0, seed.Length);
				input[seed.Length] = (byte)(counter >> 24);
				input[seed.Length + 1] = (byte)(counter >> 16);
				input[seed.Length + 2] = (byte)(counter >> 8);
				input[seed.Length + 3] = (byte)counter;
				byte[] hash = Sha256(input);
				int count = Math.Min(hash.Length, length - pos);
				Buffer.BlockCopy(hash, 0, result, pos, count);
				pos += count;
			}
			return result;
		}

		private static BigInteger ToInteger(byte[] bigEndian)
		{
			var little = new byte[bigEndian.Length + 1];
			for (int i = 0; i < bigEndian.Length; i++)
				little[i] = bigEndian[bigEndian.Length - 1 - i];
			return new BigInteger(little);
		}

		private static byte[] ToBytes(BigInteger value, int length)
		{
			byte[] little = value.ToByteArray();
			var result = new byte[length];
			for (int i = 0; i < length && i < little.Length; i++)
				result[length - 1 - i] = little[i];
			return result;
		}

		/// <summary>E002: AES-128-CBC, Startwert null; Auffüllung ANSI X9.23 beim Verschlüsseln, beim Entschlüsseln nur die Länge geprüft.</summary>
		public static byte[] Aes(byte[] key, byte[] data, bool encrypt)
		{
			using (var aes = System.Security.Cryptography.Aes.Create())
			{
				aes.Key = key;
				aes.IV = new byte[16];
				aes.Mode = CipherMode.CBC;
				aes.Padding = encrypt ? PaddingMode.ANSIX923 : PaddingMode.ISO10126;
				using (var t = encrypt ? aes.CreateEncryptor() : aes.CreateDecryptor())
					return t.TransformFinalBlock(data, 0, data.Length);
			}
		}

		public static byte[] RandomBytes(int count)
		{
			var bytes = new byte[count];
			using (var rng = RandomNumberGenerator.Create())
				rng.GetBytes(bytes);
			return bytes;
		}

		/// <summary>ZLIB (RFC 1950).</summary>
		public static byte[] Deflate(byte[] data)
		{
			using (var output = new MemoryStream())
			{
				output.WriteByte(0x78);
				output.WriteByte(0x9C);
				using (var z = new DeflateStream(output, CompressionMode.Compress, true))
					z.Write(data, 0, data.Length);
				uint a = 1, b = 0;
				foreach (byte d in data) { a = (a + d) % 65521; b = (b + a) % 65521; }
				uint adler = (b << 16) | a;
				output.Write(new[] { (byte)(adler >> 24), (byte)(adler >> 16), (byte)(adler >> 8), (byte)adler }, 0, 4);
				return output.ToArray();
			}
		}

		public static byte[] Inflate(byte[] data)
		{
			if (data.Length < 6 || (data[0] & 0x0F) != 8)
				throw new InvalidDataException("no ZLIB data");
			using (var input = new MemoryStream(data, 2, data.Length - 6))
			using (var z = new DeflateStream(input, CompressionMode.Decompress))
			using (var output = new MemoryStream())
			{
				z.CopyTo(output);
				return output.ToArray();
			}
		}
	}
}
