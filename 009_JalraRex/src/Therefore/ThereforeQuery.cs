using System.Collections.Generic;

namespace Therefore
{
    /// <summary>
    /// Suchbedingung eines Felds (Feldnummer oder -name, Therefore-Suchausdruck)
    /// </summary>
    public class Condition
    {
        public string FieldNoOrName { get; set; }
        public string ConditionString { get; set; }
    }

    public class SingleQuery
    {
        public int CategoryNo { get; set; }
        public List<Condition> Conditions { get; set; } = new List<Condition>();
        public int MaxRows { get; set; }
    }

    /// <summary>
    /// Parameter von ExecuteSingleQuery: eine Abfrage über eine Kategorie
    /// </summary>
    public class ExecuteSingleQuery
    {
        public ExecuteSingleQuery(int categoryNo, Condition[] conditions)
        {
            Query = new SingleQuery { CategoryNo = categoryNo, Conditions = new List<Condition>(conditions) };
        }

        public SingleQuery Query { get; set; }
    }

    public class ResultRow
    {
        public int DocNo { get; set; }
        public List<string> IndexValues { get; set; } = new List<string>();
    }

    public class QueryResult
    {
        public int CategoryNo { get; set; }
        public List<Column> Columns { get; set; } = new List<Column>();
        public List<ResultRow> ResultRows { get; set; } = new List<ResultRow>();
    }
}
