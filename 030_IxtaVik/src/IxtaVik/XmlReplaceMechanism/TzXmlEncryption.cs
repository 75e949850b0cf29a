using System;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.Xml;
using System.Text;
using System.Xml;
using System.Collections.Generic;
using System.IO;


namespace IxtaVik
{
    public class TzXMLEncryptor
    {
        static Dictionary<string, string> dictPassKeys = new Dictionary<string, string>();

        public static void ClearPassKeys()
        {
            dictPassKeys.Clear();
        }

        public static void Encrypt(string filePath, string password)
        {
            RijndaelManaged alg = null;
            try
            {
                // Create a new key based on password we use.
                alg = GetAlgorithm(password);

                // Load an XML file into the XmlDocument object.
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.PreserveWhitespace = true;
                xmlDoc.Load(filePath);

                Encrypt(xmlDoc, alg);

                // Save the XML document.
                xmlDoc.Save(filePath);
            }
            catch
            {
                throw;
            }
            finally
            {
                if (alg != null) alg.Clear();
            }
        }

        public static bool DecryptXML(string filePath, string clientName, string passKey, out string msg)
        {
            try
            {
                if (dictPassKeys.ContainsKey(clientName))
                    passKey = dictPassKeys[clientName];

                Decrypt(filePath, passKey);

                // if OK store pass key for client
                dictPassKeys[clientName] = passKey;

                msg = null;
                return true;
            }
            catch (Exception ex)
            {
                msg = ex.Message;
                return false;
            }
        }
        
        public static void Decrypt(string filePath, string password)
        {
            RijndaelManaged alg = null;
            try
            {
                alg = GetAlgorithm(password);

                // Load an XML file into the XmlDocument object.
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.PreserveWhitespace = true;
                xmlDoc.Load(filePath);
                // Decrypt the element.
                Decrypt(xmlDoc, alg);

                // Save the XML document.
                xmlDoc.Save(filePath);
            }
            catch
            {
                throw;
            }
            finally
            {
                if (alg != null) alg.Clear();
            }
        }

        private static RijndaelManaged GetAlgorithm(string password)
        {
            RijndaelManaged alg = new RijndaelManaged();

            // Schlüssel aus dem Kennwort; der IV bleibt der zufällige des Algorithmus und steht vor den verschlüsselten Daten
            byte[] passBytes = Encoding.UTF8.GetBytes(password);
            byte[] saltBytes = Convert.FromBase64String("U0FMVF9QTEFDRUhPTERFUg==");
            PasswordDeriveBytes pdb = new PasswordDeriveBytes(passBytes, saltBytes);

            pdb.GetBytes(alg.BlockSize / 8); // früher der IV: übersprungen, damit der Schlüssel der bisherigen Dateien gleich bleibt
            alg.Key = pdb.GetBytes(alg.KeySize / 8);
            return alg;
        }

        // Encrypt the specified element and, optionally, its contents.
        private static void Encrypt(XmlDocument Doc, SymmetricAlgorithm Key)
        {
            if (Doc == null)
                throw new ArgumentNullException("Doc");
            if (Key == null)
                throw new ArgumentNullException("Alg");

            XmlElement root = Doc.DocumentElement;

            if (root == null)
                throw new XmlException("The specified element was not found");

            //
            // Create an EncryptedData object and populate it.
            //

            EncryptedData encData = new EncryptedData();

            encData.Type = EncryptedXml.XmlEncElementUrl;

            //
            // Create an EncryptionMethod element so that the 
            // receiver knows which algorithm to use for decryption.
            //

            string encryptionMethod = null;

            if (Key is TripleDES)
            {
                encryptionMethod = EncryptedXml.XmlEncTripleDESUrl;
            }
            else if (Key is DES)
            {
                encryptionMethod = EncryptedXml.XmlEncDESUrl;
            }

            if (Key is Rijndael)
            {
                switch (Key.KeySize)
                {
                    case 128:
                        encryptionMethod = EncryptedXml.XmlEncAES128Url;
                        break;
                    case 192:
                        encryptionMethod = EncryptedXml.XmlEncAES192Url;
                        break;
                    case 256:
                        encryptionMethod = EncryptedXml.XmlEncAES256Url;
                        break;
                }
            }
            else
            {
                // Throw an exception if the transform is not in the previous categories
                throw new CryptographicException(
                    "The specified algorithm is not supported for XML Encryption.");
            }

            encData.EncryptionMethod = new EncryptionMethod(encryptionMethod);

            //
            // Encrypt the element.
            // 

            EncryptedXml exml = new EncryptedXml();

            byte[] encryptedElement = exml.EncryptData(root, Key, false);

            //
            // Populate the EncryptedData object
            // with the encrypted element.
            // 

            encData.CipherData.CipherValue = encryptedElement;

            //
            // Replace the element from the original XmlDocument
            // object with the EncryptedData element.
            //

            EncryptedXml.ReplaceElement(root, encData, false);
        }

        // Decrypt the passed XmlDocument (Doc) with the symmetric key (Alg).
        private static void Decrypt(XmlDocument Doc, SymmetricAlgorithm Alg)
        {
            // Check the arguments.  
            if (Doc == null)
                throw new ArgumentNullException("Doc");
            if (Alg == null)
                throw new ArgumentNullException("Alg");

            //
            // Find the EncryptedData element in the XmlDocument.
            // 

            XmlElement encryptedData = Doc.GetElementsByTagName("EncryptedData")[0] as XmlElement;

            // If the EncryptedData element was not found, throw an exception.
            if (encryptedData == null)
            {
                throw new XmlException("The EncryptedData element was not found.");
            }

            //
            // Create an EncryptedData object and populate it.
            //

            EncryptedData edElement = new EncryptedData();
            edElement.LoadXml(encryptedData);

            //
            // Decrypt the element using the symmetric key.
            //

            EncryptedXml exml = new EncryptedXml();

            byte[] rgbOutput = exml.DecryptData(edElement, Alg);

            //
            // Replace the encryptedData element with the plaintext XML element.
            //

            exml.ReplaceData(encryptedData, rgbOutput);
        }

        public static bool IsEncrypted(string filePath)
        {
            return IsEncrypted(filePath, 0);
        }

        public static bool IsEncrypted(string filePath, int codePage)
        {
            Encoding enc = (codePage == 0) ? Encoding.Default : Encoding.GetEncoding(codePage);

            using(XmlReader xmlReader = new XmlTextReader(new StreamReader(filePath, enc)) { XmlResolver = null })
            {
                // Encrypted
                // <?xml version="1.0" encoding="utf-8"?>
                // <EncryptedData Type="http://www.w3.org/2001/04/xmlenc#Element" xmlns="http://www.w3.org/2001/04/xmlenc#">
                    // <EncryptionMethod Algorithm="http://www.w3.org/2001/04/xmlenc#aes128-cbc" />
                    // <CipherData>
                        // <CipherValue>...</CipherValue>
                    // </CipherData>
                // </EncryptedData>

                while (xmlReader.Read())
                {
                    if (xmlReader.Depth <= 0 && xmlReader.Name == "EncryptedData")
                    {
                        // found EncryptedData element - it's encrypted!
                        return true;
                    }
                } // while
            }
            return false;
        }
    }
}
