/*
 * Deletes files through three overloads sharing one core: the core overload reports a failed
 * delete by exception, while the wrappers either swallow it or hand back its message.
 */
using System;
using System.Runtime.CompilerServices;
using System.Security.Cryptography.X509Certificates;
using System.Security.Permissions;


using System.IO;
using System.Security.Cryptography;
using System.Net.NetworkInformation;

namespace TelneZa
{
    internal static class TzUtils
    {
        public static bool DeleteFile(string fileName, bool throwException)
        {
            if (throwException)
            {
                return DeleteFile(fileName);
            }
            else
            {
                try
                {
                    return DeleteFile(fileName);
                }
                catch 
                {
                }
                // Reached only when the core delete threw, so false here covers both a missing
                // file and a failed delete.
                return false;
            }
        }

        public static bool DeleteFile(string fileName, out string message)
        {
            message = null;
            try
            {
                return DeleteFile(fileName);
            }
            catch(Exception e)
            {
                message = e.Message;
            }
            return false;
        }

        public static bool DeleteFile(string fileName)
        {
            // Returns false, without throwing, for a null or empty name or for a file that does
            // not exist.
            if (string.IsNullOrEmpty(fileName) || !File.Exists(fileName)) return false;

            Exception innerException = null;
            try
            {
                // Resetting attributes to Normal first clears read-only, which would otherwise
                // make File.Delete fail.
                File.SetAttributes(fileName, FileAttributes.Normal);
                File.Delete(fileName);
                return true;
            }
            catch (Exception e)
            {
                innerException = e;
            }

            throw innerException;
        }
    }
}
