/*
 * Composite cache key built from an ordered list of values. Two keys are equal when their values
 * match element by element in the same order, and the hash folds every value with a
 * multiply-and-add over 17 and 23.
 */
namespace DradaVel.DataCache;

using System.Collections.Generic;
using System.Linq;

internal class BaseKey : IKey, IEqualityComparer<IKey>
{
    protected object[] KeyValues { get; private set; }
    private const int hash17 = 17;
    private const int hash23 = 23;

    public BaseKey(params object[] keyValues)
    {
        KeyValues = keyValues;
    }

    public bool Equals(IKey x, IKey y)
    {
        var bx = x as BaseKey;
        var by = y as BaseKey;
        // Returns false unless both are BaseKey. Order matters, so (1, 2) differs from (2, 1).
        return bx != null && by != null && bx.KeyValues.SequenceEqual(by.KeyValues);
    }

    public override bool Equals(object obj)
    {
        var x = obj as BaseKey;
        if (x == null)
            return false;

        return this.Equals(this, x);
    }

    public override int GetHashCode()
    {
        return GetHashCode(this);
    }

    public int GetHashCode(IKey obj)
    {
        int result = hash17;
        foreach (var krr in this.KeyValues)
        {
            // For example, values (1, 2) give 17*23+1 = 392, then 392*23+2 = 9018. Overflow wraps
            // in the default unchecked context.
            result = result * hash23 + krr.GetHashCode();
        }
        return result;
    }

    public bool KeyCompatible(IKey key)
    {
        return OnGetKeyCompatible(key);
    }

    protected virtual bool OnGetKeyCompatible(IKey key)
    {
        // Compatible means the same length and the same runtime type at each position, not equal
        // values. (1, "a") is compatible with (5, "b") but not with (5L, "b").
        var baseKey = key as BaseKey;
        if (baseKey == null || this.KeyValues.Length != baseKey.KeyValues.Length)
        {
            return false;
        }

        for (int i = 0; i < this.KeyValues.Length; i++)
        {
            if (baseKey.KeyValues[i] == null || !baseKey.KeyValues[i].GetType().Equals(this.KeyValues[i].GetType()))
            {
                return false;
            }
        }

        return true;
    }

    public override string ToString()
    {
        return "BaseKey: " + string.Join(",", this.KeyValues.Select(k => k.ToString()));
    }
}
