using System;
using System.Linq;
using System.Reflection;

namespace Obbenix.Core.Domain.Shared.ValueObjects
{
    public class PostingType : ValueObject
    {
        static PropertyInfo[] _properties;

        PostingType(int code)
	    {
            Code = code;
	    }

        public static PostingType Undefined
        {
            get { return new PostingType(0); }
        }

        public static PostingType Compound
        {
            get { return new PostingType(1); }
        }

        public static PostingType Invoice
        {
            get { return new PostingType(2); }
        }

        public static PostingType Payment
        {
            get { return new PostingType(3); }
        }

        public static PostingType WriteOff
        {
            get { return new PostingType(4); }
        }

        public static PostingType Discount
        {
            get { return new PostingType(5); }
        }

        public static PostingType Fee
        {
            get { return new PostingType(6); }
        }

        public static PostingType Difference
        {
            get { return new PostingType(7); }
        }
        
        public static PostingType SubPosting
        {
            get { return new PostingType(8); }
        }

        public int Code { get; }

        public static PostingType Of(int code)
        {
            if (PostingType._properties == null)
            {
                //it means that is first time in here!!! so we will search for the properties tha are of the same type as param one and will store them.
                PostingType._properties = typeof(PostingType).GetProperties(BindingFlags.Static | BindingFlags.Public).Where(prop => prop.PropertyType.Equals(typeof(PostingType))).ToArray();
                //In every other case we will allready have the properites so we will not do the reflection thing.
            }
            //encapsulation of 2 foreach loops
            PostingType p = PostingType._properties.Select(p1 => p1.GetValue(null, null) as PostingType).SingleOrDefault(p2 => p2.Code == code);

            if (p == null) throw new Exception("Unknown posting type");
            return p;
        }

      
    }
}
