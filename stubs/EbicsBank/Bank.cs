// Stand-in für den EBICS-Server einer Bank: die Auftragsarten, die der Client (002) sendet.
// INI/HIA speichern die Schlüssel des Teilnehmers, HCS ersetzt sie, HPB liefert die Bankschlüssel, Uploads (XE2/XE3/FUL/BTU) werden
// entschlüsselt, die EU geprüft und die Auftragsdatei abgelegt, Downloads (Z53/Z54/Z01/C53/C54/FDL/BTD) liefern die
// Dateien des Download-Ordners verschlüsselt für den Teilnehmer. Fehler gehen mit dem EBICS-Rückgabecode zurück.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Xml;

namespace EbicsBank
{
	/// <summary>Ablehnung einer Anfrage mit EBICS-Rückgabecode.</summary>
	internal sealed class BankError : Exception
	{
		public readonly string Code;

		public BankError(string code, string detail) : base(detail)
		{
			Code = code;
		}
	}

	internal sealed class Bank
	{
		private static readonly Dictionary<string, string> Codes = new Dictionary<string, string>
		{
			["000000"] = "EBICS_OK",
			["011000"] = "EBICS_DOWNLOAD_POSTPROCESS_DONE",
			["011001"] = "EBICS_DOWNLOAD_POSTPROCESS_SKIPPED",
			["061001"] = "EBICS_AUTHENTICATION_FAILED",
			["061002"] = "EBICS_INVALID_REQUEST",
			["090005"] = "EBICS_NO_DOWNLOAD_DATA_AVAILABLE",
			["091002"] = "EBICS_INVALID_USER_OR_USER_STATE",
			["091003"] = "EBICS_USER_UNKNOWN",
			["091005"] = "EBICS_INVALID_ORDER_TYPE",
			["091008"] = "EBICS_BANK_PUBKEY_UPDATE_REQUIRED",
			["091010"] = "EBICS_INVALID_XML",
			["091011"] = "EBICS_INVALID_HOST_ID",
			["091101"] = "EBICS_TX_UNKNOWN_TXID",
			["091104"] = "EBICS_TX_SEGMENT_NUMBER_EXCEEDED",
			["091112"] = "EBICS_INVALID_ORDER_PARAMS",
			["091201"] = "EBICS_KEYMGMT_UNSUPPORTED_VERSION_SIGNATURE",
			["091202"] = "EBICS_KEYMGMT_UNSUPPORTED_VERSION_AUTHENTICATION",
			["091203"] = "EBICS_KEYMGMT_UNSUPPORTED_VERSION_ENCRYPTION",
			["091301"] = "EBICS_SIGNATURE_VERIFICATION_FAILED",
		};

		private sealed class Transaction
		{
			public string Id, Partner, User, OrderType, FileName;
			public bool Upload;
			public byte[] Key;
			public int NumSegments, NextSegment = 1;
			public readonly MemoryStream Data = new MemoryStream();
			public List<byte[]> Segments;
			public string SignatureVersion;
			public List<string> Files;
			public string FetchedList;
			public byte[] SignatureValue;
		}

		private readonly string host, root;
		private readonly int segmentSize;
		private readonly RSACryptoServiceProvider authKey, encKey;
		private readonly Dictionary<string, Transaction> transactions = new Dictionary<string, Transaction>();
		private readonly object gate = new object();

		public Bank(string host, string root, int segmentSize)
		{
			this.host = host;
			this.root = root;
			this.segmentSize = segmentSize;
			Directory.CreateDirectory(Path.Combine(root, "bank"));
			authKey = LoadOrCreateKey(Path.Combine(root, "bank", "authentication.xml"));
			encKey = LoadOrCreateKey(Path.Combine(root, "bank", "encryption.xml"));
		}

		private static RSACryptoServiceProvider LoadOrCreateKey(string path)
		{
			var rsa = new RSACryptoServiceProvider(2048) { PersistKeyInCsp = false };
			if (File.Exists(path))
				rsa.FromXmlString(File.ReadAllText(path));
			else
				File.WriteAllText(path, rsa.ToXmlString(true));
			return rsa;
		}

