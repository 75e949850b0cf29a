using System.IO;
using System.Data;

namespace IxtaVik
{
	///<summary>
	/// Helper functions for work with encrypted config files
	///</summary>
	///<remarks>
	///Require implementation of TzUtils.EncodeString and TzUtils.DecodeString methods
	///</remarks>
	public static class TzSecuredConfig
	{

		///<summary>
		///Save dataSet into encrypted string with a provided key
		///</summary>
		///<param name="ds">DataSet to encrypt</param>
		///<param name="key">The key to encrypt data set</param>
		///<returns>Encrypted string</returns>
		public static string SaveEncrypted(DataSet ds, string key)
		{
			using (StringWriter sw = new StringWriter())
			{
				ds.WriteXml(sw, XmlWriteMode.WriteSchema);
				return TzUtils.EncodeString(sw.ToString(), key);
			}
		}

		///<summary>
		///Load encrypted string into decrypted data set
		///</summary>
		///<param name="encryptedString">Encrypted string previously saved by the provided key</param>
		///<param name="key">The key to decrypt encrypted string</param>
		///<returns>Decrypted DataSet</returns>
		public static DataSet LoadDecrypted(string encryptedString, string key)
		{
			DataSet ds = new DataSet();
			using (TextReader tr = new StringReader(TzUtils.DecodeString(encryptedString, key)))
			{
				ds.ReadXml(tr, XmlReadMode.ReadSchema);
				return ds;
			}
		}
	}
}
