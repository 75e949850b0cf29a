/*
 * Reads custom attributes off enum members and enum types by reflection and turns them into
 * display names, SQL column expressions, join descriptions and parameter lists. Every attribute
 * read in this class goes through one of the two GetAttribute overloads near the end. Many lookups
 * are memoised in a static Dictionary per attribute kind, each guarded by a lock on that
 * dictionary, and a lookup that finds no attribute stores null, so the miss is cached too. The
 * name and join builders walk chains of reference attributes from one enum member to the next,
 * building a table alias from the setup table name plus each hop's prefix and table name. Cached
 * values are handed out directly, so a returned list is shared by every later caller.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Reflection;
using System.Resources;


namespace IxtaVik
{
    /// <summary>
    /// Static, so every cache lives for the life of the process and is shared by all threads; no
    /// method here clears them.
    /// </summary>
    public static class TzAttributProvider
    {
        #region Name

        /// <summary>
        /// Keys use Enum equality, which compares both the enum type and the value, so equal
        /// numbers from different enum types stay separate while alias members of one type share an
        /// entry.
        /// </summary>
        private static Dictionary<Enum, string> hashEnumName = new Dictionary<Enum, string>();
        /// <summary>
        /// The lock is held while GetNameCore runs, so concurrent first calls for different members
        /// wait for each other; the locks taken inside belong to other caches.
        /// </summary>
        public static string GetName(Enum value)
        {
            lock (hashEnumName)
            {
                if (hashEnumName.ContainsKey(value))
                {
                    return hashEnumName[value];
                }
                else
                {
                    string name = GetNameCore(value);
                    hashEnumName.Add(value, name);
                    return name;
                }
            }
        }
        /// <summary>
        /// Unlike the attribute caches, this one stores the resolved string rather than the
        /// attribute.
        /// </summary>
        private static Dictionary<Enum, string> hashEnumAlternateName = new Dictionary<Enum, string>();
        public static string GetAlternateName(Enum value)
        {
           
            lock (hashEnumAlternateName)
            {
                if (hashEnumAlternateName.ContainsKey(value))
                {
                    return hashEnumAlternateName[value];
                }
                else
                {
                    // The member must carry AlternateNameAttribute: without it natt is null,
                    // reading AlternateName throws NullReferenceException, and nothing is cached.
                    var natt = GetAttribute(value, typeof(AlternateNameAttribute)) as AlternateNameAttribute;
                    hashEnumAlternateName.Add(value, natt.AlternateName);
                    return natt.AlternateName; 
                }
            }
        }

        /// <summary>
        /// Takes the first source that yields a name, in this order: table settings for TzTable
        /// values, the command attribute for TzCommand values, then reference, field and Name
        /// attributes for any enum, and last the localized enum text. Reference and field
        /// attributes are tried for every enum type, so a TzTable member without table settings can
        /// still be named by a field attribute.
        /// </summary>
        private static string GetNameCore(Enum value)
        {
            if (value is TzTable)
            {
                TzTableSettingsAttribute stt = TzAttributProvider.GetTableSettingsAttribute(value);
                if (stt != null)
                    return stt.ToString();
            }
            if (value is TzCommand)
            {
                TzCommandAttribute natt;
                natt = TzAttributProvider.GetCommandAttribute(value);
                if (natt != null)
                    return natt.ToString();
            }
            {
                TzReferenceAttribute natt;
                natt = TzAttributProvider.GetReferenceAttribute(value);
            if (natt != null)
                return natt.ToString();
            }
            {
                // TzFieldAttribute.ToString returns its Name, so a field is named by its column
                // name here.
                TzFieldAttribute natt;
                natt = TzAttributProvider.GetFieldAttribute(value);
            if (natt != null)
                return natt.ToString();
            }
            {
                NameAttribute natt;
                natt = TzAttributProvider.GetNameAttribute(value);
                if (natt != null)
                    return natt.Name;
            }
            return TzLocalization.GetEnumText(value, false);

        }

        #endregion Name

        #region ShortName

        /// <summary>
        /// Short names are the bare column names placed after a table alias and in AS clauses by
        /// the full and long name builders.
        /// </summary>
        private static Dictionary<Enum, string> hashShortNames = new Dictionary<Enum, string>();
        /// <summary>
        /// An exception from GetShortNameCore escapes before Add, so a failing member is retried on
        /// every call instead of being cached.
        /// </summary>
        public static string GetShortName(Enum value)
        {
            lock (hashShortNames)
            {
                if (hashShortNames.ContainsKey(value))
                {
                    return hashShortNames[value];
                }
                else
                {
                    string name = GetShortNameCore(value);
                    hashShortNames.Add(value, name);
                    return name;
                }
            }
        }
        /// <summary>
        /// A reference attribute's Name wins over a field attribute's Name; a member with neither
        /// throws, and any builder that asks for that member's short name throws with it.
        /// </summary>
        private static string GetShortNameCore(Enum value)
        {
            TzReferenceAttribute refAttribute;
            refAttribute = TzAttributProvider.GetReferenceAttribute(value);
            if (refAttribute != null)
                return refAttribute.Name;
            TzFieldAttribute fieldAttribute = TzAttributProvider.GetFieldAttribute(value);
            if (fieldAttribute != null)
                return fieldAttribute.Name;
            throw new Exception("GetShortName");
        }

        #endregion ShortName

        #region FullName, LongName

        /// <summary>
        /// Full names leave out the " AS shortName" suffix; GetLongName below adds it in the
        /// branches that support it.
        /// </summary>
        private static Dictionary<Enum, string> hashFullNames = new Dictionary<Enum, string>();
        public static string GetFullName(Enum value)
        {
            lock (hashFullNames)
            {
                if (hashFullNames.ContainsKey(value))
                {
                    return hashFullNames[value];
                }
                else
                {
                    string name = GetFullLongNameCore(value, true);
                    hashFullNames.Add(value, name);
                    return name;
                }
            }
        }
        private static Dictionary<Enum, string> hashLongNames = new Dictionary<Enum, string>();
        public static string GetLongName(Enum value)
        {
            lock (hashLongNames)
            {
                if (hashLongNames.ContainsKey(value))
                {
                    return hashLongNames[value];
                }
                else
                {
                    string name = GetFullLongNameCore(value, false);
                    hashLongNames.Add(value, name);
                    return name;
                }
            }
        }
        /// <summary>
        /// FullOrLong true yields the full name, false the long name with " AS " plus value's short
        /// name. Three cases are tried in order: a reference member whose column lives in a joined
        /// table, a plain field of the enum's own setup table, and a member carrying a SQL query;
        /// anything else throws.
        /// </summary>
        private static string GetFullLongNameCore(Enum value, bool FullOrLong)
        {
            TzFieldAttribute fieldAttribute;
            TzReferenceAttribute refAttribute;
            refAttribute = TzAttributProvider.GetReferenceAttribute(value);
            StringBuilder sb = new StringBuilder();
            // The alias is built exactly as GetJoinStringsCore builds it, so the column lands on
            // the alias that the join produced. Example: setup table Order and one hop whose info
            // has prefix C and table Customer give the alias OrderCCustomer.
            if (refAttribute != null)
            {
                TzSetupTableAttribute setattr = TzAttributProvider.GetSetupTableAttribute(value.GetType());
                sb.Append(setattr.TableName);
                Enum refEnum = value;
                // Follows ReferenceEnum links until a member without a reference attribute is
                // reached, appending each hop's prefix and table name; the chain has to end, since
                // a cycle would keep this loop running.
                while (true)
                {
                    TzReferenceAttribute natt = TzAttributProvider.GetReferenceAttribute(refEnum);

                    if (natt != null)
                    {
                        TzJoinAttribute attrt2 = TzAttributProvider.GetJoinAttribute(natt.JoinEnum);

                        if (attrt2 != null)
                        {
                            TzReferenceInfo reference = attrt2.GetInfo(natt.ReferenceEnum);
                            if (reference == null)
                                throw new Exception("TzReference: join not exist");

                            if (!string.IsNullOrEmpty(reference.tablePreffix))
                                sb.Append(reference.tablePreffix);
                            sb.Append(reference.tableName);
                        }
                        else
                            throw new Exception("JoinEnum must have JoinAttribute");

                        refEnum = natt.ReferenceEnum;
                    }
                    else
                        break;
                }
                // The field attribute comes from the last member of the chain; if that member has
                // none, control falls through to the plain field case for value itself.
                fieldAttribute = TzAttributProvider.GetFieldAttribute(refEnum);
                if (fieldAttribute != null)
                {
                    // Without SQL on the target field, the first hop's reference SQL serves as a
                    // template whose <?> marks become [alias].column, or the bare [alias].column
                    // when it is empty. Example: alias OrderCCustomer and target short name Name
                    // give [OrderCCustomer].Name, and the long form appends " AS " plus value's
                    // own short name. A target field with its own SQL is wrapped as " ( ... )"
                    // after its [%Table%] markers are pointed at the alias.
                    if (string.IsNullOrEmpty(fieldAttribute.SQL))
                        return ReplaceFieldPlaceholders(refAttribute.SQL, sb.ToString(), refEnum) + (FullOrLong ? string.Empty : " AS " + TzAttributProvider.GetShortName(value));
                    else
                        return " ( " + ReplaceTablePlaceholders(fieldAttribute.SQL, sb.ToString()) + ")" + (FullOrLong ? string.Empty : " AS " + TzAttributProvider.GetShortName(value));
                }
            }
            // A plain field needs TzSetupTableAttribute on its enum type, because
            // setattr.TableName is read without a null check.
            fieldAttribute = TzAttributProvider.GetFieldAttribute(value);
            if (fieldAttribute != null)
            {
                TzSetupTableAttribute setattr = TzAttributProvider.GetSetupTableAttribute(value.GetType());
                // A column without SQL becomes [Table].shortName in both full and long form, so
                // the long name gets no AS here; computed SQL is parenthesised and only the long
                // name adds the alias.
                if (string.IsNullOrEmpty(fieldAttribute.SQL))
                    return "[" + setattr.TableName + "]" + "." + TzAttributProvider.GetShortName(value);
                else
                    return " ( " + ReplaceTablePlaceholders(fieldAttribute.SQL, setattr.TableName) + ")" + (FullOrLong ? string.Empty : " AS " + TzAttributProvider.GetShortName(value));
            }

            {
                // Query members keep the table names written in their [%Table%] markers, because
                // no alias is passed.
                TzSQLQueryAttribute natt;
                natt = TzAttributProvider.GetSQLQueryAttribute(value);
                if (natt != null)
                    return ReplaceTablePlaceholders(natt.SQL, null);

            }

            // Reached when the member has no usable reference target, field or SQL query
            // attribute.
            throw new Exception("GetFullLongNameCore");
        }
        /// <summary>
        /// Builds [tableName].shortName of refEnum and substitutes it for every literal &lt;?&gt;
        /// in sql; an empty sql returns the column reference itself. Example: "ISNULL(&lt;?&gt;,
        /// 0)" with table T and short name Qty gives "ISNULL([T].Qty, 0)".
        /// </summary>
        private static string ReplaceFieldPlaceholders(string sql, string tableName, Enum refEnum)
        {
            string sqlText = "[" + tableName + "]" + "." + TzAttributProvider.GetShortName(refEnum);
            if (string.IsNullOrEmpty(sql))
                return sqlText;
            System.Text.RegularExpressions.MatchCollection matches = System.Text.RegularExpressions.Regex.Matches(sql, "\\<\\?\\>");
            if (matches.Count > 0)
            {
                List<string> strlist = new List<string>();
                foreach (System.Text.RegularExpressions.Match match in matches)
                {
                    string placeholder = match.Value;

                    if (!strlist.Contains(placeholder))
                    {
                        // String.Replace swaps all occurrences at once, so later matches of the
                        // same text find nothing left to replace.
                        sql = sql.Replace(placeholder, sqlText);
                    }
                }
                strlist.Clear();
                strlist = null;
            }
            return sql;
        }
        /// <summary>
        /// Rewrites each [%Name%] marker, Name being word characters, to [alias] when an alias is
        /// given, otherwise to [Name]. Example: "[%Orders%].Id" becomes "[OrderCCustomer].Id" with
        /// alias OrderCCustomer and "[Orders].Id" with none. Every marker gets the same alias,
        /// whichever table it names.
        /// </summary>
        private static string ReplaceTablePlaceholders(string sql, string aliasTableName)
        {
            System.Text.RegularExpressions.MatchCollection matches = System.Text.RegularExpressions.Regex.Matches(sql, "\\[%(?<table>[\\w]+)%\\]");
            if (matches.Count > 0)
            {
                List<string> strlist = new List<string>();

                foreach (System.Text.RegularExpressions.Match match in matches)
                {
                    string placeholder = match.Value;

                    if (!strlist.Contains(placeholder))
                    {
                        string tableName = match.Groups["table"].Value;
                        var v = TzTableProvider.Instance[tableName];
                        string replTableName = string.IsNullOrEmpty(aliasTableName) ? tableName : aliasTableName;
                        sql = sql.Replace(placeholder, "[" + replTableName + "]");
                    }
                }
                strlist.Clear();
                strlist = null;
            }
            return sql;
        }


        #endregion FullName

        #region Localization

        /// <summary>
        /// Uncached wrapper over GetLocalizationAttribute: without the attribute it returns the
        /// member name when defText is true and an empty string otherwise.
        /// </summary>
        public static string GetLocalizationText(Enum enumField, bool defText = false)
        {
            TzLocalizationAttribute nameAtr = GetLocalizationAttribute(enumField);
            if (nameAtr == null)
            {
                if (defText)
                    return enumField.ToString();
                else
                    return string.Empty;
            }
            return nameAtr.Text;
        }

        private static Dictionary<Enum, TzLocalizationAttribute> hashLocalizationAttribute = new Dictionary<Enum, TzLocalizationAttribute>();
        public static TzLocalizationAttribute GetLocalizationAttribute(Enum enumField)
        {
            lock (hashLocalizationAttribute)
            {
                if (hashLocalizationAttribute.ContainsKey(enumField))
                {
                    return hashLocalizationAttribute[enumField];
                }
                else
                {
                    TzLocalizationAttribute natt = TzAttributProvider.GetAttribute(enumField, typeof(TzLocalizationAttribute)) as TzLocalizationAttribute;
                    hashLocalizationAttribute.Add(enumField, natt);
                    return natt;
                }
            }
        }

        #endregion Reference

        #region FieldAttribute

        /// <summary>
        /// Fetching the attribute runs its constructor, so a TzFieldAttribute built from a criteria
        /// filter that lacks a SQL query attribute throws here and leaves no cache entry.
        /// </summary>
        private static Dictionary<Enum, TzFieldAttribute> hashFieldAttribute = new Dictionary<Enum, TzFieldAttribute>();
        public static TzFieldAttribute GetFieldAttribute(Enum enumField)
        {
            lock (hashFieldAttribute)
            {
                if (hashFieldAttribute.ContainsKey(enumField))
                {
                    return hashFieldAttribute[enumField];
                }
                else
                {
                    TzFieldAttribute natt = TzAttributProvider.GetAttribute(enumField, typeof(TzFieldAttribute)) as TzFieldAttribute;
                    hashFieldAttribute.Add(enumField, natt);
                    return natt;
                }
            }
        }

        #endregion Field

        #region ReferenceAttribute

        /// <summary>
        /// Every chain walker in this class reads reference attributes through this cache,
        /// following ReferenceEnum from hop to hop and JoinEnum for the join details.
        /// </summary>
        private static Dictionary<Enum, TzReferenceAttribute> hashReferenceAttribute = new Dictionary<Enum, TzReferenceAttribute>();
        public static TzReferenceAttribute GetReferenceAttribute(Enum enumField)
        {
            lock (hashReferenceAttribute)
            {
                if (hashReferenceAttribute.ContainsKey(enumField))
                {
                    return hashReferenceAttribute[enumField];
                }
                else
                {
                    TzReferenceAttribute natt = TzAttributProvider.GetAttribute(enumField, typeof(TzReferenceAttribute)) as TzReferenceAttribute;
                    hashReferenceAttribute.Add(enumField, natt);
                    return natt;
                }
            }
        }

        #endregion Reference

        #region JoinAttribute

        private static Dictionary<Enum, TzJoinAttribute> hashJoinAttribute = new Dictionary<Enum, TzJoinAttribute>();
        /// <summary>
        /// Called with a reference attribute's JoinEnum; both chain walkers throw when it returns
        /// null.
        /// </summary>
        public static TzJoinAttribute GetJoinAttribute(Enum enumField)
        {
            lock (hashJoinAttribute)
            {
                if (hashJoinAttribute.ContainsKey(enumField))
                {
                    return hashJoinAttribute[enumField];
                }
                else
                {
                    TzJoinAttribute natt = TzAttributProvider.GetAttribute(enumField, typeof(TzJoinAttribute)) as TzJoinAttribute;
                    hashJoinAttribute.Add(enumField, natt);
                    return natt;
                }
            }
        }

        #endregion Join

        #region TzTableSettingsAttribute

        private static Dictionary<Enum, TzTableSettingsAttribute> hashTableSettingsAttribute = new Dictionary<Enum, TzTableSettingsAttribute>();
        public static TzTableSettingsAttribute GetTableSettingsAttribute(Enum enumField)
        {
            lock (hashTableSettingsAttribute)
            {
                if (hashTableSettingsAttribute.ContainsKey(enumField))
                {
                    return hashTableSettingsAttribute[enumField];
                }
                else
                {
                    TzTableSettingsAttribute natt = TzAttributProvider.GetAttribute(enumField, typeof(TzTableSettingsAttribute)) as TzTableSettingsAttribute;
                    hashTableSettingsAttribute.Add(enumField, natt);
                    return natt;
                }
            }
        }

        #endregion TableSettings

        #region TzSetupTableAttribute

        /// <summary>
        /// Keyed by the type's full name rather than by Type, and read from the enum type itself,
        /// not from a member.
        /// </summary>
        private static Dictionary<string, TzSetupTableAttribute> hashSetupTableAttribute = new Dictionary<string, TzSetupTableAttribute>();
        public static TzSetupTableAttribute GetSetupTableAttribute(Type type)
        {
            lock (hashSetupTableAttribute)
            {
                if (hashSetupTableAttribute.ContainsKey(type.FullName))
                {
                    return hashSetupTableAttribute[type.FullName];
                }
                else
                {
                    TzSetupTableAttribute natt = TzAttributProvider.GetAttribute(type, typeof(TzSetupTableAttribute)) as TzSetupTableAttribute;
                    hashSetupTableAttribute.Add(type.FullName, natt);
                    return natt;
                }
            }
        }

        #endregion TzSetupTableAttribute

        #region TzSQLQueryAttribute

        private static Dictionary<Enum, TzSQLQueryAttribute> hashSQLQueryAttribute = new Dictionary<Enum, TzSQLQueryAttribute>();
        public static TzSQLQueryAttribute GetSQLQueryAttribute(Enum enumField)
        {
            lock (hashSQLQueryAttribute)
            {
                if (hashSQLQueryAttribute.ContainsKey(enumField))
                {
                    return hashSQLQueryAttribute[enumField];
                }
                else
                {
                    TzSQLQueryAttribute natt = TzAttributProvider.GetAttribute(enumField, typeof(TzSQLQueryAttribute)) as TzSQLQueryAttribute;
                    hashSQLQueryAttribute.Add(enumField, natt);
                    return natt;
                }
            }
        }

        #endregion

        #region NameAttribute

        private static Dictionary<Enum, NameAttribute> hashNameAttribute = new Dictionary<Enum, NameAttribute>();
        public static NameAttribute GetNameAttribute(Enum enumField)
        {
            lock (hashNameAttribute)
            {
                if (hashNameAttribute.ContainsKey(enumField))
                {
                    return hashNameAttribute[enumField];
                }
                else
                {
                    NameAttribute natt = TzAttributProvider.GetAttribute(enumField, typeof(NameAttribute)) as NameAttribute;
                    hashNameAttribute.Add(enumField, natt);
                    return natt;
                }
            }
        }

        #endregion NameAttribute

        #region DefaultValueAttribute

        private static Dictionary<Enum, DefaultValueAttribute> hashDefaultValueAttribute = new Dictionary<Enum, DefaultValueAttribute>();
        public static DefaultValueAttribute GetDefaultValueAttribute(Enum enumField)
        {
            lock (hashDefaultValueAttribute)
            {
                if (hashDefaultValueAttribute.ContainsKey(enumField))
                {
                    return hashDefaultValueAttribute[enumField];
                }
                else
                {
                    DefaultValueAttribute natt = TzAttributProvider.GetAttribute(enumField, typeof(DefaultValueAttribute)) as DefaultValueAttribute;
                    hashDefaultValueAttribute.Add(enumField, natt);
                    return natt;
                }
            }
        }

        #endregion DefaultValueAttribute

        #region TzCommandAttribute

        private static Dictionary<Enum, TzCommandAttribute> hashCommandAttribute = new Dictionary<Enum, TzCommandAttribute>();
        public static TzCommandAttribute GetCommandAttribute(Enum enumField)
        {
            lock (hashCommandAttribute)
            {
                if (hashCommandAttribute.ContainsKey(enumField))
                {
                    return hashCommandAttribute[enumField];
                }
                else
                {
                    TzCommandAttribute natt = TzAttributProvider.GetAttribute(enumField, typeof(TzCommandAttribute)) as TzCommandAttribute;
                    hashCommandAttribute.Add(enumField, natt);
                    return natt;
                }
            }
        }

        #endregion TzCommandAttribute

        #region TzCommandError

        private static Dictionary<Enum, TzCommandErrorAttribute> hashCommandErrorAttribute = new Dictionary<Enum, TzCommandErrorAttribute>();
        public static TzCommandErrorAttribute GetCommandErrorAttribute(Enum enumField)
        {
            lock (hashCommandErrorAttribute)
            {
                if (hashCommandErrorAttribute.ContainsKey(enumField))
                {
                    return hashCommandErrorAttribute[enumField];
                }
                else
                {
                    TzCommandErrorAttribute natt = TzAttributProvider.GetAttribute(enumField, typeof(TzCommandErrorAttribute)) as TzCommandErrorAttribute;
                    // Unlike its sibling caches, a missing attribute is replaced by a new FAULT
                    // attribute, and that one instance is cached and returned for this member from
                    // then on.
                    if (natt == null)
                        natt = new TzCommandErrorAttribute(TzCommandError.FAULT);
                    hashCommandErrorAttribute.Add(enumField, natt);
                    return natt;
                }
            }
        }

        #endregion TzCommandError


        #region Recursive
        /// <summary>
        /// For a reference member, returns the TzFieldAttribute of the first member reached along
        /// the chain that has no reference attribute; for any other member, its own
        /// TzFieldAttribute.
        /// </summary>
        private static Dictionary<Enum, TzFieldAttribute> hashRecursiveFieldAttribute = new Dictionary<Enum, TzFieldAttribute>();
        public static TzFieldAttribute GetRecursiveFieldAttribute(Enum enumField)
        {
            lock (hashRecursiveFieldAttribute)
            {
                if (hashRecursiveFieldAttribute.ContainsKey(enumField))
                {
                    return hashRecursiveFieldAttribute[enumField];
                }
                else
                {
                    TzFieldAttribute natt = null;
                    TzReferenceAttribute refAtt = GetReferenceAttribute(enumField);
                    if (refAtt != null)
                    {
                        Enum refEnum = refAtt.ReferenceEnum;
                        // The walk starts at the first referenced member, not at enumField, and
                        // holds this cache's lock throughout; the chain has to end for the loop to
                        // return.
                        while (true)
                        {
                            TzReferenceAttribute natt1 = TzAttributProvider.GetReferenceAttribute(refEnum);
                            if (natt1 == null)
                            {
                                natt = TzAttributProvider.GetFieldAttribute(refEnum);
                                hashRecursiveFieldAttribute.Add(enumField, natt);
                                return natt;
                            }
                            refAtt = natt1;
                            refEnum = natt1.ReferenceEnum;
                        }
                    }
                    natt = TzAttributProvider.GetFieldAttribute(enumField);
                    hashRecursiveFieldAttribute.Add(enumField, natt);
                    return natt;
                }
            }
        }

        /// <summary>
        /// Returns the last reference attribute in the chain, the one whose ReferenceEnum has none
        /// of its own, and caches null for a member without one. Example: A references B, B
        /// references C, C has no reference attribute: the result is B's attribute.
        /// </summary>
        private static Dictionary<Enum, TzReferenceAttribute> hashRecursiveReferenceAttribute = new Dictionary<Enum, TzReferenceAttribute>();
        public static TzReferenceAttribute GetRecursiveReferenceAttribute(Enum enumField)
        {
            lock (hashRecursiveReferenceAttribute)
            {
                if (hashRecursiveReferenceAttribute.ContainsKey(enumField))
                {
                    return hashRecursiveReferenceAttribute[enumField];
                }
                else
                {
                    TzReferenceAttribute refAtt = null;
                    refAtt = TzAttributProvider.GetReferenceAttribute(enumField);
                    if (refAtt != null)
                    {
                        Enum refEnum = refAtt.ReferenceEnum;
                        while (true)
                        {
                            TzReferenceAttribute natt1 = TzAttributProvider.GetReferenceAttribute(refEnum);
                            if (natt1 == null)
                                break;
                            refAtt = natt1;
                            refEnum = natt1.ReferenceEnum;
                        }
                    }
                    hashRecursiveReferenceAttribute.Add(enumField, refAtt);
                    return refAtt;
                }
            }
        }

        #endregion


        /// <summary>
        /// Name des Befehls für die Anzeige (Statusleiste des Hauptfensters); ohne Namen die Nummer.
        /// </summary>
        public static string GetName(this TzCommand cmd)
        {
            // Example: a value with no declared member, such as 42 cast to TzCommand, yields "42".
            return Enum.GetName(typeof(TzCommand), cmd) ?? ((int)cmd).ToString();
        }
        /// <summary>
        /// Extension method without a cache: each call reads TzTextAttribute by reflection and
        /// gives an empty string when it is absent.
        /// </summary>
        public static string ToText(this Enum value)
        {
            var attribute = TzAttributProvider.GetAttribute(value, typeof(TzTextAttribute)) as TzTextAttribute;
            if (attribute != null)
                return attribute.Text;
            return string.Empty;
        }
        /// <summary>
        /// Uncached; an empty string stands for a missing TzDescriptionAttribute.
        /// </summary>
        public static string GetDescription(Enum value)
        {
            var attribute = TzAttributProvider.GetAttribute(value, typeof(TzDescriptionAttribute)) as TzDescriptionAttribute;
            if (attribute != null)
                return attribute.Text;
            return string.Empty;
        }
        public static TzDescriptionAttribute GetDescriptionAttributte(Enum value)
        {
            return TzAttributProvider.GetAttribute(value, typeof(TzDescriptionAttribute)) as TzDescriptionAttribute;
        }

        /// <summary>
        /// Reads the attribute afresh and falls back to FAULT, the same default
        /// GetCommandErrorAttribute caches.
        /// </summary>
        public static TzCommandError GetCommandError(Enum value)
        {
            var attribute = TzAttributProvider.GetAttribute(value, typeof(TzCommandErrorAttribute)) as TzCommandErrorAttribute;
            if (attribute == null)
                return TzCommandError.FAULT;
            return attribute.Error;
        }

        public static TzReportAttribute GetReport(TzReportType type)
        {
            return  TzAttributProvider.GetAttribute(type, typeof(TzReportAttribute)) as TzReportAttribute;
        }


        #region Join

        /// <summary>
        /// The same List instance is returned to every caller, so changing it changes what all
        /// later callers see.
        /// </summary>
        private static Dictionary<Enum, List<TzJoinString>> hashJoins = new Dictionary<Enum, List<TzJoinString>>();
        public static List<TzJoinString> GetJoinStrings(Enum value)
        {
            lock (hashJoins)
            {
                if (hashJoins.ContainsKey(value))
                {
                    return hashJoins[value];
                }
                else
                {
                    List<TzJoinString> list = GetJoinStringsCore(value);
                    hashJoins.Add(value, list);
                    return list;
                }
            }
        }
        /// <summary>
        /// Produces one TzJoinString per hop of the member's reference chain, in chain order, each
        /// joining the previous alias to the next. Example: setup table Order, join member with
        /// short name CustId, info with prefix C, table Customer and a key member with short name
        /// Id give alias "[Customer] [OrderCCustomer]", source "[Order].CustId" and target
        /// "[OrderCCustomer].Id"; a second hop would use [OrderCCustomer] as its source.
        /// </summary>
        private static List<TzJoinString> GetJoinStringsCore(Enum value)
        {
            List<TzJoinString> list = new List<TzJoinString>();

            TzSetupTableAttribute setattr = TzAttributProvider.GetSetupTableAttribute(value.GetType());
            // An enum type without a setup table gets an empty list, which is cached like any
            // other.
            if (setattr == null)
                return list;
            // oldTableName accumulates the alias across hops and has to match the alias
            // GetFullLongNameCore builds for the same chain.
            string oldTableName = setattr.TableName;
            Enum refEnum = value;
            while (true)
            {
                TzReferenceAttribute natt = TzAttributProvider.GetReferenceAttribute(refEnum);

                if (natt != null)
                {
                    Enum joinEnum = natt.JoinEnum;

                    TzJoinAttribute attrt2 = TzAttributProvider.GetJoinAttribute(joinEnum);

                    if (attrt2 != null)
                    {
                        string srcTableName = "[" + oldTableName + "]";
                        // The join attribute's info for the referenced member supplies the key
                        // member, the optional prefix and the table name.
                        TzReferenceInfo reference = attrt2.GetInfo(natt.ReferenceEnum);

                        Enum keyEnum = reference.keyEnum;

                        if (!string.IsNullOrEmpty(reference.tablePreffix))
                            oldTableName += reference.tablePreffix;
                        oldTableName += reference.tableName;

                        string desTableName = "[" + reference.tableName + "]";
                        string desTableNameWithPreffix = "[" + oldTableName + "]";
                        string srcPrimaryField = string.Empty;
                        string desPrimaryField = string.Empty;

                        // Real table name, a space, then the prefixed alias, in SQL table-alias
                        // form.
                        string  alias = desTableName + " " + desTableNameWithPreffix;
                        srcPrimaryField = srcTableName + "." + TzAttributProvider.GetShortName(joinEnum);
                        desPrimaryField = desTableNameWithPreffix + "." + TzAttributProvider.GetShortName(keyEnum);

                        // IsLeftJoin comes from the join attribute, so every hop through the same
                        // join member uses the same join kind.
                        TzJoinString joinString = new TzJoinString(alias.Trim(), srcPrimaryField.Trim(), desPrimaryField.Trim(), attrt2.IsLeftJoin);

                        list.Add(joinString);
                    }
                    else
                        throw new Exception("JoinEnum must have JoinAttribute");

                    refEnum = natt.ReferenceEnum;
                }
                else
                    break;
            }

            return list;
        }
        #endregion Join

        #region Parameters

        /// <summary>
        /// The cached ArrayList is shared by all callers of the same member.
        /// </summary>
        private static System.Collections.Generic.Dictionary<Enum, ArrayList> hashParameters = new System.Collections.Generic.Dictionary<Enum, ArrayList>();
        public static ArrayList GetParameters(Enum enumValue)
        {
            lock (hashParameters)
            {
                if (hashParameters.ContainsKey(enumValue))
                {
                    return hashParameters[enumValue];
                }
                else
                {
                    System.Collections.ArrayList list = GetParametersCore(enumValue);
                    hashParameters.Add(enumValue, list);
                    return list;
                }
            }
        }
        /// <summary>
        /// A field attribute found through the reference chain wins when its Parameters is
        /// non-null, even if empty; otherwise the member's own SQL query parameters are copied;
        /// with neither, the list stays empty.
        /// </summary>
        private static System.Collections.ArrayList GetParametersCore(Enum enumValue)
        {
            ArrayList list = new ArrayList();
            TzFieldAttribute attr = GetRecursiveFieldAttribute(enumValue);
            if (attr != null)
            {
                if (attr.Parameters != null)
                {
                    foreach (var item in attr.Parameters)
                        list.Add(item);
                    return list;
                }
            }
            TzSQLQueryAttribute att = GetSQLQueryAttribute(enumValue);
            if (att != null)
            {
                foreach (var item in att.Parameters)
                    list.Add(item);
                return list;
            }


            return list;
        }
        #endregion

        /// <summary>
        /// Keyed by the type's full name; a null type gets a fresh empty list that is not cached.
        /// </summary>
        private static Dictionary<string, List<Enum>> hashEnums = new Dictionary<string, List<Enum>>();
        public static List<Enum> GetEnums(Type type)
        {
            if (type == null)
                return new List<Enum>();
            lock (hashEnums)
            {
                if (hashEnums.ContainsKey(type.FullName))
                {
                    return hashEnums[type.FullName];
                }
                else
                {
                    List<Enum> list = GetEnumsCore(type);
                    hashEnums.Add(type.FullName, list);
                    return list;
                }
            }
        }
        /// <summary>
        /// Enum.GetValues returns values sorted by unsigned magnitude, so alias members with equal
        /// values sit next to each other and the neighbour comparison keeps the first of each run.
        /// </summary>
        private static List<Enum> GetEnumsCore(Type type)
        {
            Array array =  Enum.GetValues(type);
            List<Enum> list = new List<Enum>(array.Length);
            for (int i = 0; i < array.Length; i++)
                if (i == 0 || !array.GetValue(i).Equals(array.GetValue(i - 1))) // Alias-Member (gleicher Wert) nur einmal
                    list.Add((Enum)array.GetValue(i));
            return list;
        }
        /// <summary>
        /// Returns the first matching attribute on the type, searching inherited attributes as
        /// well, or null when there is none.
        /// </summary>
        public static Attribute GetAttribute(Type type, Type attributType)
        {
            System.Attribute[] attributes = System.Attribute.GetCustomAttributes(type, attributType);
            if (attributes.Length > 0) return attributes[0];
            return null;
        }
        /// <summary>
        /// Looks first at the field named by ToString, then scans every public static field for one
        /// with an equal value that carries the attribute; a value matching no declared member
        /// returns null.
        /// </summary>
        public static Attribute GetAttribute(Enum enumField, Type attributType)
        {
            MemberInfo member = enumField.GetType().GetField(enumField.ToString());
            if (member != null && Attribute.IsDefined(member, attributType))
                return Attribute.GetCustomAttribute(member, attributType);
            // ToString() kann den Namen eines Alias-Members liefern: das Attribut steht am Member gleichen Werts
            foreach (FieldInfo field in enumField.GetType().GetFields(BindingFlags.Public | BindingFlags.Static))
                if (Attribute.IsDefined(field, attributType) && enumField.Equals(field.GetValue(null)))
                    return Attribute.GetCustomAttribute(field, attributType);
            /* не содержит атрибута, или неправильное имя поля*/
            return null;
        }

        /// <summary>
        /// Guid.Empty stands for a missing TzGuidValueAttribute.
        /// </summary>
        public static Guid GetGuidValue(Enum enumField)
        {
            TzGuidValueAttribute att = TzAttributProvider.GetAttribute(enumField, typeof(TzGuidValueAttribute)) as TzGuidValueAttribute;
            if (att != null)
                return att.Value;
            else
                return Guid.Empty;
        }

        #region TzTableNameAttribute
        public static TzTableNameAttribute GetTableNameAttribute(Type type)
        {
            return  TzAttributProvider.GetAttribute(type, typeof(TzTableNameAttribute)) as TzTableNameAttribute;
        }
        #endregion

        #region Parameters

        /// <summary>
        /// A missing attribute yields a new NONE license attribute on every call, never null.
        /// </summary>
        public static TzTableLicenseAttribute GetTableLicenseAttribute(Enum currEnum)
        {
            TzTableLicenseAttribute att = TzAttributProvider.GetAttribute(currEnum, typeof(TzTableLicenseAttribute)) as TzTableLicenseAttribute;
            if (att == null)
                return new TzTableLicenseAttribute(TzLicenseItemType.NONE);
            return att;
        }
        public static TzModifyTableAttribute GetModifyTableAttribute(Enum currEnum)
        {
            return TzAttributProvider.GetAttribute(currEnum, typeof(TzModifyTableAttribute)) as TzModifyTableAttribute;
        }
        public static TzAnonymizedFieldAttribute GetAnoymizedFieldAttribute(Enum currEnum)
        {
            return TzAttributProvider.GetAttribute(currEnum, typeof(TzAnonymizedFieldAttribute)) as TzAnonymizedFieldAttribute;
        }

        public static TzValidationTableInfoAttribute GetValidationTableInfoAttribute(Enum currEnum)
        {
            return TzAttributProvider.GetAttribute(currEnum, typeof(TzValidationTableInfoAttribute)) as TzValidationTableInfoAttribute;
        }

        /// <summary>
        /// Looks up by the base type TzLicenseAttributeBase, which IsDefined and GetCustomAttribute
        /// also match against derived attribute types; NONE stands for no license attribute.
        /// </summary>
        public static Enum GetLicenseItemType(Enum currEnum)
        {
            TzLicenseAttributeBase att = TzAttributProvider.GetAttribute(currEnum, typeof(TzLicenseAttributeBase)) as TzLicenseAttributeBase;
            if (att == null)
                return TzLicenseItemType.NONE;
            return att.Type;
        }


        /// <summary>
        /// This getter and those after it read by reflection on every call, without a cache, and
        /// return null when the attribute is absent.
        /// </summary>
        public static TzSelectFieldAttribute GetSelectFieldAttribute(Enum currEnum)
        {
            return TzAttributProvider.GetAttribute(currEnum, typeof(TzSelectFieldAttribute)) as TzSelectFieldAttribute;
        }

        public static TzCriteriaFieldAttribute GetCriteriaFieldAttribute(Enum currEnum)
        {
            return TzAttributProvider.GetAttribute(currEnum, typeof(TzCriteriaFieldAttribute)) as TzCriteriaFieldAttribute;
        }

        public static TzOrderFieldAttribute GetOrderFieldAttribute(Enum currEnum)
        {
            return TzAttributProvider.GetAttribute(currEnum, typeof(TzOrderFieldAttribute)) as TzOrderFieldAttribute;
        }
        public static TzDataView GetDataView(TzDataViewEnum dvEnum)
        {
            return TzAttributProvider.GetAttribute(dvEnum, typeof(TzDataView)) as TzDataView;
        }
        public static TzValidationRedirectFieldAttribute GetValidationRedirectFieldAttribute(Enum fieldEnum)
        {
            return TzAttributProvider.GetAttribute(fieldEnum, typeof(TzValidationRedirectFieldAttribute)) as TzValidationRedirectFieldAttribute;
        }
        public static TzValidationFieldAttribute GetValidationFieldAttribute(Enum enumField)
        {
            return TzAttributProvider.GetAttribute(enumField, typeof(TzValidationFieldAttribute)) as TzValidationFieldAttribute;
        }
        public static TzIncludeFieldAttribute GetIncludeFieldAttribute(Enum enumField)
        {
            return TzAttributProvider.GetAttribute(enumField, typeof(TzIncludeFieldAttribute)) as TzIncludeFieldAttribute;
        }


        #endregion

        #region securityField

        public static TzSecurityFieldAttribute GetSecurityFieldAttribute(Enum enumField)
        {
            return TzAttributProvider.GetAttribute(enumField, typeof(TzSecurityFieldAttribute)) as TzSecurityFieldAttribute;
        }

        #endregion  

        #region Access Area

        public static TzGroupAccessAreaAttribute GetGroupAccessAreaAttribute(Enum enumField)
        {
            return TzAttributProvider.GetAttribute(enumField, typeof(TzGroupAccessAreaAttribute)) as TzGroupAccessAreaAttribute;
        }
        public static TzAccessAreaAttribute GetAccessAreaAttribute(Enum enumField)
        {
            return TzAttributProvider.GetAttribute(enumField, typeof(TzAccessAreaAttribute)) as TzAccessAreaAttribute;
        }
        #endregion  

        #region Coincedence

        public static TzCoincedenceClassAttribute GetCoincedenceClassAttribute(Enum enumField)
        {
            return TzAttributProvider.GetAttribute(enumField, typeof(TzCoincedenceClassAttribute)) as TzCoincedenceClassAttribute;
        }

        public static TzCoincedenceFieldAttribute GetCoincedenceFieldAttribute(Enum enumField)
        {
            return TzAttributProvider.GetAttribute(enumField, typeof(TzCoincedenceFieldAttribute)) as TzCoincedenceFieldAttribute;
        }

        #endregion  

        #region Date Field

        /// <summary>
        /// Defaults to true: a member without TzDateFieldIncreaseAttribute counts as increasable.
        /// </summary>
        public static bool  InIncreaseble(Enum value)
        {
            var attribute = TzAttributProvider.GetAttribute(value, typeof(TzDateFieldIncreaseAttribute)) as TzDateFieldIncreaseAttribute;
            if (attribute != null)
                return attribute.IsIncreaseble;
            return true;
        }
        #endregion

        /// <summary>
        /// Generic extension over the Enum overload; returns null when the member does not carry T.
        /// </summary>
        public static T GetAttribute<T>(this Enum enumFiled)
            where T : Attribute
        {
            return GetAttribute(enumFiled, typeof(T)) as T;
        }
    }
}