		private static PublicKey Public(RSACryptoServiceProvider rsa, string version)
		{
			var p = rsa.ExportParameters(false);
			return new PublicKey { Version = version, Modulus = p.Modulus, Exponent = p.Exponent };
		}

		/// <summary>Beantwortet eine Anfrage (XML) mit der Antwort (XML).</summary>
		public string Process(string xml)
		{
			var doc = new XmlDocument { PreserveWhitespace = true };
			try
			{
				doc.LoadXml(xml);
			}
			catch (XmlException)
			{
				return KeyManagementResponse("urn:org:ebics:H004", "H004", "091010", null);
			}

			string name = doc.DocumentElement.LocalName, ns = doc.DocumentElement.NamespaceURI;
			string version = doc.DocumentElement.GetAttribute("Version");
			if (name == "ebicsHEVRequest")
				return Hev(doc);

			try
			{
				switch (name)
				{
					case "ebicsUnsecuredRequest": return Unsecured(doc, ns, version);
					case "ebicsNoPubKeyDigestsRequest": return Hpb(doc, ns, version);
					case "ebicsRequest": return Request(doc, ns, version);
					default: throw new BankError("091010", "unknown request " + name);
				}
			}
			catch (BankError e)
			{
				Console.WriteLine($"{name}: {e.Code} {e.Message}");
				return name == "ebicsRequest" ? TransactionResponse(ns, version, null, null, null, e.Code, "000000", null) : KeyManagementResponse(ns, version, e.Code, null);
			}
		}

		#region Anfragen

		private string Hev(XmlDocument doc)
		{
			const string h000 = "http://www.ebics.org/H000";
			string hostID = Text(doc.DocumentElement, "HostID");
			string code = hostID == host ? "000000" : "091011";
			var sb = new StringBuilder();
			sb.Append($"<?xml version=\"1.0\" encoding=\"UTF-8\"?><ebicsHEVResponse xmlns=\"{h000}\"><SystemReturnCode><ReturnCode>{code}</ReturnCode><ReportText>{ReportText(code)}</ReportText></SystemReturnCode>");
			if (code == "000000")
				sb.Append("<VersionNumber ProtocolVersion=\"H004\">02.50</VersionNumber><VersionNumber ProtocolVersion=\"H005\">03.00</VersionNumber>");
			return sb.Append("</ebicsHEVResponse>").ToString();
		}

		// INI und HIA: Schlüssel des Teilnehmers speichern
		private string Unsecured(XmlDocument doc, string ns, string version)
		{
			XmlElement st = StaticHeader(doc);
			string partner = Text(st, "PartnerID"), user = Text(st, "UserID");
			string folder = SubscriberFolder(partner, user);
			string orderType = OrderType(st);

			byte[] orderData = Crypto.Inflate(Convert.FromBase64String(Text(Child(Child(doc.DocumentElement, "body"), "DataTransfer"), "OrderData")));
			var data = new XmlDocument();
			data.LoadXml(Encoding.UTF8.GetString(orderData));
			if (Text(data.DocumentElement, "PartnerID") != partner || Text(data.DocumentElement, "UserID") != user)
				throw new BankError("091002", "order data of another subscriber");

			if (orderType == "INI")
			{
				if (File.Exists(Path.Combine(folder, "signature.xml")))
					throw new BankError("091002", "INI already done");
				PublicKey key = ReadKey(Child(data.DocumentElement, "SignaturePubKeyInfo"), "SignatureVersion");
				if (key.Version != "A005" && key.Version != "A006")
					throw new BankError("091201", "signature version " + key.Version);
				File.WriteAllText(Path.Combine(folder, "signature.xml"), key.ToXml());
			}
			else if (orderType == "HIA")
			{
				if (File.Exists(Path.Combine(folder, "authentication.xml")))
					throw new BankError("091002", "HIA already done");
				PublicKey auth = ReadKey(Child(data.DocumentElement, "AuthenticationPubKeyInfo"), "AuthenticationVersion");
				PublicKey enc = ReadKey(Child(data.DocumentElement, "EncryptionPubKeyInfo"), "EncryptionVersion");
				if (auth.Version != "X002")
					throw new BankError("091202", "authentication version " + auth.Version);
				if (enc.Version != "E002")
					throw new BankError("091203", "encryption version " + enc.Version);
				File.WriteAllText(Path.Combine(folder, "authentication.xml"), auth.ToXml());
				File.WriteAllText(Path.Combine(folder, "encryption.xml"), enc.ToXml());
			}
			else
			{
				throw new BankError("091005", "order type " + orderType + " is not an unsecured order");
			}

			Console.WriteLine($"{orderType} {partner}/{user}: keys stored");
			return KeyManagementResponse(ns, version, "000000", null);
		}

