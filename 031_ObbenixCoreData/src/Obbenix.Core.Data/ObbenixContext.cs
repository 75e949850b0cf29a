/*
 * Entity Framework context for the Obbenix model that also serves as a DbContext accessor and
 * reports the model's default schema.
 */
using System.Diagnostics.CodeAnalysis;

namespace Obbenix.Core.Data
{
    using EntityFrameworkCore.Data;
    using Microsoft.EntityFrameworkCore;
    using Microsoft.EntityFrameworkCore.Metadata;
    using Obbenix.Core.Data.Model;

    public partial class ObbenixContext : EFDataContext, IDbContextAccessor, IDbContextSchema
    {
        public ObbenixContext(DbContextOptions<ObbenixContext> options)
            : base(options)
        {
        }

        public DbContext DbContext => this;

        /// <summary>
        /// The null-forgiving operator only silences the compiler warning, so if the model sets no
        /// default schema, callers receive null.
        /// </summary>
        string IDbContextSchema.Schema => this.Model.GetDefaultSchema()!;
    }

}
