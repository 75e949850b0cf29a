namespace Obbenix.Core.Infrastructure
{
    public class DbCreator : IDbCreator
    {
        public DbCreator()
        {
        }

        // legt die Tabellen des Modells an, wo die Datenbank sie noch nicht hat
        public void EnsureCreated(ObbenixContext context) => context.Database.EnsureCreated();
    }
}
