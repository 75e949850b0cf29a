using System.Data.Entity;
using System.Data.SqlClient;
using IxtaVik;

namespace JalraRex.MasterDB
{
    //==============================================================
    /// <summary>
    /// Stammdatenbank des Servers (EF6): Benutzer, Benutzergruppen und Lizenzdaten aller Obbenix-Datenbanken einer
    /// Instanz. Sie liegt auf dem SQL Server der Instanz.
    /// </summary>
    public class MasterDBContext : DbContext
    {
        /// <summary>Name der Stammdatenbank auf dem SQL Server</summary>
        public const string DatabaseName = "ObbenixMaster";

        static MasterDBContext()
        {
            // das Schema legt MasterDBContextFactory.CreateDatabase an, nicht der erste Zugriff
            Database.SetInitializer<MasterDBContext>(null);
        }

        /// <summary>
        /// Verbindung zur Stammdatenbank; ohne Angabe der SQL Server der Einstellungen (TzTypesSettings.SqlInstance,
        /// saUser/saPassword oder SSPI)
        /// </summary>
        public static string ConnectionString { get; set; }

        static string GetConnectionString()
        {
            if (!string.IsNullOrEmpty(ConnectionString))
                return ConnectionString;

            SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder();
            builder.DataSource = TzTypesSettings.SqlInstance;
            builder.InitialCatalog = DatabaseName;
            builder.IntegratedSecurity = TzTypesSettings.useSSPI;
            if (!TzTypesSettings.useSSPI)
            {
                builder.UserID = TzTypesSettings.saUser;
                builder.Password = TzTypesSettings.saPassword;
            }
            return builder.ConnectionString;
        }

        public MasterDBContext(string nameOrConnectionString)
            : base(nameOrConnectionString)
        {
            // [Required] der Zeilen steht für NOT-NULL-Spalten; ein leerer Text ist ein gültiger Wert (der Server legt
            // TopUser ohne Adresse, Lizenz und Zertifikat an), daher keine Prüfung durch EF vor dem Speichern
            Configuration.ValidateOnSaveEnabled = false;
        }

        public static MasterDBContext Create()
        {
            return new MasterDBContext(GetConnectionString());
        }

        public virtual DbSet<UserAccount> UserAccount { get; set; }
        public virtual DbSet<UserGroup> UserGroup { get; set; }
        public virtual DbSet<LicenseData> LicenseData { get; set; }

        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            base.OnModelCreating(modelBuilder);

            // die berechneten Eigenschaften der Zeilen sind keine Spalten
            modelBuilder.Entity<UserGroup>().Ignore(g => g.IsAdmin);
            modelBuilder.Entity<UserAccount>().Ignore(u => u.IsAdmin);
        }
    }

    //==============================================================
    /// <summary>Legt die Stammdatenbank an (TzSQLHelper.InitCache, wenn es noch keine gibt)</summary>
    public static class MasterDBContextFactory
    {
        public static void CreateDatabase()
        {
            using (MasterDBContext db = MasterDBContext.Create())
            {
                if (!db.Database.Exists())
                    db.Database.Create();
            }
        }
    }
}
