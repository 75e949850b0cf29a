using Obbenix.Core.Common.Reconciliation.Entities;

namespace Obbenix.Core.Common.Reconciliation.CompareResults;

public class PostingCompareResult : CompareResult<CamtPosting, DbPosting> { }
