/*
 * Static extension helpers used across the program. They cover DPAPI string protection, which
 * falls back to plain UTF-8 bytes when TzTypesSettings.IsLinux is set; registry reads and deep
 * copies; and finding a process's parent and command line through performance counters and WMI.
 * They also unbox DataRow and DataTable values, escape and clean strings for SQL literals, LIKE
 * patterns and file names, and copy or compare properties and fields by reflection. Most methods
 * stand alone. Parent chains the two counter lookups, and Deserialize parses into a fresh instance
 * and then hands it to CopyFieldsTo, which walks base types through GetAllFields and GetAllField.
 * Shared state is limited to two static fields set once: the invalid path character set and the
 * dot-separator number format.
 */
using System; using System.Diagnostics; using System.Windows.Forms; using System.Linq; using System.Text; using System.Collections.Generic; using System.Data; using System.Data.SqlClient; using System.Runtime.InteropServices; using System.ComponentModel; using System.Collections; using System.Xml; using System.Xml.Serialization; using System.Security.Cryptography; using System.Security.Principal; using System.IO; using System.Globalization; using System.Configuration; using System.Security; using System.Data.SqlTypes; using System.Diagnostics.Contracts; using System.Configuration.Install; using System.ServiceProcess; using System.Runtime.Serialization; using System.ServiceModel;
using System.Reflection;
using System.Management;
using System.Linq.Expressions;

namespace IxtaVik
{
    ///////////////////////////////////////////////////////////////////////////
    // Public Static Functions
    ///////////////////////////////////////////////////////////////////////////
    public static class TzIxtaVikHelper
    {
        /// <summary>
        /// Uses CurrentUser scope, so only the same Windows user can unprotect the bytes, through
        /// UserUnprotectBS or UnprotectBS with CurrentUser. The other overloads default to
        /// LocalMachine, where any account on that machine can unprotect them.
        /// </summary>
        public static Byte[] UserProtectSB(this String clearText, Byte[] entropyBytes = null)
        {
            return ProtectSB(clearText, entropyBytes, DataProtectionScope.CurrentUser);
        }
        /**********************************************************************/
        public static Byte[] ProtectSB(this String clearText, Byte[] entropyBytes = null, DataProtectionScope scope = DataProtectionScope.LocalMachine)
        {
            // The text is UTF-8 encoded before protection, which is why UnprotectBS decodes the
            // result with UTF-8.
            if (clearText == null)
                throw new ArgumentNullException("clearText");

            Byte[] clearBytes = Encoding.UTF8.GetBytes(clearText);

            // Sanity checking - this should be pretty impossible, but just to be safe...
            if (clearBytes == null)
                throw new ArgumentNullException("clearBytes");

            // When TzTypesSettings.IsLinux is true, the UTF-8 bytes are returned unchanged.
            // UnprotectBS makes the same check, so data written under one setting only reads back
            // correctly under the same setting.
            if (!TzTypesSettings.IsLinux)
            {
                // The same entropyBytes and scope must be passed when unprotecting, otherwise
                // ProtectedData.Unprotect throws CryptographicException.
                clearBytes = ProtectedData.Protect(clearBytes, entropyBytes, scope);
            }
            return clearBytes;
        }
        /**********************************************************************/
        public static String UserUnprotectBS(this Byte[] encryptedBytes, Byte[] entropyBytes = null)
        {
            return UnprotectBS(encryptedBytes, entropyBytes, DataProtectionScope.CurrentUser);
        }

        /**********************************************************************/
        public static String UnprotectBS(this Byte[] encryptedBytes, Byte[] entropyBytes = null, DataProtectionScope scope = DataProtectionScope.LocalMachine)
        {
            if (encryptedBytes == null) {
                throw new ArgumentNullException("encryptedBytes");
            }

            // Starts out as the input itself, so on Linux the bytes are decoded directly as UTF-8
            // text.
            Byte[] unencryptedBytes = encryptedBytes;

            if (!TzTypesSettings.IsLinux) {
                // Throws CryptographicException when the data was protected under another user,
                // machine, scope or entropy; nothing in this method catches it.
                unencryptedBytes = ProtectedData.Unprotect(encryptedBytes, entropyBytes, scope);
            }

            return Encoding.UTF8.GetString(unencryptedBytes);
        }

