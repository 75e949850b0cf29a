/*
 * Abstract base for master-data reports; adds nothing to TzReportBase.
 */
using System.Security.Cryptography;
using System.Windows;
using IxtaVik;

namespace JalraRex
{
    internal abstract class TzMDReport : TzReportBase
    {

    }
}
