/*
 * Adds cursor-style reading on top of AlibabaObject. ReadFirst and ReadNext call the wrapped
 * LesenRel method with codes 0 and 3 and map its short status: 0 gives true, a positive value
 * gives false, and a negative value is an error. Errors are printed to the console and rethrown,
 * or turned into false if a subclass clears _throwEnumeratorExceptions.
 */
using LORRADEX;
using System;
using System.Runtime.Serialization;

namespace ATM;

[DataContract]
public class AlibabaEnumerableObject : AlibabaObject
{
    /// <summary>
    /// Subclasses set this false to make read errors return false instead of throwing.
    /// </summary>
    protected bool _throwEnumeratorExceptions = true;

    public override string ObjectName => "EnumerableObject, you havenot to see it";

    public AlibabaEnumerableObject(object _obj)
        : base(_obj)
    {
    }

    public bool ReadFirst()
    {
        try
        {
            return Read(0);
        }
        catch (Exception ex)
        {
            Console.WriteLine(ex.Message);
            if (_throwEnumeratorExceptions)
            {
                throw ex;
            }

            return false;
        }
    }

    public bool ReadNext()
    {
        try
        {
            return Read(3);
        }
        catch (Exception ex)
        {
            Console.WriteLine(ex.Message);
            if (_throwEnumeratorExceptions)
            {
                throw ex;
            }

            return false;
        }
    }

    private bool Read(int code)
    {
        short num = (short)InvokeMethod("LesenRel", code);
        // Zero means a record was read.
        if (num == 0)
        {
            return true;
        }

        // A positive status is the normal end, not an error.
        if (num > 0)
        {
            return false;
        }

        // For example, on a Konto object a status of -2 gives "Error reading LesenRel Konto,
        // result = -2".
        throw new Exception("Error reading LesenRel " + ObjectName + ", result = " + num);
    }
}
