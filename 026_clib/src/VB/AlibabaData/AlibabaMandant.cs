/*
 * Creates and logs into a late-bound mandant object, then acts as the factory for the other data
 * wrappers. Open resolves the COM type once, creates an instance and hands it to the private
 * constructor, which logs in with the access type, database and password. The constructor also
 * keeps the database string as a folder path for GetCoas. Each Get method asks the mandant for a
 * fresh child object and wraps it. List methods return it inside an AlibabaObjectEnumerator, and
 * single-record methods load one record and return null when the load result is not 0. Close logs
 * out and clears the opened flag.
 */
using System;
using System.Collections;
using System.Windows.Forms;

using OBBENIX.AtmTypes;
using IxtaVik;

namespace ATM.AlibabaData
{
	internal class AlibabaMandant : AlibabaObject
	{
        /// <summary>
        /// Passed as the first Login argument, so its numeric values are what the late-bound Login
        /// receives.
        /// </summary>
        internal enum AccessType : int
        {
            Fibu = 1,
            Debi = 2,
            Kredi = 3,
        }

        /// <summary>
        /// Size in bytes of the buffers used by getProfileSectionNames and getProfileString.
        /// </summary>
        private const int profileBufLength = 4096;

		/// <summary>
		/// Resolved on the first Open and reused by every later Open, so the ProgID is looked up
		/// only once per process. Without a lock, two threads opening at the same time may both
		/// look it up.
		/// </summary>
		private static Type mandantType;

		internal static AlibabaMandant Open(string _database, AccessType _accessType)
		{
			// Logs in with a null password.
			return AlibabaMandant.Open(_database, null, _accessType);
		}

		internal static AlibabaMandant Open(string _database, string _password, AccessType _accessType)
		{
			if (AlibabaMandant.mandantType == null)
			{
				string progID = "FibuNT.Mandant";
				// Initializes OLE on the calling thread before the COM type is looked up and
				// instantiated.
				Application.OleRequired();
				AlibabaMandant.mandantType = Type.GetTypeFromProgID(progID);
				if (AlibabaMandant.mandantType == null)
                {
                    throw new AtmOleErrorException("Cannot get mandant from progID - '" + progID + "'");
                }
			}
			
			object mandantObject;
			try
			{
				mandantObject = Activator.CreateInstance(mandantType);
			}
			catch (System.Threading.ThreadAbortException)
			{
				throw;
			}
			catch (Exception ex)
			{
				// Any creation failure is wrapped with the database name. Aborts pass through the
				// earlier catch unchanged.
				throw new AtmOleErrorException("Cannot create instance of mandant of database " + _database, ex);
			}
			
			if (mandantObject == null)
            {
                throw new AtmOleErrorException("Cannot create instance of mandant of database " + _database);
            }

            return new AlibabaMandant(_database, _password, _accessType, mandantObject);
		}

		internal void Close()
		{
			short result = (short)this.InvokeMethod("Logout");
			// isOpened stays true when Logout fails, because the throw comes before the
			// assignment.
			if (result != 0) throw new AlibabaErrorException("Error while Log Out Mandant, result = " + result);
			this.isOpened = false;
		}

		internal bool Opened
		{
			get
			{
				return this.isOpened;
			}
		}

		private bool isOpened;
		private string path;
		
		private AlibabaMandant(string _database, string _password, AccessType _accessType, object _obj) : base(_obj)
		{
			// Set before Login. If Login fails, the constructor throws, so the caller never
			// receives an object that claims to be open.
			this.isOpened = true;
		
			short login = (short)InvokeMethod("Login", new object[] { _accessType, _database, _password });
			if (login != 0)
			{
				throw new AlibabaErrorException("Error during LogIn to DB " + _database + ", result = " + login);
			}

			// Stored only after a successful login. GetCoas appends a file name to it.
			this.path = _database;
		}

        public override string ObjectName => "Mandant";

        public int LetzteBlgNrLesen(string numRangeCode)
		{
			// Returns the late-bound result unboxed as int.
			return (int)this.InvokeMethod("LetzteBlgNrLesen", new object[] { numRangeCode });
		}
		
		internal bool IstNurLesbar => (bool)this.GetProperty("IstNurLesbar");

        internal DateTime DatumAnfang => (DateTime)this.GetProperty("DatumAnfang");
		
		internal DateTime DatumEnde => (DateTime)this.GetProperty("DatumEnde");
		
		internal bool IstVorlage => (bool)this.GetProperty("IstVorlage");

        internal string Name => (string)this.GetProperty("Name");
		
		internal string Passwort => (string)this.GetProperty("Passwort");

        /// <summary>
        /// These five properties read settings through IniLesen with a first argument of 0 and the
        /// key shown. The keys are fixed numbers that this class does not interpret.
        /// </summary>
        internal string ZipAndCity => this.ReadProperty(2);

        internal string ResultAccountCode => this.ReadProperty(21);

        internal string Street => this.ReadProperty(3);

        internal string Number => this.ReadProperty(9);

        internal string Currency => this.ReadProperty(11);

