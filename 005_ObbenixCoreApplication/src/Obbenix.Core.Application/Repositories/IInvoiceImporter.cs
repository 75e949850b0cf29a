/*
 * Declares an empty internal class with no members or behaviour.
 */
namespace Obbenix.Core.Application.Repositories
{
    class IInvoiceImporter
    {
    }
}
