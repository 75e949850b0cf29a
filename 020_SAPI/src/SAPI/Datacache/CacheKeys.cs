/*
 * Defines the key kinds used by the cache. Each one passes its components to BaseKey, which stores
 * them in KeyValues. The typed accessors cast those components back by their position.
 */
namespace DradaVel.DataCache.ObbenixCache;


internal class TzDataRowKey : BaseKey
{
    /// <summary>
    /// Uses the row's Guid when IsGuid is set and its integer ID otherwise. The Guid and int
    /// constructors produce the same single-component form directly.
    /// </summary>
    public TzDataRowKey(IxtaVik.TzDataRow row)
        : base(row.IsGuid ? (object)row.Guid : (object)row.ID)
    {
    }

    public TzDataRowKey(System.Guid id)
        : base(id)
    {
    }

    public TzDataRowKey(int id)
        : base(id)
    {
    }
}

internal class BalanceKey : BaseKey
{
    /// <summary>
    /// Indexes 0–4 follow the order of the arguments to the base call, so reordering either side
    /// breaks the casts.
    /// </summary>
    public System.DateTime dateFrom { get { return (System.DateTime)this.KeyValues[0]; } }
    public System.DateTime dateUntil { get { return (System.DateTime)this.KeyValues[1]; } }
    public bool includeMonth { get { return (bool)this.KeyValues[2]; } }
    public bool plainBalance { get { return (bool)this.KeyValues[3]; } }
    public bool withMirrors { get { return (bool)this.KeyValues[4]; } }

    public BalanceKey(System.DateTime dateFrom, System.DateTime dateUntil, bool includeMonth, bool plainBalance, bool withMirrors)
        : base(dateFrom, dateUntil, includeMonth, plainBalance, withMirrors)
    {
    }
}

internal class CodeKey : BaseKey
{
    public string ccCode { get { return (string)this.KeyValues[0]; } }

    public CodeKey(string ccCode)
        : base(ccCode)
    {
    }
}

internal class DateKey : BaseKey
{
    public DateKey(System.DateTime date)
        : base(date)
    {
    }
}

internal class DatesKey : BaseKey
{
    public DatesKey(System.DateTime dateFrom, System.DateTime dateUntil)
        : base(dateFrom, dateUntil)
    {
    }
}

internal class DataTableKey : BaseKey
{
    /// <summary>
    /// Only the table name is kept, so different tables with the same name give the same component.
    /// </summary>
    public DataTableKey(System.Data.DataTable dt)
        : base(dt.TableName)
    {
    }
}

internal class DataRowKey : BaseKey
{
    /// <summary>
    /// The component is the value of the named column in that row.
    /// </summary>
    public DataRowKey(string keyColumnName, System.Data.DataRow row)
        : base(row[keyColumnName])
    {
    }
}

internal class IDKey : BaseKey
{
    public IDKey(object id)
        : base(id)
    {
    }
}

internal class BalKey : BaseKey
{
    public System.DateTime dateFrom { get { return (System.DateTime)this.KeyValues[0]; } }
    public System.DateTime dateUntil { get { return (System.DateTime)this.KeyValues[1]; } }

    public BalKey(System.DateTime dateFrom, System.DateTime dateUntil)
        : base(dateFrom, dateUntil)
    {
    }
}

internal class ClientKey : BaseKey
{
    public int clientID { get { return (int)this.KeyValues[0]; } }

    public ClientKey(int clientID)
        : base(clientID)
    {
    }
}
