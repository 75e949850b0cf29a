using LORRADEX;
using System;

namespace ATM;

/// <summary>
/// Immutable value with id, name, master flag and creation date, all set once by the constructor;
/// it wraps no underlying object.
/// </summary>
public class AlibabaCoa : IAlibabaCoa
{
    public int Id { get; }

    public string Name { get; }

    public bool IsMaster { get; }

    public DateTime CreationDate { get; }

    public AlibabaCoa(int id, string name, bool isMaster, DateTime creationDate)
    {
        Id = id;
        Name = name;
        IsMaster = isMaster;
        CreationDate = creationDate;
    }

    public override string ToString()
    {
        // Shows only id and name, for example AlibabaCoa[id=3, name=Main].
        return $"AlibabaCoa[id={Id}, name={Name}]";
    }
}
