/*
 * Wraps one COM accounting client ("mandant") object and hands out wrappers for the records it
 * creates. Call InitFibuNT or CheckFibuNT before any constructor: they store the COM type that the
 * constructor instantiates. If the in-process instance cannot be created, the constructor can fall
 * back to a static proxy client that all such instances share, so every later call goes through
 * that proxy. After Login, the factory methods build child objects by invoking "Neu…" methods and
 * wrap them; the get-by-key methods return null unless the load status is 0. GetCoas reads
 * chart-of-accounts sections from an INI header file in the login path.
 */
using LORRADEX;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Threading;
using System.IO;

namespace ATM
{
    [DataContract]
    public class AlibabaMandant : AlibabaObject, IAlibabaMandant
    {
        /// <summary>
        /// With the default ANSI marshalling these buffers receive single-byte characters, which is
        /// why the readers below turn bytes into chars one by one.
        /// </summary>
        [DllImport("kernel32", EntryPoint = "GetPrivateProfileSectionNames")]
        public static extern int GetPrivateProfileSectionNames
            (byte[] buffer, int bufferLength, string fileName);

        [DllImport("kernel32", EntryPoint = "GetPrivateProfileSection")]
        public static extern int GetPrivateProfileSection
            (string sectName, byte[] buffer, int bufferLength, string vatFileName);

        [DllImport("kernel32", EntryPoint = "GetPrivateProfileString")]
        public static extern int GetPrivateProfileString
            (string appName, string keyName, string def, byte[] buffer, int bufferLength, string fileName);

        /// <summary>
        /// One proxy client shared by every instance that takes the proxy path; it is created
        /// lazily by InitProxy and released by DoneProxy.
        /// </summary>
        private static AlibabaProxyClient _proxy;

        /// <summary>
        /// Set by CheckFibuNT; while it is still null, Activator.CreateInstance in the constructor
        /// throws, so the constructor falls back to the proxy or fails.
        /// </summary>
        private static Type mandantType = null;

        #region Public Static Properties
        public static string ObbenixDirectory { get; private set; }
        #endregion
        /// <summary>
        /// Sets OBBENIX_DIR and checks that FibuNT.Mandant is installed.
        /// </summary>
        /// <param name="obbenixDir"></param>
        public static void InitFibuNT(string obbenixDir)
        {
            ObbenixDirectory = obbenixDir;
            CheckFibuNT();
        }

        /// <summary>
        /// Resolves the COM type from its ProgID; a null type means it is not registered, and the
        /// method logs this and throws AlibabaErrorException.
        /// </summary>
        public static void CheckFibuNT()
        {
            // Check if FibuNT.Mandant is installed:
            string progID = "FibuNT.Mandant";
            mandantType = Type.GetTypeFromProgID(progID);

            if (mandantType == null)
            {
                string message = "Cannot get mandant from progID - '" + progID + "'";
                Logger.LogMessage("AlibabaMandant.CheckFibuNT", message);
                throw new AlibabaErrorException(String.Format("OLE error : {0}. Probably Sesam is not installed on your computer. Please install first Sesam Finanzbuchhaltung (from Version 4.75 on)", message));
            }
        }

        #region AlibabaProxy static
        /// <summary>
        /// Runs once per process until DoneProxy: a second call returns early. If Init fails, the
        /// half-built client is disposed and cleared first, so a later call can retry.
        /// </summary>
        public static void InitProxy()
        {
            if (_proxy != null) { return; }
            _proxy = new AlibabaProxyClient();
            if (!_proxy.Init(out string message))
            {
                DoneProxy();
                throw new Exception(message);
            }
        }

        /// <summary>
        /// Every mandant built through the proxy path holds this same client in its proxy field, so
        /// call this only once none of them are in use.
        /// </summary>
        public static void DoneProxy()
        {
            if (_proxy == null) { return; }
            _proxy.Dispose();
            _proxy = null;
        }
        #endregion
        [DataMember]
        public string Path { get; private set; }
        [DataMember]
        public AccessType AccessType { get; private set; }
        public override string ObjectName => "Mandant";

        /// <summary>
        /// Tracks only whether Login or Logout last succeeded on this wrapper; IstOffen asks the
        /// COM object instead.
        /// </summary>
        bool isOpened = false;

        #region Constants

        // Max.Zeilenlänge einer ini-Datei unter Windows NT 4
        const int profileBufLength = 4096;

        #endregion
        public bool Opened => isOpened;
        /// <summary>
        /// Each of these reads goes to the COM object or the proxy on every access; the unboxing
        /// cast throws if the returned value has another type.
        /// </summary>
        public bool IstNurLesbar => (bool)GetProperty("IstNurLesbar");
        public DateTime DatumAnfang => (DateTime)GetProperty("DatumAnfang");
        public DateTime DatumEnde => (DateTime)GetProperty("DatumEnde");
        public bool IstVorlage => (bool)GetProperty("IstVorlage");
        public string Name => (string)GetProperty("Name");
        public string Passwort => (string)GetProperty("Passwort");

