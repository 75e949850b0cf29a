/*
 * Reads optional typed values from a string-keyed dictionary: a missing key, a null value or text
 * that does not parse all give null. Values are parsed from their ToString form, so a boxed 42 or
 * "42" gives 42, while "4.2" gives null.
 */
using System;
using System.Collections.Generic;

namespace IxvaLia.TelneZa.Helpers {
	public static class ParametersHelper {
		public static object GetParameter (this IDictionary<string, object> values, string paramName) {
			object val;
			return !values.TryGetValue (paramName, out val) ? null : val;
		}

		public static Guid? GetGuidParameter (this IDictionary<string, object> values, string paramName) {
			var val = GetParameter (values, paramName);
			Guid guid = Guid.Empty;
			if (val == null || !Guid.TryParse (val.ToString (), out guid)) {
				return null;
			}
			return guid;
		}

		public static int? GetIntParameter (this IDictionary<string, object> values, string paramName) {
			var val = GetParameter (values, paramName);
			int result = 0;
			if (val == null || !Int32.TryParse (val.ToString (), out result)) {
				return null;
			}
			return result;
		}
	}
}
