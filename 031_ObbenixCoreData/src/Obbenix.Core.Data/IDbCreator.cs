/*
 * One operation, EnsureCreated, run against a supplied ObbenixContext, returning nothing.
 */
using Microsoft.Extensions.Logging;

namespace Obbenix.Core.Infrastructure;

public interface IDbCreator
{
  void EnsureCreated(ObbenixContext context);
}