        /// <returns> PLZ Ort </returns>
        public string ZipAndCity => ReadProperty(2);
        public string ResultAccountCode => ReadProperty(21);
        public string Street => ReadProperty(3);
        public string Number => ReadProperty(9);
        public string Currency => ReadProperty(11);

        /// <summary>
        /// Tries direct COM creation first; any failure, including a missing type, switches to the
        /// proxy unless allowProxy is false, in which case the constructor throws at once.
        /// </summary>
        public AlibabaMandant(bool allowProxy = true) 
        {
            // Test if mandant needs proxy:
            bool needProxy = false;
            try
            {
                obj = Activator.CreateInstance(mandantType);
                Init();
            }
            catch (Exception e)
            {
                if (Logger.IsDebugMode) { Logger.LogException("AlibabaMandant.ctor", e); }
                if (!allowProxy)
                {
                    throw new Exception("Cannot create instance of FibuNT.Mandant");
                }
                // Mandant needs the Mandant Proxy:
                needProxy = true;
            }

            if(needProxy)
            {
                InitProxy();
                try
                {
                    // The ID is blanked until the proxy-side object's ID is copied in below, so
                    // this wrapper and the remote mandant end up sharing one identifier.
                    ID = Guid.Empty;
                    // Assigning proxy before any call makes the base GetProperty and InvokeMethod
                    // forward through the proxy instead of using reflection.
                    proxy = _proxy;
                    var mandantResult = proxy.CreateMandant();
                    mandantResult.ThrowIfExistException();
                    obj = mandantResult.Result;
                }
                catch (ThreadAbortException) { throw; }
                catch (Exception e)
                {
                    Logger.LogException("AlibabaMandant.ctor", e);
                    throw new Exception("Cannot create instance of FibuNT.Mandant in proxy", e);
                }

                if (obj == null)
                {
                    throw new Exception("Cannot create instance of FibuNT.Mandant");
                }

                // The proxy result must be an IAlibabaObject; only its ID is used, and Init then
                // records its runtime type.
                var alibabaObj = obj as IAlibabaObject;
                if(alibabaObj == null)
                {
                    throw new Exception("Cannot create instance of FibuNT.Mandant: alibabaObj is null");
                }
                ID = alibabaObj.ID;
                Init();
            }
        }

        #region Initialize
        /// <summary>
        /// Path and AccessType are stored before the call, so they keep the new values even when
        /// Login fails.
        /// </summary>
        public void Login(string path, AccessType accessType, string password)
        {
            AccessType = accessType;
            Path = path;

            // Passwort kann null sein falls 'Zugriffsrecht' = readOnly:
            password = password == null ? Passwort : password;

            // The object expects access type, path and password in this order; a status of 0 means
            // success, and any other value throws with the code.
            short result = (short)InvokeMethod("Login", new object[] { AccessType, Path, password });

            if (result != 0)
            {
                throw new Exception("Error during LogIn to DB " + Path + ", result = " + result);
            }
            isOpened = true;
        }

        public void Logout()
        {
            // A non-zero status throws and leaves isOpened true.
            short result = (short)InvokeMethod("Logout", emptyArgs);
            if (result != 0)
            {
                throw new Exception("Error while Log Out Mandant, result = " + result);
            }
            isOpened = false;
        }

        #endregion

        /// <summary>
        /// The object name is prefixed with "Neu", so "Konto" calls the method "NeuKonto".
        /// </summary>
        public object CreateObject(string _name)
        {
            return InvokeMethod("Neu" + _name);
        }

        public object CreateObject(int objectCode)
        {
            return InvokeMethod("NeuObjekt", new object[] { objectCode });
        }

        public bool IstOffen()
        {
            return (bool)InvokeMethod("IstOffen");
        }

        public int LetzteBlgNrLesen(string numRangeCode)
        {
            return (int)InvokeMethod("LetzteBlgNrLesen", new object[] { numRangeCode });
        }


        #region Simple return methods
        /// <summary>
        /// Each Get…s method below creates one fresh object and wraps it in an enumerable that
        /// iterates over that object's records.
        /// </summary>
        public AlibabaBeleg GetBeleg()
        {
            return new AlibabaBeleg(CreateObject("Beleg"));
        }

