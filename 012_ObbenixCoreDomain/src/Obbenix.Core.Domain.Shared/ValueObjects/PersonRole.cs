using System;
using System.Linq;
using System.Reflection;

namespace Obbenix.Core.Domain.Shared.ValueObjects
{
    public class PersonRole : ValueObject
    {
        static PropertyInfo[] _properties;

        PersonRole(int id)
        {
            Id = id;
        }
        

        public int Id { get; }

        public static PersonRole Debtor { get { return new PersonRole(2); } }
 
        public static PersonRole Creditor { get { return new PersonRole(3); } }

        [IgnoreMember]
        public bool IsDebit => this == Debtor;

        public static PersonRole OfId(int id)
        {
            if (PersonRole._properties == null)
            {
                //it means that is first time in here!!! so we will search for the properties tha are of the same type as param one and will store them.
                PersonRole._properties = typeof(PersonRole).GetProperties(BindingFlags.Static | BindingFlags.Public).Where(prop => prop.PropertyType.Equals(typeof(PersonRole))).ToArray();
                //In every other case we will allready have the properites so we will not do the reflection thing.
            }
            //encapsulation of 2 foreach loops
            PersonRole p = PersonRole._properties.Select(p1 => p1.GetValue(null, null) as PersonRole).SingleOrDefault(p2 => p2.Id == id);

            if (p == null) throw new Exception("Unknown person role");
            return p;
        }

        public static PersonRole OfIsDebit(bool isDebit)
        {
            if (isDebit) return PersonRole.Debtor;
            return PersonRole.Creditor;
        }
    }
}