		// HPB: Bankschlüssel verschlüsselt für den Teilnehmer
		private string Hpb(XmlDocument doc, string ns, string version)
		{
			XmlElement st = StaticHeader(doc);
			string partner = Text(st, "PartnerID"), user = Text(st, "UserID");
			string folder = ReadySubscriber(partner, user);
			Authenticate(doc, folder);
			if (OrderType(st) != "HPB")
				throw new BankError("091005", "order type " + OrderType(st));

			var auth = Public(authKey, "X002");
			var enc = Public(encKey, "E002");
			string orderData = $"<?xml version=\"1.0\" encoding=\"UTF-8\"?><HPBResponseOrderData xmlns=\"{ns}\" xmlns:ds=\"{Crypto.Ds}\">" +
							   $"<AuthenticationPubKeyInfo>{KeyValue(auth)}<AuthenticationVersion>X002</AuthenticationVersion></AuthenticationPubKeyInfo>" +
							   $"<EncryptionPubKeyInfo>{KeyValue(enc)}<EncryptionVersion>E002</EncryptionVersion></EncryptionPubKeyInfo>" +
							   $"<HostID>{host}</HostID></HPBResponseOrderData>";

			byte[] key = Crypto.RandomBytes(16);
			byte[] payload = Crypto.Aes(key, Crypto.Deflate(Encoding.UTF8.GetBytes(orderData)), true);
			Console.WriteLine($"HPB {partner}/{user}: bank keys sent");
			return KeyManagementResponse(ns, version, "000000", DataTransfer(folder, key, payload));
		}

		private string Request(XmlDocument doc, string ns, string version)
		{
			XmlElement header = Child(doc.DocumentElement, "header");
			string phase = Text(Child(header, "mutable"), "TransactionPhase");
			if (phase == "Initialisation")
				return Initialisation(doc, ns, version);

			string id = Text(Child(header, "static"), "TransactionID");
			Transaction tx;
			lock (gate)
			{
				if (id == null || !transactions.TryGetValue(id, out tx))
					throw new BankError("091101", "transaction " + id);
			}
			Authenticate(doc, SubscriberFolder(tx.Partner, tx.User));

			if (phase == "Transfer")
			{
				int segment = int.Parse(Text(Child(header, "mutable"), "SegmentNumber"));
				if (segment != tx.NextSegment || segment > tx.NumSegments)
					throw new BankError("091104", $"segment {segment}, expected {tx.NextSegment} of {tx.NumSegments}");
				tx.NextSegment++;
				return tx.Upload ? UploadSegment(doc, ns, version, tx, segment) : TransactionResponse(ns, version, tx, "Transfer", segment, "000000", "000000", DownloadData(tx, segment));
			}

			if (phase == "Receipt")
			{
				string receipt = Text(Child(Child(doc.DocumentElement, "body"), "TransferReceipt"), "ReceiptCode");
				lock (gate)
				{
					transactions.Remove(tx.Id);
					if (receipt == "0")
						File.AppendAllLines(tx.FetchedList, tx.Files);
				}
				Console.WriteLine($"{tx.OrderType} {tx.Partner}/{tx.User}: receipt {receipt}");
				return TransactionResponse(ns, version, tx, "Receipt", null, receipt == "0" ? "011000" : "011001", "000000", null);
			}

			throw new BankError("061002", "transaction phase " + phase);
		}

