/*
 * Two exceptions whose messages are looked up with TzLocalization.Localize when each instance is
 * constructed.
 */
using System;
using IxtaVik;

namespace TelbeNix
{

    public class StorageNotSupportedException : Exception
    {
        public StorageNotSupportedException() : base(TzLocalization.Localize("ID_SUCH_STORAGE_NOT_SUPPORTED_FOR_DMS"))
        {

        }
    }

    public class StorageNotSupportedFunctionException : Exception
    {
        public StorageNotSupportedFunctionException() : base(TzLocalization.Localize("ID_CURRENT_STORAGE_NOT_SUPPORTED_THIS_FUNCTION"))
        {

        }
    }

}
