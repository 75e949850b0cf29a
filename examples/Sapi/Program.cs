using System;
using DradaVel;

namespace SapiExample
{
    /// <summary>
    /// Die SAPI wie ein COM-Client (VBScript: CreateObject("DradaVel.ManagerNoGUI")): anmelden, Mandant und
    /// Geschäftsjahr wählen, eine Partei anlegen, zurücklesen, über den Namen finden, abmelden; dann eine Anmeldung
    /// mit falschem Passwort.
    /// Aufruf: SapiExample.exe SERVER:PORT BENUTZER PASSWORT [MANDANTCODE]
    /// </summary>
    internal static class Program
    {
        [STAThread]
        private static int Main(string[] args)
        {
            if (args.Length < 3)
            {
                Console.WriteLine("SapiExample.exe SERVER:PORT USER PASSWORD [CLIENTCODE]");
                return 2;
            }
            string server = args[0], user = args[1], password = args[2];

            // COM: die Klasse über ihre ProgID erzeugen, dann nur über die Standardschnittstelle IManager rufen
            IManager manager = (IManager)Activator.CreateInstance(typeof(ManagerNoGUI));
            try
            {
                string msg;
                if (!manager.Login(server, user, password, out msg))
                {
                    Console.WriteLine("Login failed: " + msg);
                    return 1;
                }
                Console.WriteLine("Logged in: " + manager.IsLogined);

                IClient client = null;
                foreach (IClient c in manager.Clients)
                {
                    if (args.Length < 4 || c.Code == args[3]) { client = c; break; }
                }
                if (client == null)
                {
                    Console.WriteLine("No client");
                    return 1;
                }
                Check("SetGlobalClient " + client.Code, manager.SetGlobalClient(client));
                IFiscalYear fiscalYear = null;
                foreach (IFiscalYear f in client.FiscalYears)
                {
                    if (fiscalYear == null || f.ID > fiscalYear.ID) fiscalYear = f;
                }
                if (fiscalYear != null)
                    Check("SetGlobalFiscalYear " + fiscalYear.Name, manager.SetGlobalFiscalYear(fiscalYear));

                IParty party = (IParty)Activator.CreateInstance(typeof(Party));
                party.Name = "Muster AG " + DateTime.Now.ToString("HHmmss");
                party.ShortName = "MUSTER";
                party.City = "Bern";
                party.Zip = "3000";
                Check("SaveParty", manager.SaveParty(party));
                Console.WriteLine("Party saved: ID {0}, number {1}", party.ID, party.PartyNum);

                IParty found;
                Check("FindParty " + party.PartyNum, manager.FindParty(party.PartyNum, out found));
                Console.WriteLine("Read back: {0}, {1} {2}", found.Name, found.Zip, found.City);

                Check("LoadParties", manager.LoadParties());
                IParty byName = null;
                foreach (IParty p in manager.Parties)
                {
                    if (p.Name == party.Name) { byName = p; break; }
                }
                Console.WriteLine("Found by name: " + (byName != null ? byName.ID.ToString() : "none"));

                Check("Logout", manager.Logout());
            }
            finally
            {
                ((IDisposable)manager).Dispose();
            }

            IManager second = (IManager)Activator.CreateInstance(typeof(ManagerNoGUI));
            try
            {
                string msg;
                bool ok = second.Login(server, user, password + "-wrong", out msg);
                Console.WriteLine("Login with a wrong password: {0} ({1})", ok ? "accepted" : "refused", msg);
                string caption, message, description;
                int error = second.GetLastError(out caption, out message, out description);
                Console.WriteLine("Last error: {0} {1}", error, message);
            }
            finally
            {
                ((IDisposable)second).Dispose();
            }
            return 0;
        }

        private static void Check(string step, int result)
        {
            Console.WriteLine("{0}: {1}", step, result);
            if (result != 0)
                throw new InvalidOperationException(step + " failed: " + result);
        }
    }
}
