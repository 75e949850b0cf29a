using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Obbenix.Core.Domain.Shared.ValueObjects
{
    // Wertobjekt: gleich, wenn alle Eigenschaften und Felder (ohne [IgnoreMember]) gleich sind
    public abstract class ValueObject : IEquatable<ValueObject>
    {
        private List<PropertyInfo> _properties;
        private List<FieldInfo> _fields;

        public static bool operator ==(ValueObject obj1, ValueObject obj2)
        {
            if (ReferenceEquals(obj1, null)) return ReferenceEquals(obj2, null);
            return obj1.Equals(obj2);
        }

        public static bool operator !=(ValueObject obj1, ValueObject obj2) => !(obj1 == obj2);

        public bool Equals(ValueObject obj) => Equals(obj as object);

        public override bool Equals(object obj)
        {
            if (obj == null || GetType() != obj.GetType()) return false;
            return GetProperties().All(p => Equals(p.GetValue(this, null), p.GetValue(obj, null)))
                && GetFields().All(f => Equals(f.GetValue(this), f.GetValue(obj)));
        }

        public override int GetHashCode()
        {
            unchecked
            {
                int hash = 17;
                foreach (var value in GetProperties().Select(p => p.GetValue(this, null)).Concat(GetFields().Select(f => f.GetValue(this))))
                    hash = hash * 23 + (value?.GetHashCode() ?? 0);
                return hash;
            }
        }

        protected static void CheckRule(IBusinessRule rule)
        {
            if (rule.IsBroken()) throw new DomainException(rule.Message);
        }

        private IEnumerable<PropertyInfo> GetProperties() =>
            _properties ??= GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public)
                .Where(p => p.GetIndexParameters().Length == 0 && !Attribute.IsDefined(p, typeof(IgnoreMemberAttribute))).ToList();

        private IEnumerable<FieldInfo> GetFields() =>
            _fields ??= GetType().GetFields(BindingFlags.Instance | BindingFlags.Public)
                .Where(f => !Attribute.IsDefined(f, typeof(IgnoreMemberAttribute))).ToList();
    }
}
