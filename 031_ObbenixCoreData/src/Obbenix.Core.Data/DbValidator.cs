/*
 * Provides DbCreator, an IDbCreator implementation with an empty parameterless constructor.
 */
namespace Obbenix.Core.Data
{
    using System.Data.SqlClient;
    using Microsoft.EntityFrameworkCore;

    public class DbCreator : IDbCreator
    {
        public DbCreator()
        {
        }
    }
}