        private string ReadProperty(int _key)
		{
			return (string)this.InvokeMethod("IniLesen", new object[] {0, _key});
		}

        internal AlibabaBeleg GetBeleg()
        {
            // No record is loaded. The caller fills the voucher or calls Lesen on it.
            AlibabaBeleg _retValue = new AlibabaBeleg(this.CreateObject("Beleg"));
            return _retValue;
        }
		
		internal bool IstOffen()
        {
            return (bool)this.InvokeMethod("IstOffen");
        }
		
		internal AlibabaObjectEnumerator GetAdresses()
		{
			return new AlibabaObjectEnumerator(new AlibabaAdresse(this.CreateObject("Adresse")));
		}
		
		internal AlibabaAdresse GetAdresse(string _ID)
		{
			AlibabaAdresse _retValue = new AlibabaAdresse(this.CreateObject("Adresse"));
			// Any non-zero Lesen result, whether positive or negative, gives null, so "not found"
			// and "error" cannot be told apart here.
			return (_retValue.LoadByID(_ID) == 0 ? _retValue : null);
		}
		
		internal AlibabaObjectEnumerator GetBanks()
		{
            // Bank and BankStamm objects are created through NeuObjekt with a numeric code instead
            // of a "Neu" + name method.
            return new AlibabaObjectEnumerator(new AlibabaBank(this.InvokeMethod("NeuObjekt", new object[] { 13 })));
		}

		internal AlibabaObjectEnumerator GetBankstamms()
		{
            return new AlibabaObjectEnumerator(new AlibabaBankstamm(this.InvokeMethod("NeuObjekt", new object[] { 14 })));
		}


		internal AlibabaObjectEnumerator GetBuchungs()
		{
			return new AlibabaObjectEnumerator(new AlibabaBuchung(this.CreateObject("Buchung")));
		}
		
		internal AlibabaBuchung GetBuchung(int _belegNr, short _belegIndex)
		{
			AlibabaBuchung _retValue = new AlibabaBuchung(this.CreateObject("Buchung"));
			return (_retValue.LoadByBelegNr(_belegNr, _belegIndex) == 0 ? _retValue : null);
		}
		
		internal AlibabaObjectEnumerator GetKontos()
		{
			return new AlibabaObjectEnumerator(new AlibabaKonto(this.CreateObject("Konto")));
		}
		
		internal AlibabaObjectEnumerator GetBudgets()
		{
			// Uses the numeric CreateObject overload, so the call is NeuObjekt with 17.
			return new AlibabaObjectEnumerator(new AlibabaBudget(CreateObject(17)));
		}

        internal short AddNewKonto(string code, string name, string name2, int sesamAccType)
        {
            // The object initializer runs each setter through SetProperty on the new COM object
            // before Einfugen inserts it. The int type is narrowed to short by the cast, so values
            // outside the short range wrap.
            AlibabaKonto acc = new AlibabaKonto(this.CreateObject("Konto"))
                               {
                                   KontoNr = code,
                                   Bezeichnung = name,
                                   Bezeichnung2 = name2,
                                   Typ = (short)sesamAccType,
                               };

            // The result code is returned without checking, so a failed insert is reported only
            // through the return value.
            short result = acc.Einfugen(this._Obj);
            return result;
        }

		internal AlibabaKonto GetKonto(string _kontoNr)
		{
			AlibabaKonto _retValue = new AlibabaKonto(this.CreateObject("Konto"));
			return (_retValue.LoadByKontoNr(_kontoNr) == 0 ? _retValue : null);
		}
		
		internal AlibabaObjectEnumerator GetOPs()
		{
			return new AlibabaObjectEnumerator(new AlibabaOP(this.CreateObject("OP")));
		}

		internal AlibabaObjectEnumerator GetPKs()
		{
			return new AlibabaObjectEnumerator(new AlibabaPK(this.CreateObject("PK")));
		}

		internal AlibabaPK GetPK(int _pkNr)
		{
			AlibabaPK _retValue = new AlibabaPK(this.CreateObject("PK"));
			return (_retValue.LoadByPKNr(_pkNr) == 0 ? _retValue : null);
		}
		
		internal AlibabaOP GetOP(string _opNr)
		{
			AlibabaOP _retValue = new AlibabaOP(this.CreateObject("OP"));
			return (_retValue.LoadByOPNr(_opNr) == 0 ? _retValue : null);
		}

		internal AlibabaObjectEnumerator GetSteuers()
		{
			return new AlibabaObjectEnumerator(new AlibabaSteuer(this.CreateObject("Steuer")));
		}
		
		internal AlibabaSteuer GetSteuer(string _steuerID)
		{
			AlibabaSteuer _retValue = new AlibabaSteuer(this.CreateObject("Steuer"));
			return (_retValue.LoadBySteuerID(_steuerID) == 0 ? _retValue : null);
		}
		
		/// <summary>
		/// Returns an unloaded tax object. The overload above loads by ID and returns null when
		/// that fails.
		/// </summary>
		internal AlibabaSteuer GetSteuer()
		{
            return new AlibabaSteuer(this.CreateObject("Steuer"));
		}