        /**********************************************************************/
        public static T SafeGetValue<T>(this Microsoft.Win32.RegistryKey key, String name, T defaultValue)
        {
            // RegistryKey.GetValue already returns defaultValue when name is missing. The catch
            // covers the cast: a REG_SZ value read as Int32 throws InvalidCastException, which is
            // logged and turned into defaultValue.
            try {
                return (T)key.GetValue(name, defaultValue);
            }
            catch (Exception ex) {
                TzTypesSettings.OnLogException("TzIxtaVikHelper.SafeGetValue", ex, false);
                return defaultValue;
            }
        }
        /**********************************************************************/
        public static void CopyTo(this Microsoft.Win32.RegistryKey src, Microsoft.Win32.RegistryKey dst)
        {
            // Makes a deep copy. Every value of src is written with its original kind, overwriting
            // any value of the same name in dst. Then each subkey is opened read-only, created or
            // opened in dst, and copied by recursion, so the whole tree below src is reproduced.
            // dst must be opened writable.
            foreach (String valueName in src.GetValueNames()) {
                dst.SetValue(valueName, src.GetValue(valueName), src.GetValueKind(valueName));
            }
            foreach (String subkeyName in src.GetSubKeyNames()) {
                using (Microsoft.Win32.RegistryKey srcsub = src.OpenSubKey(subkeyName, false)) {
                    var dstsub = dst.CreateSubKey(subkeyName);
                    CopyTo(srcsub, dstsub);
                }
            }
        }

        /**********************************************************************/
        private static string FindIndexedProcessName(int pid)
        {
            // Performance counter instances for processes that share a name are called name,
            // name#1, name#2 and so on, in an order not tied to the pid. Each candidate is
            // therefore opened and its ID Process counter compared with pid. Example: three
            // processes named worker give the candidates worker, worker#1 and worker#2.
            var processName = Process.GetProcessById(pid).ProcessName;
            var processesByName = Process.GetProcessesByName(processName);
            string processIndexdName = null;

            for (int index = 0; index < processesByName.Length; index++)
            {
                processIndexdName = index == 0 ? processName : processName + "#" + index;
                var processId = new PerformanceCounter("Process", "ID Process", processIndexdName);
                if ((int)processId.NextValue() == pid)
                {
                    return processIndexdName;
                }
            }

            // Reached only when no candidate matched. The last name tried is returned, or null
            // when the name lookup returned no processes.
            return processIndexdName;
        }

        /**********************************************************************/
        private static Process FindPidFromIndexedProcessName(string indexedProcessName)
        {
            // The Creating Process ID counter of that instance holds the parent's pid.
            // GetProcessById throws ArgumentException when that process is no longer running.
            var parentId = new PerformanceCounter("Process", "Creating Process ID", indexedProcessName);
            return Process.GetProcessById((int)parentId.NextValue());
        }

        /**********************************************************************/
        public static Process Parent(this Process process)
        {
            // The pid is first mapped to its counter instance name, and that instance's Creating
            // Process ID then gives the parent.
            return FindPidFromIndexedProcessName(FindIndexedProcessName(process.Id));
        }

        /**********************************************************************/
        public static String GetCommandLine(this Process process)
        {
            try {
                // MainModule can throw for processes of another user or another bitness. The catch
                // below turns that, and any WMI failure, into an empty string.
                var cmdLine = new StringBuilder(process.MainModule.FileName);
                cmdLine.Append(" ");
                // The query filters on a single ProcessId, and each returned row appends its
                // CommandLine followed by a space. The result therefore always ends with a space
                // after the module path.
                using (var searcher = new ManagementObjectSearcher("SELECT CommandLine FROM Win32_Process WHERE ProcessId = " + process.Id)) {
                    foreach (var @object in searcher.Get()) {
                        cmdLine.Append(@object["CommandLine"]);
                        cmdLine.Append(" ");
                    }
                }
                return cmdLine.ToString();
            }
            catch {
                return String.Empty;
            }
        }

