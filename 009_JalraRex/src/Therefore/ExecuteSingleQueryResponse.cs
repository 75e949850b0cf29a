/*
 * Response wrapper whose only member is the result of one query.
 */
namespace Therefore
{
    public class ExecuteSingleQueryResponse
    {
        public QueryResult QueryResult { get; set; }
    }
}
