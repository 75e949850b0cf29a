/*
 * Wraps a settable sequence of Report objects, which stays null until assigned.
 */
using System.Collections.Generic;

namespace Obbenix.Core.Messages.CamtReports
{
    public class ListResult
    {
        public IEnumerable<Report> Reports { get; set; }
    }
}
