/*
 * Database-side statement whose transactions are DbTransaction objects.
 */
namespace Obbenix.Core.Common.Reconciliation.Entities;

public class DbStatement : Statement<DbTransaction>{ }