        /**********************************************************************/
        public static void ControlsEnabled(this Panel panel, Boolean enabled, params Control[] ignoreControls)
        {
            // Only direct children of the panel are visited; controls listed in ignoreControls
            // keep their current Enabled value.
            var set = new HashSet<Control>(ignoreControls);
            foreach (Control control in panel.Controls) {
                if (!set.Contains(control))
                    control.Enabled = enabled;
            }
        }

        /**********************************************************************/
        public static Boolean BoolValue(this DataRow row, String columnName = null)
        {
            return Value<Boolean>(row, columnName);
        }
        /**********************************************************************/
        public static Int32 IntValue(this DataRow row, String columnName = null)
        {
            return Value<Int32>(row, columnName);
        }
        /**********************************************************************/
        public static Decimal DecimalValue(this DataRow row, String columnName = null)
        {
            return Value<Decimal>(row, columnName);
        }
        /**********************************************************************/

        public static Guid GuidValue(this DataRow row, String columnName = null)
        {
            return Value<Guid>(row, columnName);
        }

        /**********************************************************************/
        public static T Value<T>(this DataRow row, String columnName = null)
        {
            // This is an unboxing cast, so the stored value must be exactly T. An Int64 column
            // read as Int32, or a DBNull value, throws InvalidCastException. A null columnName
            // reads the first column.
            return columnName == null ? (T)row[0] : (T)row[columnName];
        }

        public static List<Int32> ToIntList(this DataTable table)
        {
            return ToList<Int32>(table);
        }

        public static List<Guid> ToGuidList(this DataTable table)
        {
            return ToList<Guid>(table);
        }

        public static List<T> ToList<T>(this DataTable table)
        {
            // Collects the first column of every row in table order, e.g. a one-column result of
            // ids becomes a list of those ids.
            var list = new List<T>();
            foreach (DataRow row in table.Rows)
                list.Add(row.Value<T>());

            return list;
        }

        /**********************************************************************/
        public static String BeSureEndsWith(this String str, String end)
        {
            // Example: C:\temp with a backslash as end gives C:\temp\, while a string that already
            // ends with end comes back unchanged. EndsWith(String) compares using the current
            // culture.
            if (!str.EndsWith(end))
                return str += end;

            return str;
        }

        /**********************************************************************/
        public static String SQLString(this String sql)
        {
            // Doubles each single quote for use inside a SQL string literal, e.g. O'Neil becomes
            // O''Neil. The result carries no enclosing quotes of its own.
            return sql.Replace("'", "''");
        }

        // *******************************************************
        public static SecureString ConvertToSecureString(this string password)
        {
            if (password == null)
                throw new ArgumentNullException("password");

            // The fixed block pins the string so its characters can be handed by pointer to the
            // SecureString constructor, which copies them; MakeReadOnly then blocks later changes.
            // An empty string gives an empty SecureString, unlike ToSecureString, which returns
            // null.
            unsafe {
                fixed (char* passwordChars = password) {
                    var securePassword = new SecureString(passwordChars, password.Length);
                    securePassword.MakeReadOnly();
                    return securePassword;
                }
            }
        }

        /**********************************************************************/
        public static String RemoveInvalidPathChars(this String source)
        {
            // Keeps each character not found in hashInvalidPathChars, preserving the order of the
            // rest. A null source throws at source.Length.
            StringBuilder parsedString = new StringBuilder();
            int pos = 0;
            while (pos < source.Length)
            {
                Char chr = source[pos++];
                if (!hashInvalidPathChars.Contains(chr))
                    parsedString.Append(chr);
            }
            return parsedString.ToString();
        }

        /**********************************************************************/
        public static Boolean IsEmpty(this String source)
        {
            // True for null, empty and whitespace-only strings, e.g. a string of two spaces counts
            // as empty.
            return String.IsNullOrWhiteSpace(source);
        }

        /**********************************************************************/
        public static String RemoveInvalidChars(this String filename)
        {
            // Splitting on the invalid file name characters and concatenating the pieces drops
            // those characters, e.g. a:b?c becomes abc.
            return string.Concat(filename.Split(Path.GetInvalidFileNameChars()));
        }

        /**********************************************************************/
        public static String ReplaceInvalidChars(this String filename, String replace = "_")
        {
            // Joining the same pieces with replace puts one replacement where each removed
            // character was. For example, a::b becomes a__b because the empty piece between the
            // colons is kept.
            return String.Join(replace, filename.Split(Path.GetInvalidFileNameChars()));
        }

