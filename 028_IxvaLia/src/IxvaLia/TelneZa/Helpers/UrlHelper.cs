/*
 * Turns strings into URL-friendly tokens and back. Text is zipped by TzUtils and Base64-encoded,
 * then '+', '/' and '=' are swapped for '.', '_' and '-'. Base64 never uses those three
 * characters, so decoding reverses the swap exactly. Decoding returns null on any failure.
 */
using System;
using IxtaVik;

namespace IxvaLia.TelneZa.Helpers {
	public static class UrlHelper {
		public static string ToEncodedBase64 (string input) {
			var zipped = TzUtils.Zip (input);
			return UrlEncodeBase64 (Convert.ToBase64String (zipped));
		}

		public static string FromEncodedBase64 (string input) {
			try {
				var zipped = Convert.FromBase64String (UrlDecodeBase64 (input));
				return TzUtils.UnZip (zipped);
			} catch {
				return null;
			}
		}

		public static string UrlEncodeBase64 (string base64Input) {
			return base64Input.Replace ('+', '.').Replace ('/', '_').Replace ('=', '-');
		}

		public static string UrlDecodeBase64 (string encodedBase64Input) {
			return encodedBase64Input.Replace ('.', '+').Replace ('_', '/').Replace ('-', '=');
		}
	}
}
