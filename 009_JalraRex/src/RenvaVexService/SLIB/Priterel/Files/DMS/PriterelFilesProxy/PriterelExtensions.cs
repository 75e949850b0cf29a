/*
 * String helpers for case-insensitive containment and SHA-512 hashing, plus a lookup of a
 * localized text by culture.
 */
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using JalraRex.Priterel5;

namespace RenvaVex
{
	public static class Extensions
	{
		// --------------------------------------------------
		public static bool ContainsIgnoreCase(this string source, string toCheck)
		{
			// A null source gives false, because the lifted comparison with null is false.
			return source?.IndexOf(toCheck, System.StringComparison.OrdinalIgnoreCase) >= 0;
		}

		// --------------------------------------------------
		public static string SHA512Hash(this string password)
		{
			// ----
			if (string.IsNullOrEmpty(password))
			{
				// Null or empty input is returned unchanged rather than hashed.
				return password;
			}
			using (SHA512Managed sha512 = new SHA512Managed())
			{
				return System.Convert.ToBase64String(sha512.ComputeHash(new UTF8Encoding().GetBytes(password)));
			}
		}

		// -------------------------------------
		public static string GetNameByLocale(this StringGlobalContract obj, string locale, bool firstIfNotFound = false)
		{
			if (obj.Values.Length == 0)
			{
				return null;
			}
			// An exact culture match comes first; otherwise any value whose culture occurs in the
			// locale matches, e.g. locale "en-US" matches culture "en". SingleOrDefault throws if
			// more than one value matches.
			string name = (obj.Values.Where(i => i.Culture == locale).SingleOrDefault())?.Text;
			if (name == null)
			{
				name = (obj.Values.Where(i => ContainsIgnoreCase(locale, i.Culture)).SingleOrDefault())?.Text;
			}
			if ((name == null) && firstIfNotFound)
			{
				return obj.Values.First().Text;
			}
			return name;
		}

	}
}
