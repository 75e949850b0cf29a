/*
 * Wraps one entry from AlibabaMandant.GetCoas. Each property reads its value by name through the
 * inherited GetProperty and unboxes it, so a stored value of another type makes the cast throw.
 */
using ATM;
using System;
using System.Runtime.Serialization;
using System.ServiceModel;

namespace LORRADEX
{
  // класс AlibabaCoa
	[DataContract]
	public class AlibabaCoa : AlibabaEnumerableObject, IAlibabaCoa
	{
		public AlibabaCoa(object _obj) : base(_obj) { }

    public string Name => (string)GetProperty(nameof(Name));

    public int Id => (int)GetProperty(nameof(Id));

    public bool IsMaster => (bool)GetProperty(nameof(IsMaster));

    public DateTime CreationDate => ((DateTime)GetProperty(nameof(CreationDate)));

  }
}
