// Stands in for SQL Server's batch execution: one step of a translated T-SQL batch.
using System.Collections.Generic;

namespace SqlServer
{
    /// <summary>A PostgreSQL statement (Sql), a variable assignment (Variable = value of Sql),
    /// or an IF (Condition, Then, Else). Variables (@name) are replaced by their values when run.</summary>
    public class Step
    {
        public string Sql;
        public string Variable;
        public string Condition;
        public List<Step> Then;
        public List<Step> Else;
    }
}