		private string Initialisation(XmlDocument doc, string ns, string version)
		{
			XmlElement st = StaticHeader(doc);
			string partner = Text(st, "PartnerID"), user = Text(st, "UserID");
			string folder = ReadySubscriber(partner, user);
			Authenticate(doc, folder);

			XmlElement digests = Child(st, "BankPubKeyDigests");
			if (Text(digests, "Authentication") != Public(authKey, "X002").Digest() || Text(digests, "Encryption") != Public(encKey, "E002").Digest())
				throw new BankError("091008", "bank key digests do not match");

			XmlElement details = Child(st, "OrderDetails");
			var tx = new Transaction
			{
				Id = BitConverter.ToString(Crypto.RandomBytes(16)).Replace("-", string.Empty),
				Partner = partner,
				User = user,
				OrderType = OrderType(st),
			};

			XmlElement transfer = Child(Child(doc.DocumentElement, "body"), "DataTransfer");
			if (transfer != null)
			{
				// Upload: Transaktionsschlüssel und EU
				tx.Upload = true;
				tx.FileName = UploadName(tx.OrderType, details);
				XmlElement encryption = Child(transfer, "DataEncryptionInfo");
				if (Text(encryption, "EncryptionPubKeyDigest") != Public(encKey, "E002").Digest())
					throw new BankError("091008", "encryption key digest does not match");
				tx.Key = encKey.Decrypt(Convert.FromBase64String(Text(encryption, "TransactionKey")), false);
				var signature = new XmlDocument();
				signature.LoadXml(Encoding.UTF8.GetString(Crypto.Inflate(Crypto.Aes(tx.Key, Convert.FromBase64String(Text(transfer, "SignatureData")), false))));
				XmlElement orderSignature = Child(signature.DocumentElement, "OrderSignatureData");
				if (Text(orderSignature, "PartnerID") != partner || Text(orderSignature, "UserID") != user)
					throw new BankError("091002", "signature of another subscriber");
				tx.SignatureVersion = Text(orderSignature, "SignatureVersion");
				tx.SignatureValue = Convert.FromBase64String(Text(orderSignature, "SignatureValue"));
				tx.NumSegments = int.Parse(Text(st, "NumSegments"));
				lock (gate)
					transactions[tx.Id] = tx;
				Console.WriteLine($"{tx.OrderType} {partner}/{user}: upload of {tx.NumSegments} segment(s) started");
				return TransactionResponse(ns, version, tx, "Initialisation", null, "000000", "000000", null);
			}

			// Download
			string folderName = DownloadName(tx.OrderType, details);
			string source = Path.Combine(root, "download", folderName);
			string[] files = Directory.Exists(source) ? Directory.GetFiles(source, "*.xml").OrderBy(f => f, StringComparer.Ordinal).ToArray() : new string[0];
			XmlElement range = details.GetElementsByTagName("DateRange").OfType<XmlElement>().FirstOrDefault();
			string fetchedList = Path.Combine(folder, "fetched-" + folderName + ".txt");
			if (range != null)
			{
				// Zeitraum: Dateien, deren Erstellungsdatum (GrpHdr/CreDtTm) darin liegt, auch schon abgeholte
				DateTime start = DateTime.Parse(Text(range, "Start")), end = DateTime.Parse(Text(range, "End"));
				files = files.Where(f => { DateTime created = Created(f); return created >= start && created <= end; }).ToArray();
			}
			else
			{
				// ohne Zeitraum: nur, was der Teilnehmer noch nicht mit positiver Quittung abgeholt hat
				var fetched = File.Exists(fetchedList) ? new HashSet<string>(File.ReadAllLines(fetchedList)) : new HashSet<string>();
				files = files.Where(f => !fetched.Contains(Path.GetFileName(f))).ToArray();
			}
			tx.Files = files.Select(Path.GetFileName).ToList();
			tx.FetchedList = fetchedList;
			if (files.Length == 0)
			{
				Console.WriteLine($"{tx.OrderType} {partner}/{user}: no {folderName} data");
				return TransactionResponse(ns, version, null, "Initialisation", null, "000000", "090005", null);
			}

			tx.Key = Crypto.RandomBytes(16);
			byte[] payload = Crypto.Aes(tx.Key, Crypto.Deflate(Pack(files)), true);
			tx.Segments = new List<byte[]>();
			for (int offset = 0; offset < payload.Length; offset += segmentSize)
				tx.Segments.Add(payload.Skip(offset).Take(segmentSize).ToArray());
			tx.NumSegments = tx.Segments.Count;
			tx.NextSegment = 2;
			lock (gate)
				transactions[tx.Id] = tx;

			Console.WriteLine($"{tx.OrderType} {partner}/{user}: {files.Length} {folderName} file(s) in {tx.NumSegments} segment(s)");
			var data = DataTransfer(folder, tx.Key, tx.Segments[0]);
			return TransactionResponse(ns, version, tx, "Initialisation", 1, "000000", "000000", data);
		}

