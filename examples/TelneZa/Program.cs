using System;
using System.Linq;
using TelneZa;

namespace TelneZaExample
{
    /// <summary>
    /// Anmelden, Mandant und Geschäftsjahr wählen, eine Partei anlegen, zurücklesen, über den Namen finden,
    /// abmelden; dann eine Anmeldung mit falschem Passwort.
    /// Aufruf: TelneZaExample.exe SERVER:PORT BENUTZER PASSWORT [MANDANTCODE]
    /// </summary>
    internal static class Program
    {
        private static int Main(string[] args)
        {
            if (args.Length < 3)
            {
                Console.WriteLine("TelneZaExample.exe SERVER:PORT USER PASSWORD [CLIENTCODE]");
                return 2;
            }
            string server = args[0], user = args[1], password = args[2];

            using (var manager = new Manager())
            {
                string msg;
                if (!manager.Login(server, user, password, out msg))
                {
                    Console.WriteLine("Login failed: " + msg);
                    return 1;
                }
                Console.WriteLine("Logged in as " + manager.UserName);

                Client client = args.Length > 3 ? manager.Clients.FirstOrDefault(c => c.Code == args[3]) : manager.Clients.FirstOrDefault();
                if (client == null)
                {
                    Console.WriteLine("No client");
                    return 1;
                }
                Check("SetGlobalClient " + client.Code, manager.SetGlobalClient(client));
                FiscalYear fiscalYear = client.FiscalYears.OrderByDescending(f => f.ID).FirstOrDefault();
                if (fiscalYear != null)
                    Check("SetGlobalFiscalYear " + fiscalYear.ID, manager.SetGlobalFiscalYear(fiscalYear));

                var party = new Party { Name = "Muster AG " + DateTime.Now.ToString("HHmmss"), ShortName = "MUSTER", City = "Bern", Zip = "3000" };
                Check("SaveParty", manager.SaveParty(party));
                Console.WriteLine("Party saved: ID {0}, number {1}", party.ID, party.PartyNum);

                IParty found;
                Check("FindParty " + party.PartyNum, manager.FindParty(party.PartyNum, out found));
                Console.WriteLine("Read back: {0}, {1} {2}", found.Name, found.Zip, found.City);

                Check("LoadParties", manager.LoadParties());
                var byName = manager.Parties.FirstOrDefault(p => p.Name == party.Name);
                Console.WriteLine("Found by name: " + (byName != null ? byName.ID.ToString() : "none"));

                Check("Logout", manager.Logout());
            }

            using (var manager = new Manager())
            {
                string msg;
                bool ok = manager.Login(server, user, password + "-wrong", out msg);
                Console.WriteLine("Login with a wrong password: {0} ({1})", ok ? "accepted" : "refused", msg);
                string caption, message, description;
                int error = manager.GetLastError(out caption, out message, out description);
                Console.WriteLine("Last error: {0} {1}", error, message);
            }
            return 0;
        }

        private static void Check(string step, object result)
        {
            Console.WriteLine("{0}: {1}", step, result);
            if (Convert.ToInt32(result) != 0)
                throw new InvalidOperationException(step + " failed: " + result);
        }
    }
}
