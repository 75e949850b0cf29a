namespace Obbenix.Core.Infrastructure
{
    public class DbCreator : IDbCreator
    {
        public DbCreator()
        {
        }
    }
}