		private string UploadSegment(XmlDocument doc, string ns, string version, Transaction tx, int segment)
		{
			byte[] bytes = Convert.FromBase64String(Text(Child(Child(doc.DocumentElement, "body"), "DataTransfer"), "OrderData"));
			tx.Data.Write(bytes, 0, bytes.Length);
			string bodyCode = "000000";
			if (segment == tx.NumSegments)
			{
				lock (gate)
					transactions.Remove(tx.Id);
				byte[] orderData = Crypto.Inflate(Crypto.Aes(tx.Key, tx.Data.ToArray(), false));
				var key = PublicKey.FromXml(File.ReadAllText(Path.Combine(SubscriberFolder(tx.Partner, tx.User), "signature.xml")));
				if (tx.SignatureVersion != key.Version || !Crypto.VerifyOrderSignature(key, tx.SignatureVersion, orderData, tx.SignatureValue))
				{
					bodyCode = "091301";
					Console.WriteLine($"{tx.OrderType} {tx.Partner}/{tx.User}: signature verification failed");
				}
				else if (tx.OrderType == "HCS")
				{
					ChangeKeys(tx, orderData);
				}
				else
				{
					string target = Path.Combine(root, "upload", tx.Partner + "_" + tx.User);
					Directory.CreateDirectory(target);
					string path = Path.Combine(target, $"{DateTime.Now:yyyyMMdd-HHmmss-fff}_{tx.FileName}.xml");
					File.WriteAllBytes(path, orderData);
					Console.WriteLine($"{tx.OrderType} {tx.Partner}/{tx.User}: stored {path}");
				}
			}
			return TransactionResponse(ns, version, tx, "Transfer", segment, "000000", bodyCode, null);
		}

		// HCS: neue Schlüssel des Teilnehmers, mit der EU des bisherigen Signaturschlüssels freigegeben
		private void ChangeKeys(Transaction tx, byte[] orderData)
		{
			var data = new XmlDocument();
			data.LoadXml(Encoding.UTF8.GetString(orderData));
			if (Text(data.DocumentElement, "PartnerID") != tx.Partner || Text(data.DocumentElement, "UserID") != tx.User)
				throw new BankError("091002", "order data of another subscriber");
			PublicKey auth = ReadKey(Child(data.DocumentElement, "AuthenticationPubKeyInfo"), "AuthenticationVersion");
			PublicKey enc = ReadKey(Child(data.DocumentElement, "EncryptionPubKeyInfo"), "EncryptionVersion");
			PublicKey sig = ReadKey(Child(data.DocumentElement, "SignaturePubKeyInfo"), "SignatureVersion");
			if (sig.Version != "A005" && sig.Version != "A006")
				throw new BankError("091201", "signature version " + sig.Version);
			if (auth.Version != "X002")
				throw new BankError("091202", "authentication version " + auth.Version);
			if (enc.Version != "E002")
				throw new BankError("091203", "encryption version " + enc.Version);

			string folder = SubscriberFolder(tx.Partner, tx.User);
			File.WriteAllText(Path.Combine(folder, "signature.xml"), sig.ToXml());
			File.WriteAllText(Path.Combine(folder, "authentication.xml"), auth.ToXml());
			File.WriteAllText(Path.Combine(folder, "encryption.xml"), enc.ToXml());
			Console.WriteLine($"HCS {tx.Partner}/{tx.User}: keys changed");
		}

		#endregion

		#region Teilnehmer und Auftragsarten

		private string SubscriberFolder(string partner, string user)
		{
			string list = Path.Combine(root, "subscribers.txt");
			bool known = File.Exists(list) && File.ReadAllLines(list).Select(l => l.Split((char[])null, StringSplitOptions.RemoveEmptyEntries))
												   .Any(p => p.Length >= 2 && p[0] == partner && p[1] == user);
			if (!known)
				throw new BankError("091003", $"subscriber {partner}/{user}");
			string folder = Path.Combine(root, "subscribers", partner + "_" + user);
			Directory.CreateDirectory(folder);
			return folder;
		}