        /**********************************************************************/
        public static Boolean EqualNoCase(this String source, String str, Boolean removeSpace = false)
        {
            // With removeSpace, only the ordinary space character is stripped from both strings,
            // so "A B" equals "ab" while tabs stay. A null argument throws there; without
            // removeSpace, two nulls compare as equal.
            if (removeSpace) {
                source = source.RemoveSpace();
                str = str.RemoveSpace();
            }
            return StringComparer.OrdinalIgnoreCase.Compare(source, str) == 0;
        }

        // ************************************
        public static String EscapeLikeValue(this String value)
        {
            // Wraps each bracket, percent sign and asterisk in brackets so it matches literally in
            // a LIKE pattern, and doubles single quotes for the enclosing literal. Example: 5%
            // [a]'s becomes 5[%] [[]a[]]''s.
            StringBuilder sb = new StringBuilder(value.Length);
            for (int i = 0; i < value.Length; i++)
            {
                char c = value[i];
                switch (c)
                {
                    case ']':
                    case '[':
                    case '%':
                    case '*':
                        sb.Append("[").Append(c).Append("]");
                        break;
                    case '\'':
                        sb.Append("''");
                        break;
                    default:
                        sb.Append(c);
                        break;
                }
            }
            return sb.ToString();
        }

        /**********************************************************************/
        public static String RemoveSpace(this String source)
        {
            // Removes only U+0020 spaces, e.g. "a b c" becomes "abc"; tabs and non-breaking spaces
            // stay.
            return source.Replace(" ", String.Empty);
        }

        /**********************************************************************/
        public static Boolean Contains(this String source, String toCheck, StringComparison comp = StringComparison.OrdinalIgnoreCase)
        {
            // Defaults to a case-insensitive ordinal search, and an empty toCheck returns true. A
            // call with only one argument binds to the instance String.Contains, which is
            // case-sensitive, because instance methods take precedence over extension methods.
            return source.IndexOf(toCheck, comp) >= 0;
        }

        /**********************************************************************/
        public static Boolean IsSubfolder(this String parentPath, String childPath)
        {
            // gegen file:/// aufgelöst: Mono lehnt new Uri("/") (die Wurzel, bei der die Suche endet) als Format ab
            Uri root = new Uri("file:///");
            // Both paths are turned into file URIs against the same root so they can be compared
            // with Uri equality.
            Uri parentUri = new Uri(root, parentPath);

            // The walk starts at the child's parent, so a path is never its own subfolder.
            // Example: parent C:\a and child C:\a\b\c.txt checks C:\a\b, then C:\a, which matches.
            // FullName carries no trailing separator below a root, so parentPath needs none either
            // to match.
            DirectoryInfo child = new DirectoryInfo(childPath).Parent;

            while (child != null) {
                if (new Uri(root, child.FullName) == parentUri)
                    return true;

                child = child.Parent;
            }

            return false;
        }

        /**********************************************************************/
        public static String ToBase64(this String plainText)
        {
            // Base64 of the UTF-8 bytes, e.g. hi becomes aGk=. FromBase64 reverses this and throws
            // FormatException on text that is not valid Base64.
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(plainText));
        }

        /**********************************************************************/
        public static string FromBase64(this String base64EncodedData)
        {
            var base64EncodedBytes = Convert.FromBase64String(base64EncodedData);
            return Encoding.UTF8.GetString(base64EncodedBytes);
        }

        /**********************************************************************/
        public static DateTime Now(this SqlDateTime dateTime) {
            // The argument is ignored. The current local time passes through SqlDateTime, which
            // rounds it to the 1/300-second steps of SQL Server datetime, so the value matches
            // what a datetime column would store.
            return new SqlDateTime(DateTime.Now).Value;
        }

