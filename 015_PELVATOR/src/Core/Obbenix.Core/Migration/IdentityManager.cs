/*
 * Hands out stable identifiers for objects, with separate int and Guid tables, so one object can
 * hold one of each. An id is created on the first request for an object and the same value is
 * returned afterwards. Objects are matched by their own Equals and GetHashCode. SetGuidId fixes a
 * Guid in advance and must run before any GetGuidId call for that object.
 */
using Obbenix.Core.Migration.Abstractions;
using System;
using System.Collections.Generic;

namespace Obbenix.Core.Migration
{
    public class IdentityManager : IIdentityManager
    {
        /// <summary>
        /// The next int to hand out; ids start at 1 and rise by one for each newly seen object.
        /// </summary>
        public int _currentId = 1;
        private readonly IDictionary<object, int> _intIdentifiedObjects = new Dictionary<object, int>();
        private readonly IDictionary<object, Guid> _guidIdentifiedObjects = new Dictionary<object, Guid>();

        public bool IsNew(object obj)
        {
            return !_guidIdentifiedObjects.ContainsKey(obj) && !_intIdentifiedObjects.ContainsKey(obj);
        }

        public Guid GetGuidId(object obj)
        {
            if (obj == null)
            {
                return Guid.Empty;
            }
            if (!_guidIdentifiedObjects.TryGetValue(obj, out Guid objId))
            {
                objId = Guid.NewGuid();
                _guidIdentifiedObjects.Add(obj, objId);
            }
            return objId;
        }

        public int GetIntId(object obj)
        {
            if (obj == null)
            {
                return -1;
            }

            // Example: GetIntId(a) gives 1, GetIntId(b) gives 2, and GetIntId(a) again gives 1
            // from the table.
            if (!_intIdentifiedObjects.TryGetValue(obj, out int objId))
            {
                objId = GetNextId();
                _intIdentifiedObjects.Add(obj, objId);
            }

            return objId;
        }

        public void SetGuidId(object obj, Guid id)
        {
            // Dictionary.Add throws if obj already has a Guid or is null.
            _guidIdentifiedObjects.Add(obj, id);
        }

        private int GetNextId()
        {
            return _currentId++;
        }
    }
}