		// Teilnehmer mit allen drei Schlüsseln (INI und HIA erledigt)
		private string ReadySubscriber(string partner, string user)
		{
			string folder = SubscriberFolder(partner, user);
			if (!new[] { "signature.xml", "authentication.xml", "encryption.xml" }.All(f => File.Exists(Path.Combine(folder, f))))
				throw new BankError("091002", $"subscriber {partner}/{user} is not initialised");
			return folder;
		}

		private void Authenticate(XmlDocument doc, string folder)
		{
			var key = PublicKey.FromXml(File.ReadAllText(Path.Combine(folder, "authentication.xml")));
			if (!Crypto.VerifyAuthSignature(doc, key))
				throw new BankError("061001", "authentication signature");
		}

		private XmlElement StaticHeader(XmlDocument doc)
		{
			XmlElement st = Child(Child(doc.DocumentElement, "header"), "static");
			if (Text(st, "HostID") != host)
				throw new BankError("091011", "host " + Text(st, "HostID"));
			return st;
		}

		private static string OrderType(XmlElement st)
		{
			XmlElement details = Child(st, "OrderDetails");
			return Text(details, "OrderType") ?? Text(details, "AdminOrderType");
		}

		private static string UploadName(string orderType, XmlElement details)
		{
			switch (orderType)
			{
				case "XE2": case "CCT": return "pain.001";
				case "XE3": case "CDD": return "pain.008";
				case "HCS": return "HCS";
				case "FUL": return Text(Child(details, "FULOrderParams"), "FileFormat") ?? throw new BankError("091112", "FileFormat missing");
				case "BTU": return Text(Child(Child(details, "BTUOrderParams"), "Service"), "MsgName") ?? throw new BankError("091112", "MsgName missing");
				default: throw new BankError("091005", "upload order type " + orderType);
			}
		}

		private static string DownloadName(string orderType, XmlElement details)
		{
			switch (orderType)
			{
				case "Z53": case "C53": return "camt.053";
				case "Z54": case "C54": return "camt.054";
				case "Z01": return "pain.002";
				case "FDL": return Text(Child(details, "FDLOrderParams"), "FileFormat") ?? throw new BankError("091112", "FileFormat missing");
				case "BTD": return Text(Child(Child(details, "BTDOrderParams"), "Service"), "MsgName") ?? throw new BankError("091112", "MsgName missing");
				default: throw new BankError("091005", "download order type " + orderType);
			}
		}

		private static DateTime Created(string file)
		{
			var doc = new XmlDocument();
			doc.Load(file);
			var created = doc.GetElementsByTagName("CreDtTm").OfType<XmlElement>().FirstOrDefault();
			return created == null ? File.GetLastWriteTime(file).Date : DateTime.Parse(created.InnerText.Trim()).Date;
		}

		// eine Datei roh, mehrere als ZIP
		private static byte[] Pack(string[] files)
		{
			if (files.Length == 1)
				return File.ReadAllBytes(files[0]);
			using (var ms = new MemoryStream())
			{
				using (var zip = new ZipArchive(ms, ZipArchiveMode.Create, true))
				{
					foreach (string file in files)
					{
						using (var entry = zip.CreateEntry(Path.GetFileName(file)).Open())
						{
							byte[] bytes = File.ReadAllBytes(file);
							entry.Write(bytes, 0, bytes.Length);
						}
					}
				}
				return ms.ToArray();
			}
		}

		#endregion

		#region Antworten

		private string DataTransfer(string folder, byte[] transactionKey, byte[] orderData)
		{
			var subscriberKey = PublicKey.FromXml(File.ReadAllText(Path.Combine(folder, "encryption.xml")));
			byte[] encryptedKey;
			using (var rsa = subscriberKey.ToRsa())
				encryptedKey = rsa.Encrypt(transactionKey, false);
			return "<DataTransfer><DataEncryptionInfo authenticate=\"true\">" +
				   $"<EncryptionPubKeyDigest Version=\"{subscriberKey.Version}\" Algorithm=\"http://www.w3.org/2001/04/xmlenc#sha256\">{subscriberKey.Digest()}</EncryptionPubKeyDigest>" +
				   $"<TransactionKey>{Convert.ToBase64String(encryptedKey)}</TransactionKey></DataEncryptionInfo>" +
				   $"<OrderData>{Convert.ToBase64String(orderData)}</OrderData></DataTransfer>";
		}

