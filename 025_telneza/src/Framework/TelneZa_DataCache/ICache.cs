using System.Collections.Generic;

namespace TelneZa.DataCache
{
    // Schnittstellen des Datencaches, wie sie 024 (DradaVel.DataCache) führt; TelneZa hat sie im eigenen Namensraum.
    internal interface IKey : IEqualityComparer<IKey>
    {
        bool KeyCompatible(IKey key);
    }

    internal interface IDataFilter
    {
        bool IsEquals(object data);
    }

    internal interface ICache
    {
        void AddData(object data, params IKey[] keys);
        object GetData(params IKey[] keys);
        T GetData<T>(params IKey[] keys);
        object[] FindData(params IKey[] keys);
        object[] FindFilterData(IDataFilter filter, params IKey[] keys);
        T[] FindData<T>(params IKey[] keys);
        T[] FindFilterData<T>(IDataFilter filter, params IKey[] keys);
        void ResetCache(params IKey[] keys);
    }
}
