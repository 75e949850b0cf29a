/*
 * Holds a synchronize request's options: an auto-confirm flag and a from/until date range, all set
 * through public setters.
 */
using System;
using MediatR;

namespace Obbenix.Core.Messages.CamtReports
{
    public class SynchronizeCommand : IRequestCommand 
    {
        public bool AutoConfirm { get; set; }
        public DateTime DateFrom { get; set; }
        public DateTime DateUntil { get; set; }

        /// <summary>
        /// Leaves AutoConfirm false and both dates at DateTime.MinValue until a caller sets them.
        /// </summary>
        public SynchronizeCommand()
        {
        }
    }
}
