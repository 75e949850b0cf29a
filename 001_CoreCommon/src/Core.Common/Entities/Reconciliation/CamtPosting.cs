/*
 * Source-side posting that adds a posting type to the shared Posting fields.
 */
namespace Obbenix.Core.Common.Reconciliation.Entities;

public class CamtPosting : Posting
{
    public CamtPostingType PostingType { get; set; }
}
