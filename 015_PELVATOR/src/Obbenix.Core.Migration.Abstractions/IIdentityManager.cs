/*
 * Contract for telling whether an object is new, reading its int or Guid ID, and assigning a Guid
 * ID.
 */
using System;

namespace Obbenix.Core.Migration.Abstractions
{
    public interface IIdentityManager
    {
        bool IsNew(object obj);

        int GetIntId(object obj);

        Guid GetGuidId(object obj);

        void SetGuidId(object obj, Guid id);
    }
}
