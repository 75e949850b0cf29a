/*
 * Copies an HTML file into a destination folder and gathers what it points to into a "Resources"
 * subfolder there. Local images named in img tags are moved into that subfolder, and the target of
 * every anchor is downloaded into it. Both kinds of link are rewritten to relative paths. GrabFile
 * stores the integrator and destination in fields that GrabText's helpers read later, so it must
 * run first. Downloads share a static cookie container and static credentials across instances,
 * and a 401 answer moves on to other credentials and finally a prompt. When requested, the HTML
 * and the subfolder are zipped and the originals deleted.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using ICSharpCode.SharpZipLib.Zip;

namespace IxtaVik
{
    public class TzDWGrabber
    {
        #region constant

        /// <summary>
        /// Subfolder under the destination; also the relative prefix written into rewritten links
        /// and the folder name used inside the zip.
        /// </summary>
        private const string resourceSubFodler = "Resources";

        #endregion constant

        #region fields

        /// <summary>
        /// Per-instance counter used as a file name prefix, so downloads with the same name don't
        /// overwrite each other: the first becomes "0_...", the next "1_...".
        /// </summary>
        int m_fileCount = 0;
        /// <summary>
        /// Static, so the credentials that last worked or were entered are tried first by every
        /// later request, in any instance.
        /// </summary>
        static ICredentials m_currentCredentials;

        /// <summary>
        /// Shared by every request so session cookies carry over between downloads and instances.
        /// </summary>
        static CookieContainer m_cookie = new CookieContainer();
        TzDWIntegrationManagerBase m_dwIntegrator;
		string m_grabLocation = string.Empty;
        #endregion fields


        /// <summary>
        /// Sets the fields before GrabText runs, because the regex evaluators resolve paths and
        /// login settings through them.
        /// </summary>
        public void GrabFile(TzDWIntegrationManagerBase dwIntegrator, string fileName, string destination, bool useZip)
        {
            m_dwIntegrator = dwIntegrator;
            m_grabLocation = destination;
            string destFileName = Path.Combine(destination, Path.GetFileName(fileName));
            File.WriteAllText(destFileName, GrabText(File.ReadAllText(fileName, Encoding.UTF8)));
            if (useZip)
                Zip(destFileName);
        }

        public static void GrabHTMLFile(TzDWIntegrationManagerBase dwIntegrator, string fileName, string destination, bool useZip)
		{
            TzDWGrabber grabber = new TzDWGrabber();
            grabber.GrabFile(dwIntegrator, fileName, destination, useZip);
		}

        /// <summary>
        /// Local images are handled before anchors. The anchor pattern has no Singleline option, so
        /// a tag whose text spans a line break is not matched.
        /// </summary>
        public string GrabText(string htmlContent)
        {
            htmlContent = ReplaceLocalImageFilesName(htmlContent);
			Regex regExLink = new Regex("<a.*?href\\s*=\\s*[\"'](?<link>(.*?))['\"].*?>(?<fileName>(.*?))</a>");
			return regExLink.Replace(htmlContent, new MatchEvaluator(ReplaceProcessFile));
        }

        #region properties

        /// <summary>
        /// Relative "Resources" until GrabFile sets m_grabLocation.
        /// </summary>
        private string ResourcesPath 
        { 
            get 
            { 
                return Path.Combine(m_grabLocation, resourceSubFodler); 
            } 
        }

        #endregion properties

        #region private methods

        /// <summary>
        /// Downloads one anchor target and names it from the anchor text. For example, `&lt;a
        /// href="u"&gt;Doc&lt;/a&gt;` answered with a TIFF becomes `&lt;a
        /// href="Resources/0_Doc.tif"&gt;Doc&lt;/a&gt;`.
        /// </summary>
        private string ReplaceProcessFile(Match match)
        {
            var value = match.Groups["link"].Value;

            string sourceName = null;
            if (match.Groups["fileName"].Success)
                sourceName = match.Groups["fileName"].Value;

            using (HttpWebResponse response = GetResponse(value))
            {
                if (IsProcesable(response))
                {
                    string newValue = GetNameByResponse(response, sourceName);
                    if (!Directory.Exists(ResourcesPath))
                        Directory.CreateDirectory(ResourcesPath);

                    using (Stream stream = response.GetResponseStream())
                    {

                        using (FileStream fileStream = new FileStream(Path.Combine(ResourcesPath, newValue), FileMode.Create))
                        {
                            // Copies the body in 256-byte chunks until Read returns 0.
                            byte[] bytesBuffer = new byte[256];
                            int length = stream.Read(bytesBuffer, 0, bytesBuffer.Length);
                            while (length > 0)
                            {
                                fileStream.Write(bytesBuffer, 0, length);
                                length = stream.Read(bytesBuffer, 0, bytesBuffer.Length);
                            }
                        }
                    }

                    // string.Replace swaps every occurrence of the href text in the matched tag,
                    // including any in the anchor text.
                    return match.Value.Replace(value, resourceSubFodler + "/" + newValue);
                }
            }

            // Reached when IsProcesable rejects the response; the using block still disposes it.
            return match.Value;
        }

        /// <summary>
        /// Without Windows login, one request is sent with no credentials and any error propagates.
        /// Otherwise the stored credentials are tried first (none on the first call), then the two
        /// defaults. Each 401 closes its response and moves to the next. After all three fail the
        /// user is prompted; cancelling leaves null credentials, and the last attempt's exceptions
        /// reach GrabFile's caller.
        /// </summary>
        private HttpWebResponse GetResponse(string url)
        {
            if (!m_dwIntegrator.AttemptWindowsLogin)
                return GetRequest(url).GetResponse() as HttpWebResponse;

            ICredentials[] currentCreds = new ICredentials[]{
                    m_currentCredentials,
                    CredentialCache.DefaultCredentials,
                    CredentialCache.DefaultNetworkCredentials 
                };

            foreach (ICredentials credential in currentCreds)
			{
                m_currentCredentials = credential;
                try
                {
                    return DoubleGetResponce(url);
                }
                catch (WebException ex)
                {
                    // A 401 is recognised only by its text in the exception message; any other
                    // failure is rethrown at once.
                    if (ex.Status != WebExceptionStatus.ProtocolError || !ex.Message.Contains("401"))
                        throw;
                    if (ex.Response != null)
                        ex.Response.Close();
                }
			}

            using (TzFormWebCredentials form = new TzFormWebCredentials())
            {
                if (form.ShowDialog() == DialogResult.OK)
                {
                    m_currentCredentials = form.Credentials;
                }
                else
                {
                    m_currentCredentials = null;
                }
            }

            return DoubleGetResponce(url);
        }

        /// <summary>
        /// Turns a link into a download link. With no pass phrase, "?p=V" or "&amp;p=V" becomes
        /// "p=D" and "&amp;dt=Download" is appended: "h/x?p=V&amp;id=5" gives
        /// "h/x?p=D&amp;id=5&amp;dt=Download". With a pass phrase, the first query value whose
        /// parameter name uses only the characters e, p and = is decrypted, rewritten the same way,
        /// re-encrypted and substituted back.
        /// </summary>
        private HttpWebRequest GetRequest(string url)
        {
            string link = string.Empty;
            if(String.IsNullOrEmpty(m_dwIntegrator.PassPhrase))
                link = url.Replace("&p=V", "&p=D").Replace("?p=V", "?p=D") + "&dt=Download";
            else
            {
                var crptMan = new DocuwareDecryptor(m_dwIntegrator.PassPhrase);
                string value = Regex.Match(url, @"(\?|\&)([ep=]+)\=(?<value>[^&]+)").Groups["value"].Value;
                link = url.Replace(value, crptMan.Encrypt(crptMan.Decrypt(value).Replace("p=V", "p=D") + "&dt=Download"));
            }
            HttpWebRequest request = HttpWebRequest.Create(link) as HttpWebRequest;
            request.CookieContainer = m_cookie;
            request.UserAgent = "Obbenix Web Client";
            request.AllowWriteStreamBuffering = false;
            request.KeepAlive = true;
            return request;
        }

        /// <summary>
        /// An HttpWebRequest can't be sent twice, so after a 401 a fresh request is built and sent
        /// once more. A second failure propagates.
        /// </summary>
        private HttpWebResponse DoubleGetResponce(string url)
        {
            HttpWebRequest request = GetRequest(url);
            request.Credentials = m_currentCredentials;
            try
            {
                return request.GetResponse() as HttpWebResponse;
            }
            catch (WebException ex)
            {
                if (ex.Status != WebExceptionStatus.ProtocolError || !ex.Message.Contains("401"))
                    throw;

                if (ex.Response != null)
                    ex.Response.Close();
                request = GetRequest(url);
                request.Credentials = m_currentCredentials;
            }

            return request.GetResponse() as HttpWebResponse;
        }

        /// <summary>
        /// The counter advances once per call. A TIFF with anchor text "Doc" gives "3_Doc.tif".
        /// Otherwise every header value is searched for filename=. With a header
        /// `filename="r.pdf"`, anchor text "Doc" gives "3_Doc.pdf", and no anchor text gives
        /// "3_r.pdf", or "3_r.tif" for a TIFF. With no such header the result is "3_" or "3_.tif".
        /// </summary>
        private string GetNameByResponse(HttpWebResponse response, string referenceName)
        {
            string ext = null;
            string beforeNewName = (m_fileCount++).ToString() + "_";

            // Exact lower-cased comparison, so a content type carrying parameters is not treated
            // as TIFF.
            if (response.ContentType.ToLower() == "image/tiff")
            {
                ext = "tif";
                if (referenceName != null)
                    return beforeNewName + Path.GetFileName(referenceName) + "." + ext;
            }

            var regex = new Regex("filename\\s*=\\s*\"?(?<fileName>[^\"]*)\"?");
            foreach (var lblKey in response.Headers.AllKeys)
            {
                var value = response.Headers[lblKey];
                var match = regex.Match(value);
                if (match.Success)
                {
                    if (String.IsNullOrEmpty(ext))
                    {
                        if (referenceName != null)
                            return beforeNewName + Path.GetFileName(referenceName) + Path.GetExtension(match.Groups["fileName"].Value);
                       
                        return beforeNewName + Path.GetFileName(match.Groups["fileName"].Value);
                    }
                    else
                        return beforeNewName + Path.GetFileNameWithoutExtension(match.Groups["fileName"].Value) + "." + ext;
                }
            }

            return beforeNewName + (ext == null ? string.Empty : "." + ext);
        }

        /// <summary>
        /// Returns true for every response, so every reachable link is downloaded and rewritten.
        /// </summary>
        private bool IsProcesable(HttpWebResponse response)
        {
            return true;
        }

        private string ReplaceLocalImageFilesName(string htmlContent)
		{
			// Matches only img tags whose first attribute is src; the final "." consumes the
			// character after the closing quote.
			Regex regExLinkFrom = new Regex("<\\s*img\\s*src\\s*=\\s*[\"'](?<imgSource>(.*?))['\"].");
			return regExLinkFrom.Replace(htmlContent, new MatchEvaluator(ReplaceLocalFile));
		}

		private string ReplaceLocalFile(Match match)
        {
            var value = match.Groups["imgSource"].Value;
            // Bilder aus dem Web (http, https, data) bleiben verlinkt: verschoben werden nur lokale Dateien
            Uri uri;
            if (Uri.TryCreate(value, UriKind.Absolute, out uri) && !uri.IsFile)
                return match.Value;

            // Relative sources are resolved against the destination folder, so the image must
            // already sit there. A target of the same name is deleted first so File.Move does not
            // throw.
            string newlocation = Path.Combine(ResourcesPath, Path.GetFileName(value));
            if (!Directory.Exists(ResourcesPath))
                Directory.CreateDirectory(ResourcesPath);
            if(File.Exists(newlocation))
                File.Delete(newlocation);
            File.Move(Path.Combine(m_grabLocation, value), newlocation);

            // Only the file name is kept, so images with the same name from different folders end
            // up as one file.
            return match.Value.Replace(value, resourceSubFodler + "/" + Path.GetFileName(value));
        }

        /// <summary>
        /// Writes a zip with the HTML's base name: the HTML at the root and each Resources file
        /// under "Resources". The HTML and folder are deleted only after Finish succeeds; on an
        /// exception they stay and the partial zip is left behind.
        /// </summary>
        private void Zip(string filePath)
        {
            FileStream inputStream = null;
            FileStream outputStream = null;
            ZipOutputStream zippedStream = null;
            string outputPath = Path.ChangeExtension(filePath, ".zip");
            bool processed = false;
            try
            {
                outputStream = new FileStream(outputPath, FileMode.Create, FileAccess.Write);
                zippedStream = new ZipOutputStream(outputStream);
                var dataInfo = new FileInfo(filePath);
                ZipEntry pckUnit = new ZipEntry(Path.GetFileName(filePath));
                pckUnit.DateTime = dataInfo.CreationTime;
                pckUnit.Size = dataInfo.Length;
                zippedStream.PutNextEntry(pckUnit);

                int length = 1048576; //bytes
                byte[] buffer = new byte[length];
                int readLength = 0;
                using (inputStream = new FileStream(filePath, FileMode.Open, FileAccess.Read))
                {
                    while ((readLength = inputStream.Read(buffer, 0, length)) != 0)
                    {
                        zippedStream.Write(buffer, 0, readLength);
                    }
                }

                if (Directory.Exists(ResourcesPath))
                {
                    var files = Directory.GetFiles(ResourcesPath);
                    foreach (var file in files)
                    {
                        dataInfo = new FileInfo(file);
                        pckUnit = new ZipEntry(Path.Combine(resourceSubFodler, Path.GetFileName(file)));
                        pckUnit.DateTime = dataInfo.CreationTime;
                        pckUnit.Size = dataInfo.Length;
                        zippedStream.PutNextEntry(pckUnit);

                        length = 1048576; //bytes
                        buffer = new byte[length];
                        readLength = 0;
                        using (inputStream = new FileStream(file, FileMode.Open, FileAccess.Read))
                        {
                            while ((readLength = inputStream.Read(buffer, 0, length)) != 0)
                            {
                                zippedStream.Write(buffer, 0, readLength);
                            }
                        }
                    }
                }

                zippedStream.Finish();
                processed = true;
            }
            finally
            {
                // Streams are closed even on failure. The input stream has already been disposed
                // by its using block, so closing it again has no effect.
                if (zippedStream != null)
                {
                    zippedStream.Close();
                    zippedStream = null;
                }
                if (inputStream != null)
                {
                    inputStream.Close();
                    inputStream = null;
                }
                if (outputStream != null)
                {
                    outputStream.Close();
                    outputStream = null;
                }
            }
            if (processed)
            {
                TzUtils.DeleteFile(filePath);
                if (Directory.Exists(ResourcesPath))
                    Directory.Delete(ResourcesPath, true);
            }
        }

        #endregion private methods
    }
}
