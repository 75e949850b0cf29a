/*
 * Builds the budget model list, drawing on a client parser that the caller passes in.
 */
namespace Obbenix.Core.Migration.Sesam.Parsers
{
    using System.Collections.Generic;

    using Model.Budgets;

    public interface IBudgetParser : ISesamDataParser
    {
        IEnumerable<Budget> GetModel(IClientParser clientParser);
    }
}
