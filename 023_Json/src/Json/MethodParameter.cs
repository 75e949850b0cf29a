/*
 * Collects named arguments for a method call and renders them either as a JSON object or as a URL
 * query string. Each AddParameter overload records the value in parameterValues and, for non-null
 * values, appends a "name":value pair to output, so JSON member order follows call order.
 * GetJsonInput wraps output in braces. GetURLInput first checks the recorded count against the
 * stored MethodBase, then encodes parameterValues. Both return null when no non-null value was
 * added.
 */
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization.Json;
using System.Text;

namespace Com.Priterel.InfoShareService.Json
{
    /// <summary>
    ///Class that stores the parameter by json serialization and accepts the reflection type MethodBase
    /// </summary>
    public class MethodParameter
    {
        /// <summary>
        /// Holds every added name, including null-valued ones; Dictionary.Add throws
        /// ArgumentException on a repeated name, so each name can be added only once.
        /// </summary>
        private readonly Dictionary<string, object> parameterValues = new Dictionary<string, object>();
        private readonly MethodBase methode;
        /// <summary>
        /// Comma-separated JSON members without the surrounding braces, grown by each AddParameter
        /// call.
        /// </summary>
        private string output = "";

        public MethodParameter(MethodBase methode)
        {
            this.methode = methode;
        }

        public void AddParameter(string name, string value)
        {
            parameterValues.Add(name, value);

            // A null string still counts for the parameter-count check but appears in neither the
            // JSON nor the URL output.
            if (value != null)
            {
                if (output.Length > 0)
                {
                    output += ",";
                }

                output += "\"" + name + "\":\"" + EscapeJsonString(value) + "\"";
            }
        }

        public MethodBase GetMethodBase()
        {
            return methode;
        }

        public void AddParameter(string name, int value)
        {
            parameterValues.Add(name, value);

            if (output.Length > 0)
            {
                output += ",";
            }

            // Integers are written unquoted, so ("n", 5) appends "n":5.
            output += "\"" + name + "\":" + value + "";
        }

        public void AddParameter(string name, object value)
        {
            parameterValues.Add(name, value);

            if (value != null)
            {
                if (output.Length > 0)
                {
                    output += ",";
                }

                output += "\"" + name + "\":";
                DataContractJsonSerializer ser = new DataContractJsonSerializer(value.GetType());
                var stream = new MemoryStream();
                ser.WriteObject(stream, value);
                stream.Position = 0;
                var readStream = new StreamReader(stream);
                // Replaces the stored object with its JSON text, so GetURLInput later escapes and
                // sends that JSON rather than the object's ToString result.
                parameterValues[name] = readStream.ReadToEnd();
                output += parameterValues[name];
            }
        }

        public string GetJsonInput()
        {
            if (output.Length == 0)
            {
                return null;
            }

            // Example: AddParameter("a","x") then AddParameter("n",5) returns {"a":"x","n":5}.
            return "{" + output + "}";
        }

        public string GetURLInput()
        {
            // Throws before building anything when a MethodBase was given and the number of added
            // names, null-valued ones included, differs from its parameter count.
            TestMethodeParameterCount();

            if (output.Length == 0)
            {
                return null;
            }

            var sb = new StringBuilder("?");

            foreach (var el in parameterValues)
            {
                if (el.Value != null)
                {
                    sb.Append(el.Key);
                    sb.Append("=");
                    sb.Append(System.Uri.EscapeDataString(el.Value.ToString()));
                    sb.Append("&");
                }
            }

            var tmp = sb.ToString();
            // Drops the trailing "&"; non-empty output means at least one non-null value was
            // appended, so the string is longer than "?".
            tmp = tmp.Substring(0, tmp.Length - 1);
            return tmp;
        }

        private void TestMethodeParameterCount()
        {
            if (methode != null)
            {
                var count = methode.GetParameters().Length;

                if (count != parameterValues.Count)
                {
                    throw new System.Exception("Methode parameter count is wrong.");
                }
            }
        }

        private static string EscapeJsonString(string value)
        {
            var sb = new StringBuilder(value.Length);

            foreach (char ch in value)
            {
                if (ch == '"' || ch == '\\')
                {
                    sb.Append('\\').Append(ch);
                }
                else if (ch < ' ')
                {
                    sb.Append("\\u").Append(((int)ch).ToString("x4"));
                }
                else
                {
                    sb.Append(ch);
                }
            }

            return sb.ToString();
        }
    }
}