		private string DownloadData(Transaction tx, int segment)
		{
			return $"<DataTransfer><OrderData>{Convert.ToBase64String(tx.Segments[segment - 1])}</OrderData></DataTransfer>";
		}

		private static string KeyManagementResponse(string ns, string version, string code, string dataTransfer)
		{
			return $"<?xml version=\"1.0\" encoding=\"UTF-8\"?><ebicsKeyManagementResponse xmlns=\"{ns}\" xmlns:ds=\"{Crypto.Ds}\" Version=\"{version}\" Revision=\"1\">" +
				   $"<header authenticate=\"true\"><static/><mutable><ReturnCode>{code}</ReturnCode><ReportText>{ReportText(code)}</ReportText></mutable></header>" +
				   $"<body>{dataTransfer}<ReturnCode authenticate=\"true\">000000</ReturnCode></body></ebicsKeyManagementResponse>";
		}

		private static string TransactionResponse(string ns, string version, Transaction tx, string phase, int? segment, string code, string bodyCode, string dataTransfer)
		{
			var sb = new StringBuilder();
			sb.Append($"<?xml version=\"1.0\" encoding=\"UTF-8\"?><ebicsResponse xmlns=\"{ns}\" xmlns:ds=\"{Crypto.Ds}\" Version=\"{version}\" Revision=\"1\">");
			sb.Append("<header authenticate=\"true\"><static>");
			if (tx != null)
			{
				sb.Append($"<TransactionID>{tx.Id}</TransactionID>");
				if (!tx.Upload && phase == "Initialisation")
					sb.Append($"<NumSegments>{tx.NumSegments}</NumSegments>");
			}
			sb.Append("</static><mutable>");
			if (phase != null)
				sb.Append($"<TransactionPhase>{phase}</TransactionPhase>");
			if (segment != null)
				sb.Append($"<SegmentNumber lastSegment=\"{(segment == tx.NumSegments ? "true" : "false")}\">{segment}</SegmentNumber>");
			sb.Append($"<ReturnCode>{code}</ReturnCode><ReportText>{ReportText(code)}</ReportText></mutable></header>");
			sb.Append($"<body>{dataTransfer}<ReturnCode authenticate=\"true\">{bodyCode}</ReturnCode></body></ebicsResponse>");
			return sb.ToString();
		}

		private static string ReportText(string code)
		{
			string name;
			return Codes.TryGetValue(code, out name) ? $"[{name}] {name.Substring(6).Replace('_', ' ').ToLowerInvariant()}" : "[EBICS_INTERNAL_ERROR]";
		}

		private static string KeyValue(PublicKey key)
		{
			return $"<PubKeyValue><ds:RSAKeyValue><ds:Modulus>{Convert.ToBase64String(key.Modulus)}</ds:Modulus><ds:Exponent>{Convert.ToBase64String(key.Exponent)}</ds:Exponent></ds:RSAKeyValue></PubKeyValue>";
		}

		#endregion

		#region XML

		private static XmlElement Child(XmlElement parent, string localName)
		{
			return parent?.ChildNodes.OfType<XmlElement>().FirstOrDefault(e => e.LocalName == localName);
		}

		private static string Text(XmlElement parent, string localName)
		{
			return Child(parent, localName)?.InnerText.Trim();
		}

		private static PublicKey ReadKey(XmlElement info, string versionElement)
		{
			XmlElement rsa = Child(Child(info, "PubKeyValue"), "RSAKeyValue");
			if (rsa == null)
				throw new BankError("091010", "PubKeyValue missing");
			return new PublicKey
			{
				Version = Text(info, versionElement),
				Modulus = Convert.FromBase64String(Text(rsa, "Modulus")),
				Exponent = Convert.FromBase64String(Text(rsa, "Exponent")),
			};
		}

		#endregion
	}
}