        /**********************************************************************/
        public static DateTime SqlDateTime(this DateTime dateTime)
        {
            // Out-of-range values are clamped first because the SqlDateTime constructor throws
            // SqlTypeException for them, e.g. DateTime.MinValue becomes
            // SqlDateTime.MinValue.Value. In-range values are rounded to 1/300-second steps.
            if (dateTime < System.Data.SqlTypes.SqlDateTime.MinValue.Value)
                return System.Data.SqlTypes.SqlDateTime.MinValue.Value;

            if (dateTime > System.Data.SqlTypes.SqlDateTime.MaxValue.Value)
                return System.Data.SqlTypes.SqlDateTime.MaxValue.Value;

            return new SqlDateTime(dateTime).Value;
        }

        /**********************************************************************/
        public static String DecimalString(this Decimal dec)
        {
            // nfi fixes the decimal separator to a dot whatever the current culture, e.g. 1234.5m
            // gives 1234.5 where a German culture would give 1234,5.
            return dec.ToString(nfi);
        }

        /**********************************************************************/
        public static void Add<T>(this XmlAttributeOverrides overrides, System.Linq.Expressions.Expression<Func<T, object>> propertySelector, XmlAttributes attributes)
        { overrides.Add(typeof(T), propertySelector.BuildString(), attributes); }

        /**********************************************************************/
        public static string BuildString(this System.Linq.Expressions.Expression propertySelector)
        {
            // Turns a member-access lambda into a dotted member path. Example: for x =>
            // x.Address.Street, the lambda is unwrapped to its body; Street's expression is
            // x.Address, whose expression is the parameter, giving Address.Street. Convert and
            // Quote are unwrapped because a value-type member such as x => x.Count is boxed to
            // object inside a Convert. Any other node, such as a method call, throws
            // InvalidOperationException.
            switch (propertySelector.NodeType)
            {
                case ExpressionType.Lambda:
                    return ((System.Linq.Expressions.LambdaExpression)propertySelector).Body.BuildString();
                case ExpressionType.Convert: //cast
                case ExpressionType.Quote: //quote
                    return ((System.Linq.Expressions.UnaryExpression)propertySelector).Operand.BuildString();
                case ExpressionType.MemberAccess: //property
                    var memberExpression = (System.Linq.Expressions.MemberExpression)propertySelector;
                    var member = memberExpression.Member;
                    if (memberExpression.Expression is System.Linq.Expressions.ParameterExpression)
                    {
                        //need to remove lambda parameter name
                        return member.Name;
                    }
                    return memberExpression.Expression.BuildString() + "." + member.Name;
                default:
                    throw new InvalidOperationException("Expression must be a member expression: " + propertySelector.ToString());
            }
        }

        /**********************************************************************/
        public static void CopyPropertiesTo(this Object source, Object destination, Boolean includePrivate = false)
        {
            // Each public property of source is paired with the destination property of the same
            // name. It is copied only when readable, when the target setter is non-static and,
            // unless includePrivate is set, not private, and when the target type accepts the
            // source type. Unmatched names are skipped silently.
            if (source == null || destination == null) {
                throw new Exception("Source or/and Destination Objects are null");
            }

            var typeDest = destination.GetType();

            var srcProps =
                from srcProp in source.GetType().GetProperties()
                select new { srcProp, targetProperty = typeDest.GetProperty(srcProp.Name) } into a

                where
                a.srcProp.CanRead &&
                a.targetProperty != null &&
                a.targetProperty.GetSetMethod(true) != null &&
                (includePrivate || !a.targetProperty.GetSetMethod(true).IsPrivate) &&
                (a.targetProperty.GetSetMethod(true).Attributes & MethodAttributes.Static) == 0 &&
                a.targetProperty.PropertyType.IsAssignableFrom(a.srcProp.PropertyType)

                select new { sourceProperty = a.srcProp, targetProperty = a.targetProperty };

            foreach (var pair in srcProps)
            {
                // Values are assigned as they are, so reference-type properties end up pointing to
                // the same objects in both instances.
                pair.targetProperty.SetValue(destination, pair.sourceProperty.GetValue(source, null), null);
            }
        }

