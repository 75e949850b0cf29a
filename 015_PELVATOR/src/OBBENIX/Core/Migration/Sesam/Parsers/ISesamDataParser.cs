/*
 * Common base of the Sesam parser interfaces: a single Parse step that takes a cancellation token.
 */
namespace Obbenix.Core.Migration.Sesam.Parsers
{
    using System.Threading;

    public interface ISesamDataParser
    {
        /// <summary>
        ///     Прочитать данные
        /// </summary>
        void Parse(CancellationToken cancellationToken);
    }
}