		private static IList getProfileSectionNames(string _file)
		{
			// The buffer is zeroed so that any bytes the call does not write read as terminators.
			byte[] buf = new byte[profileBufLength];
			for (int i = 0; i < profileBufLength; i++) buf[i] = 0;
			// Passes 4094 as the size, two bytes less than the buffer, which leaves trailing zero
			// bytes after the returned data.
			TzUtils.GetPrivateProfileSectionNames(buf, 4094, _file);
			char[] chars = new char[profileBufLength];
			// Each byte becomes the char with the same code, one for one, with no text decoding.
			for (int i = 0; i < profileBufLength; i++) chars[i] = (char)buf[i];
			int pos = 0;
			IList list = new ArrayList();
			// The buffer holds names separated by single zero bytes, and a zero at the start of a
			// name ends the list. For example, "kplan01\0kplan02\0\0" yields ["kplan01",
			// "kplan02"], and an empty result yields an empty list.
			while (chars[pos] != 0)
			{
				int start = pos;
				pos++;
				while(chars[pos] != 0) pos++;
				string section = new string(chars, start, pos - start);
				pos++;
				list.Add(section);
			}
			return list;
		}
		
		private static string getProfileString(string _sectName, string _keyName, string _fileName)
		{
			byte[] buf = new byte[profileBufLength];
			for (int i = 0; i < profileBufLength; i++) buf[i] = 0;
			// Passes "" as the default, so a missing key gives an empty string.
			TzUtils.GetPrivateProfileString(_sectName, _keyName, "", buf, profileBufLength, _fileName);
			char[] chars = new char[profileBufLength];
			int pos = 0;
			for (; pos < profileBufLength; pos++)
			{
				// Copying stops at the first zero byte or at the end of the buffer, whichever
				// comes first.
				if (buf[pos] == 0) break;
				chars[pos] = (char)buf[pos];
			}
			return new string(chars, 0, pos);
		}
		
		internal IList GetCoas()
		{
			IList list = new ArrayList();
			// Relies on path being a folder. The file is read with the profile functions above.
			string sfbkFile = this.path + "\\Sfbkpl.hdr";
			if (System.IO.File.Exists(sfbkFile))
			{
				IList sectNames = getProfileSectionNames(sfbkFile);
				for (int i = 0, count = sectNames.Count; i < count; i++)
				{
					string sectName = (string)sectNames[i];
					// Only sections whose names start with "kplan" are used. The two characters
					// after the prefix are the ID, so "kplan03" gives 3. A name that is too short
					// or not numeric, such as "kplan" or "kplanXY", throws
					// AtmConsistencyException.
					if (sectName.StartsWith("kplan"))
					{
						int _id;
                        try { _id = int.Parse(sectName.Substring(5, 2)); }
						catch (System.Threading.ThreadAbortException) { throw; }
						catch (Exception e) { throw new AtmConsistencyException("Invalid 'kplan' entry in 'Sfbkpl.hdr' file", e); }

						string name = getProfileString(sectName, "description", sfbkFile).Trim();
						// Sections whose description is empty or only whitespace are skipped.
						if (name != String.Empty) list.Add(new AlibabaCoa(_id, name));
					}
				}
			}
			else
			{
                // A missing file throws rather than returning an empty list.
                throw new AtmException(TzLocalization.CreateText(155535, "Main COA not available"));
			}

			return list;
		}
		
		internal AlibabaObjectEnumerator GetStrukturs(int _coaId)
		{
			AlibabaStruktur _retValue = new AlibabaStruktur(this.CreateObject("Struktur"));
			// The chart is selected before the enumerator is built, so enumeration reads only
			// structures of that chart.
			_retValue.SelectCoa(_coaId);
			return new AlibabaObjectEnumerator(_retValue);
		}
		
		internal AlibabaStruktur GetStruktur()
		{
			return new AlibabaStruktur(this.CreateObject("Struktur"));
		}

		internal AlibabaObjectEnumerator GetWaehrungs()
		{
			return new AlibabaObjectEnumerator(new AlibabaWaehrung(this.CreateObject("Waehrung")));
		}
		
		internal AlibabaWaehrung GetWaehrung(string _id)
		{
			AlibabaWaehrung _retValue = new AlibabaWaehrung(this.CreateObject("Waehrung"));
			return (_retValue.LoadByID(_id) == 0 ? _retValue : null);
		}

		internal AlibabaObjectEnumerator GetZahlbeds()
		{
			return new AlibabaObjectEnumerator(new AlibabaZahlbed(this.CreateObject("Zahlbed")));
		}

		internal AlibabaObjectEnumerator GetNummernkreises()
		{
            return new AlibabaObjectEnumerator(new AlibabaNummernkreis(this.CreateObject("Kreis")));
		}

		private object CreateObject (string _name)
		{
			// Builds the method name from the object name, so "Konto" calls NeuKonto.
			return this.InvokeMethod("Neu" + _name);
		}

        public object CreateObject(int objectCode)
        {
            return this.InvokeMethod("NeuObjekt", new object[] { objectCode });
        }
	}
}