        /**********************************************************************/
        public static void CopyFieldsTo(this Object source, Object destination, Boolean includePrivate = false)
        {
            // With includePrivate, DeclaredOnly combined with the base-type walk in GetAllFields
            // collects private fields from every level of the hierarchy. Without it, only public
            // instance fields are taken.
            var bindingFlags = includePrivate ? BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public: BindingFlags.Instance | BindingFlags.Public;

            if (source == null || destination == null)
            {
                throw new Exception("Source or/and Destination Objects are null");
            }

            var typeDest = destination.GetType();

            // Each source field is matched by name with the first field found on the destination
            // type or its bases under the same flags. It is copied unless the target is a constant
            // (literal and not init-only) or its type cannot accept the source field's type.
            var srcFields =

                from scFields in source.GetType().GetAllFields(bindingFlags)
                select new
                {
                    scFields,
                    targetField = TzIxtaVikHelper.GetAllField(typeDest, scFields.Name, bindingFlags)
                } into x
                where x.targetField != null && !(x.targetField.IsLiteral && !x.targetField.IsInitOnly) &&
                x.targetField.FieldType.IsAssignableFrom(x.scFields.FieldType)
                select new { sourceField = x.scFields, targetField = x.targetField };

            foreach (var pair in srcFields)
            {
                // As in CopyPropertiesTo, reference-type fields are shared, not cloned.
                pair.targetField.SetValue(destination, pair.sourceField.GetValue(source));
            }
        }
        /**********************************************************************/
        internal static FieldInfo[] GetAllFields(this Type type, BindingFlags bindingFlags = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static)
        {
            // Recurses up the inheritance chain: the fields declared on type come first, then
            // those of each base type. The chain ends where BaseType is null, using the empty
            // sequence made by casting Type.EmptyTypes. With the default flags, static fields are
            // included as well.
            return type.GetFields(bindingFlags).Concat(type.BaseType == null ? Type.EmptyTypes.Cast<FieldInfo>() : GetAllFields(type.BaseType, bindingFlags)).ToArray();
        }

        /**********************************************************************/
        private static FieldInfo GetAllField(this Type type, String fieldName, BindingFlags bindingFlags)
        {
            // Checks type first, then each base in turn, and returns the first field with that
            // name, so a field redeclared in a derived class hides the base one. Returns null when
            // no level has it.
            var field = type.GetField(fieldName, bindingFlags);
            if (field != null)
                return field;

            if (type.BaseType == null)
                return null;

            return type.BaseType.GetAllField(fieldName, bindingFlags);
        }
        /**********************************************************************/
        public static Boolean CompareProperties(this Object source, Object destination, String[] ignoreProperty = null)
        {
            // Pairs properties the same way CopyPropertiesTo does with includePrivate false. Pairs
            // whose source name appears in ignoreProperty are skipped.
            if (source == null || destination == null)
            {
                throw new Exception("Source or/and Destination Objects are null");
            }

            var typeDest = destination.GetType();
            var srcProps =
                from srcProp in source.GetType().GetProperties()
                select new { srcProp, targetProperty = typeDest.GetProperty(srcProp.Name) } into a

                where
                (a.srcProp.CanRead && a.targetProperty != null && a.targetProperty.GetSetMethod(true) != null &&
                (!a.targetProperty.GetSetMethod(true).IsPrivate) &&
                ((a.targetProperty.GetSetMethod(true).Attributes & MethodAttributes.Static) == 0) &&
                a.targetProperty.PropertyType.IsAssignableFrom(a.srcProp.PropertyType))

                select new { sourceProperty = a.srcProp, targetProperty = a.targetProperty };

            foreach (var pair in srcProps)
            {
                if (ignoreProperty == null || !ignoreProperty.Contains(pair.sourceProperty.Name))
                {
                    var val = pair.targetProperty.GetValue(destination);
                    var source_val = pair.sourceProperty.GetValue(source);

                    // Two nulls count as equal and a single null makes the result false; otherwise
                    // Equals decides, which compares references for a class without an Equals
                    // override. With no comparable pairs, the result is true.
                    if (val == null && source_val == null)
                        continue;

                    if ((val != null && source_val == null) || (val == null && source_val != null))
                        return false;

                    if (!val.Equals(source_val))
                        return false;

                }
            }
            return true;
        }

