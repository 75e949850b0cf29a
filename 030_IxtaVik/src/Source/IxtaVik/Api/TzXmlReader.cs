/*
 * Wraps XmlTextReader so that a DataSet reading XML sees rewritten values. Read tracks which
 * replacement scope is active: entering a start element whose upper-cased name is in the table
 * from TzXmlReplaceInfo.FillReplaceTables opens a scope, and its end element closes it. Inside a
 * scope each named node looks up a replace field, and the next Value access rewrites the value
 * through that field and caches the result. The static helpers wrap a path or a TextReader,
 * optionally decoded with a given code page, and hand it to DataSet.ReadXml or ReadXmlSchema.
 */
using System;
using System.Collections;
using System.IO;
using System.Xml;
using System.Data;
using System.Collections.Generic;

namespace IxtaVik
{
	public class TzXmlReader : XmlTextReader
	{
		/// <summary>
		/// Keys are upper-case element names, so Read matches them regardless of case.
		/// </summary>
		private Hashtable ht_replaceInfo;
		private TzXmlReplaceInfo m_currentInfo;
		private TzXmlReplaceField m_replaceField;
		/// <summary>
		/// One cache per MasterValueField, mapping original to replaced value, so each distinct
		/// value is passed to ReplaceValue only once and always gets the same replacement.
		/// </summary>
		private Dictionary<Enum, Dictionary<string, string>> ht_replaceValues = new Dictionary<Enum, Dictionary<string, string>>();
		
		public TzXmlReader(string path) : base(path)
		{
			ht_replaceInfo = new Hashtable();
			TzXmlReplaceInfo.FillReplaceTables(ht_replaceInfo);
		}

		public TzXmlReader(TextReader textReader) : base(textReader)
		{
			ht_replaceInfo = new Hashtable();
			TzXmlReplaceInfo.FillReplaceTables(ht_replaceInfo);
		}
		public override string Value
		{
			get
			{
				// Type names that name the Guid type in System.Private.CoreLib are reported as the
				// mscorlib Guid type name instead.
				if (base.Value.Contains("System.Guid, System.Private.CoreLib"))
				{
					// Fix comptatibility to old system of dbms
					return "System.Guid, mscorlib, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089";
				}
				else if (m_replaceField != null)
				{
					if (!ht_replaceValues.ContainsKey(m_replaceField.MasterValueField))
						ht_replaceValues.Add(m_replaceField.MasterValueField, new Dictionary<string, string>());

					Dictionary<string, string> ht = ht_replaceValues[m_replaceField.MasterValueField];
					string ret = base.Value;
					if (ht.ContainsKey(base.Value))
					{
						ret = ht[base.Value];
					}
					else
					{
						ret = m_replaceField.ReplaceValue(base.Value);
						ht.Add(base.Value, ret);
					}
					// Cleared after use, so only the first Value access after a Read is rewritten;
					// a second access returns the raw value.
					m_replaceField = null;
					return ret;
				}
				else
				{
					return base.Value;
				}
			}
		}	

		public override bool Read()
		{
			if(base.Read())
			{
				// The end element of the same name sets m_currentInfo to null, which ends the
				// replacement scope.
				if(ht_replaceInfo.ContainsKey(this.Name.ToUpper()))
				{
					if(this.IsStartElement())
						m_currentInfo = ht_replaceInfo[this.Name.ToUpper()] as TzXmlReplaceInfo;
					else
						m_currentInfo = null;
				}

				// Text nodes have an empty Name, so they keep the field chosen at their enclosing
				// element, and that field is what rewrites the text value.
				if (m_currentInfo != null && this.Name != string.Empty)
				{
					m_replaceField = m_currentInfo.GetField(this.Name);
				}
				return true;
			}
			else
			{
				return false;
			}
		}

		
		public static void ReadXml(DataSet ds, string filePath, XmlReadMode mode)
		{
			using (TzXmlReader textReader = new TzXmlReader(filePath))
			{
				ds.ReadXml(textReader, mode);
			}
		}

		public static void ReadXmlSchema(DataSet ds, string filePath)
		{
			using (TzXmlReader textReader = new TzXmlReader(filePath))
			{
        ds.ReadXmlSchema(textReader);
			}
		}

		public static void ReadXml(DataSet ds, TextReader textReader)
		{
			using (TzXmlReader xmlReader = new TzXmlReader(textReader))
			{
				ds.ReadXml(xmlReader);
			}
		}

		public static void ReadXmlSchema(DataSet ds, TextReader textReader)
		{
			using (TzXmlReader xmlReader = new TzXmlReader(textReader))
			{
				ds.ReadXmlSchema(xmlReader);
			}
		}

		public static void ReadXml(DataSet ds, string filePath, int codePage)
		{
			// A code page of 0 lets the reader detect the encoding from the file itself; any other
			// value forces StreamReader to decode with that code page.
			if (codePage == 0)
			{
				ReadXml(ds, filePath, XmlReadMode.Auto);
				return;
			}
			System.Text.Encoding encoding = System.Text.Encoding.GetEncoding(codePage);
			using (StreamReader sr = new StreamReader(filePath, encoding))
			{
				ReadXml(ds, sr);
			}
		}

		public static void ReadXmlSchema(DataSet ds, string filePath, int codePage)
		{
			// Same code-page rule as ReadXml: 0 means let the reader detect the encoding.
			if(codePage == 0)
			{
				ReadXmlSchema(ds, filePath);
				return;
			}

			System.Text.Encoding encoding = System.Text.Encoding.GetEncoding(codePage);
			using (StreamReader sr = new StreamReader(filePath, encoding))
			{
				ReadXmlSchema(ds, sr);
			}
		}
	}
}
