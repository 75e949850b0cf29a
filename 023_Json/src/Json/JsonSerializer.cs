using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Runtime.Serialization.Json;
using System.Text;

namespace Com.Priterel.InfoShareService.Json
{
    /// <summary>
    /// Helper class to serialize / deserialize stuff with JSON
    /// </summary>
    public class JsonSerializer
    {
        /// <summary>
        /// Wraps the UTF-8 bytes of jsonString and reads one T from them; the stream is disposed
        /// even if ReadObject throws.
        /// </summary>
        public static T Deserialize<T>(string jsonString)
        {
            MemoryStream stream = null;
            try
            {
                stream = new MemoryStream(Encoding.UTF8.GetBytes(jsonString));
                stream.Position = 0;

                DataContractJsonSerializer ser = new DataContractJsonSerializer(typeof(T));

                return (T)ser.ReadObject(stream);
            }
            finally
            {
                if (stream != null)
                {
                    stream.Dispose();
                }
            }
        }

        /// <summary>
        /// Method to deserialize a methode return of byte array.
        /// This method is needed because the byte array of an methode returns as serial number of byte objects.
        /// With this methode one is able to extract the raw data they came from.
        /// </summary>
        /// <param name="jsonString">The raw string that the server responded</param>
        /// <returns>The byte array that contains the raw data</returns>
        public static byte[] DeserializeByteAnswer(string jsonString)
        {
            //The server responded e.g. {"GetBufferResponse":{"GetBufferResult":[79,102,68,77,146,0,130,252]}}
            //First detect the start of the first byte value -> if search for ":" move two letters forward
            int byteStart = jsonString.IndexOf(":[") + 2;
    
            //Last detect the ending of the array. Can be found with the first occurence of ] reading from back to front
            int byteEnd = jsonString.LastIndexOf("]");
    
            //Create the new byte array
            List<byte> bytes = new List<byte>();
            // NumberStyles.Integer with the current culture lets byte.Parse accept surrounding
            // whitespace and a leading sign. Values above 255 throw OverflowException, and an
            // empty item such as "1,,2" throws FormatException.
            NumberFormatInfo provider = NumberFormatInfo.GetInstance(System.Globalization.CultureInfo.CurrentCulture);
            StringBuilder sb = new StringBuilder(3);
            // Only characters between the first ":[" and the last "]" are read, e.g. "[79,102]"
            // gives {79, 102}. If ":[" is absent, IndexOf gives -1 and reading starts at index 1.
            for(int i = byteStart; byteEnd > i; ++i)
            {
                char currChar = jsonString[i];
                if( ',' == currChar)
                {
                    bytes.Add(byte.Parse( sb.ToString(), NumberStyles.Integer, provider));
                    sb.Clear();
                }
                else
                {
                    sb.Append( currChar);
                }
            }
            //After the loop there is always a byte left, unless the array is empty
            if (sb.Length > 0)
            {
                bytes.Add(byte.Parse(sb.ToString(), NumberStyles.Integer, provider));
            }
            return bytes.ToArray();
        }

        /// <summary>
        /// Faster method to convert the byte answer.
        /// </summary>
        /// <param name="rawBytes">The response of the method</param>
        /// <returns></returns>
        public static byte[] DeserializeByteAnswer(byte[] rawBytes)
        {
            List<byte> rawRes = new List<byte>();
            //One char or two? not important :)
            byte kommaCHar = ((byte)','); 
            byte zero = 0x30;
            int res = 0;

            //Search the end from the back
            int end = rawBytes.Length - 1;
            // Index 0 is never checked. If no ']' exists, end stays at the last byte.
            for (int i = end; i > 0; --i)
            {
                if((byte)']' == rawBytes[i])
                {
                    end = i;
                    break;
                }
            }

            //Search the Array start -> there should never be whitespaces, but if search for the [
            int j = 0;
            // If no '[' exists, j ends past the array and no values are parsed.
            for (; j < rawBytes.Length; ++j)
            {
                if((byte)'[' == rawBytes[j])
                {
                    break;
                }
            }

            //After detecting the array start we are on the correct position to hook in
            ++j;

            //Now iterate until all results are found
            byte cur = 0;
            for (; j < end; ++j)
            {
                cur = rawBytes[j];
                //if it is a komma store the current parsing and restart with the next byte
                if( kommaCHar == cur)
                {
                    rawRes.Add( (byte)res);
                    res = 0;
                    continue;
                }

                // Digits accumulate left to right, e.g. "146" gives 1, then 14, then 146. Any byte
                // other than a comma is treated as a digit.
                res *= 10; //times is 10, becaus too the decimal system. Like "10" --> "1*10+0"
                //Because all rawBytes are ASCII digits we can calculate by removing the '0' ASCII representation
                res+= (cur - zero);
            }

            //Last byte and end does not have a komma
            if( 0 != cur)
            {
                rawRes.Add((byte) res);
            }

            return rawRes.ToArray();
        }

        public static T Deserialize<T>(byte[] rawData)
        {
            MemoryStream stream = null;
            try
            {
                stream = new MemoryStream(rawData);
                stream.Position = 0;

                DataContractJsonSerializer ser = new DataContractJsonSerializer(typeof(T));

                return (T)ser.ReadObject(stream);
            }
            finally
            {
                if (stream != null)
                {
                    stream.Dispose();
                }
            }
        }

        /// <summary>
        /// KVINFO-46. The return values of GetBuffer/GetUrl/PreviewUrl are too large for serialization.
        /// Therefore deserializing from the byte buffer.
        /// </summary>
        /// <returns>The deserialized object.</returns>
        public static T DeserializeAnswer<T>(string answerName, byte[] rawData)
        {
            MemoryStream stream = null;
            try
            {
                // Stream results skip JSON parsing and wrap the whole buffer. The local stream
                // stays null, so the finally block does not dispose what the caller receives.
                if (typeof(Stream).IsAssignableFrom(typeof(T)))
                {
                    object res = new MemoryStream(rawData);
                    return (T) res;
                }
                // Offsets count bytes, so each prefix character must be one byte.
                int startPos = 10 + answerName.Length; // {"" + answername.length + "":{"" + answername.length + "":
                // The last byte is dropped. For example, a 17-character name in a 100-byte
                // response copies bytes 27 to 98, which is 72 bytes. A negative length makes Write
                // throw.
                int length = rawData.Length - 1 - startPos;
                stream = new MemoryStream();
                stream.Write(rawData, startPos, length);
            
                //Jump back to the start
                stream.Position = 0;

                DataContractJsonSerializer ser = new DataContractJsonSerializer(typeof(T));

                return (T)ser.ReadObject(stream);
            }
            finally
            {
                if (stream != null)
                {
                    stream.Dispose();
                }
            }
        }
    }
}
