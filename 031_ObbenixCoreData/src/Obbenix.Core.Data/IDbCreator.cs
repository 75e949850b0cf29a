using Microsoft.Extensions.Logging;

namespace Obbenix.Core.Data;

public interface IDbCreator
{
  void EnsureCreated(ObbenixContext context);
}
