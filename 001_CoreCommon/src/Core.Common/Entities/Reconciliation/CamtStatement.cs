/*
 * Source-side statement whose transactions are CamtTransaction objects, plus a creation date.
 */
using System;

namespace Obbenix.Core.Common.Reconciliation.Entities;

public class CamtStatement : Statement<CamtTransaction>
{
    public DateTime CreationDate { get; set; }
}