        /**********************************************************************/
        public static String Serialize <T>(this T value, Boolean formatting = false) where T : IXmlSettings
        {
            // A null value yields an empty string instead of XML. Because the writer targets a
            // StringWriter, the XML declaration names utf-16 as its encoding; formatting only
            // switches indentation on.
            if (value == null)
                return String.Empty;

            XmlSerializer serializer = new XmlSerializer(typeof(T));
            StringWriter stringWriter = new StringWriter();
            XmlWriterSettings settings = new XmlWriterSettings();

            settings.Indent = formatting;

            using (XmlWriter xmlWriter = XmlWriter.Create(stringWriter, settings))
            {
                serializer.Serialize(xmlWriter, value);
                return stringWriter.ToString();
            }
        }

        /**********************************************************************/
        public static void Deserialize<T>(this T value, String xmlString)
            where T : IXmlSettings, new()
        {
            // An extension method cannot replace the caller's reference, so the XML is read into a
            // fresh T and its public instance fields are then copied into value. When value is
            // null, parsing is skipped and CopyFieldsTo throws because its destination is null.
            T result = new T();

            if (value != null)
            {
                XmlSerializer serializer = new XmlSerializer(typeof(T));
                StringReader stringReader = new StringReader(xmlString);

                XmlReaderSettings settings = new XmlReaderSettings();
                // Skipping whitespace and comments lets indented output from Serialize read back
                // the same as unindented output.
                settings.IgnoreWhitespace = true;
                settings.IgnoreComments = true;

                using (XmlReader reader = XmlReader.Create(stringReader, settings))
                {
                    result = (T)serializer.Deserialize(reader);
                }
            }

            result.CopyFieldsTo(value);

        }

        /**********************************************************************/
        public static SecureString ToSecureString(this String Source)
        {
            // Null, empty and whitespace-only input returns null rather than an empty
            // SecureString, and the result stays writable, unlike ConvertToSecureString.
            if (String.IsNullOrWhiteSpace(Source))
                return null;

            SecureString result = new SecureString();
            foreach (Char c in Source.ToCharArray())
                result.AppendChar(c);

            return result;
        }

        /**********************************************************************/
        public static Boolean HasTrue(this Boolean? b)
        {
            // Null counts as neither true nor false, so both HasTrue and HasFalse return false for
            // it.
            return b.HasValue && b.Value == true;
        }

        /**********************************************************************/
        public static Boolean HasFalse(this Boolean? b)
        {
            return b.HasValue && b.Value == false;
        }

        /**********************************************************************/
        // Löscht die Datei (z. B. ein heruntergeladenes DMS-Dokument); wie TzUtils.DeleteFile
        public static Boolean DeleteFile(this String filePath, Boolean logError)
        {
            return TzUtils.DeleteFile(filePath, logError);
        }

        /**********************************************************************/
        public static Boolean EmptyOrNull<T>(this T[] arr)
        {
            // Extension calls compile to static calls, so this can be called on a null array
            // reference and returns true for it.
            return arr == null || arr.Length == 0;
        }
        /**********************************************************************/
        public static Boolean OK(this TzQuery query)
        {
            return query.Result.OK();
        }

        /**********************************************************************/
        public static Boolean ERROR(this TzQuery query)
        {
            return query.Result.ERROR();
        }

        /**********************************************************************/
        public static Boolean CANCEL(this TzQuery query)
        {
            return query.Result.CANCEL();
        }

        /**********************************************************************/
        public static Boolean OK(this TzCommandError err)
        {
            return err == TzCommandError.OK;
        }

        /**********************************************************************/
        public static Boolean ERROR(this TzCommandError err)
        {
            // Every value other than OK counts as an error, so CANCEL makes both ERROR and CANCEL
            // return true.
            return err != TzCommandError.OK;
        }

        /**********************************************************************/
        public static Boolean CANCEL(this TzCommandError err)
        {
            return err == TzCommandError.CANCEL;
        }

        /// <summary>
        /// Built once when the class is first used; RemoveInvalidPathChars uses it for a
        /// constant-time lookup per character.
        /// </summary>
        private static HashSet<Char> hashInvalidPathChars = new HashSet<char>(Path.GetInvalidPathChars());

        /// <summary>
        /// A NumberFormatInfo built with the default constructor does not depend on the current
        /// culture; only the decimal separator is set here, for DecimalString.
        /// </summary>
        static NumberFormatInfo nfi = new NumberFormatInfo()
        {
            NumberDecimalSeparator = "."
        };
    }
}
