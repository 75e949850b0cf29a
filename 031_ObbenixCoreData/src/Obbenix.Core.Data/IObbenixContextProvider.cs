namespace Obbenix.Core.Data;

public interface IObbenixContextProvider
{
  ObbenixContext GetContext();
}