        public IEnumerable<IAlibabaAdresse> GetAdresses()
        {
            return new AlibabaEnumerable<AlibabaAdresse>(new AlibabaAdresse(CreateObject("Adresse")));
        }
        /// <summary>
        /// LoadByID returns 0 on success; any other status gives null instead of an exception, and
        /// the other get-by-key methods follow the same pattern.
        /// </summary>
        public AlibabaAdresse GetAdresse(string _ID)
        {
            var adresse = new AlibabaAdresse(CreateObject("Adresse"));
            if (adresse.LoadByID(_ID) == 0)
            {
                return adresse;
            }
            return null;
        }

        public IEnumerable<IAlibabaBank> GetBanks()
        {
            return new AlibabaEnumerable<AlibabaBank>(new AlibabaBank(InvokeMethod("NeuObjekt", new object[] {13})));
        }

        public IEnumerable<IAlibabaBankstamm> GetBankstamms()
        {
            return new AlibabaEnumerable<AlibabaBankstamm>(new AlibabaBankstamm(InvokeMethod("NeuObjekt", new object[] {14})));
        }

        public AlibabaObjectEnumerator GetKontos()
        {
            return new AlibabaObjectEnumerator(new AlibabaKonto(CreateObject("Konto")));
        }

        /// <summary>
        /// The fields are set on a fresh account object, and the raw mandant object is passed to
        /// Einfugen, whose short status is returned unchanged.
        /// </summary>
        public short AddNewKonto(string code, string name, string name2, int sesamAccType)
        {
			AlibabaKonto newAccount = new AlibabaKonto(CreateObject("Konto"));
			newAccount.KontoNr = code;
			newAccount.Bezeichnung = name;
			newAccount.Bezeichnung2 = name2;
			newAccount.Typ = (Int16)sesamAccType;
			return newAccount.Einfugen(this.obj);
        }

        public IAlibabaKonto GetKonto(string _kontoNr)
        {
            var konto = new AlibabaKonto(CreateObject("Konto"));
            if (konto.LoadByKontoNr(_kontoNr) == 0)
            {
                return konto;
            }
            return null;
        }

        public IEnumerable<IAlibabaSteuer> GetSteuers()
        {
            return new AlibabaEnumerable<AlibabaSteuer>(new AlibabaSteuer(CreateObject("Steuer")));
        }

        public AlibabaSteuer GetSteuer(string _steuerID)
        {
            var steuer = new AlibabaSteuer(CreateObject("Steuer"));
            if (steuer.LoadBySteuerID(_steuerID) == 0)
            {
                return steuer;
            }
            return null;
        }
        public AlibabaSteuer GetSteuer()
        {
            return new AlibabaSteuer(CreateObject("Steuer"));
        }

        public IEnumerable<IAlibabaWaehrung> GetWaehrungs()
        {
            return new AlibabaEnumerable<AlibabaWaehrung>(new AlibabaWaehrung(CreateObject("Waehrung")));
        }

        public AlibabaWaehrung GetWaehrung(string _id)
        {
            var waehrung = new AlibabaWaehrung(CreateObject("Waehrung"));
            if (waehrung.LoadByID(_id) == 0)
            {
                return waehrung;
            }
            return null;
        }
        
        public IEnumerable<IAlibabaZahlbed> GetZahlbeds()
        {
            return new AlibabaEnumerable<AlibabaZahlbed>(new AlibabaZahlbed(CreateObject("Zahlbed")));
        }

        public IEnumerable<IAlibabaNummernkreis> GetNummernkreises()
        {
            return new AlibabaEnumerable<AlibabaNummernkreis>(new AlibabaNummernkreis(CreateObject("Kreis")));
        }

        public IEnumerable<IAlibabaBudget> GetBudgets()
        {
            // The budget object comes from the numeric-code factory and has to be initialised
            // before it is wrapped for enumeration.
            var budgets = new AlibabaBudget(CreateObject(17));
			budgets.Initialisieren(1);
            return new AlibabaEnumerable<AlibabaBudget>(budgets);
        }

        public IEnumerable<IAlibabaBuchung> GetBuchungs()
        {
            return new AlibabaEnumerable<AlibabaBuchung>(new AlibabaBuchung(CreateObject("Buchung")));
        }

        public IAlibabaBuchung GetBuchung(int _belegNr, short _belegIndex)
        {
            var buchung = new AlibabaBuchung(CreateObject("Buchung"));
            if (buchung.LoadByBelegNr(_belegNr, _belegIndex) == 0)
            {
                return buchung;
            }
            return null;
        }

        public IEnumerable<IAlibabaOP> GetOPs()
        {
            return new AlibabaEnumerable<AlibabaOP>(new AlibabaOP(CreateObject("OP")));
        }

        public AlibabaOP GetOP(string _opNr)
        {
            var op = new AlibabaOP(CreateObject("OP"));
            if (op.LoadByOPNr(_opNr) == 0)
            {
                return op;
            }
            return null;
        }

