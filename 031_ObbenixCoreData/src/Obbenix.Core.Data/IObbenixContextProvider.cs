/*
 * Supplies an ObbenixContext on demand; the DI setup resolves the context through it.
 */
namespace Obbenix.Core.Infrastructure;

public interface IObbenixContextProvider
{
  ObbenixContext GetContext();
}
