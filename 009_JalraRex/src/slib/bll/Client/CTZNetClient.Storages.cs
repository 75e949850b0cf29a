using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using IxtaVik;

namespace JalraRex
{
    /// <summary>
    /// Datenbanken und Mandanten eines Benutzers, aus CTZNetClient.cs hierher geteilt: die Anmeldung prüft damit
    /// einen Benutzer ohne Recht auf die Datenbankinfo; der Rest jener Datei ist noch nicht im Build.
    /// </summary>
    public partial class TzNetClient
    {
        internal void GetDBStoragesAndClients(string login, out List<TzDataRow> clients, out List<DradeRen> dbStorages, out List<String> instances)
        {
            clients = new List<TzDataRow>();
            dbStorages = new List<DradeRen>();
            instances = new List<String>();

            var instanceHash = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            var dbHash = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

            bool isAdmin = sqlHelper.UserService.GetUser(login, false, true).IsAdmin;

            HashSet<Guid> validClientSet = new HashSet<Guid>();

            foreach (var userClient in sqlHelper.UserClientCache.UserClients.FindAll(x => x[TzUserClientFrnFilter.AppLoginIgnoreCase].StringTrimValue.EqualNoCase(login)))
            {
                validClientSet.Add(userClient[TzUserClientFrnFilter.ClientGUID].GuidValue);
            }

            foreach (var client in sqlHelper.ClientCache.Clients.OrderBy(c => c[TzClientFrnFilter.GUID].StringTrimValue))
            {
                if (validClientSet.Contains(client[TzClientFilter.Validity].GuidValue))
                {
                    clients.Add(client);
                }
            }

            clients = clients.OrderBy(c => c[TzClientFilter.Name].StringTrimValue).ToList();

            List<string> clientDbIDs = null;
            if (isAdmin)
                clientDbIDs = InstanceSettings.GetDatabases(true, false).Select(db => db.ID).ToList();
            else
            {
                clientDbIDs = (from c in clients select c[TzClientFrnFilter.GUID].StringTrimValue).OrderBy(s => s).ToList();
            }

            foreach (var dbID in clientDbIDs)
            {
                if (!dbHash.Contains(dbID))
                {
                    dbHash.Add(dbID);

                    var db = InstanceSettings.DBSettings.Databases.Where(x => x.ID == dbID).FirstOrDefault();

                    if (db != null && !instanceHash.Contains(db.Instance))
                    {
                        instanceHash.Add(db.Instance);

                        DradeRen instanceDb = new DradeRen(db);
                        instanceDb.Database = String.Empty;
                        dbStorages.Add(instanceDb);
                    }
                    if (db != null)
                        dbStorages.Add(db);
                }
            }

            if (dbStorages.Count == 0 && isAdmin)
            {
                foreach (var instance in InstanceSettings.DBSettings.Servers)
                {
                    var dbStorage = new DradeRen();

                    dbStorage.Instance = instance.Name;
                    dbStorage.Login = instance.Login;
                    dbStorage.Password = instance.Password;
                    dbStorage.Database = String.Empty;

                    dbStorages.Add(dbStorage);
                    instanceHash.Add(instance.Name);
                }
            }

            foreach (var instance in instanceHash.OrderBy(v => v))
            {
                instances.Add(instance);
            }
        }

        /// <summary>
        /// Antwort des Assistenten (CMD_CLIENT_WIZARD; 015 FormMigration fragt damit die Datenablagen eines neuen Mandanten der
        /// Sage-Migration ab): Tabellen "DB" (instance, database), "Instance" (name) und die Mandanten des Benutzers.
        /// Aus CTZNetClient.cs verschoben; die Ausgabe der Mandanten ohne POP3ServerReceivePort (keine Spalte dieses Schemas).
        /// </summary>
        internal TzCommandError GetDBStoragesAndClients()
        {

            List<TzDataRow> clients;
            List<DradeRen> dbStorages;
            List<String> instances;
            GetDBStoragesAndClients(Login, out clients, out dbStorages, out instances);


            DataTable dbTable = ds_out.Tables.Add("DB");
            dbTable.Columns.Add("instance", typeof(string));
            dbTable.Columns.Add("database", typeof(string));
            DataTable instanceTable = ds_out.Tables.Add("Instance");
            instanceTable.Columns.Add("name", typeof(string));

            var outFilter = TzFilter.EmptyFilter
                | TzClientFilter.ID
                | TzClientFilter.Name
                | TzClientFilter.Validity
                | TzClientFrnFilter.GUID
            ;

            var clientTable = new TzDataTable(TzTable.Client).Export(outFilter);
            AddOutTable(clientTable);

            foreach (var client in clients)
                client.ExportToDataRow(clientTable, outFilter);

            foreach (var instance in instances)
            {
                instanceTable.Rows.Add(instance);
            }

            foreach (var db in dbStorages)
            {
                dbTable.Rows.Add(db.Instance, db.Database);
            }
            return err;
        }

        internal TzCommandError bllClientWizard()
        {
            return GetDBStoragesAndClients();
        }
    }
}