        public IEnumerable<IAlibabaPK> GetPKs()
        {
            return new AlibabaEnumerable<AlibabaPK>(new AlibabaPK(CreateObject("PK")));
        }

        public AlibabaPK GetPK(int _pkNr)
        {
            var pk = new AlibabaPK(CreateObject("PK"));
            if (pk.LoadByPKNr(_pkNr) == 0)
            {
                return pk;
            }
            return null;
        }

        public IEnumerable<IAlibabaStruktur> GetStrukturs(int _coaId)
        {
            // The structure object is limited to the given chart of accounts before it is wrapped,
            // so enumeration covers only that chart.
            var struktur = new AlibabaStruktur(CreateObject("Struktur"));
            struktur.SelectCoa(_coaId);
            return new AlibabaEnumerable<AlibabaStruktur>(struktur);
        }

        public IAlibabaStruktur GetStruktur()
        {
            return new AlibabaStruktur(CreateObject("Struktur"));
        }
        #endregion

        /// <summary>
        /// The API writes each name followed by a zero byte and ends the list with an extra zero;
        /// passing length minus 2 keeps the last two bytes zero. For "a\0bc\0\0", the loop yields
        /// "a" (first 0, last 1), then "bc" (first 2, last 4), then stops at c[5]. An empty result
        /// stops at c[0] and returns an empty list.
        /// </summary>
        private static IList getProfileSectionNames(string _file)
        {
            var buf = new byte[profileBufLength];

            for (var i = 0; i < profileBufLength; i++) { buf[i] = 0; }

            // Puffer mit 0-Bytes enden (als Test erforderlich):
            GetPrivateProfileSectionNames(buf, profileBufLength - 2, _file);
            var c = new char[profileBufLength];
            for (var i = 0; i < profileBufLength; i++) { c[i] = (char)buf[i]; }
            int last = 0, len;
            var l = new ArrayList();
            while (c[last] != 0)
            {

                int first = last;
                while (c[++last] != 0) ;
                len = last - first;

                string s = new string(c, first, len);
                last++;

                l.Add(s);
            }
            return l;
        }

        /// <summary>
        /// The default is an empty string, so a missing key returns "". Copying stops at the first
        /// zero byte or at the buffer end.
        /// </summary>
        private static string getProfileString(string _sectName, string _keyName, string _fileName)
        {
            byte[] buf = new byte[profileBufLength];
            for (int i = 0; i < profileBufLength; i++) { buf[i] = 0; }
            GetPrivateProfileString(_sectName, _keyName, "", buf, profileBufLength, _fileName);
            char[] c = new char[profileBufLength];
            int i2 = 0;
            for (; i2 < profileBufLength; i2++)
            {
                if (buf[i2] == 0) { break; }
                c[i2] = (char)buf[i2];
            }

            return new string(c, 0, i2);
        }

        /// <summary>
        /// Path comes from Login, so call Login first. A missing header file throws, while a file
        /// with no usable sections returns an empty list.
        /// </summary>
        public IEnumerable<IAlibabaCoa> GetCoas()
        {
            IList<IAlibabaCoa> coas = new List<IAlibabaCoa>();
            var fileName = Path + "\\Sfbkpl.hdr";
            if (File.Exists(fileName))
            {
                IList items = getProfileSectionNames(fileName);
                var len = items.Count;
                for (var i = 0; i < len; i++)
                {
                    string item = (string)items[i];
                    if (item.StartsWith("kplan"))
                    {
                        int id;
                        string name;
                        try
                        {
                            // The two characters after "kplan" are the id, so "kplan03" gives 3; a
                            // shorter name or non-digits throw and are rewrapped.
                            id = Int32.Parse(item.Substring(5, 2));
                        }
                        catch (ThreadAbortException) { throw; } 
                        catch (Exception e)
                        {
                            throw new Exception("Invalid 'kplan' entry in 'Sfbkpl.hdr' file", e);
                        }
                        name = getProfileString(item, "description", fileName).Trim();
                        // Sections whose description is empty after trimming are skipped.
                        if ((name != String.Empty))
                        {
                            // The third argument is true only when this is the very first section
                            // in the file, because i counts all sections and not just "kplan"
                            // ones.
                            coas.Add(new AlibabaCoa(id, name, i == 0, DatumAnfang));
                        }
                    }
                }
            }
            else
            {
                throw new Exception("Main COA not available");
            }
            return coas;
        }
        /// <summary>
        /// Reads one string setting through the object's "IniLesen" method, always with 0 as the
        /// first argument and the given key as the second.
        /// </summary>
        private string ReadProperty(int _key)
        {
            return (string)InvokeMethod("IniLesen", new object[] { 0, _key });
        }
    }
}
