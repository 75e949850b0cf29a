using System;

namespace Obbenix.Core.Domain.Shared.ValueObjects
{
    /// <summary>
    /// Lets this marker go only on properties and fields; it carries no data of its own.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class IgnoreMemberAttribute : Attribute
    {
        public IgnoreMemberAttribute()
        {

        }
    }
}
