/*
 * Read-only contract with a name, integer id, master flag and creation time.
 */
using ATM;
using System;
using System.ServiceModel;

namespace LORRADEX
{
  public interface IAlibabaCoa
  {
    string Name { get; }
    int Id { get; }
    bool IsMaster { get; }
    DateTime CreationDate { get; }
  }
}
